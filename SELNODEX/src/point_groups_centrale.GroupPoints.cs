/*
 * Event handlers for a form that edits point templates and point groups, kept as tab-separated
 * files of nine columns under a central_points folder, with templates mirrored on up to two remote
 * servers. A name in temp_cbx_point is locked in with sel, its file is fetched from the enabled
 * server and loaded into temp_point. Saving writes the list back, uploads it to each enabled
 * server (registering it first when its id is 0). Deleting asks the servers before the local file
 * is removed. Points move into def_points keyed on their first two columns. The combo box's
 * Enabled flag and sel's caption carry the locked or unlocked state between handlers.
 */
namespace SELNODEX {
    using System;
    using System.Windows.Forms;
    using Joaqs.UI;
    using System.IO;
    using System.Net;
    using System.Web;
    
    public partial class point_groups_centrale : Form {
        
        /// <summary>
        /// Walks backward so that RemoveAt does not shift the items still to be visited; a forward
        /// loop would skip the item after each removed one.
        /// </summary>
        void xpButton31_Click(object sender, System.EventArgs e) {
            for (int x = temp_point.Items.Count - 1; x >= 0; x--) {
                if (temp_point.Items[x].Checked) { temp_point.Items.RemoveAt(x); }
            }
        }
        
        /// <summary>
        /// Any edit to the name returns sel to its "SET" state; the button is enabled only while
        /// the box holds text, so an empty name never reaches sel_Click.
        /// </summary>
        void temp_cbx_point_KeyUp(object sender, KeyEventArgs e) {
            sel.Text = "SET";
            sel.Enabled = (this.temp_cbx_point.Text.Length > 0);
        }
        
        /// <summary>
        /// Same reset as the KeyUp handler, for a name picked from the drop-down list instead of
        /// typed.
        /// </summary>
        void temp_cbx_point_SelectedIndexChanged(object sender, EventArgs e) {
            sel.Text = "SET";
            sel.Enabled = (this.temp_cbx_point.Text.Length > 0);
        }
        
        /// <summary>
        /// sel toggles on its caption: "SET" locks the combo box and loads the named template,
        /// while any other caption unlocks the box, clears the name and temp_point, and disables
        /// sel until text is entered again.
        /// </summary>
        void sel_Click(object sender, EventArgs e) {
            if ((sel.Text == "SET")) {
                // A disabled combo box is how xpButton33 tells that a template has been chosen, so
                // this must happen before anything can be saved.
                this.temp_cbx_point.Enabled = false;
                sel.Text = "ALT";
                System.Boolean gasit = false;
                // Only a name already in the list counts as an existing template; a new name
                // leaves gasit false and the else branch gives it an empty point list to fill.
                for (System.Int32 x = 0; (x < this.temp_cbx_point.Items.Count); x++) {
                    if ((temp_cbx_point.Text == temp_cbx_point.Items[x].ToString())) {
                        gasit = true; break;
                    }
                }
                if (gasit) {
                    System.Net.WebClient cln = new System.Net.WebClient();
                    String[] ids = this.getidtgrup(this.temp_cbx_point.Text);
                    // The ids array from getidtgrup holds two id/flag pairs: [0]/[1] for the
                    // server at pb[1], and [2]/[3] for server_selnodex. A flag of "1" means that
                    // server is used. When both are enabled, only the first one's copy is
                    // downloaded.
                    if ((ids[1] == "1")) {
                        // The download overwrites the local template file with the server copy.
                        // centralPointsFile is evaluated before DownloadFile runs, so a name that
                        // escapes the folder throws ArgumentException and nothing is fetched.
                        cln.DownloadFile((this.pb[1] + ("/central/upload/tgrupuri/" + (ids[0] + ".txt"))), this.centralPointsFile("sabloane", this.temp_cbx_point.Text));
                    }
                    else {
                        if ((ids[3] == "1")) {
                            cln.DownloadFile((this.server_selnodex + ("/central/upload/tgrupuri/" + (ids[2] + ".txt"))), this.centralPointsFile("sabloane", this.temp_cbx_point.Text));
                        }
                    }
                    // The file is read when either id is a positive number; an empty id skips its
                    // half of the test. For example ids[0]="" and ids[2]="7" loads, ids[0]="0" and
                    // ids[2]="" does not. A non-empty id that is not numeric makes int.Parse
                    // throw.
                    if ((((ids[0].Length > 0) 
                                && (int.Parse(ids[0]) > 0)) 
                                || ((ids[2].Length > 0) 
                                && (int.Parse(ids[2]) > 0)))) {
                        // OpenText throws FileNotFoundException if neither a download nor an
                        // earlier save produced the file.
                        StreamReader file = System.IO.File.OpenText(this.centralPointsFile("sabloane", this.temp_cbx_point.Text));
                        System.String s = null;
                        while (((s = file.ReadLine()) != null)) {
                            // Each line needs at least nine tab-separated fields or pt[8] throws
                            // IndexOutOfRangeException; fields after the ninth are dropped.
                            System.String[] pt = s.Split('\t');
                            // Rows are appended; this branch does not clear temp_point first.
                            this.temp_point.Items.Add(new ListViewItem(new System.String[9] {
                                            pt[0],
                                            pt[1],
                                            pt[2],
                                            pt[3],
                                            pt[4],
                                            pt[5],
                                            pt[6],
                                            pt[7],
                                            pt[8]}));
                        }
                        file.Close();
                    }
                }
                else {
                    this.temp_point.Items.Clear();
                }
            }
            else {
                // Unlocking resets the form to a blank, unselected template; sel stays disabled
                // until the KeyUp or SelectedIndexChanged handler sees text again.
                this.temp_cbx_point.Enabled = true;
                this.temp_cbx_point.Text = "";
                sel.Enabled = false;
                sel.Text = "SET";
                this.temp_point.Items.Clear();
            }
        }
        
