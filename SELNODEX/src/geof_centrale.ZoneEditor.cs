/*
 * Event handlers for a form that picks a map, loads and previews named geofences on an embedded
 * Flash movie, keeps a list of chosen vehicles, and deletes geofences both on remote servers and
 * on disk. Each geofence lives under geofencing_centrale/<map>/<name> as a .txt file (first line
 * sent to Flash), an optional .lnl file (a number that marks it as "Line"), and .mas/.tif
 * companions removed on delete. The geofence names offered for a map come from the tab-separated
 * index temp/geozone_centrale.txt. The shared field oras holds the last map name sent to Flash;
 * save_Click checks it rather than the combo box. The code drives Flash only by setting _root
 * variables, mostly to "gata", such as naharta to load a map, geof to show a geofence and sssharta
 * to save.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Joaqs.UI;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using Microsoft.Win32;
using mshtml;  
using Internet;
using System.Web;
using MySQLDriverCS;

namespace SELNODEX
{
    public partial class geof_centrale : System.Windows.Forms.Form
    {
        /// <summary>
        /// Needs both a map and a geofence name, then looks for &lt;name&gt;.txt in that map's
        /// folder and stops with a message if it is missing. The file's first line goes to Flash,
        /// and the .lnl check afterwards sets the Line/Area mode and the numeric value.
        /// </summary>
        private void preview_Click(object sender, System.EventArgs e)
        {
            if (cbx_harta.Text.Length < 1)
            {
                MessageBox.Show("You have no map selected");
                return;
            }
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("You have no selected geofence");
                return;
            }
            StreamReader schimba;
            string citit;
            if (File.Exists(Directory.GetCurrentDirectory() +
                     Path.DirectorySeparatorChar + "geofencing_centrale" +
                     Path.DirectorySeparatorChar + cbx_harta.Text +
                     Path.DirectorySeparatorChar +
                     cbx_geof.Text + ".txt"))
            {
                schimba = File.OpenText(Directory.GetCurrentDirectory() +
                     Path.DirectorySeparatorChar + "geofencing_centrale" +
                     Path.DirectorySeparatorChar + cbx_harta.Text +
                     Path.DirectorySeparatorChar +
                     cbx_geof.Text + ".txt");
                citit = null;
                // Only the first line is read. If the file is empty, neither Flash variable is
                // set, but oras is still updated below.
                if ((citit = schimba.ReadLine()) != null)
                {
                    axShockwaveFlash1.SetVariable("_root.textul", citit);
                    // textul is set before geof, so Flash already has the data when the geof
                    // signal arrives; the map handlers use the same pair with naharta.
                    axShockwaveFlash1.SetVariable("_root.geof", "gata");
                }
                schimba.Close();
                // Records the previewed map as loaded, which is what save_Click later checks.
                oras = cbx_harta.Text;
            }
            else
            {
                MessageBox.Show("There is no saved geofence with this name!");
                return;
            }
            // A .lnl file beside the .txt marks a "Line" geofence. If there is none, the geofence
            // is treated as "Area" and the numeric value is reset to 0.
            if (File.Exists(Directory.GetCurrentDirectory() +
                     Path.DirectorySeparatorChar + "geofencing_centrale" +
                     Path.DirectorySeparatorChar + cbx_harta.Text +
                     Path.DirectorySeparatorChar +
                     cbx_geof.Text + ".lnl"))
            {
                comboBox1.Text = "Line";
                StreamReader f = File.OpenText(Directory.GetCurrentDirectory() +
                     Path.DirectorySeparatorChar + "geofencing_centrale" +
                     Path.DirectorySeparatorChar + cbx_harta.Text +
                     Path.DirectorySeparatorChar +
                     cbx_geof.Text + ".lnl");
                // The first line of the .lnl file must parse as a decimal and fall within
                // numericUpDown1's Minimum/Maximum; otherwise decimal.Parse or the Value setter
                // throws.
                this.numericUpDown1.Value = decimal.Parse(f.ReadLine());
                f.Close();
            }
            else
            {
                comboBox1.Text = "Area";
                // Resets the value so a number from a previously previewed Line geofence does not
                // carry over.
                this.numericUpDown1.Value = 0;
            }
        }

        /// <summary>
        /// Converts the point (xx, yy) on the named map into a two-element coordinate array. Each
        /// named map has its own fixed argument set for inv_rototrans, whose result is returned as
        /// is. Other names are handled by the grid formula below or give {0, 0}.
        /// </summary>
        internal double[] latlon_from_xy(double xx, double yy, string harta)
        {
            double[] xy, g;
            // The case labels must match the map names exactly, including case and the
            // run-together spelling such as "BaiaMare", because the same text is used as the
            // folder name and in the index file.
            switch (harta)
            {
                case "Romania":
                    return (inv_rototrans(xx, yy, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S"));
                case "Moldova":
                    return (inv_rototrans(xx, yy, 102600, 169200, 8.5333333, 12.8, 0, 0, 0, "S"));
                case "Austria":
                    return (inv_rototrans(xx, yy, 48600, 170400, 5.333333333, 8.0, 0, 0, 0, "S"));

                case "AlbaIulia":
                    return (inv_rototrans(xx, yy, 84877, 165885.5, 538, 777, 64, 39, 60, "D"));
                case "Arad":
                    return (inv_rototrans(xx, yy, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S"));//corecta
                case "Bacau":
                    return (inv_rototrans(xx, yy, 96871, 167632.4, 519, 755, 31, 0, 0, "D"));//corecta
                case "BaiaMare":
                    return (inv_rototrans(xx, yy, 84871, 171563.5, 472, 700, 0, 0, 0, "S"));
                case "Botosani":
                    return (inv_rototrans(xx, yy, 95970, 171902.4, 569, 847, 8, 0, 0, "D"));
                case "Braila":
                    return (inv_rototrans(xx, yy, 100651, 162989, 376, 535, 90, 22, 0, "D"));
                case "Brasov":
                    return (inv_rototrans(xx, yy, 92194.26, 164303.62, 430, 608, 0, 30, 0, "S"));//corecta
                case "Bucharest":
                    return (inv_rototrans(xx, yy, 93975.2, 159980.48, 141.3, 196.0, 0, 0, 0, "S"));
                case "Buzau":
                    return (inv_rototrans(xx, yy, 96520, 162538, 473, 670, 17, 0, 0, "S"));
                case "Calarasi":
                    return (inv_rototrans(xx, yy, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S"));
                case "Cluj":
                    return (inv_rototrans(xx, yy, 85013, 168348, 238, 348, 2, 0, 0, "S"));//corecta
                case "Constanta":
                    return (inv_rototrans(xx, yy, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S"));
                case "Craiova":
                    return (inv_rototrans(xx, yy, 85672.5, 159550.2, 493, 620, 3, 0, 0, "D"));
                case "Deva":
                    return (inv_rototrans(xx, yy, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S"));
                case "DrobetaTurnuSeverin":
                    return (inv_rototrans(xx, yy, 81575.3, 160669.5, 880, 1190, 0, 30, 0, "D"));
                case "Focsani":
                    return (inv_rototrans(xx, yy, 97860.5, 164509.5, 710, 1017, 0, 0, 0, "S"));
                case "Galati":
                    return (inv_rototrans(xx, yy, 100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S"));
                case "Iasi":
                    return (inv_rototrans(xx, yy, 99320, 169776, 352, 520, 1, 0, 0, "S"));
                case "Medgidia":
                    return (inv_rototrans(xx, yy, 101812.3, 159288.8, 665, 928, 1, 50, 0, "S"));//corecta
                case "MiercureaCiuc":
                    return (inv_rototrans(xx, yy, 92901.6, 166882.8, 469, 680, 0, 40, 0, "S"));
                case "Oradea":
                    return (inv_rototrans(xx, yy, 78980, 169438, 330, 485, 1, 0, 0, "S"));
                case "PiatraNeamt":
                    return (inv_rototrans(xx, yy, 94958, 168947, 536, 785, 1, 25, 0, "S"));
                case "Pitesti":
                    return (inv_rototrans(xx, yy, 89591.8, 161424.6, 269, 379, 0, 0, 0, "S"));
                case "Ploiesti":
                    return (inv_rototrans(xx, yy, 93680.2, 161775, 478, 675, 1, 0, 0, "S"));
                case "Resita":
                    return (inv_rototrans(xx, yy, 78868.5, 163110.89, 376, 535, 1, 50, 0, "D"));//corecta
                case "SatuMare":
                    return (inv_rototrans(xx, yy, 82361, 172021, 527, 785, 1, 0, 0, "D"));
                case "SfantuGheorghe":
                    return (inv_rototrans(xx, yy, 92834.5, 165118.5, 623, 895, 0, 25, 0, "S"));
                case "Sibiu":
                    return (inv_rototrans(xx, yy, 86930.6, 164845.2, 516, 740, 0, 0, 0, "S"));
                case "Suceava":
                    return (inv_rototrans(xx, yy, 94560.9, 171601, 393, 584, 2, 0, 0, "S"));//corecta
                case "Targoviste":
                    return (inv_rototrans(xx, yy, 91672, 161737, 616, 870, 0, 0, 0, "S"));
                case "TarguJiu":
                    return (inv_rototrans(xx, yy, 83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S"));
                case "TarguMures":
                    return (inv_rototrans(xx, yy, 88403, 167559, 413, 600, 1, 45, 0, "D"));
                case "Timisoara":
                    return (inv_rototrans(xx, yy, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S"));//corecta
                case "Tulcea":
                    return (inv_rototrans(xx, yy, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D"));
                case "Vaslui":
                    return (inv_rototrans(xx, yy, 99817, 167894, 1202, 1750, 5, 0, 0, "D"));
                case "Zalau":
                    return (inv_rototrans(xx, yy, 83018, 169870, 676, 995, 2, 0, 0, "S"));
                case "Giurgiu":
                    return (inv_rototrans(xx, yy, 93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S"));

                case "Campina":
                    return (inv_rototrans(xx, yy, 92622.39377, 162466.231, 672.2834375, 671.641791, 0, 0, 0, "S"));
                case "Mangalia":
                    return (inv_rototrans(xx, yy, 102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S"));
                case "RamnicuValcea":
                    return (inv_rototrans(xx, yy, 87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S"));

                case "Alexandria":
                    return (inv_rototrans(xx, yy, 91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S"));
                case "Cernavoda":
                    return (inv_rototrans(xx, yy, 100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S"));
                case "EforieNord":
                    return (inv_rototrans(xx, yy, 103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S"));
                case "EforieSud":
                    return (inv_rototrans(xx, yy, 103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S"));
                case "Navodari":
                    return (inv_rototrans(xx, yy, 102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S"));

                case "Bistrita":
                    return (inv_rototrans(xx, yy, 88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S"));
                case "Babadag":
                    return (inv_rototrans(xx, yy, 103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S"));
            }
            // A name whose second character is '-' is resolved through centru_zona instead of a
            // table entry. Substring(1, 1) needs the name to have at least two characters; a
            // shorter unmatched name throws here.
            if (harta.Substring(1, 1) == "-")
            {

                xy = centru_zona(harta, 1);
                g = new double[2];
                // Each component is an offset from the point returned by centru_zona. For example,
                // xx = 256 and yy = 128 give g[0] = xy[0] - 1 and g[1] = xy[1] + 3, so 128 units
                // of yy make one unit of the first component and 256 units of xx make three units
                // of the second.
                g[0] = xy[0] - (yy / 128);
                g[1] = ((xx * 3 / 256) + xy[1]);
                return g;
            }
            else
            {
                // Any other unknown map returns a fresh array, so both components are 0 and the
                // caller gets no error.
                g = new double[2];
                return g;
            }
        }

        /// <summary>
        /// Runs only when a map name is present. It clears the geofence and vehicle selections,
        /// makes sure the folder tree exists, lists the map's geofences from the index file, then
        /// tells Flash to load the map.
        /// </summary>
        private void cbx_harta_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbx_harta.Text.Length > 0)
            {
                cbx_geof.Items.Clear();
                cbx_geof.Text = "";
                lst_masini.Items.Clear();
                // Creates the root folder first, then the per-map folder, so the later file checks
                // and deletes always have a folder to work in.
                if (!Directory.Exists(Directory.GetCurrentDirectory() +
                    Path.DirectorySeparatorChar + "geofencing_centrale")) Directory.CreateDirectory(Directory.GetCurrentDirectory() +
                    Path.DirectorySeparatorChar + "geofencing_centrale");
                if (!Directory.Exists(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text))
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text);
                if (File.Exists(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "temp" +
                        Path.DirectorySeparatorChar + "geozone_centrale.txt"))
                {
                    StreamReader geoz = File.OpenText(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "temp" +
                        Path.DirectorySeparatorChar + "geozone_centrale.txt");
                    string repet, geoz2;
                    geoz2 = null;
                    // Each line of the index is expected to be name<TAB>map<TAB>third field. For
                    // example, "Zona1\tSibiu\tx" adds "Zona1" when Sibiu is selected.
                    while ((geoz2 = geoz.ReadLine()) != null)
                    {
                        repet = geoz2;
                        string[] zon = repet.Split('\t');
                        // Lines that do not split into exactly three fields are skipped without
                        // notice. A name listed twice for the same map is added twice.
                        if (zon.Length == 3)
                        {
                            if (zon[1] == cbx_harta.Text) cbx_geof.Items.Add(zon[0]);
                        }
                    }
                    geoz.Close();
                }
                // Same Flash signal as load_Click, sent after the list is filled: textul carries
                // the map name and naharta = "gata" starts the load.
                oras = cbx_harta.Text;
                axShockwaveFlash1.SetVariable("_root.textul", cbx_harta.Text);
                axShockwaveFlash1.SetVariable("_root.naharta", "gata");
            }
        }

        /// <summary>
        /// Reloads the selected map in Flash and updates oras without re-reading the geofence index
        /// or clearing any list.
        /// </summary>
        private void load_Click(object sender, System.EventArgs e)
        {
            if (cbx_harta.Text.Length < 1)
            {
                MessageBox.Show("No map selected");
                return;
            }
            oras = cbx_harta.Text;
            axShockwaveFlash1.SetVariable("_root.textul", cbx_harta.Text);
            axShockwaveFlash1.SetVariable("_root.naharta", "gata");
        }

        /// <summary>
        /// Adds the vehicle typed or chosen in cbx_masina to lst_masini. Empty text and names
        /// already in the list are ignored, so each name appears at most once.
        /// </summary>
        private void add_Click(object sender, System.EventArgs e)
        {
            if (cbx_masina.Text.Length == 0) return;//nu este selectat aparatul
            // Equals compares strings by value here because only strings are ever added to the
            // list.
            foreach (object s in lst_masini.Items)
                if (s.Equals(cbx_masina.Text)) return;
            lst_masini.Items.Add(cbx_masina.Text);
        }

        /// <summary>
        /// Removes the selected vehicle, then sets the delete button's enabled state from whatever
        /// selection remains after the removal.
        /// </summary>
        private void del_Click(object sender, System.EventArgs e)
        {
            if (lst_masini.SelectedIndex > -1)
            {
                lst_masini.Items.RemoveAt(lst_masini.SelectedIndex);
                del.Enabled = (lst_masini.SelectedIndex > -1);
            }
        }

        private void cbx_masina_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Enables adding whenever the vehicle combo has any items, whether or not one is
            // selected.
            add.Enabled = (cbx_masina.Items.Count > 0);
        }

        private void lst_masini_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps the delete button in step with the list selection.
            del.Enabled = (lst_masini.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Saving is left to Flash: this method only checks its preconditions and then raises the
        /// sssharta signal.
        /// </summary>
        private void save_Click(object sender, System.EventArgs e)
        {
            // Checks oras, the map last sent to Flash, rather than cbx_harta, so a map must have
            // been loaded, selected or previewed first.
            if (oras.Length < 1)
            {
                MessageBox.Show("No map is loaded");
                return;
            }
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("No geofence is selected");
                return;
            }
            axShockwaveFlash1.SetVariable("_root.sssharta", "gata");
        }

        /// <summary>
        /// Deletes the selected geofence. Its ids are looked up, delete requests are posted to up
        /// to two servers, and the local files are removed only if a reply contains "R:DA".
        /// </summary>
        private void delete_Click(object sender, System.EventArgs e)
        {
            if (cbx_harta.Text.Length < 1)
            {
                MessageBox.Show("No map selected!");
                return;
            }
            if (cbx_geof.Text.Length < 1)
            {
                MessageBox.Show("No geofence selected!");
                return;
            }
            string timestamp = "";
            if (File.Exists(Directory.GetCurrentDirectory() +
                Path.DirectorySeparatorChar + "geofencing_centrale" +
                Path.DirectorySeparatorChar + cbx_harta.Text +
                Path.DirectorySeparatorChar +
                cbx_geof.Text + ".txt"))
            {
                // Only fields 0, 2, 3 and 5 of the returned array are used: fields 0 and 2 for the
                // server at pb[1], and fields 3 and 5 for server_selnodex.
                string[] id = getidzona(cbx_geof.Text, cbx_harta.Text);
                // A server is contacted only if its flag field is "1" and its id parses as a
                // number greater than 0. A non-numeric id makes int.Parse throw.
                if (id[2] == "1" && int.Parse(id[0]) > 0)
                {
                    //sterg geozona de pe serverul Sibiu
                    timestamp = "SC:" + postPage(pb[1] + "/central/delgeozona.php", "idz=" + id[0]);
                }
                // The second reply is appended after a ",SP:" prefix. If only this server is
                // contacted, the string starts with a comma.
                if (id[5] == "1" && int.Parse(id[3]) > 0)
                {
                    //sterg geozona de pe serverul pb
                    timestamp = timestamp + ",SP:" + postPage(server_selnodex + "/central/delgeozona.php", "idz=" + id[3]);
                }
                // One "R:DA" anywhere is enough. For example, "SC:R:DA,SP:R:NU" still passes, so
                // the local files go even if the other server refused. If neither server was
                // contacted, timestamp stays empty and the error message is shown.
                if (timestamp.IndexOf("R:DA") >= 0)
                {
                    // File.Delete does not throw when a file is missing, so .txt, .mas and .tif
                    // are removed without checking first. The .lnl file is checked anyway.
                    File.Delete(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text +
                        Path.DirectorySeparatorChar +
                        cbx_geof.Text + ".txt");
                    File.Delete(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text +
                        Path.DirectorySeparatorChar +
                        cbx_geof.Text + ".mas");
                    File.Delete(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text +
                        Path.DirectorySeparatorChar +
                        cbx_geof.Text + ".tif");
                    if (File.Exists( Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text +
                        Path.DirectorySeparatorChar +
                        cbx_geof.Text + ".lnl")) File.Delete(Directory.GetCurrentDirectory() +
                        Path.DirectorySeparatorChar + "geofencing_centrale" +
                        Path.DirectorySeparatorChar + cbx_harta.Text +
                        Path.DirectorySeparatorChar +
                        cbx_geof.Text + ".lnl");
                    // Tells Flash to remove the geofence from the map once the files are gone.
                    axShockwaveFlash1.SetVariable("_root.delharta", "sterge");
                    // The combo box is hidden while the entry is removed and its selection is
                    // reset, then shown again, and the vehicle list is cleared because it belonged
                    // to the deleted geofence.
                    cbx_geof.Visible = false;
                    cbx_geof.Items.Remove(cbx_geof.SelectedItem);
                    cbx_geof.SelectedIndex = -1;
                    cbx_geof.Visible = true;
                    lst_masini.Items.Clear();
                }
                else
                    MessageBox.Show("Eroare de comunicare cu serverele centrale!");
            }
            else
            {
                MessageBox.Show("There is no saved geofence with this name on this map!");
                return;
            }
        }
        /// <summary>
        /// Closes the form.
        /// </summary>
        private void close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
