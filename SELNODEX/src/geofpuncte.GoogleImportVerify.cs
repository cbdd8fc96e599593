/*
 * Five button handlers of the geofpuncte form. xpButton3 groups the points in listView1 by the
 * types in lst_tip and writes them into gtext as nested KML folders. It then saves them to
 * goog/puncte.kml under the current directory and tries to open that file in Google Earth.
 * xpButton4 and xpButton7 fill the Import and adresa dialogs, from local text files or from two
 * server downloads, before showing them, and xpButton5 opens verpuncte. xpButton6 reads firma from
 * firma.txt and passes it to geofpunctecentrale. gtext is a shared buffer that each handler
 * overwrites, and the firma value that xpButton6 sets also names the outer KML folder in
 * xpButton3.
 */
namespace SELNODEX
{
    public partial class geofpuncte : System.Windows.Forms.Form
    {
        /// <summary>
        /// Works in two passes: it first builds one text line per type, then parses those lines
        /// back into KML placemarks.
        /// </summary>
        private void xpButton3_Click(object sender, System.EventArgs e)
        {
            /*trebuie sa i le dau in ordinea si in grupurile tip puncte*/
            string aux = ""; int j; int k; int i; string[] file; string lat; string lon;
            // Each aux line has the form "Tip <type>(<count>)<lst_tip column 1>", followed by six
            // tab-separated fields per matching point. For example, type "A" with column 1 "x" and
            // two points gives "Tip A(2)x" plus 12 fields, 13 in all.
            for (i = 0; i < lst_tip.Items.Count; i++)
            {
                aux = aux + (aux.Length > 0 ? "\n" : "") + "Tip " + lst_tip.Items[i].SubItems[0].Text;
                string aux2 = ""; j = 0;
                for (k = 0; k < listView1.Items.Count; k++)
                {
                    // A point belongs to a type only when its column 8 equals the type's column 0
                    // exactly, so points that match no type are left out of the KML.
                    if (listView1.Items[k].SubItems[8].Text == lst_tip.Items[i].SubItems[0].Text)
                    {
                        // Copies list columns 0, 2, 5, 6, 9 and 10, which become the two
                        // description lines, d=, t= and the two coordinates below.
                        aux2 = aux2 + "\t" + listView1.Items[k].SubItems[0].Text + "\t" + listView1.Items[k].SubItems[2].Text + "\t" + listView1.Items[k].SubItems[5].Text + "\t" + listView1.Items[k].SubItems[6].Text + "\t" + listView1.Items[k].SubItems[9].Text + "\t" + listView1.Items[k].SubItems[10].Text;
                        j++;
                    }
                }
                aux = aux + "(" + j + ")" + lst_tip.Items[i].SubItems[1].Text + aux2;
            }
            // Assigning Text rather than appending discards whatever gtext held before, such as
            // lists downloaded by xpButton7.
            this.gtext.Text = "<Folder><name>Points " + firma + "</name><open>1</open>";

            // When lst_tip is empty, aux is empty and the split still yields one empty line, which
            // produces a single folder with an empty name and no placemarks.
            foreach (string s2 in aux.Split('\n'))
            {
                file = s2.Split('\t');
                // The text after the last ")" is lst_tip column 1 and is used as the icon file
                // name. file[0] is then cut back to "Tip A(2)" to serve as the folder name.
                string markername = file[0].Substring(file[0].LastIndexOf(")") + 1);
                file[0] = file[0].Substring(0, file[0].LastIndexOf(")") + 1);
                this.gtext.AppendText("<Folder>\n<name>" + file[0] + "</name>\n<open>1</open>\n");
                /*adun punctele*/for (int l = 0; l < (file.Length - 1) / 6; l++)
                {
                    // (file.Length - 1) / 6 is the point count: 13 fields give 2, and any leftover
                    // fields are ignored.
                    try
                    {
                        // The sixth and seventh fields (list columns 9 and 10) hold coordinates in
                        // seconds of arc; dividing by 3600 gives decimal degrees, e.g. 93600
                        // becomes 26. They are parsed in the current culture, as they were written,
                        // and written to the KML with a decimal point.
                        lat = System.Math.Round((double.Parse(file[1 + 6 * l + 4])) / (3600.000), 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        lon = System.Math.Round((double.Parse(file[1 + 6 * l + 5])) / (3600.000), 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // Placemark names restart at P1 in each folder. KML coordinates list
                        // longitude before latitude, and the icon path is built from the current
                        // directory with its backslashes turned into forward slashes.
                        this.gtext.AppendText("<Placemark>\n<name>P" + (l + 1) + "</name>\n<description><![CDATA[" + file[1 + 6 * l] + "<br>" + file[1 + 6 * l + 1] + "<br>d=" + file[1 + 6 * l + 2] + ";t=" + file[1 + 6 * l + 3] + "]]></description>" +
                            "\n<LookAt>\n<longitude>" + lon + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n" +
                            "<Style><IconStyle><Icon><href>" + System.IO.Directory.GetCurrentDirectory().Replace("\\", "/") + "/image/GIF/" + markername + ".gif</href></Icon></IconStyle></Style><Point><coordinates>" + lon + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n"
                        );
                    }
                    catch
                    {
                        // When a coordinate fails to parse, this shows the point's first field and
                        // both raw coordinates, then returns before puncte.kml is written or
                        // Google Earth is started.
                        System.Windows.Forms.MessageBox.Show(file[1 + 6 * l] + ";" + file[1 + 6 * l + 4] + ";" + file[1 + 6 * l + 5]);
                        return;
                    }
                }
                // A type with no matching points still gets its own empty folder.
                this.gtext.AppendText("</Folder>\n");


            }
            this.gtext.AppendText("</Folder>");
            // Any earlier puncte.kml is deleted before saving; the goog directory itself is not
            // created here.
            if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml"))
            {
                System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml");
            }
            // PlainText writes the markup exactly as built, not as RTF.
            this.gtext.SaveFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml", System.Windows.Forms.RichTextBoxStreamType.PlainText);

            System.Diagnostics.Process ggg = new System.Diagnostics.Process();
            // Tries three install locations in turn, and each failed Start falls through to the
            // next. The message appears only after the third attempt fails. The file path is
            // quoted so that spaces in the current directory stay within one argument.
            try
            {
                ggg.StartInfo.FileName = "C:\\Program Files\\Google\\Google Earth\\client\\googleearth.exe";
                ggg.StartInfo.Arguments = "\"" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml" + "\"";
                ggg.Start();
            }
            catch
            {
                try
                {
                    ggg.StartInfo.FileName = "C:\\Program Files\\Google\\Google Earth\\GoogleEarth.exe";
                    ggg.StartInfo.Arguments = "\"" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml" + "\"";
                    ggg.Start();
                }
                catch
                {
                    try
                    {
                        ggg.StartInfo.FileName = "C:\\Program Files (x86)\\Google\\Google Earth\\client\\googleearth.exe";
                        ggg.StartInfo.Arguments = "\"" + System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "goog" + System.IO.Path.DirectorySeparatorChar + "puncte.kml" + "\"";
                        ggg.Start();
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Nu aveti instalat programul GoogleEarth sau nu ati facut instalarea standard a acestuia");
                    }
                }
            }
        }

        private void xpButton4_Click(object sender, System.EventArgs e)
        {
            Import lfg = new Import(this);
            // Any exception ends the method silently, so the dialog is not shown if filling it
            // fails.
            try
            {
                // Each line of masini.txt becomes one item of lfg.masina. A missing file only
                // shows a message, and the dialog is still filled and shown.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "masini.txt"))
                {
                    System.IO.StreamReader fgh = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "masini.txt");
                    string text = null;
                    while ((text = fgh.ReadLine()) != null)
                        lfg.masina.Items.Add(text);
                    fgh.Close();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("The masini.txt file was unauthorised moved, removed or renamed!");
                }
                for (int i = 0; i < this.tippunct.Items.Count; i++)
                {
                    lfg.tip_punct.Items.Add(this.tippunct.Items[i].ToString());
                }
                if (System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import"))
                {
                    System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import");
                    // Lists only .txt files whose name without the extension splits on '~' into
                    // exactly three pieces. For example, "a~b~c.txt" appears as "a~b~c", while
                    // "a~b.txt" is skipped.
                    foreach (System.IO.FileInfo finfo in d.GetFiles("*.txt"))
                    {
                        string fname = finfo.Name.Substring(0, finfo.Name.Length - 4);
                        if (fname.Split('~').Length == 3)
                        {
                            lfg.fise.Items.Add(finfo.Name.Substring(0, finfo.Name.Length - 4));
                        }
                    }
                }
                else
                {
                    // When import does not exist it is created, and fise stays empty.
                    System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "import");
                }
                lfg.tip_strada.Text = "Str.";
                lfg.ShowDialog();
            }
            catch
            {

            }
        }

        private void xpButton5_Click(object sender, System.EventArgs e)
        {
            // Opens verpuncte modally with this form passed in.
            verpuncte vez = new verpuncte(this);
            vez.ShowDialog();
        }

        private void xpButton6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Without firma.txt, firma keeps its current value.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "firma.txt"))
                {
                    System.IO.StreamReader fgh = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "firma.txt");
                    string text = null;
                    // firma takes the part of the first line after its first tab, so "7\tABC"
                    // gives "ABC". With no tab, IndexOf returns -1 and the whole line is kept.
                    if ((text = fgh.ReadLine()) != null)
                        firma = text.Substring(text.IndexOf('\t') + 1);
                    fgh.Close();

                }
                geofpunctecentrale geofpc = new geofpunctecentrale(upsloggeofpuncte, firma, this);
                // Shown modelessly with Show, unlike the other dialogs here. Any exception text is
                // shown in a message box.
                geofpc.Show();
            }
            catch (System.Exception eee) { System.Windows.Forms.MessageBox.Show(eee.ToString()); return; }
        }
        private void xpButton7_Click(object sender, System.EventArgs e)
        {
            // A county has to be selected because its text is sent as the judet parameter of both
            // requests.
            if (judet.SelectedIndex < 0)
            {
                System.Windows.Forms.MessageBox.Show("Alegeti mai intai judetul!");
                return;
            }
            // Field 2 of the tab-separated upsloggeofpuncte is the host for the first download and
            // is passed to the adresa dialog as f.server.
            string[] ups = upsloggeofpuncte.Split('\t');
            System.Net.WebClient wc;
            try
            {
                wc = new System.Net.WebClient();
                // Both downloads are saved under temp in the current directory and read back
                // through gtext. A failure in either the request or the file write ends in the
                // catch.
                wc.DownloadFile("http://" + ups[2] + "/gps/codloco.php?judet=" + judet.Text, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "codloco.txt");
                wc.Dispose();
            }
            catch (System.Exception fdd)
            {
                string cutare;
                // Cuts the exception text from after " in " up to the last backslash, leaving only
                // the file name in the shown message; without a backslash after " in ", the text is shown whole.
                cutare = fdd.ToString();
                if (cutare.LastIndexOf(" in ") >= 0 && cutare.LastIndexOf("\\") >= cutare.LastIndexOf(" in ") + 4)
                    cutare = cutare.Remove(cutare.LastIndexOf(" in ") + 4, cutare.LastIndexOf("\\") - cutare.LastIndexOf(" in ") - 3);
                System.Windows.Forms.MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + cutare);
                return;
            }
            gtext.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "codloco.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
            // A response that contains "Errors" anywhere is treated as a database error and shown
            // without the "Errors:" label.
            if (gtext.Text.IndexOf("Errors") >= 0)
            {
                System.Windows.Forms.MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + gtext.Text.Replace("Errors:", ""));
                return;
            }
            // Records are separated by "<>", and raw line breaks here also split records. For
            // example, "A<>B<>" gives "A" and "B" once the trailing newline is trimmed.
            string[] aux = gtext.Text.Replace("<>", "\n").Trim('\n').Split('\n');

            gtext.Text = "";
            //iau localitatile valabile in judet
            try
            {
                wc = new System.Net.WebClient();
                // The second list comes from a fixed host rather than from ups[2].
                wc.DownloadFile("http://www.selnodex.example/demo/coordloco.php?judet=" + judet.Text, System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "coordloco.txt");
            }
            catch (System.Exception fdd)
            {
                string cutare;
                cutare = fdd.ToString();
                // Trims the exception text the same way as for the first download.
                if (cutare.LastIndexOf(" in ") >= 0 && cutare.LastIndexOf("\\") >= cutare.LastIndexOf(" in ") + 4)
                    cutare = cutare.Remove(cutare.LastIndexOf(" in ") + 4, cutare.LastIndexOf("\\") - cutare.LastIndexOf(" in ") - 3);
                System.Windows.Forms.MessageBox.Show("Server sau pagina indisponibila\n  Eroare:\r\n\r\n" + cutare);
                return;
            }
            gtext.LoadFile(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "coordloco.txt", System.Windows.Forms.RichTextBoxStreamType.PlainText);
            if (gtext.Text.IndexOf("Errors") >= 0)
            {
                System.Windows.Forms.MessageBox.Show("Eroare de comunicare cu baza de date\r\n\tEroare:\r\n\r\n" + gtext.Text.Replace("Errors:", ""));
                return;
            }
            // Unlike the first list, line breaks are removed before "<>" becomes the separator, so
            // a record broken across lines stays whole: "A\nB<>C<>" gives "AB" and "C".
            string[] localins = gtext.Text.Replace("\n", "").Replace("<>", "\n").Trim('\n').Split('\n');
            // The adresa dialog gets the county in both judet fields, the server host, its title
            // from this form's adresa control, and cineeparinte "1", all before ShowDialog.
            adresa f = new adresa(this, null, null);
            f.judet.Text = judet.Text; f.server = ups[2];
            f.Text = this.adresa.Text;
            f.judet2.Text = judet.Text;
            f.cineeparinte = "1";
            f.localitati.Items.Clear();
            // Items are trimmed, so spaces or a carriage return around a record do not reach the
            // lists.
            for (int i = 0; i < aux.Length; i++)
            {
                f.localitati.Items.Add(aux[i].Trim());
            }

            f.localitati2.Items.Clear();
            for (int i = 0; i < localins.Length; i++)
            {
                f.localitati2.Items.Add(localins[i].Trim());
            }
            f.ShowDialog();
        }
    }
}