        /// <summary>
        /// Saves temp_point under the locked name, adds the name to the list if new, then pushes
        /// the file to each server whose flag is "1". An enabled combo box means sel was never
        /// pressed, so nothing is written.
        /// </summary>
        void xpButton33_Click(object sender, System.EventArgs e) {
            if (this.temp_cbx_point.Enabled) {
                MessageBox.Show("Nu ati ales nici un sablon");
            }
            else {
                // CreateText truncates an existing file, so afterwards it holds exactly the
                // current rows, one tab-joined line of nine columns each, the same format
                // sel_Click reads back.
                StreamWriter file = File.CreateText(this.centralPointsFile("sabloane", this.temp_cbx_point.Text));
                try {
                    for (int x = 0; (x < temp_point.Items.Count); x++) {
                        file.WriteLine((temp_point.Items[x].SubItems[0].Text + ("\t" + (temp_point.Items[x].SubItems[1].Text + ("\t" + (temp_point.Items[x].SubItems[2].Text + ("\t" + (temp_point.Items[x].SubItems[3].Text + ("\t" + (temp_point.Items[x].SubItems[4].Text + ("\t" + (temp_point.Items[x].SubItems[5].Text + ("\t" + (temp_point.Items[x].SubItems[6].Text + ("\t" + (temp_point.Items[x].SubItems[7].Text + ("\t" + temp_point.Items[x].SubItems[8].Text)))))))))))))))));
                        file.Flush();
                    }
                }
                finally {
                    // The finally block closes the writer even when a row has fewer than nine
                    // subitems and SubItems[8] throws part way through.
                    if ((file != null)) {
                        ((IDisposable)(file)).Dispose();
                    }
                }
                // Here gasit is true when the name is not yet listed, the reverse of sel_Click, so
                // a saved template is added to the combo box once and never duplicated.
                System.Boolean gasit = true;
                for (System.Int32 x = 0; (x < this.temp_cbx_point.Items.Count); x++) {
                    if ((temp_cbx_point.Text == temp_cbx_point.Items[x].ToString())) {
                        gasit = false; break;
                    }
                }
                if ((gasit == true)) {
                    this.temp_cbx_point.Items.Add(temp_cbx_point.Text);
                }
                String[] ids = this.getidtgrup(this.temp_cbx_point.Text);
                System.String r1 = "";
                System.String r2 = "";
                // For the first server a positive id means the template already exists there and
                // is simply re-uploaded; id 0 means it must be registered first; a negative id
                // leads to neither step.
                if ((ids[1] == "1")) {
                    if ((int.Parse(ids[0]) > 0)) {
                        System.String fisp = this.centralPointsFile("sabloane", this.temp_cbx_point.Text);
                        // The upload sends the file under its id, so a copy named <id>.txt is
                        // staged in the temp folder (overwrite true replaces any leftover copy)
                        // and deleted once the upload returns.
                        File.Copy(fisp, (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (ids[0] + ".txt"))))), true);
                        r1 = this.UploadFilesToRemoteUrl((pb[1] + "/central/upload.php?updir=tgrupuri"), (ids[0] + ".txt"), (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "temp")));
                        File.Delete((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (ids[0] + ".txt"))))));
                        MessageBox.Show("The template was successfuly updated on your central server");
                    }
                    else {
                        if ((int.Parse(ids[0]) == 0)) {
                            // upsloggeofpuncte must contain a tab, with the user before it and the
                            // password after; without one, us[1] throws IndexOutOfRangeException.
                            String[] us = this.upsloggeofpuncte.Split('\t');
                            r1 = this.postPage((pb[1] + "/central/addtgrup.php"), ("nume=" + (this.temp_cbx_point.Text + ("&firma=" + (firma + ("&user=" + (us[0] + ("&pass=" + us[1]))))))));
                            // The new id is the text between the first "(" and the first ")",
                            // which must come after it. For the reply "OK (42)", "(" is at 3 and
                            // ")" at 6, so Substring(4, 2) gives "42". A reply without such a pair
                            // skips the upload.
                            if ((r1.IndexOf("(") >= 0) 
                                        && (r1.IndexOf(")") > r1.IndexOf("("))) {
                                System.String idstr = r1.Substring((r1.IndexOf("(") + 1), ((r1.IndexOf(")") - r1.IndexOf("(")) - 1));
                                System.String fisp = this.centralPointsFile("sabloane", this.temp_cbx_point.Text);
                                File.Copy(fisp, (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (idstr + ".txt"))))), true);
                                r1 = this.UploadFilesToRemoteUrl((pb[1] + "/central/upload.php?updir=tgrupuri"), (idstr + ".txt"), (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "temp")));
                                File.Delete((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (idstr + ".txt"))))));
                            }
                        }
                    }
                }
                // The second server is handled the same way with ids[2], independently of the
                // first, so when both flags are "1" the template is sent to both, unlike
                // sel_Click, which downloads from only one.
                if ((ids[3] == "1")) {
                    if ((int.Parse(ids[2]) > 0)) {
                        String fisp = this.centralPointsFile("sabloane", this.temp_cbx_point.Text);
                        File.Copy(fisp, (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (ids[2] + ".txt"))))), true);
                        r2 = this.UploadFilesToRemoteUrl((server_selnodex + "/central/upload.php?updir=tgrupuri"), (ids[2] + ".txt"), (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "temp")));
                        File.Delete((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (ids[2] + ".txt"))))));
                        MessageBox.Show("The template was successfuly updated on central server");
                    }
                    else {
                        if ((int.Parse(ids[2]) == 0)) {
                            String[] us = this.upsloggeofpuncte.Split('\t');
                            r2 = this.postPage((server_selnodex + "/central/addtgrup.php"), ("nume=" + (this.temp_cbx_point.Text + ("&firma=" + (firma + ("&user=" + (us[0] + ("&pass=" + us[1]))))))));
                            if ((r2.IndexOf("(") >= 0) 
                                        && (r2.IndexOf(")") > r2.IndexOf("("))) {
                                System.String idstr = r2.Substring((r2.IndexOf("(") + 1), ((r2.IndexOf(")") - r2.IndexOf("(")) - 1));
                                System.String fisp = this.centralPointsFile("sabloane", this.temp_cbx_point.Text);
                                File.Copy(fisp, (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (idstr + ".txt"))))), true);
                                r2 = this.UploadFilesToRemoteUrl((server_selnodex + "/central/upload.php?updir=tgrupuri"), (idstr + ".txt"), (Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "temp")));
                                File.Delete((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("temp" + (Path.DirectorySeparatorChar + (idstr + ".txt"))))));
                            }
                        }
                    }
                }
                // Shown once the local save is done, whether or not any server step ran; r1 and r2
                // are not examined.
                MessageBox.Show("Sablonul a fost salvat");
            }
        }

        /// <summary>
        /// Deletes the template named in the box after a Yes/No prompt. When a local file exists,
        /// each enabled server with a positive id is asked to delete it, and each reply is tagged
        /// SC: or SP: in rp.
        /// </summary>
        void xpButton35_Click(object sender, EventArgs e) {
            if ((MessageBox.Show("Vreti intr-adevar sa stergeti acest sablon?", "My Application", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)) {
                for (int x = 0; (x < this.temp_cbx_point.Items.Count); x++) {
                    if ((this.temp_cbx_point.Items[x].ToString() == this.temp_cbx_point.Text)) {
                        // A listed name with no local file skips the server calls and is only
                        // removed from the list and the editor.
                        if (File.Exists(this.centralPointsFile("sabloane", this.temp_cbx_point.Text))) {
                            String[] ids = this.getidtgrup(this.temp_cbx_point.Text);
                            System.String rp = "";
                            if ((((ids[1] == "1") 
                                        && (int.Parse(ids[0]) > 0)))) {
                                rp = ("SC:" + this.postPage((this.pb[1] + "/central/deltgrup.php"), ("idg=" + ids[0])));
                            }
                            if ((((ids[3] == "1") 
                                        && (int.Parse(ids[2]) > 0)))) {
                                rp = (rp + (",SP:" + this.postPage((this.server_selnodex + "/central/deltgrup.php"), ("idg=" + ids[2]))));
                            }
                            // One "R:DA" in either reply is enough to delete the local file. If no
                            // server is enabled, rp stays empty, so the error is shown and the
                            // template is kept.
                            if ((rp.IndexOf("R:DA") >= 0)) {
                                File.Delete(this.centralPointsFile("sabloane", this.temp_cbx_point.Text));
                            }
                            else {
                                MessageBox.Show("Eroare de comunicare cu serverele centrale!");
                                return;
                            }
                        }
                        // Resets the editor to an unlocked, empty state after removing the name.
                        this.temp_cbx_point.Items.RemoveAt(x);
                        this.temp_point.Items.Clear();
                        this.temp_cbx_point.Text = "";
                        sel.Text = "SEL";
                        sel.Enabled = true;
                        this.temp_cbx_point.Enabled = true;
                        MessageBox.Show("Sablonul a fost sters");
                    }
                }
            }
        }
        
        /// <summary>
        /// For each group named in def_cbx_points, loads its file into def_points, updates columns
        /// 3 and 4 from allpoints, and rewrites the file. def_points serves as scratch space and
        /// ends up holding the last group's rows.
        /// </summary>
        void button5_Click(object sender, EventArgs e) {
            for (System.Int32 x = 0; (x < this.def_cbx_points.Items.Count); x++) {
                // Cleared at the start of each pass so that one group's rows are never written
                // into the next group's file.
                this.def_points.Items.Clear();
                StreamReader file = System.IO.File.OpenText(this.centralPointsFile("points", this.def_cbx_points.Items[x].ToString()));
                System.String s = null;
                while (((s = file.ReadLine()) != null)) {
                    System.String[] pt = s.Split('\t');
                    this.def_points.Items.Add(new ListViewItem(new System.String[9] {
                                    pt[0],
                                    pt[1],
                                    pt[2],
                                    pt[3],
                                    pt[4],
                                    pt[5],
                                    pt[6],
                                    pt[7],
                                    pt[8]}));
                }
                file.Close();
                // A row matches on its first three columns and takes only columns 3 and 4 from the
                // first matching allpoints row; rows without a match are written back unchanged.
                for (System.Int32 y = 0; (y < this.def_points.Items.Count); y++) {
                    for (System.Int32 z = 0; (z < this.allpoints.Items.Count); z++) {
                        if (((def_points.Items[y].SubItems[0].Text == allpoints.Items[z].SubItems[0].Text) 
                                    && ((def_points.Items[y].SubItems[1].Text == allpoints.Items[z].SubItems[1].Text) 
                                    && (def_points.Items[y].SubItems[2].Text == allpoints.Items[z].SubItems[2].Text)))) {
                            def_points.Items[y].SubItems[3].Text = allpoints.Items[z].SubItems[3].Text;
                            def_points.Items[y].SubItems[4].Text = allpoints.Items[z].SubItems[4].Text;
                            break;
                        }
                    }
                }
                // The file is rewritten whether or not any value changed; CreateText truncates it
                // first.
                StreamWriter file_wr = System.IO.File.CreateText(this.centralPointsFile("points", this.def_cbx_points.Items[x].ToString()));
                try {
                    for (int i = 0; (i < this.def_points.Items.Count); i++) {
                        file_wr.WriteLine((this.def_points.Items[i].SubItems[0].Text + ("\t" + (this.def_points.Items[i].SubItems[1].Text + ("\t" + (this.def_points.Items[i].SubItems[2].Text + ("\t" + (this.def_points.Items[i].SubItems[3].Text + ("\t" + (this.def_points.Items[i].SubItems[4].Text + ("\t" + (this.def_points.Items[i].SubItems[5].Text + ("\t" + (this.def_points.Items[i].SubItems[6].Text + ("\t" + (this.def_points.Items[i].SubItems[7].Text + ("\t" + this.def_points.Items[i].SubItems[8].Text)))))))))))))))));
                        file_wr.Flush();
                    }
                    file_wr.Close();
                }
                finally {
                    if ((file_wr != null)) {
                        ((IDisposable)(file_wr)).Dispose();
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies checked allpoints rows into def_points unless a row with the same first two
        /// columns is already there. Rows added here are seen by later iterations, so two checked
        /// rows with the same key add only the first.
        /// </summary>
        void xpButton38_Click(object sender, EventArgs e) {
            for (int x = 0; (x < allpoints.Items.Count); x++) {
                if (allpoints.Items[x].Checked) {
                    System.Boolean gasit = true;
                    for (int y = 0; (y < def_points.Items.Count); y++) {
                        if ((allpoints.Items[x].SubItems[0].Text == def_points.Items[y].SubItems[0].Text) 
                                    && (allpoints.Items[x].SubItems[1].Text == def_points.Items[y].SubItems[1].Text)) {
                            gasit = false; break;
                        }
                    }
                    if (gasit) {
                        this.def_points.Items.Add(new ListViewItem(new System.String[9] {
                                        allpoints.Items[x].SubItems[0].Text,
                                        allpoints.Items[x].SubItems[1].Text,
                                        allpoints.Items[x].SubItems[2].Text,
                                        allpoints.Items[x].SubItems[3].Text,
                                        allpoints.Items[x].SubItems[4].Text,
                                        allpoints.Items[x].SubItems[5].Text,
                                        allpoints.Items[x].SubItems[6].Text,
                                        allpoints.Items[x].SubItems[7].Text,
                                        allpoints.Items[x].SubItems[8].Text}));
                    }
                }
            }
        }
        
        /// <summary>
        /// Walks backward for the same reason as xpButton31_Click, so removals do not skip items.
        /// </summary>
        void xpButton42_Click(object sender, EventArgs e) {
            for (int x = def_points.Items.Count - 1; x >= 0; x--) {
                if (def_points.Items[x].Checked) { def_points.Items.RemoveAt(x); }
            }
        }
        
        /// <summary>
        /// Same duplicate check as xpButton38_Click, but takes every temp_point row, checked or
        /// not, so applying a template merges all its points into the group.
        /// </summary>
        void xpButton39_Click(object sender, EventArgs e) {
            for (int x = 0; (x < temp_point.Items.Count); x++) {
                System.Boolean gasit = true;
                for (int y = 0; (y < def_points.Items.Count); y++) {
                    if ((temp_point.Items[x].SubItems[0].Text == def_points.Items[y].SubItems[0].Text) 
                                && (temp_point.Items[x].SubItems[1].Text == def_points.Items[y].SubItems[1].Text)) {
                        gasit = false; break;
                    }
                }
                if (gasit) {
                    this.def_points.Items.Add(new ListViewItem(new System.String[9] {
                                    temp_point.Items[x].SubItems[0].Text,
                                    temp_point.Items[x].SubItems[1].Text,
                                    temp_point.Items[x].SubItems[2].Text,
                                    temp_point.Items[x].SubItems[3].Text,
                                    temp_point.Items[x].SubItems[4].Text,
                                    temp_point.Items[x].SubItems[5].Text,
                                    temp_point.Items[x].SubItems[6].Text,
                                    temp_point.Items[x].SubItems[7].Text,
                                    temp_point.Items[x].SubItems[8].Text}));
                }
            }
        }
        
        /// <summary>
        /// Fills three lists of an advanced_pointsgroup_centrale dialog and shows it modally:
        /// geofences scanned from geofencing_centrale, point type names, and maps plus zones.
        /// </summary>
        void xpButton1_Click(object sender, System.EventArgs e) {
            advanced_pointsgroup_centrale fr = new advanced_pointsgroup_centrale(this);
            fr.geof.Items.Clear();
            // georeze is emptied before the scan so the list reflects only this run; the result is
            // split into ';'-separated entries with tab-separated fields.
            this.georeze = "";
            this.georezeh = "";
            this.ProcessDirectory((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "geofencing_centrale")), "tif", "");
            System.String[] arrayfence = this.georeze.Split(';');
            for (System.Int32 x = 0; (x < arrayfence.Length); x++) {
                System.String[] af = arrayfence[x].Split('\t');
                // Entries with fewer than two fields, such as the empty piece after a trailing
                // ';', are skipped.
                if ((af.Length > 1)) {
                    System.String isa = "Area";
                    // A fence counts as a Line when its folder af[0] contains af[1].lnl and as an
                    // Area otherwise; the fourth column starts empty.
                    if (System.IO.File.Exists((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("geofencing_centrale" + (Path.DirectorySeparatorChar + (af[0] + (Path.DirectorySeparatorChar + (af[1] + ".lnl"))))))))) {
                        isa = "Line";
                    }
                    fr.geof.Items.Add(new ListViewItem(new System.String[4] {
                                    af[0],
                                    af[1],
                                    isa,
                                    ""}));
                }
            }
            fr.types.Items.Clear();
            if (System.IO.File.Exists((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("image" + (Path.DirectorySeparatorChar + "puncte_definite_centrale.txt")))))) {
                StreamReader file = System.IO.File.OpenText((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + ("image" + (Path.DirectorySeparatorChar + "puncte_definite_centrale.txt")))));
                System.String s = null;
                while (((s = file.ReadLine()) != null)) {
                    System.String[] pt = s.Split('\t');
                    // Only the first tab-separated field of each line becomes a type name.
                    fr.types.Items.Add(pt[0]);
                }
                file.Close();
            }
            else {
                MessageBox.Show("The puncte_definite.txt file was moved, removed or renamed unauthorised!");
                // Close does not leave this method, so the remaining lists are still filled and
                // the dialog is still shown.
                this.Close();
            }
            fr.maps.Items.Clear();
            if ((File.Exists((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "harti.txt"))))) {
                StreamReader file = System.IO.File.OpenText((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "harti.txt")));
                System.String s = null;
                while (((s = file.ReadLine()) != null)) {
                    // Maps and zones share one list, the harti.txt lines first and the zone.txt
                    // lines after them.
                    fr.maps.Items.Add(s);
                }
                file.Close();
            }
            else {
                MessageBox.Show("The harti.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }
            if ((File.Exists((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "zone.txt"))))) {
                StreamReader file = System.IO.File.OpenText((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + "zone.txt")));
                System.String s = null;
                while (((s = file.ReadLine()) != null)) {
                    fr.maps.Items.Add(s);
                }
                file.Close();
            }
            else {
                MessageBox.Show("The zone.txt file was moved, removed or renamed unauthorised!");
                this.Close();
            }
            fr.ShowDialog();
        }
        
        /// <summary>
        /// Typing resets xpButton43 to "SELECT" and enables it only while the group name box holds
        /// text.
        /// </summary>
        void def_cbx_points_KeyUp(object sender, KeyEventArgs e) {
            xpButton43.Text = "SELECT";
            xpButton43.Enabled = (this.def_cbx_points.Text.Length > 0);
        }
        
        /// <summary>
        /// Same reset for a group picked from the list.
        /// </summary>
        void def_cbx_points_SelectedIndexChanged(object sender, EventArgs e) {
            xpButton43.Text = "SELECT";
            xpButton43.Enabled = (this.def_cbx_points.Text.Length > 0);
        }
        
        /// <summary>
        /// Builds &lt;current directory&gt;/&lt;folder&gt;/central_points/&lt;name&gt;.txt and
        /// checks that it stays inside that folder. GetFullPath resolves "..", so a name like
        /// "..\..\b" resolves outside and throws ArgumentException, while "a" passes. The appended
        /// separator keeps a sibling such as central_points2 from passing the prefix test. The
        /// comparison ignores case. The calling handler stops at this call.
        /// </summary>
        private System.String centralPointsFile(System.String folder, System.String name) {
            System.String dir = Path.GetFullPath((Directory.GetCurrentDirectory() + (Path.DirectorySeparatorChar + (folder + (Path.DirectorySeparatorChar + "central_points")))));
            System.String full = Path.GetFullPath((dir + (Path.DirectorySeparatorChar + (name + ".txt"))));
            if (!full.StartsWith((dir + Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase)) {
                throw new ArgumentException("Invalid template name: " + name);
            }
            return full;
        }
    }
}
