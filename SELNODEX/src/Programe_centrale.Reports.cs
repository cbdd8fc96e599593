/*
 * Handles three button actions for per-day route sheets. Each sheet is a tab-separated text file
 * under points/fp_centrale in the working directory, named by the date as formatted by
 * parinte.DateToStringMySQL. One action deletes a day on the remote servers and then locally. The
 * other two first try to download the day's file from a remote base, which is pb[1] when non-empty
 * and server_selnodex otherwise. One then lists the file's rows in a rapfp_centrale dialog; the
 * other renders an HTML printout that joins each row with its program file from
 * points/programe_centrale. Every path is rebuilt from date_fp or date_genfp at each use, so the
 * picker value must not change while a handler runs.
 */
namespace SELNODEX
{
    using Joaqs.UI;
    using System;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;

    public partial class Programe_centrale : Form
    {
        /// <summary>
        /// Deletes the day chosen in date_fp, after the user confirms. If no local file exists for
        /// that day, no server is contacted and the UI is still reset with the success message.
        /// </summary>
        private void xpButton64_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Vreti intr-adevar sa stergeti aceasta zi?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string str;
                string[] textArray1 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_fp.Value), ".txt" };
                if (File.Exists(string.Concat(textArray1)))
                {
                    str = "";
                    // The reply from pb[1] is added only when pb[1] is non-empty. The
                    // server_selnodex reply is always added after it. Both requests post
                    // "fp=<date>" to /central/delfp.php.
                    if (this.pb[1].Length > 0)
                    {
                        str = "SC:" + this.postPage(this.pb[1] + "/central/delfp.php", "fp=" + this.parinte.DateToStringMySQL(this.date_fp.Value));
                    }
                    str = str + ",SP:" + this.postPage(this.server_selnodex + "/central/delfp.php", "fp=" + this.parinte.DateToStringMySQL(this.date_fp.Value));
                    // The replies are joined as "SC:<reply>,SP:<reply>", so the check passes when
                    // either reply contains "R:DA". For example, "SC:x,SP:R:DA" passes and the
                    // local file is deleted.
                    if (str.IndexOf("R:DA") >= 0)
                    {
                        string[] textArray2 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_fp.Value), ".txt" };
                        File.Delete(string.Concat(textArray2));
                    }
                    else
                    {
                        // Returning here keeps the local file, the picker value, xpButton65's text
                        // and the picker's enabled state as they were.
                        MessageBox.Show("Eroare de comunicare cu serverele centrale!");
                        return;
                    }
                }
                // After a deletion, the picker is set back to today and unlocked for a new
                // selection, and xpButton65 reads "Sel" again.
                this.date_fp.Value = DateTime.Now;
                this.xpButton65.Text = "Sel";
                this.date_fp.Enabled = true;
                MessageBox.Show("Ziua a fost stearsa");
            }
        }

        /// <summary>
        /// Shows the route sheet for the day in date_genfp as a list in a rapfp_centrale dialog.
        /// </summary>
        private void xpButton69_Click(object sender, EventArgs e)
        {
            string[] textArray1 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale" };
            // If the folder is missing, it is created and the user is told there is no sheet. No
            // download is tried in that case, so the first click on a fresh install never fetches
            // from a server.
            if (Directory.Exists(string.Concat(textArray1)))
            {
                WebClient client = new WebClient();
                // A download replaces the local copy. The empty catch ignores any download
                // failure, so an older local file, if present, is shown instead.
                try
                {
                    if (this.pb[1].Length > 0)
                    {
                        string[] textArray2 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                        // The URL has the form <base>/central/upload/fp/<date>.txt, and the file
                        // is saved under the same local name the later checks use.
                        client.DownloadFile(this.pb[1] + "/central/upload/fp/" + this.parinte.DateToStringMySQL(this.date_genfp.Value) + ".txt", string.Concat(textArray2));
                    }
                    else
                    {
                        string[] textArray3 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                        client.DownloadFile(this.server_selnodex + "/central/upload/fp/" + this.parinte.DateToStringMySQL(this.date_genfp.Value) + ".txt", string.Concat(textArray3));
                    }
                }
                catch
                {
                }
                string[] textArray4 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                // Existence is checked after the download attempt, so this covers both a fresh
                // download and a file that was already there.
                if (File.Exists(string.Concat(textArray4)))
                {
                    rapfp_centrale rapfp_centrale1 = new rapfp_centrale(this);
                    // All three lists are emptied, but this handler fills only def_fp.
                    rapfp_centrale1.def_fp.Items.Clear();
                    rapfp_centrale1.def_stat.Items.Clear();
                    rapfp_centrale1.def_progs.Items.Clear();
                    rapfp_centrale1.day.Text = this.parinte.DateToStringMySQL(this.date_genfp.Value);
                    string[] textArray5 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                    StreamReader reader = File.OpenText(string.Concat(textArray5));
                    // The loop reads one line per pass and stops at end of file. The trailing str
                    // = null has no effect on the loop.
                    for (string str = null; (str = reader.ReadLine()) != null; str = null)
                    {
                        char[] separator = new char[] { '\t' };
                        string[] strArray = str.Split(separator);
                        // Only the first five tab fields become columns, and any extra fields are
                        // dropped. A line with fewer than five fields throws
                        // IndexOutOfRangeException, which is not caught here.
                        string[] items = new string[] { strArray[0], strArray[1], strArray[2], strArray[3], strArray[4] };
                        rapfp_centrale1.def_fp.Items.Add(new ListViewItem(items));
                    }
                    reader.Close();
                    // The dialog is modal, so the handler waits here until the user closes it.
                    rapfp_centrale1.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
                }
            }
            else
            {
                string[] textArray7 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale" };
                Directory.CreateDirectory(string.Concat(textArray7));
                MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
            }
        }

        /// <summary>
        /// Builds a printable HTML program sheet for the day in date_genfp and opens it in a help
        /// window. The download and fallback steps are the same as in xpButton69_Click.
        /// </summary>
        private void xpButton71_Click(object sender, EventArgs e)
        {
            string[] textArray1 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale" };
            if (Directory.Exists(string.Concat(textArray1)))
            {
                WebClient client = new WebClient();
                try
                {
                    if (this.pb[1].Length > 0)
                    {
                        string[] textArray2 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                        client.DownloadFile(this.pb[1] + "/central/upload/fp/" + this.parinte.DateToStringMySQL(this.date_genfp.Value) + ".txt", string.Concat(textArray2));
                    }
                    else
                    {
                        string[] textArray3 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                        client.DownloadFile(this.server_selnodex + "/central/upload/fp/" + this.parinte.DateToStringMySQL(this.date_genfp.Value) + ".txt", string.Concat(textArray3));
                    }
                }
                catch
                {
                }
                string[] textArray4 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), this.parinte.DateToStringMySQL(this.date_genfp.Value), ".txt" };
                if (File.Exists(string.Concat(textArray4)))
                {
                    string str = this.parinte.DateToStringMySQL(this.date_genfp.Value);
                    // Output always goes to temp/programare_programe.html, overwriting the
                    // previous run. File.CreateText needs the temp folder to exist already; this
                    // code does not create it.
                    string[] textArray5 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "temp", Path.DirectorySeparatorChar.ToString(), "programare_programe.html" };
                    using (StreamWriter writer = File.CreateText(string.Concat(textArray5)))
                    {
                        // setpagelang is given each label text with index_limbaj, and its result
                        // is written as the heading.
                        string[] textArray6 = new string[] { "<html><head><title>", this.setpagelang("Programare", this.index_limbaj), "</title></head><body><br><br><br><center>", this.setpagelang("Programare", this.index_limbaj), "<br>", str, "</center>" };
                        writer.Write(string.Concat(textArray6));
                        writer.Flush();
                        string[] textArray7 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale", Path.DirectorySeparatorChar.ToString(), str, ".txt" };
                        StreamReader reader = File.OpenText(string.Concat(textArray7));
                        // Each route-sheet line produces one section: a heading, its details and a
                        // table of its program's stops.
                        for (string str2 = null; (str2 = reader.ReadLine()) != null; str2 = null)
                        {
                            char[] separator = new char[] { '\t' };
                            string[] strArray = str2.Split(separator);
                            // The five fields are used as program, vehicle, geofencing, and
                            // interval start and end. A line with fewer than five fields throws.
                            // "page-break-before: always" starts each program on a new printed
                            // page.
                            string[] textArray8 = new string[] { 
                                "<p style=\"text-align: 'center'; font: '16pt'; courier; color: 'blue';page-break-before: always\">", this.setpagelang("Program", this.index_limbaj), ": ", strArray[0], " ", this.setpagelang("din", this.index_limbaj), " ", str, "</p>", this.setpagelang("Masina", this.index_limbaj), ": ", strArray[1], "<br>", this.setpagelang("Geofencing", this.index_limbaj), ": ", strArray[2], "<br>", this.setpagelang("Interval orar", this.index_limbaj), ": ", strArray[3], " <-> ", strArray[4], "<br><table border='1' cellspacing='0' cellpadding='0'><tr><th>", 
                                this.setpagelang("Obiectiv", this.index_limbaj), "</th><th>", this.setpagelang("Adresa", this.index_limbaj), "</th><th>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;", this.setpagelang("Actiune", this.index_limbaj), "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th><th>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;", this.setpagelang("Observatii", this.index_limbaj), "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</th></tr>"
                             };
                            writer.Write(string.Concat(textArray8));
                            writer.Flush();
                            // Field 0 also names the program file,
                            // points/programe_centrale/<field0>.txt.
                            string[] textArray9 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "programe_centrale", Path.DirectorySeparatorChar.ToString(), strArray[0], ".txt" };
                            // The trailing separator stops a sibling folder such as
                            // "programe_centrale2" from passing the prefix test below.
                            string progDir = Path.GetFullPath(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar.ToString() + "points" + Path.DirectorySeparatorChar.ToString() + "programe_centrale") + Path.DirectorySeparatorChar.ToString();
                            string progFile = Path.GetFullPath(string.Concat(textArray9));
                            // Only files whose full path resolves inside the programe_centrale
                            // folder are opened. For any other value the table keeps just its
                            // header row. A name inside the folder that has no file makes
                            // File.OpenText throw.
                            if (progFile.StartsWith(progDir, StringComparison.OrdinalIgnoreCase))
                            {
                                StreamReader reader2 = File.OpenText(progFile);
                                for (string str3 = null; (str3 = reader2.ReadLine()) != null; str3 = null)
                                {
                                    char[] chArray3 = new char[] { '\t' };
                                    string[] strArray2 = str3.Split(chArray3);
                                    // Columns 0 and 2 of each program line fill the objective and
                                    // address cells, and column 1 is not used. The action and
                                    // observation cells are written empty.
                                    string[] textArray10 = new string[] { "<tr><td><p style=\"text-align: 'left'; font: '10pt'; courier; color: 'red'\">", strArray2[0], "</p></td><td><p style=\"text-align: 'left'; font: '10pt'; courier; color: 'green'\">", strArray2[2], "</p></td><td>&nbsp;</td><td>&nbsp;</td></tr>" };
                                    writer.Write(string.Concat(textArray10));
                                    writer.Flush();
                                }
                                reader2.Close();
                            }
                            // The table is closed for every program, including those with no rows
                            // or no readable file.
                            writer.Write("</table>");
                            writer.Flush();
                        }
                        reader.Close();
                        writer.Write("</body></html>");
                        writer.Flush();
                        // Close is followed by the using block's Dispose, and calling Dispose on
                        // an already closed writer does nothing.
                        writer.Close();
                    }
                    string[] textArray11 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "temp", Path.DirectorySeparatorChar.ToString(), "programare_programe.html" };
                    string sFilter = string.Concat(textArray11);
                    // The help window is opened on the generated file and shown without blocking,
                    // with xpButton1 and xpButton2 hidden.
                    help help1 = new help(sFilter, null, null);
                    help1.xpButton1.Visible = false;
                    help1.xpButton2.Visible = false;
                    help1.Show();
                }
                else
                {
                    MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
                }
            }
            else
            {
                // As in xpButton69_Click, a missing folder is created and reported as no sheet,
                // without any download attempt.
                string[] textArray13 = new string[] { Directory.GetCurrentDirectory(), Path.DirectorySeparatorChar.ToString(), "points", Path.DirectorySeparatorChar.ToString(), "fp_centrale" };
                Directory.CreateDirectory(string.Concat(textArray13));
                MessageBox.Show("Nu exista foaie de parcurs definita pentru aceasta zi");
            }
        }
    }
}
