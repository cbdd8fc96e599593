/*
 * Looks up geofence zones and groups by name on two central servers, pb[1] and server_selnodex,
 * and moves zone files between them and the local geofencing_centrale/<map>/<zone> folder. Each
 * lookup posts to the same getidzona.php or getidgrup.php path on both servers and reads the id
 * from the first parenthesised part of the reply. Picking a zone calls getgeozona, which may
 * download the files, then fills lst_masini from the .mas file and sets line or area mode. Sending
 * rewrites that .mas file from the list, and uploads a copy to each server that returned a
 * positive id. xpButton7_Click builds an XML file of client entries and passes its path to the
 * Flash control.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class geof_centrale : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns six slots: 0–2 come from the pb[1] server and 3–5 from server_selnodex. Each
        /// triple is id, flag and status, where status "1" means a parenthesised reply was parsed,
        /// "0" means there was none, "-1" means pb[1] is empty and "-2" means an exception.
        /// </summary>
        internal string[] getgeozona(string denzona, string harta)
        {
            // The slots start as null. The catch reads a null slot 2 as a sign that the first
            // server's block never finished.
            string[] detalii = new string[6];
            // One try covers both servers. An exception at the second server keeps whatever the
            // first server's slots already hold.
            try {
                    //Genereaza id
                    if (pb[1].Length > 0) {
                        // The six parts are joined into one form body. For example, zone "Z1", map
                        // "M" and firma "F" give "nume=Z1&harta=M&firma=F".
                        string[] content = new string[6];
                        content[0] = "nume=";
                        content[1] = denzona;
                        content[2] = "&harta=";
                        content[3] = harta;
                        content[4] = "&firma=";
                        content[5] = firma;

                        string p = postPage(pb[1] + "/central/getidzona.php", string.Concat(content));
                        // A reply counts only if it has a "(" and the first ")" comes after it. A
                        // reply like "a)b(1,1)" fails this check, because IndexOf finds the
                        // earlier ")".
                        if (p.IndexOf("(") >= 0 && p.IndexOf(")") > p.IndexOf("(")) {
                            // The text between the brackets is split on commas. For the reply
                            // "ok(12,1)", "(" is at 2 and ")" is at 7, so Substring(3, 4) gives
                            // "12,1", which splits into ["12","1"].
                            string[] idzona = p.Substring(p.IndexOf("(") + 1, p.IndexOf(")") - p.IndexOf("(") - 1).Split(new char[] { ',' });
                            // A non-numeric id makes int.Parse throw, and the catch marks both
                            // triples "-2". An id of 0 or less skips the downloads, but the slots
                            // still get status "1".
                            if (int.Parse(idzona[0]) > 0) {
                                System.Net.WebClient webClient = new System.Net.WebClient();
                                // Local files are named after the zone name, not the server id,
                                // and DownloadFile replaces any file already at that path.
                                webClient.DownloadFile(pb[1] + "/central/upload/geozone/" + idzona[0] + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".mas");
                                webClient.DownloadFile(pb[1] + "/central/upload/geozone/" + idzona[0] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".txt");
                                webClient.DownloadFile(pb[1] + "/central/upload/geozone/" + idzona[0] + ".tif", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".tif");
                                // The .lnl file is fetched only when the second field is "1". A
                                // reply with a single field throws here on idzona[1] and ends in
                                // the catch.
                                if (idzona[1] == "1") {
                                    webClient.DownloadFile(pb[1] + "/central/upload/geozone/" + idzona[0] + ".lnl", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".lnl");
                                }
                            }
                            // Status "1" means only that the reply parsed. The id may still be 0
                            // or less, and then no download took place.
                            detalii[0] = idzona[0];
                            detalii[1] = idzona[1];
                            detalii[2] = "1";
                        }
                        else {
                            detalii[0] = "";
                            detalii[1] = "";
                            detalii[2] = "0";
                        }
                    }
                    else {
                        // "-1" records that pb[1] is empty and so was not asked. The second server
                        // is still queried below.
                        detalii[0] = "";
                        detalii[1] = "";
                        detalii[2] = "-1";
                    }

                    //Genereaza id
                    string q = postPage(server_selnodex + "/central/getidzona.php", "nume=" + denzona + "&harta=" + harta + "&firma=" + firma);
                    // The second server is always asked, even after the first one answered. Its
                    // reply is parsed the same way.
                    if (q.IndexOf("(") >= 0 && q.IndexOf(")") > q.IndexOf("(")) {
                        string[] idzona = q.Substring(q.IndexOf("(") + 1, q.IndexOf(")") - q.IndexOf("(") - 1).Split(new char[] { ',' });
                        // Files are downloaded from the second server only when the first gave no
                        // status "1". Both write to the same local paths, so the first server's
                        // files take precedence. If the first server returned status "1" with an
                        // id of 0 or less, neither server's files are downloaded.
                        if (detalii[2] != "1" && int.Parse(idzona[0]) > 0) {
                            System.Net.WebClient webClient = new System.Net.WebClient();
                            webClient.DownloadFile(server_selnodex + "/central/upload/geozone/" + idzona[0] + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".mas");
                            webClient.DownloadFile(server_selnodex + "/central/upload/geozone/" + idzona[0] + ".txt", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".txt");
                            webClient.DownloadFile(server_selnodex + "/central/upload/geozone/" + idzona[0] + ".tif", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".tif");
                            if (idzona[1] == "1") {
                                webClient.DownloadFile(server_selnodex + "/central/upload/geozone/" + idzona[0] + ".lnl", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + harta + System.IO.Path.DirectorySeparatorChar + denzona + ".lnl");
                            }
                        }
                        // Slots 3–5 are the last thing set in the try, so an exception always
                        // finds them still unset. That is why the catch overwrites them
                        // unconditionally.
                        detalii[3] = idzona[0];
                        detalii[4] = idzona[1];
                        detalii[5] = "1";
                    }
                    else {
                        detalii[3] = "";
                        detalii[4] = "";
                        detalii[5] = "0";
                    }
            }
            catch {
                // If the first block had already finished, its slots are kept and only the second
                // triple is marked "-2".
                if (detalii[2] == null) {
                    detalii[0] = "";
                    detalii[1] = "";
                    detalii[2] = "-2";
                }
                detalii[3] = "";
                detalii[4] = "";
                detalii[5] = "-2";
            }
            return detalii;
        }

        /// <summary>
        /// Uses the same six-slot layout and reply parsing as getgeozona but downloads nothing, so
        /// it only reads ids. The ids are not parsed here; callers call int.Parse on them. Any
        /// exception resets every slot to an empty id with status "0", including first-server
        /// results that were already filled. Callers therefore cannot tell a failure apart from a
        /// missing reply.
        /// </summary>
        internal string[] getidzona(string denzona, string harta)
        {
            string[] detalii = new string[6];
            try {
                    //Genereaza id
                    if (pb[1].Length > 0) {
                        string[] content = new string[6];
                        content[0] = "nume=";
                        content[1] = denzona;
                        content[2] = "&harta=";
                        content[3] = harta;
                        content[4] = "&firma=";
                        content[5] = firma;

                        string p = postPage(pb[1] + "/central/getidzona.php", string.Concat(content));
                        // For the reply "x(5,0)", this gives slot 0 = "5", slot 1 = "0" and slot 2
                        // = "1".
                        if (p.IndexOf("(") >= 0 && p.IndexOf(")") > p.IndexOf("(")) {
                            string[] idzona = p.Substring(p.IndexOf("(") + 1, p.IndexOf(")") - p.IndexOf("(") - 1).Split(new char[] { ',' });
                            detalii[0] = idzona[0];
                            detalii[1] = idzona[1];
                            detalii[2] = "1";
                        }
                        else {
                            detalii[0] = "";
                            detalii[1] = "";
                            detalii[2] = "0";
                        }
                    }
                    else {
                        detalii[0] = "";
                        detalii[1] = "";
                        detalii[2] = "-1";
                    }

                    //Genereaza id
                    string q = postPage(server_selnodex + "/central/getidzona.php", "nume=" + denzona + "&harta=" + harta + "&firma=" + firma);
                    if (q.IndexOf("(") >= 0 && q.IndexOf(")") > q.IndexOf("(")) {
                        string[] idzona = q.Substring(q.IndexOf("(") + 1, q.IndexOf(")") - q.IndexOf("(") - 1).Split(new char[] { ',' });
                        detalii[3] = idzona[0];
                        detalii[4] = idzona[1];
                        detalii[5] = "1";
                    }
                    else {
                        detalii[3] = "";
                        detalii[4] = "";
                        detalii[5] = "0";
                    }
            }
            catch {
                // This overwrites the whole array, even when the pb[1] block had already
                // succeeded.
                detalii[0] = "";
                detalii[1] = "";
                detalii[2] = "0";
                detalii[3] = "";
                detalii[4] = "";
                detalii[5] = "0";
            }
            return detalii;
        }

        /// <summary>
        /// Returns four slots: slots 0–1 hold the id and status from pb[1], and slots 2–3 hold them
        /// from server_selnodex. The id is the whole text inside the first parentheses and is not
        /// split.
        /// </summary>
        internal string[] getidgrup(string dengrup)
        {
            string[] detalii = new string[4];
            try {
                    //Genereaza id
                    if (pb[1].Length > 0) {
                        string p = postPage(pb[1] + "/central/getidgrup.php", "nume=" + dengrup + "&firma=" + firma);
                        if (p.IndexOf("(") >= 0 && p.IndexOf(")") > p.IndexOf("(")) {
                            // For the reply "id(42)", "(" is at 2 and ")" is at 5, so Substring(3,
                            // 2) gives "42".
                            detalii[0] = p.Substring(p.IndexOf("(") + 1, p.IndexOf(")") - p.IndexOf("(") - 1);
                            detalii[1] = "1";
                        }
                        else {
                            detalii[0] = "";
                            detalii[1] = "0";
                        }
                    }
                    else {
                        detalii[0] = "";
                        detalii[1] = "-1";
                    }

                    //Genereaza id
                    string q = postPage(server_selnodex + "/central/getidgrup.php", "nume=" + dengrup + "&firma=" + firma);
                    if (q.IndexOf("(") >= 0 && q.IndexOf(")") > q.IndexOf("(")) {
                        detalii[2] = q.Substring(q.IndexOf("(") + 1, q.IndexOf(")") - q.IndexOf("(") - 1);
                        detalii[3] = "1";
                    }
                    else {
                        detalii[2] = "";
                        detalii[3] = "0";
                    }
            }
            catch {
                // As in getidzona, a failure at either server clears both results, and the status
                // becomes "0" rather than a separate error code.
                detalii[0] = "";
                detalii[1] = "0";
                detalii[2] = "";
                detalii[3] = "0";
            }
            return detalii;
        }

        /// <summary>
        /// Runs only for a non-empty zone name while the combo box is visible. The car list is
        /// cleared first, so it stays empty if neither server answers.
        /// </summary>
        private void cbx_geof_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.cbx_geof.Text.Length>0 && cbx_geof.Visible) {
                this.lst_masini.Items.Clear();
                string[] detalii = getgeozona(this.cbx_geof.Text, this.cbx_harta.Text);
                // Continues if either server parsed a reply. The files read here may come from an
                // earlier download when this lookup fetched nothing, for example because the id
                // was 0 or less.
                if (detalii[2] == "1" || detalii[5] == "1") {
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas")) {
                        System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                        string input;
                        while ((input = sr.ReadLine()) != null) {
                            // Only the first tab-separated field of each line is listed. A line
                            // without a tab is added whole.
                            lst_masini.Items.Add(input.Split(new char[] { '\t' })[0]);
                        }
                        sr.Close();
                    }
                    // The .lnl file's presence picks Line mode. Its first line must be a decimal
                    // within numericUpDown1's range; otherwise parsing or the assignment throws.
                    if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl")) {
                        comboBox1.Text = "Line";
                        System.IO.StreamReader reader = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".lnl");
                        // Changing Value raises numericUpDown1_ValueChanged, which passes the new
                        // width to the Flash control.
                        numericUpDown1.Value = decimal.Parse(reader.ReadLine());
                        reader.Close();
                    }
                    else {
                        // Without a .lnl file the zone is treated as an area and the width is
                        // reset to 0.
                        comboBox1.Text = "Area";
                        numericUpDown1.Value = 0;
                    }
                }
            }
        }

        private void xpButton1_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks here until the Concatenate form closes.
            Concatenate f = new Concatenate();
            f.ShowDialog();
        }

        /// <summary>
        /// Posts the file at logpath/file to url using WebClient.UploadFile with POST, and returns
        /// the server's reply decoded as UTF-8. Exceptions are not caught here and go to the
        /// caller.
        /// </summary>
        private string UploadFilesToRemoteUrl(string url, string file, string logpath) {
            byte[] responseArray;
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                wc.Headers.Add("Content-Type", "binary/octet-stream");
                responseArray = wc.UploadFile(url, "POST", logpath + System.IO.Path.DirectorySeparatorChar + file);
            }
            //convert to string
            string result = System.Text.Encoding.UTF8.GetString(responseArray, 0, responseArray.Length);
            return result;
        }

        //Transmitere date
        private void xpButton2_Click(object sender, System.EventArgs e)
        {
            // A zone name must be chosen, because it names the local .mas file.
            if (cbx_geof.Text.Length < 1) {
                MessageBox.Show("You have no selected geofence");
            }
            else {
                // Sending requires a .mas file from an earlier save or download.
                if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas")) {
                    // CreateText empties the file and writes back one list item per line. Because
                    // the list holds only each line's first field, any further tab-separated
                    // columns the file had are dropped.
                    System.IO.StreamWriter myFileWriter = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas");
                    try {
                        for (int i = 0; i < lst_masini.Items.Count; i++) {
                            myFileWriter.WriteLine(this.lst_masini.Items[i].ToString());
                            myFileWriter.Flush();
                        }

                        myFileWriter.Close();
                    }
                    finally {
                        // The finally releases the file even if a write throws before Close.
                        if (myFileWriter != null) ((IDisposable)(myFileWriter)).Dispose();
                    }
                    // getidzona is used instead of getgeozona, so no download can overwrite the
                    // .mas file that was just rewritten before it is uploaded.
                    string[] detalii = this.getidzona(cbx_geof.Text, cbx_harta.Text);
                    // The && ensures int.Parse runs only on an id from a parsed reply, never on
                    // the empty string a failed lookup leaves.
                    if (detalii[2] == "1" && int.Parse(detalii[0]) > 0) {
                        // The file is copied into temp under the server's id, for example id 12
                        // becomes temp/12.mas, replacing any earlier copy. The copy is uploaded
                        // with updir=geozone and then deleted.
                        System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + detalii[0] + ".mas", true);
                        this.UploadFilesToRemoteUrl(pb[1] + "/central/upload.php?updir=geozone", detalii[0] + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + detalii[0] + ".mas");
                    }

                    // The second server is handled on its own with its own id, so both servers can
                    // receive the file.
                    if (detalii[5] == "1" && int.Parse(detalii[3]) > 0) {
                        System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "geofencing_centrale" + System.IO.Path.DirectorySeparatorChar + cbx_harta.Text + System.IO.Path.DirectorySeparatorChar + cbx_geof.Text + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + detalii[3] + ".mas", true);
                        this.UploadFilesToRemoteUrl(server_selnodex + "/central/upload.php?updir=geozone", detalii[3] + ".mas", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp");
                        System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + detalii[3] + ".mas");
                    }

                    // Success means at least one lookup returned a positive id. The upload replies
                    // returned by UploadFilesToRemoteUrl are not checked.
                    if ((detalii[2] == "1" && int.Parse(detalii[0]) > 0) || (detalii[5] == "1" && int.Parse(detalii[3]) > 0)) {
                        MessageBox.Show("The cars was successfuly allocated to selected geofencing");
                    }
                    else {
                        MessageBox.Show("Eroare de comunicare cu serverele centrale");
                    }
                }
                else {
                    MessageBox.Show("This geofencing was not saved yet so you cannot make car allocation.");
                }
            }
        }

        /// <summary>
        /// Maps Area to efil "1" and Line to efil "0". Any other text leaves the Flash variable
        /// unchanged.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBox1.Text.Length > 0) {
                if (comboBox1.Text == "Area") {
                    this.axShockwaveFlash1.SetVariable("_root.efil", "1");
                }

                if (comboBox1.Text == "Line") {
                    this.axShockwaveFlash1.SetVariable("_root.efil", "0");
                }
            }
        }

        private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
        {
            // decimal.ToString uses the current culture, so the decimal separator the Flash
            // control receives depends on the machine.
            this.axShockwaveFlash1.SetVariable("_root.grosl", this.numericUpDown1.Value.ToString());
        }

        private void xpButton7_Click(object sender, EventArgs e)
        {
            // Types are wrapped in ";" so that a lookup matches whole entries only. For example,
            // checked types A and B give ";A;B;", which contains ";A;" but not ";AB;".
            string tlst = ";";
            for (int k = 0; k < this.lst_tip.Items.Count; k++) {
                if (this.lst_tip.Items[k].Checked == true)
                    tlst = tlst + this.lst_tip.Items[k].SubItems[0].Text + ";";
            }
            // xmldoc and the element variables are form fields, and each click starts them on a
            // new document.
            xmldoc = new System.Xml.XmlDocument(); //new XmlDocument with no markup content
                                                   //create the standard XML heading
            xmlnode = xmldoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
            //add that heading to the XML document...in this case to xmldoc
            xmldoc.AppendChild(xmlnode);
            //create date element with no name space
            date = xmldoc.CreateElement("", "Data", "");
            //add that new date element to xmldoc
            xmldoc.AppendChild(date);

            firme = xmldoc.CreateElement("", "Firme", "");
            date.AppendChild(firme);

            // Each line of clienti_centrali.txt is a tab-separated record that needs at least 21
            // fields.
            System.IO.StreamReader myFile = System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "clienti_centrali.txt");

            string input = null;

            int nrl = 0;
            while ((input = myFile.ReadLine()) != null) {
                nrl++;
                string[] array = input.Split(new char[] { '\t' });
                if (array.Length < 21) {
                    // After the message the line is skipped and the loop goes on.
                    MessageBox.Show("Linia " + nrl.ToString() + " din fisierul clienti_centrali.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
                    continue;
                }
                bool ok = false;
                string x = "";
                string y = "";
                // A client in the same city as oras uses columns 3 and 4 as its x and y text,
                // unchanged.
                if (array[1] == this.oras) {
                    x = array[3];
                    y = array[4];
                    ok = true;
                }
                else if (array[10 + this.icapturat] == "1") {
                    double[] coord = xy_from_latlon(oras, double.Parse(array[9]), double.Parse(array[10]));
                    // The result is kept only if both values lie within -76800 to 76800 inclusive.
                    // Math.Round rounds halves to even, so 2.5 gives "2" and 3.5 gives "4".
                    if (coord[0] >= -76800 && coord[0] <= 76800 && coord[1] >= -76800 && coord[1] <= 76800) {
                        x = Math.Round(coord[0]).ToString();
                        y = Math.Round(coord[1]).ToString();
                        ok = true;
                    }
                }

                // A client is written only if it was placed and its type in column 8 is among the
                // checked ones.
                if (ok && tlst.IndexOf(";" + array[8] + ";") >= 0) {
                    string itp = "001";
                    // The first lst_tip row whose first column equals the type supplies the
                    // element suffix from its second column. For example, "003" gives the element
                    // name Firma003. The default "001" is used only when no row matches.
                    for (int k = 0; k < this.lst_tip.Items.Count; k++) {
                        if (this.lst_tip.Items[k].SubItems[0].Text == array[8]) {
                            itp = this.lst_tip.Items[k].SubItems[1].Text;
                            break;
                        }
                    }

                    firm = xmldoc.CreateElement("", "Firma" + itp, "");
                    firme.AppendChild(firm);

                    elemente = xmldoc.CreateElement("", "X", "");
                    xmltext = xmldoc.CreateTextNode(x);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Y", "");
                    xmltext = xmldoc.CreateTextNode(y);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Adresa", "");
                    // The address text is column 2 followed by ";;4;", and Telefon joins columns 5
                    // and 6 as "d=...;t=...".
                    xmltext = xmldoc.CreateTextNode(array[2] + ";;4;");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Nume", "");
                    xmltext = xmldoc.CreateTextNode(array[0]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    // Tip, Id, Sigla and WWW get the same fixed text for every client.
                    elemente = xmldoc.CreateElement("", "Tip", "");
                    xmltext = xmldoc.CreateTextNode("Sediu central");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Telefon", "");
                    xmltext = xmldoc.CreateTextNode("d=" + array[5] + ";t=" + array[6]);
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Id", "");
                    xmltext = xmldoc.CreateTextNode("1");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "Sigla", "");
                    xmltext = xmldoc.CreateTextNode("1");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);

                    elemente = xmldoc.CreateElement("", "WWW", "");
                    xmltext = xmldoc.CreateTextNode("ff");
                    elemente.AppendChild(xmltext);
                    firm.AppendChild(elemente);
                }
            }

            myFile.Close();
            // The document replaces temp/noduri_centrale.xml on each click.
            xmldoc.Save(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "noduri_centrale.xml");

            //load the file
            this.axShockwaveFlash1.SetVariable("_root.temp", System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "noduri_centrale.xml");
            // The file path is set before varxml, so when varxml changes, _root.temp already holds
            // the new file's path.
            this.axShockwaveFlash1.SetVariable("_root.varxml", "gata");
        }
    }
}
