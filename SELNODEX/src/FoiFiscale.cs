/*
 * Builds a report of distance and refuelling for each vehicle and day. The constructor reads the
 * cached fleet file once and splits it into cars, groups, subgroups, their link tables and firms.
 * It stores these in hidden list views and in ggdd, then tags each car with its group names.
 * Choosing a group rebuilds the subgroup combo, and the subgroup selection then refills the
 * checkable car list from the link tables. The Get button expands the checked cars and the date
 * range into one row per car and day, then fills each row from three server replies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
    /// <summary>
    /// Screen for picking vehicles and a date range and listing, per vehicle and day, the start and
    /// end odometer, the distance driven and the refuelling entries. The hidden list views hold the
    /// fleet tables parsed from the cached cars file and are used only as lookup tables.
    /// </summary>
    public class FoiFiscale : System.Windows.Forms.Form
        {
        /// <summary>
        /// Subgroup choice. Both branches of grup2_SelectedIndexChanged rebuild it with "Toate" as
        /// the last item, and its change drives the refill of the car list.
        /// </summary>
        private System.Windows.Forms.ComboBox subgrup2;
        /// <summary>
        /// Group choice. Its items follow ggdd order with "Toate" last, and SelectedIndex is used
        /// directly as an index into ggdd, so the list must keep insertion order.
        /// </summary>
        private System.Windows.Forms.ComboBox grup2;
        /// <summary>
        /// End of the report range, inclusive. Only its date part reaches the report.
        /// </summary>
        internal Joaqs.UI.XpDateTimePicker pozstatto;
        /// <summary>
        /// Checkable car list. The report reads column 0, the car text as stored in the fleet
        /// tables, for its server requests. Column 1 holds the normalised copy.
        /// </summary>
        internal System.Windows.Forms.ListView points_car2;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        /// <summary>
        /// Select-all toggle for points_car2.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Start of the report range, inclusive. Only its date part reaches the report.
        /// </summary>
        internal Joaqs.UI.XpDateTimePicker pozstatfrom;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label58;
        /// <summary>
        /// Report grid. Subitems 0 to 6 follow the header columns in order: car, date, start km,
        /// end km, distance, refuelling km and refuelling litres. xpButton1_Click fills them.
        /// </summary>
        private System.Windows.Forms.ListView lst_rez;
        private System.Windows.Forms.ColumnHeader columnHeader271;
        private System.Windows.Forms.ColumnHeader columnHeader272;
        private System.Windows.Forms.ColumnHeader columnHeader273;
        private System.Windows.Forms.ColumnHeader columnHeader274;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private XpButton xpButton1;
        private XpButton xpButton2;
            /// <summary>
            /// Hidden text box used only to load the cars file as plain text before parsing.
            /// </summary>
            internal System.Windows.Forms.RichTextBox container;
            internal System.Windows.Forms.ListView lst_grupuri;
            /// <summary>
            /// One row per car. Column 0 holds the entry from the first section, and column 1 holds
            /// the ';'-wrapped group names computed at the end of the constructor.
            /// </summary>
            internal System.Windows.Forms.ListView lst_masini;
            /// <summary>
            /// Link table with the group id in column 0 and the subgroup id in column 1, filled
            /// from the fourth section.
            /// </summary>
            internal System.Windows.Forms.ListView grupuri_subgrupuri;
            /// <summary>
            /// Link table with the subgroup id in column 0 and the car in column 1. The car is
            /// compared with lst_masini column 0.
            /// </summary>
            internal System.Windows.Forms.ListView subgrupuri_masini;
            /// <summary>
            /// Subgroup id in column 0 and, in column 1, everything after the first ';'. subgrup2
            /// shows that text, and the handlers match subgroups by it.
            /// </summary>
            internal System.Windows.Forms.ListView lst_subgrupuri;
            /// <summary>
            /// Firm id in column 0 and the rest of the entry in column 1, filled from the last
            /// section.
            /// </summary>
            internal System.Windows.Forms.ListView firme;
            private System.Windows.Forms.ColumnHeader columnHeader81;
            private System.Windows.Forms.ColumnHeader columnHeader82;
            private System.Windows.Forms.ColumnHeader columnHeader83;
            private System.Windows.Forms.ColumnHeader columnHeader84;
            private System.Windows.Forms.ColumnHeader columnHeader85;
            private System.Windows.Forms.ColumnHeader columnHeader86;
            private System.Windows.Forms.ColumnHeader columnHeader87;
            private System.Windows.Forms.ColumnHeader columnHeader88;
            private System.Windows.Forms.ColumnHeader columnHeader89;
            private System.Windows.Forms.ColumnHeader columnHeader90;
            private System.Windows.Forms.ColumnHeader columnHeader91;
            private System.Windows.Forms.ColumnHeader columnHeader92;
            private XpButton xpButton3;

            /// <summary>
            /// Owning form. It supplies the date conversions, the server host and the page
            /// requests, and the constructor sets it before anything else uses it.
            /// </summary>
            internal Form1 parinte = null;
            /// <summary>
            /// Group entries as "id;third field". If the constructor returns early on a server
            /// message, it stays null; grup2 then has no items, so the handlers that index it are
            /// not reached.
            /// </summary>
            internal string[] ggdd = null;



        #region DesignerMadness
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Loads temp/cars.txt from the current directory and fills the hidden tables, the group
        /// combo and each car's group names. If the file has no body data, the body text is shown
        /// as a message and the form stays empty.
        /// </summary>
        public FoiFiscale(Form1 parinte)
		{
			// InitializeComponent attaches the SelectedIndexChanged handlers, so later text
			// assignments in this constructor already run them.
			InitializeComponent();
		     this.parinte=parinte;

                // Starting from an empty group list lets ggdd and grup2 indexes line up from zero.
                grup2.Items.Clear();

                // The path is built from the working directory, so the file is resolved relative
                // to wherever the process was started. If the load throws, the form is not
                // created.
                container.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "cars.txt", RichTextBoxStreamType.PlainText);
                // When "<body>" is absent, IndexOf returns -1, so the +6 skips only the first five
                // characters of the whole text.
                string x1 = container.Text.Substring(container.Text.IndexOf("<body>") + 6);

                // A result of 0 or -1 means the body does not hold the expected list, so it is
                // treated as a server message.
                if (x1.IndexOf("<br>") < 1)
                {
                    MessageBox.Show(x1.Replace("</body></html>", ""));
                    return;
                }

                // The order of these replacements matters. Each section header is turned into a
                // newline before the remaining "<br>" separators become tabs, so x[0] holds cars,
                // x[1] groups, x[2] subgroups, x[3] group-subgroup links, x[4] subgroup-car links
                // and x[5] firms. Fields inside an entry are separated by ';'.
                x1 = x1.Substring(0, x1.IndexOf("</body>")).Replace("<br>Firme<br>", "\n").Replace("<br>Subgrupuri-Masini<br>", "\n").Replace("Masini<br>", "").Replace("<br>Grupuri<br>", "\n").Replace("<br>Grupuri-Subgrupuri<br>", "\n").Replace("<br>Subgrupuri<br>", "\n").Replace("<br>", "\t");
                string[] x = x1.Split('\n');

                lst_masini.Items.Clear();
                // Every piece becomes a car row, empty pieces included.
                string[] span = x[0].Split('\t');
                // The second column starts empty and is filled in the last loop of the
                // constructor.
                for (int i = 0; i < span.Length; i++) lst_masini.Items.Add(new ListViewItem(new string[] { span[i], "" }));

                // Tab-joined source for ggdd. The separator goes only between entries, so Split
                // gives no empty first element.
                string denum = "";
                string[] spangrup = x[1].Split('\t');
                for (int i = 0; i < spangrup.Length; i++)
                    if (spangrup[i].IndexOf(";") > 0)
                    {
                        // A group entry needs at least three ';' fields. For "4;North;9", the
                        // combo gets "North" and denum gets "4;9".
                        string[] spantemp = spangrup[i].Split(';');
                        grup2.Items.Add(spantemp[1]);
                        denum += (denum.Length > 0 ? "\t" : "") + spantemp[0] + ";" + spantemp[2];
                    }

                // ggdd[k] holds "id;third field" for the group shown at grup2.Items[k]. Later
                // lookups rely on these two staying index-aligned, so groups must be added to both
                // in the same order.
                ggdd = denum.Split('\t');

                // "Toate" is appended after all groups, so its index equals ggdd.Length and it has
                // no ggdd entry.
                grup2.Items.Add("Toate");
                // Selecting "Toate" runs grup2_SelectedIndexChanged and then
                // subgrup2_SelectedIndexChanged. The car list is therefore first filled here with
                // every car, before the per-car group names below exist.
                grup2.Text = "Toate";

                lst_subgrupuri.Items.Clear();
                string[] spansubgrup = x[2].Split('\t');
                // Column 0 gets the text before the first ';' and column 1 gets the rest, so
                // "12;North;x" stores "12" and "North;x". Entries with no ';', or with one only at
                // the start, are skipped.
                for (int i = 0; i < spansubgrup.Length; i++) if (spansubgrup[i].IndexOf(";") > 0) lst_subgrupuri.Items.Add(new ListViewItem(new string[] { spansubgrup[i].Substring(0, spansubgrup[i].IndexOf(";")), spansubgrup[i].Substring(spansubgrup[i].IndexOf(";") + 1) }));

                grupuri_subgrupuri.Items.Clear();
                string[] spansubgrupmasin = x[3].Split('\t');
                // Same split as the subgroups: group id before the first ';', subgroup id after
                // it.
                for (int i = 0; i < spansubgrupmasin.Length; i++) if (spansubgrupmasin[i].IndexOf(";") > 0) grupuri_subgrupuri.Items.Add(new ListViewItem(new string[] { spansubgrupmasin[i].Substring(0, spansubgrupmasin[i].IndexOf(";")), spansubgrupmasin[i].Substring(spansubgrupmasin[i].IndexOf(";") + 1) }));

                subgrupuri_masini.Items.Clear();
                string[] spansubgrupmasin1 = x[4].Split('\t');
                // Same split: subgroup id before the first ';', car after it.
                for (int i = 0; i < spansubgrupmasin1.Length; i++) if (spansubgrupmasin1[i].IndexOf(";") > 0) subgrupuri_masini.Items.Add(new ListViewItem(new string[] { spansubgrupmasin1[i].Substring(0, spansubgrupmasin1[i].IndexOf(";")), spansubgrupmasin1[i].Substring(spansubgrupmasin1[i].IndexOf(";") + 1) }));

                firme.Items.Clear();
                string[] spanfirme = x[5].Split('\t');
                // The loop stops one short, so the last tab-separated piece of the firms section
                // is never added.
                for (int i = 0; i < spanfirme.Length - 1; i++) if (spanfirme[i].IndexOf(";") > 0) firme.Items.Add(new ListViewItem(new string[] { spanfirme[i].Substring(0, spanfirme[i].IndexOf(";")), spanfirme[i].Substring(spanfirme[i].IndexOf(";") + 1) }));



                // This loop walks from car to subgroups to groups, so it must run after all link
                // tables and ggdd are filled.
                for (int i = 0; i < lst_masini.Items.Count; i++)
                {

                    // Each accumulator starts and ends with ';', so every id sits as ";id;" and
                    // membership is tested by checking whether removing ";id;" shortens the
                    // string. For example, with span1 = ";3;7;", id 7 is found and not added
                    // again.
                    string span1 = ";"; string span2 = ";"; string span3 = ";";

                    // Collects the distinct subgroup ids whose link row names this car.
                    for (int j = 0; j < subgrupuri_masini.Items.Count; j++) if (lst_masini.Items[i].SubItems[0].Text == subgrupuri_masini.Items[j].SubItems[1].Text) span1 += (span1.Replace(";" + subgrupuri_masini.Items[j].SubItems[0].Text + ";", "").Length == span1.Length ? subgrupuri_masini.Items[j].SubItems[0].Text + ";" : "");

                    // A length above 2 means at least one id was collected. Trimming the outer ';'
                    // gives a clean split, so ";3;7;" becomes ["3","7"].
                    if (span1.Length > 2)
                    {
                        string[] spansource1 = span1.Substring(1, span1.Length - 2).Split(';');
                        // Maps each collected subgroup id to its distinct group ids through
                        // grupuri_subgrupuri.
                        for (int j = 0; j < spansource1.Length; j++) for (int k = 0; k < grupuri_subgrupuri.Items.Count; k++) if (spansource1[j] == grupuri_subgrupuri.Items[k].SubItems[1].Text) span2 += (span2.Replace(";" + grupuri_subgrupuri.Items[k].SubItems[0].Text + ";", "").Length == span2.Length ? grupuri_subgrupuri.Items[k].SubItems[0].Text + ";" : "");
                    }

                    if (span2.Length > 2)
                    {
                        string[] spansource2 = span2.Substring(1, span2.Length - 2).Split(';');
                        // The group name is taken from grup2.Items[k], which depends on the
                        // ggdd/grup2 index alignment set up above.
                        for (int j = 0; j < spansource2.Length; j++) for (int k = 0; k < ggdd.Length; k++) if (spansource2[j] == ggdd[k].Split(';')[0]) span3 += (span3.Replace(";" + grup2.Items[k].ToString() + ";", "").Length == span3.Length ? grup2.Items[k].ToString() + ";" : "");
                    }

                   // Column 1 of each car ends up as ";name;name;" with the distinct group names
                   // reached through its subgroups, or ";" when it has none.
                   lst_masini.Items[i].SubItems[1].Text = span3;

                }


		}

        /// <summary>
        /// Rebuilds the subgroup list for the chosen group. "Toate" is always added last and
        /// selected, and that selection triggers a refill of the car list.
        /// </summary>
        private void grup2_SelectedIndexChanged(object sender, EventArgs e)
        {

            // An empty text leaves the subgroup list unchanged.
            if (grup2.Text.Length > 0)

                if (grup2.Text == "Toate")
                {
                    subgrup2.Items.Clear();
                    subgrup2.Items.Add("Toate");
                    // Selecting "Toate" here runs subgrup2_SelectedIndexChanged, which lists every
                    // car.
                    subgrup2.Text = "Toate";
                }

                else
                {
                    // Clearing drops the selection, and the handler it triggers stops at its
                    // empty-text check.
                    subgrup2.Items.Clear();
                    // Keeps the subgroups linked to the selected group's id (the first field of
                    // ggdd), using their names from lst_subgrupuri.
                    for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++) if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[grup2.SelectedIndex].Split(';')[0]) for (int j = 0; j < lst_subgrupuri.Items.Count; j++) if (grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text) subgrup2.Items.Add(lst_subgrupuri.Items[j].SubItems[1].Text);
                    // With "Toate" added after the group's subgroups and selected, the car list
                    // first shows all cars of the group.
                    subgrup2.Items.Add("Toate");
                    subgrup2.Text = "Toate";
                }
        }

        /// <summary>
        /// Fills the car list for the current group and subgroup pair. Column 1 is the plate
        /// lowercased without dashes and is hidden by its zero width.
        /// </summary>
        private void subgrup2_SelectedIndexChanged(object sender, EventArgs e)
        {

            // An empty text does nothing. This is the state while subgrup2 is being cleared.
            if (subgrup2.Text.Length > 0)

                if (subgrup2.Text == "Toate")
                {
                    // When both choices are "Toate", every car from lst_masini is listed and the
                    // link tables are not consulted.
                    if (grup2.Text == "Toate")
                    {
                        points_car2.Items.Clear();
                        // Column 1 example: "AB-12-CD" becomes "ab12cd".
                        for (int i = 0; i < (lst_masini.Items.Count); i++) points_car2.Items.Add(new ListViewItem(new string[] { lst_masini.Items[i].SubItems[0].Text, lst_masini.Items[i].SubItems[0].Text.Replace("-", "").ToLower() }));
                        
                    }
                    else
                    {
                        // denum holds the group's car names joined by tabs. The presence test
                        // removes a name anywhere in denum and compares lengths, so it matches
                        // substrings, not whole entries.
                        string denum = "";
                        points_car2.Items.Clear();
                        // A car already present in denum is skipped, so a car in several subgroups
                        // of the group is listed once.
                        for (int a = 0; a < grupuri_subgrupuri.Items.Count; a++) if (grupuri_subgrupuri.Items[a].SubItems[0].Text == ggdd[grup2.SelectedIndex].Split(';')[0]) for (int j = 0; j < subgrupuri_masini.Items.Count; j++) if (subgrupuri_masini.Items[j].SubItems[0].Text == grupuri_subgrupuri.Items[a].SubItems[1].Text) denum += (denum.Replace(subgrupuri_masini.Items[j].SubItems[1].Text, "").Length == denum.Length ? (denum.Length > 0 ? "\t" : "") + subgrupuri_masini.Items[j].SubItems[1].Text : "");
                        // If the group has no linked cars, denum stays empty and Split yields one
                        // empty string, so one blank row is added.
                        string[] spanmasins = denum.Split('\t');
                        for (int e1 = 0; e1 < spanmasins.Length; e1++) points_car2.Items.Add(new ListViewItem(new string[] { spanmasins[e1], spanmasins[e1].Replace("-", "").ToLower() }));
                    }
                }

                else
                {
                    // A specific subgroup is chosen, so only cars of the subgroup with that name
                    // under the selected group are listed.
                    points_car2.Items.Clear();
                    // Matches the group's subgroup links against subgroups named subgrup2.Text. If
                    // two subgroups of the group share that name, cars of both are listed.
                    for (int i = 0; i < grupuri_subgrupuri.Items.Count; i++)
                        if (grupuri_subgrupuri.Items[i].SubItems[0].Text == ggdd[grup2.SelectedIndex].Split(';')[0])
                        {
                            for (int j = 0; j < lst_subgrupuri.Items.Count; j++)
                                if (lst_subgrupuri.Items[j].SubItems[1].Text == subgrup2.Text && grupuri_subgrupuri.Items[i].SubItems[1].Text == lst_subgrupuri.Items[j].SubItems[0].Text) for (int e1 = 0; e1 < subgrupuri_masini.Items.Count; e1++) if (lst_subgrupuri.Items[j].SubItems[0].Text == subgrupuri_masini.Items[e1].SubItems[0].Text) points_car2.Items.Add(new ListViewItem(new string[] { subgrupuri_masini.Items[e1].SubItems[1].Text, subgrupuri_masini.Items[e1].SubItems[1].Text.Replace("-", "").ToLower() }));
                        }
                }

        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every listed car to the checkbox's state. Cars added later start unchecked.
            if (checkBox3.Checked) for (int i = 0; i < (points_car2.Items.Count); i++) points_car2.Items[i].Checked = true;
            else for (int i = 0; i < (points_car2.Items.Count); i++) points_car2.Items[i].Checked = false;
        }

        /// <summary>
        /// Checks the selection and the range, builds every row first, then fills the rows one by
        /// one from the server replies.
        /// </summary>
        private void xpButton1_Click(object sender, EventArgs e)
        {
            // Both ends are cut to midnight through a string round trip, so the time part of the
            // pickers is ignored.
            DateTime data1 = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(pozstatfrom.Value) + " 00:00:00");
            DateTime data11 = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(pozstatfrom.Value) + " 00:00:00");
            DateTime data2 = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(pozstatto.Value) + " 00:00:00");

            // Neither message clears lst_rez, so the previous report stays visible after a failed
            // check.
            if (points_car2.CheckedItems.Count < 1) MessageBox.Show("Nu ati bifat nici o masina pentru raport!");
            else
                if (data1 > data2) MessageBox.Show("Data initiala nu poate fi mai mare decat data finala!");
                else
                {
                    // Rows are rebuilt from scratch on every run.
                    lst_rez.Items.Clear();
                    // One row is added per checked car per day, from data1 to data2 inclusive. For
                    // example, 1 to 3 gives rows for days 1, 2 and 3, and equal dates give one row.
                    for (int i1 = 0; i1 < points_car2.CheckedItems.Count; i1++) for (data11 = data1; data11 <= data2; data11 = data11.AddDays(1)) lst_rez.Items.Add(new ListViewItem(new string[] { points_car2.CheckedItems[i1].SubItems[0].Text, parinte.DateToStringMySQL(data11), "", "", "", "", "" }));

                    // Each row costs three sequential server requests on the UI thread, so the
                    // form does not respond until all rows are done.
                    for (int ixx = 0; ixx < lst_rez.Items.Count; ixx++)
                    {
                        // "-" marks an unknown distance, and the end-odometer step tests for it by
                        // text.
                        string kmparcursi = "-";
                        // A reply starts "D[<value>]T[". The value is divided by 1000 for column
                        // 4, so 12345 becomes 12.345. Any other reply leaves "-".
                        string raspuns = parinte.getPage("http://" + parinte.server + "/gps/firme/dakmzi.php?car=" + lst_rez.Items[ixx].SubItems[0].Text + "&zi=" + lst_rez.Items[ixx].SubItems[1].Text.Replace("-", ""), "");
                        // IndexOf == 0 requires the reply to start with the marker, not merely
                        // contain it.
                        if (raspuns.IndexOf("D[") == 0 && raspuns.Length > 2)
                        {
                            raspuns = raspuns.Substring(2);
                               // Parsing and formatting here use the current culture. A value
                               // between the markers that does not parse throws and ends the
                               // handler.
                               if (raspuns.IndexOf("]T[") > 0) {kmparcursi = ((double.Parse(raspuns.Substring(0, raspuns.IndexOf("]T["))))/1000).ToString();}
                        }

                        // The start odometer is the reply for the day at 000000, a number with a
                        // decimal point; any other reply leaves "-".
                        double kminceput;
                        // The query time is the row's date text with '-' removed, followed by
                        // 000000, which is midnight at the start of that day.
                        raspuns = parinte.getPage("http://" + parinte.server + "/gps/firme/kilometraj.php?car=" + lst_rez.Items[ixx].SubItems[0].Text + "&la=" + lst_rez.Items[ixx].SubItems[1].Text.Replace("-", "") + "000000", "");
                        // Column 2 keeps the reply text as received, while kminceput holds the
                        // parsed value used for the end odometer.
                        lst_rez.Items[ixx].SubItems[2].Text = double.TryParse(raspuns, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out kminceput) ? raspuns : "-";
                        // The end odometer is the start plus the distance, and it is "-" when
                        // either is unknown.
                        if (kmparcursi != "-" && lst_rez.Items[ixx].SubItems[2].Text != "-") { lst_rez.Items[ixx].SubItems[3].Text = (kminceput + double.Parse(kmparcursi)).ToString(); }
                        else {lst_rez.Items[ixx].SubItems[3].Text = "-" ;}
                        // Column 4 shows the distance already divided by 1000, or "-".
                        lst_rez.Items[ixx].SubItems[4].Text = kmparcursi;

                        // Both start empty, so a day without refuelling leaves columns 5 and 6
                        // blank rather than "-".
                        string alimentare1 = ""; string alimentare2 = "";
                        // Refuelling is requested from the day at 000000 to the next day at
                        // 000000. Each reply line is tab-separated, and lines with at least three
                        // fields contribute fields 1 and 2.
                        raspuns = parinte.getPage("http://" + parinte.server + "/gps/rutare/dakml.php?car=" + lst_rez.Items[ixx].SubItems[0].Text + "&dela=" + lst_rez.Items[ixx].SubItems[1].Text.Replace("-", "") + "000000&panala=" + parinte.DateToStringMySQL(parinte.StringMySQLToDateTime(lst_rez.Items[ixx].SubItems[1].Text + " 00:00:00").AddDays(1)).Replace("-", "") + "000000", "");
                        // Trimming newlines at both ends keeps a trailing newline from producing
                        // an empty last line.
                        raspuns = raspuns.Trim('\n');
                        if (raspuns.Length > 0)
                        {
                            string[] m1 = raspuns.Split('\n'); string[] m0 = null;
                            for (int wx = 0; wx < m1.Length; wx++)
                            {
                                // Field 0 of each line is not used.
                                m0 = m1[wx].Split('\t');
                                // Several refuellings in a day are joined with '~' in matching
                                // order in both columns.
                                if (m0.Length > 2) { alimentare1 += (alimentare1.Length > 0 ? "~" : "") + m0[1]; alimentare2 += (alimentare2.Length > 0 ? "~" : "") + m0[2]; }
                            }
                        }
                        // The two columns line up entry by entry through their shared '~' order.
                        lst_rez.Items[ixx].SubItems[5].Text = alimentare1;
                        lst_rez.Items[ixx].SubItems[6].Text = alimentare2;
                    }

                }
        }

        private void xpButton3_Click(object sender, EventArgs e)
        {
            // The refuelling dialog receives this form and blocks until it is closed.
            alimentari formi = new alimentari(this);
            formi.ShowDialog();
        }

        private void xpButton2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose runs in both cases and disposes the form's controls, including the
            // hidden lookup tables.
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.subgrup2 = new System.Windows.Forms.ComboBox();
            this.grup2 = new System.Windows.Forms.ComboBox();
            this.pozstatto = new Joaqs.UI.XpDateTimePicker();
            this.points_car2 = new System.Windows.Forms.ListView();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pozstatfrom = new Joaqs.UI.XpDateTimePicker();
            this.label120 = new System.Windows.Forms.Label();
            this.label119 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.lst_rez = new System.Windows.Forms.ListView();
            this.columnHeader271 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader272 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader273 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader274 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.xpButton1 = new Joaqs.UI.XpButton();
            this.xpButton2 = new Joaqs.UI.XpButton();
            this.container = new System.Windows.Forms.RichTextBox();
            this.lst_grupuri = new System.Windows.Forms.ListView();
            this.columnHeader81 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader82 = new System.Windows.Forms.ColumnHeader();
            this.lst_masini = new System.Windows.Forms.ListView();
            this.columnHeader83 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader84 = new System.Windows.Forms.ColumnHeader();
            this.grupuri_subgrupuri = new System.Windows.Forms.ListView();
            this.columnHeader85 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader86 = new System.Windows.Forms.ColumnHeader();
            this.subgrupuri_masini = new System.Windows.Forms.ListView();
            this.columnHeader87 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader88 = new System.Windows.Forms.ColumnHeader();
            this.lst_subgrupuri = new System.Windows.Forms.ListView();
            this.columnHeader89 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader90 = new System.Windows.Forms.ColumnHeader();
            this.firme = new System.Windows.Forms.ListView();
            this.columnHeader91 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader92 = new System.Windows.Forms.ColumnHeader();
            this.xpButton3 = new Joaqs.UI.XpButton();
            this.SuspendLayout();
            // 
            // subgrup2
            // 
            this.subgrup2.BackColor = System.Drawing.Color.PapayaWhip;
            this.subgrup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subgrup2.ForeColor = System.Drawing.Color.Black;
            this.subgrup2.Location = new System.Drawing.Point(84, 77);
            this.subgrup2.Name = "subgrup2";
            this.subgrup2.Size = new System.Drawing.Size(152, 21);
            this.subgrup2.TabIndex = 46;
            this.subgrup2.SelectedIndexChanged += new System.EventHandler(this.subgrup2_SelectedIndexChanged);
            // 
            // grup2
            // 
            this.grup2.BackColor = System.Drawing.Color.PapayaWhip;
            this.grup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.grup2.ForeColor = System.Drawing.Color.Black;
            this.grup2.Location = new System.Drawing.Point(84, 54);
            this.grup2.Name = "grup2";
            this.grup2.Size = new System.Drawing.Size(152, 21);
            this.grup2.TabIndex = 47;
            this.grup2.SelectedIndexChanged += new System.EventHandler(this.grup2_SelectedIndexChanged);
            // 
            // pozstatto
            // 
            this.pozstatto.CustomFormat = "dd-MMM-yyyy";
            this.pozstatto.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.pozstatto.Location = new System.Drawing.Point(84, 29);
            this.pozstatto.Name = "pozstatto";
            this.pozstatto.Size = new System.Drawing.Size(92, 20);
            this.pozstatto.TabIndex = 42;
            // 
            // points_car2
            // 
            this.points_car2.BackColor = System.Drawing.Color.PapayaWhip;
            this.points_car2.CheckBoxes = true;
            this.points_car2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader15});
            this.points_car2.ForeColor = System.Drawing.Color.Black;
            this.points_car2.FullRowSelect = true;
            this.points_car2.GridLines = true;
            this.points_car2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.points_car2.Location = new System.Drawing.Point(88, 117);
            this.points_car2.MultiSelect = false;
            this.points_car2.Name = "points_car2";
            this.points_car2.Size = new System.Drawing.Size(148, 206);
            this.points_car2.TabIndex = 39;
            this.points_car2.UseCompatibleStateImageBehavior = false;
            this.points_car2.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Masina";
            this.columnHeader14.Width = 100;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Width = 0;
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(89, 101);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(16, 14);
            this.checkBox3.TabIndex = 41;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(139, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 12);
            this.label4.TabIndex = 40;
            this.label4.Text = "Cars";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pozstatfrom
            // 
            this.pozstatfrom.CustomFormat = "dd-MMM-yyyy";
            this.pozstatfrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.pozstatfrom.Location = new System.Drawing.Point(84, 7);
            this.pozstatfrom.Name = "pozstatfrom";
            this.pozstatfrom.Size = new System.Drawing.Size(92, 20);
            this.pozstatfrom.TabIndex = 43;
            // 
            // label120
            // 
            this.label120.Location = new System.Drawing.Point(3, 29);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(50, 20);
            this.label120.TabIndex = 44;
            this.label120.Text = "Pana la:";
            this.label120.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label119
            // 
            this.label119.Location = new System.Drawing.Point(3, 7);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(50, 20);
            this.label119.TabIndex = 45;
            this.label119.Text = "De la:";
            this.label119.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 16);
            this.label6.TabIndex = 48;
            this.label6.Text = "Subgroup";
            // 
            // label58
            // 
            this.label58.Location = new System.Drawing.Point(3, 57);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(58, 16);
            this.label58.TabIndex = 49;
            this.label58.Text = "Group";
            // 
            // lst_rez
            // 
            this.lst_rez.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader271,
            this.columnHeader272,
            this.columnHeader273,
            this.columnHeader274,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lst_rez.Dock = System.Windows.Forms.DockStyle.Right;
            this.lst_rez.FullRowSelect = true;
            this.lst_rez.GridLines = true;
            this.lst_rez.Location = new System.Drawing.Point(242, 0);
            this.lst_rez.MultiSelect = false;
            this.lst_rez.Name = "lst_rez";
            this.lst_rez.Size = new System.Drawing.Size(646, 358);
            this.lst_rez.TabIndex = 53;
            this.lst_rez.UseCompatibleStateImageBehavior = false;
            this.lst_rez.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader271
            // 
            this.columnHeader271.Text = "Masina";
            this.columnHeader271.Width = 100;
            // 
            // columnHeader272
            // 
            this.columnHeader272.Text = "Data";
            this.columnHeader272.Width = 90;
            // 
            // columnHeader273
            // 
            this.columnHeader273.Text = "Km plecare";
            this.columnHeader273.Width = 80;
            // 
            // columnHeader274
            // 
            this.columnHeader274.Text = "Km sosire";
            this.columnHeader274.Width = 80;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Km parcursi";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "KM alimentare";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Litri alimentare";
            this.columnHeader3.Width = 80;
            // 
            // xpButton1
            // 
            this.xpButton1.Location = new System.Drawing.Point(89, 329);
            this.xpButton1.Name = "xpButton1";
            this.xpButton1.Size = new System.Drawing.Size(63, 21);
            this.xpButton1.TabIndex = 54;
            this.xpButton1.Text = "Get";
            this.xpButton1.UseVisualStyleBackColor = true;
            this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
            // 
            // xpButton2
            // 
            this.xpButton2.Location = new System.Drawing.Point(173, 329);
            this.xpButton2.Name = "xpButton2";
            this.xpButton2.Size = new System.Drawing.Size(63, 21);
            this.xpButton2.TabIndex = 54;
            this.xpButton2.Text = "Print";
            this.xpButton2.UseVisualStyleBackColor = true;
            this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(6, 117);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(38, 22);
            this.container.TabIndex = 55;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // lst_grupuri
            // 
            this.lst_grupuri.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_grupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader81,
            this.columnHeader82});
            this.lst_grupuri.FullRowSelect = true;
            this.lst_grupuri.GridLines = true;
            this.lst_grupuri.Location = new System.Drawing.Point(6, 145);
            this.lst_grupuri.MultiSelect = false;
            this.lst_grupuri.Name = "lst_grupuri";
            this.lst_grupuri.Size = new System.Drawing.Size(38, 22);
            this.lst_grupuri.TabIndex = 58;
            this.lst_grupuri.UseCompatibleStateImageBehavior = false;
            this.lst_grupuri.View = System.Windows.Forms.View.Details;
            this.lst_grupuri.Visible = false;
            // 
            // columnHeader81
            // 
            this.columnHeader81.Text = "Id";
            // 
            // columnHeader82
            // 
            this.columnHeader82.Text = "Name";
            // 
            // lst_masini
            // 
            this.lst_masini.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader83,
            this.columnHeader84});
            this.lst_masini.FullRowSelect = true;
            this.lst_masini.GridLines = true;
            this.lst_masini.Location = new System.Drawing.Point(6, 257);
            this.lst_masini.MultiSelect = false;
            this.lst_masini.Name = "lst_masini";
            this.lst_masini.Size = new System.Drawing.Size(38, 22);
            this.lst_masini.TabIndex = 59;
            this.lst_masini.UseCompatibleStateImageBehavior = false;
            this.lst_masini.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader83
            // 
            this.columnHeader83.Text = "Name";
            // 
            // columnHeader84
            // 
            this.columnHeader84.Text = "grupuri";
            // 
            // grupuri_subgrupuri
            // 
            this.grupuri_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
            this.grupuri_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader85,
            this.columnHeader86});
            this.grupuri_subgrupuri.FullRowSelect = true;
            this.grupuri_subgrupuri.GridLines = true;
            this.grupuri_subgrupuri.Location = new System.Drawing.Point(6, 201);
            this.grupuri_subgrupuri.MultiSelect = false;
            this.grupuri_subgrupuri.Name = "grupuri_subgrupuri";
            this.grupuri_subgrupuri.Size = new System.Drawing.Size(38, 22);
            this.grupuri_subgrupuri.TabIndex = 60;
            this.grupuri_subgrupuri.UseCompatibleStateImageBehavior = false;
            this.grupuri_subgrupuri.View = System.Windows.Forms.View.Details;
            this.grupuri_subgrupuri.Visible = false;
            // 
            // columnHeader85
            // 
            this.columnHeader85.Text = "Id_group";
            // 
            // columnHeader86
            // 
            this.columnHeader86.Text = "Id_subgroup";
            // 
            // subgrupuri_masini
            // 
            this.subgrupuri_masini.BackColor = System.Drawing.Color.PapayaWhip;
            this.subgrupuri_masini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader87,
            this.columnHeader88});
            this.subgrupuri_masini.FullRowSelect = true;
            this.subgrupuri_masini.GridLines = true;
            this.subgrupuri_masini.Location = new System.Drawing.Point(6, 229);
            this.subgrupuri_masini.MultiSelect = false;
            this.subgrupuri_masini.Name = "subgrupuri_masini";
            this.subgrupuri_masini.Size = new System.Drawing.Size(38, 22);
            this.subgrupuri_masini.TabIndex = 56;
            this.subgrupuri_masini.UseCompatibleStateImageBehavior = false;
            this.subgrupuri_masini.View = System.Windows.Forms.View.Details;
            this.subgrupuri_masini.Visible = false;
            // 
            // columnHeader87
            // 
            this.columnHeader87.Text = "Id_subgroup";
            // 
            // columnHeader88
            // 
            this.columnHeader88.Text = "car";
            // 
            // lst_subgrupuri
            // 
            this.lst_subgrupuri.BackColor = System.Drawing.Color.PapayaWhip;
            this.lst_subgrupuri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader89,
            this.columnHeader90});
            this.lst_subgrupuri.FullRowSelect = true;
            this.lst_subgrupuri.GridLines = true;
            this.lst_subgrupuri.Location = new System.Drawing.Point(6, 173);
            this.lst_subgrupuri.MultiSelect = false;
            this.lst_subgrupuri.Name = "lst_subgrupuri";
            this.lst_subgrupuri.Size = new System.Drawing.Size(38, 22);
            this.lst_subgrupuri.TabIndex = 57;
            this.lst_subgrupuri.UseCompatibleStateImageBehavior = false;
            this.lst_subgrupuri.View = System.Windows.Forms.View.Details;
            this.lst_subgrupuri.Visible = false;
            // 
            // columnHeader89
            // 
            this.columnHeader89.Text = "Id";
            // 
            // columnHeader90
            // 
            this.columnHeader90.Text = "denumire";
            // 
            // firme
            // 
            this.firme.BackColor = System.Drawing.Color.PapayaWhip;
            this.firme.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader91,
            this.columnHeader92});
            this.firme.FullRowSelect = true;
            this.firme.GridLines = true;
            this.firme.Location = new System.Drawing.Point(6, 285);
            this.firme.MultiSelect = false;
            this.firme.Name = "firme";
            this.firme.Size = new System.Drawing.Size(38, 22);
            this.firme.TabIndex = 61;
            this.firme.UseCompatibleStateImageBehavior = false;
            this.firme.View = System.Windows.Forms.View.Details;
            this.firme.Visible = false;
            // 
            // columnHeader91
            // 
            this.columnHeader91.Text = "Id";
            // 
            // columnHeader92
            // 
            this.columnHeader92.Text = "Name";
            // 
            // xpButton3
            // 
            this.xpButton3.Location = new System.Drawing.Point(5, 329);
            this.xpButton3.Name = "xpButton3";
            this.xpButton3.Size = new System.Drawing.Size(63, 21);
            this.xpButton3.TabIndex = 62;
            this.xpButton3.Text = "Alimentari";
            this.xpButton3.UseVisualStyleBackColor = true;
            this.xpButton3.Click += new System.EventHandler(this.xpButton3_Click);
            // 
            // FoiFiscale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 358);
            this.Controls.Add(this.xpButton3);
            this.Controls.Add(this.firme);
            this.Controls.Add(this.lst_grupuri);
            this.Controls.Add(this.lst_masini);
            this.Controls.Add(this.grupuri_subgrupuri);
            this.Controls.Add(this.subgrupuri_masini);
            this.Controls.Add(this.lst_subgrupuri);
            this.Controls.Add(this.container);
            this.Controls.Add(this.xpButton2);
            this.Controls.Add(this.xpButton1);
            this.Controls.Add(this.lst_rez);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label58);
            this.Controls.Add(this.subgrup2);
            this.Controls.Add(this.grup2);
            this.Controls.Add(this.pozstatto);
            this.Controls.Add(this.points_car2);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pozstatfrom);
            this.Controls.Add(this.label120);
            this.Controls.Add(this.label119);
            this.Name = "FoiFiscale";
            this.Text = "FoiFiscale";
            this.ResumeLayout(false);

		}
		#endregion
	#endregion
}
}
