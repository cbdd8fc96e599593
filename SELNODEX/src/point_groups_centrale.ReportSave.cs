/*
 * Handles three actions of point_groups_centrale: exporting points_list as an HTML table file,
 * showing a help message, and downloading the point file of the chosen group from a central
 * server. Export headers are translated through setpagelang with index_limbaj, while row cells are
 * copied as they appear in the list view.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace SELNODEX
{
    public partial class point_groups_centrale : Form
    {
        /// <summary>
        /// Writes one header row of five translated titles, then one row per list item from its
        /// first five subitems, then closes the table.
        /// </summary>
        private void points_save_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "html files (*.html)|*.html|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 preselects the "All files" entry.
            saveFileDialog1.FilterIndex = 2;
            saveFileDialog1.RestoreDirectory = true;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (saveFileDialog1.FileName.Length > 0)
                {
                    // CreateText creates the file or overwrites an existing one.
                    using (StreamWriter sw = System.IO.File.CreateText(saveFileDialog1.FileName))
                    {
                        sw.Write("<html><body><table border='1'><tr><th>"+setpagelang("Punct", index_limbaj) + "</th><th>"+setpagelang("Harta", index_limbaj)+"</th><th>"+setpagelang("Adresa", index_limbaj)+"</th><th>"+setpagelang("Vizite", index_limbaj)+"</th><th>"+setpagelang("Stationare", index_limbaj)+"</th></tr>");
                        sw.Flush();
                        for (int i = 0; i < points_list.Items.Count; i++)
                        {
                            // In the fifth column, each '~' becomes a line break, so "a~b" shows
                            // as two lines in one cell.
                            sw.Write("<tr><td>" + points_list.Items[i].SubItems[0].Text + "</td><td>" + points_list.Items[i].SubItems[1].Text + "</td><td>" + points_list.Items[i].SubItems[2].Text + "</td><td>" + points_list.Items[i].SubItems[3].Text + "</td><td>" + points_list.Items[i].SubItems[4].Text.Replace("~", "<br>") + "</td></tr>");
                            sw.Flush();
                        }
                        sw.Write("</table></body></html>");
                        sw.Flush();
                        sw.Close();
                    }
                    MessageBox.Show("Datele au fost salvate");

                }
                else
                {
                    MessageBox.Show("Nu ati ales nici un nume pentru fisierul in care vor fi salvate datele");
                }
            }
        }

        /// <summary>
        /// Help button: it explains in a message box that the module works only for days whose data
        /// was loaded locally and whose conflicts were generated.
        /// </summary>
        private void xpButton45_Click(object sender, EventArgs e)
        {
            MessageBox.Show("\tAcest modul functioneaza doar pentru zilele pentru care au fost incarcate local datele de pe server si au fost generate conflictele\r\n\tPentru a vedea ce face fiecare buton dati click dreapta pe acesta.");
        }

        /// <summary>
        /// Picking a group downloads its point file from the first server when pgroup[1] is "1",
        /// otherwise from server_selnodex when pgroup[3] is "1", and saves it under
        /// points/central_points as "&lt;group name&gt;.txt", overwriting any earlier copy.
        /// </summary>
        private void points_group_SelectedIndexChanged(object sender, EventArgs e)
        {
            WebClient myWebClient = new WebClient();
            string[] pgroup = getidgrup(points_group.Text);
            // DownloadFile throws on a network or HTTP error; that error is caught here and
            // reported with the same message as the check below.
            try
            {
                if (pgroup[1] == "1") myWebClient.DownloadFile(pb[1] + "/central/upload/grupuri/" + pgroup[0] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "central_points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
                else if (pgroup[3] == "1") myWebClient.DownloadFile(server_selnodex + "/central/upload/grupuri/" + pgroup[2] + ".txt", Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "central_points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
            }
            catch (WebException)
            {
                MessageBox.Show("Eroare de comunicare cu serverele centrale");
                return;
            }
            // This runs after the download attempt. The error is shown when neither id is a
            // positive number; for example, pgroup[0] "" with pgroup[2] "0" shows the message.
            if ((pgroup[0].Length == 0 || Int32.Parse(pgroup[0]) <= 0) && (pgroup[2].Length == 0 || Int32.Parse(pgroup[2]) <= 0))
            {
                MessageBox.Show("Eroare de comunicare cu serverele centrale");
            }
        }
    }
}
