/*
 * Handles commands sent by an embedded Flash map and, when a drawn geofence is saved, writes it to
 * disk and sends it to up to two servers. A save first captures the Flash control as a
 * black-and-white image, then writes the point list, the vehicle list and an optional line-width
 * file beside it. Every file path comes from the current map and geofence combo-box texts through
 * caleGeofence. The new files are then uploaded, either as an update of an existing zone id or as
 * a newly registered zone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using System.IO;

namespace SELNODEX
{
    public partial class geof_centrale : Form
    {
        /// <summary>
        /// Only "newzone" and "gatasave" do real work here. "gatadelete" only shows a message, and
        /// every other command returns without effect.
        /// </summary>
        private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
        {
            switch (e.command)
            {
                case "newzone":
                    cbx_harta.Text = e.args;
                    return;
                case "gatasave":
                    // The Flash movie sends the point data as the argument. An argument of "0",
                    // "1" or "2" is taken as a point count too small for a geofence, so nothing is
                    // saved.
                    if (e.args == "0" || e.args == "1" || e.args == "2")
                    {
                        MessageBox.Show("Only " + e.args + " points cannot define a geofence!!");
                        return;
                    }
                    salveazaGeofence(e.args);
                    return;
                case "gatadelete":
                    MessageBox.Show("The geofence was deleted");
                    return;
                case "cerere":
                    return;
                case "altceva":
                    return;
                default:
                    return;
            }
        }

        private void salveazaGeofence(string puncte)
        {
            // The form is restored and moved to the screen origin, then repainted before the
            // capture. The copy reads whatever is currently drawn on the control's device context.
            WindowState = FormWindowState.Normal;
            this.SetTopLevel(true);
            SetDesktopLocation(0, 0);
            this.Refresh();

            // copiaza imaginea din controlul flash
            Graphics gflash = axShockwaveFlash1.CreateGraphics();
            Image captura = new Bitmap(600, 600, gflash);
            Graphics gcaptura = Graphics.FromImage(captura);
            IntPtr hdcflash = gflash.GetHdc();
            IntPtr hdccaptura = gcaptura.GetHdc();
            // Copies a 600x600 block of the control's pixels into the bitmap. Both HDCs must be
            // released before either Graphics object is used again.
            BitBlt(hdccaptura, 0, 0, 600, 600, hdcflash, 0, 0, 0x00CC0020);
            gflash.ReleaseHdc(hdcflash);
            gcaptura.ReleaseHdc(hdccaptura);

            // The bitmap is doubled to 1200x1200. Any pixel whose R, G and B are all below 255
            // becomes black. For example, (200,100,50) turns black, while (255,0,0) and white stay
            // as they are.
            Bitmap zona = new Bitmap(captura, 1200, 1200);
            for (int i = 0; i < 1200; i++)
            {
                for (int j = 0; j < 1200; j++)
                {
                    Color culoare = zona.GetPixel(i, j);
                    if (culoare.R != 255 && culoare.G != 255 && culoare.B != 255)
                    {
                        zona.SetPixel(i, j, Color.FromArgb(0, 0, 0));
                    }
                }
            }
            zona.Save(caleGeofence(".tif"), System.Drawing.Imaging.ImageFormat.Tiff);

            using (StreamWriter sw = File.CreateText(caleGeofence(".txt")))
            {
                // Drops the first character and turns ";," into ";". For example, "x10,20;,30,40"
                // is written as "10,20;30,40" after the city prefix.
                sw.WriteLine(oras + ";" + puncte.Substring(1).Replace(";,", ";"));
                sw.Flush();
            }
            using (StreamWriter sw = File.CreateText(caleGeofence(".mas")))
            {
                for (int i = 0; i < lst_masini.Items.Count; i++)
                {
                    sw.WriteLine(lst_masini.Items[i].ToString());
                    sw.Flush();
                }
            }
            axShockwaveFlash1.SetVariable("_root.tttharta", "gata");

            // The ".lnl" file stores the numeric width only for a line geofence. For any other
            // type, a stale ".lnl" file is removed so that trimiteGeofence will not copy it.
            bool linie = comboBox1.Text.ToLower() == "line";
            if (linie)
            {
                using (StreamWriter sw = File.CreateText(caleGeofence(".lnl")))
                {
                    sw.WriteLine(numericUpDown1.Value.ToString());
                    sw.Flush();
                }
            }
            else if (File.Exists(caleGeofence(".lnl")))
            {
                File.Delete(caleGeofence(".lnl"));
            }

            // As used here, indices 0–2 hold the zone id, the old type and an enabled flag for the
            // first server. Indices 3–5 hold the same three values for the second server.
            string[] idzona = getidzona(cbx_geof.Text, cbx_harta.Text);
            if (idzona[2] == "1")
            {
                salveazaPeServer(pb[1], idzona[0], idzona[1], linie, "your central server");
            }
            if (idzona[5] == "1")
            {
                salveazaPeServer(server_selnodex, idzona[3], idzona[4], linie, "central server");
            }
            refreshgz();
        }

        private void salveazaPeServer(string server, string idzona, string tipvechi, bool linie, string numeServer)
        {
            // A positive id updates an existing zone. An id of 0 registers a new zone, and a
            // negative id does nothing. int.Parse throws if the id is not numeric.
            if (int.Parse(idzona) > 0)
            {
                trimiteGeofence(server, idzona, linie);
                if (linie)
                {
                    // Posts updgeof.php only when the type really changes: from 0 to 1 for a line,
                    // or from 1 to 0 otherwise.
                    if (tipvechi == "0")
                    {
                        postPage(server + "/central/updgeof.php", "idz=" + idzona + "&oldtip=0&newtip=1");
                    }
                }
                else if (tipvechi == "1")
                {
                    postPage(server + "/central/updgeof.php", "idz=" + idzona + "&oldtip=1&newtip=0");
                }
                MessageBox.Show("The geofence was successfuly updated on " + numeServer);
            }
            else if (int.Parse(idzona) == 0)
            {
                string tip = linie ? "1" : "0";
                // The stored account string is split on a tab. Its first field is sent as the user
                // and its second as the password.
                string[] cont = upsloggeofpuncte.Split('\t');
                string raspuns = postPage(server + "/central/addgeof.php", "nume=" + cbx_geof.Text + "&harta=" + cbx_harta.Text + "&firma=" + firma + "&user=" + cont[0] + "&pass=" + cont[1] + "&tip=" + tip);
                // The new id is read from between the first "(" and the first ")". For example, a
                // response of "ok(57)" gives 57. The files are uploaded only if the result parses
                // to an id above zero.
                if (raspuns.IndexOf("(") >= 0 && raspuns.IndexOf(")") > raspuns.IndexOf("("))
                {
                    string idnou = raspuns.Substring(raspuns.IndexOf("(") + 1, raspuns.IndexOf(")") - raspuns.IndexOf("(") - 1);
                    int idnr;
                    if (int.TryParse(idnou, out idnr) && idnr > 0)
                    {
                        trimiteGeofence(server, idnr.ToString(), linie);
                        MessageBox.Show("The geofence was successfuly added on " + numeServer);
                    }
                }
            }
        }

        private string trimiteGeofence(string server, string idzona, bool linie)
        {
            string dirtemp = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp";
            string prefix = dirtemp + System.IO.Path.DirectorySeparatorChar + idzona;
            string url = server + "/central/upload.php?updir=geozone";

            // Copies are renamed to "<id>.<ext>" in a temp folder, because each upload takes a
            // file name plus a directory. The copies are deleted once they have been uploaded.
            File.Copy(caleGeofence(".mas"), prefix + ".mas", true);
            File.Copy(caleGeofence(".txt"), prefix + ".txt", true);
            File.Copy(caleGeofence(".tif"), prefix + ".tif", true);
            if (File.Exists(caleGeofence(".lnl")))
            {
                File.Copy(caleGeofence(".lnl"), prefix + ".lnl", true);
            }

            string raspuns = UploadFilesToRemoteUrl(url, idzona + ".mas", dirtemp);
            raspuns += UploadFilesToRemoteUrl(url, idzona + ".txt", dirtemp);
            raspuns += UploadFilesToRemoteUrl(url, idzona + ".tif", dirtemp);
            File.Delete(prefix + ".mas");
            File.Delete(prefix + ".txt");
            File.Delete(prefix + ".tif");
            if (linie)
            {
                raspuns += UploadFilesToRemoteUrl(url, idzona + ".lnl", dirtemp);
                File.Delete(prefix + ".lnl");
            }
            return raspuns;
        }

        private string caleGeofence(string extensie)
        {
            // Gives "<current dir>/geofencing_centrale/<map>/<geofence><ext>". Changing either
            // combo box between the writes and the uploads would point to different files.
            return System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + extensie;
        }
    }
}
