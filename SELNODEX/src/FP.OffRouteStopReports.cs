/*
 * Builds two filtered event reports from per-day tab-separated text files under the working
 * directory, one per button handler. Each report is shown three ways: an HTML page loaded into a
 * browser control, rows in a ListView, and a TreeView of counts per group. Both handlers walk
 * every calendar day from the start picker to the end picker and read that day's
 * raport_conflicte.txt if it exists. They keep lines whose time falls inside the range and whose
 * car, driver and event text match the combo boxes, writing each kept line to both the HTML file
 * and the ListView. Afterwards each row's group list is copied in from lst_masini and the tree
 * counts are derived from those lists, so the HTML must be closed and the ListView filled before
 * the tree step runs.
 */
using System;
using System.Windows.Forms;
using SELNODEX;
using System.IO;
using MySQLDriverCS;
namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
        #region GUI
        /// <summary>
        /// Controls ending in 7 serve get7_Click and those ending in 8 serve get8_Click; each pair
        /// of date pickers bounds the report range, and the from picker must be strictly earlier
        /// than the to picker.
        /// </summary>
        private System.Windows.Forms.DateTimePicker to7;

        /// <summary>
        /// Car filter: the text Toate matches the car column against every list entry except the
        /// last one, and any other text must equal the car column exactly.
        /// </summary>
        private System.Windows.Forms.ComboBox car7;
        /// <summary>
        /// Driver filter: the text Toti accepts any driver; otherwise the driver column must equal
        /// this text exactly.
        /// </summary>
        private System.Windows.Forms.ComboBox driver7;
        private System.Windows.Forms.DateTimePicker from7;
        private System.Windows.Forms.DateTimePicker to8;
        private System.Windows.Forms.ComboBox car8;
        private System.Windows.Forms.ComboBox driver8;
        private System.Windows.Forms.DateTimePicker from8;
        /// <summary>
        /// Browser controls that display the generated selectie7.html and selectie8.html pages
        /// after each run.
        /// </summary>
        private AxSHDocVw.AxWebBrowser axWebBrowser7;
        private AxSHDocVw.AxWebBrowser axWebBrowser8;
        /// <summary>
        /// Report lists whose rows have seven sub-items: the first six tab-separated fields of a
        /// source line, plus a seventh holding the car's group list from lst_masini.
        /// </summary>
        private System.Windows.Forms.ListView raport7;
        private System.Windows.Forms.ListView raport8;
        /// <summary>
        /// Sort managers are rebuilt on every run, first with SortOrder.None before the list is
        /// filled, then ascending on the first column once the list is complete.
        /// </summary>
        private ListViewSortManager m_sortMgr7;
        private ListViewSortManager m_sortMgr8;
        #endregion
        /// <summary>
        /// Group selectors: with Toate, every entry except the last gets its own count node;
        /// otherwise a single node carrying the selected text is added.
        /// </summary>
        private System.Windows.Forms.ComboBox grup7;
        private System.Windows.Forms.ComboBox grup8;
        /// <summary>
        /// Each tree gets one root labelled ALL - n, where n is the number of report rows, with
        /// child nodes labelled name - count.
        /// </summary>
        private System.Windows.Forms.TreeView treeView7;
        private System.Windows.Forms.TreeView treeView8;
        /// <summary>
        /// These lists are emptied at the start of each run and are not refilled by the handlers
        /// here.
        /// </summary>
        private System.Windows.Forms.ListView treeList7;
        private System.Windows.Forms.ListView treeList8;

        /// <summary>
        /// Rebuilds the first report from scratch. It validates the range, clears the outputs and
        /// scans the day files, writing matching lines to selectie7.html and raport7, then fills
        /// the group column and the tree. A line qualifies only if its sixth field contains either
        /// Masina a iesit din zona or Masina a stat afara din zona.
        /// </summary>
        private void get7_Click(object sender, System.EventArgs e)
        {
            // Equal start and end values are rejected too, and nothing on screen is cleared when
            // the check fails.
            if (this.from7.Value >= this.to7.Value)
            {
                MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
            }
            else
            {
                raport7.Items.Clear();
                // The sort manager is installed with no sort order before rows are added; the
                // ascending one is created only after the list is complete.
                this.m_sortMgr7 = new ListViewSortManager(this.raport7, new Type[]{
            typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort),
			typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort)},
                0, SortOrder.None);

                // Previous tree contents are cleared between BeginUpdate and EndUpdate so the
                // control redraws once.
                treeList7.Items.Clear();
                treeView7.BeginUpdate();
                treeView7.Nodes.Clear();
                treeView7.EndUpdate();

                StreamWriter sw;

                StreamReader sr;

                string s;

                string[] values;

                DateTime Data;

                Data = new DateTime();
                // Data starts at the start picker's value with its time of day; AddDays keeps that
                // time, while the day-file paths use only Year, Month and Day.
                Data = this.from7.Value;
                // File.CreateText overwrites any earlier selectie7.html; the conflicte\selectii
                // folder must already exist, otherwise this throws before anything is written.
                using (sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie7.html"))
                {

                // The title and column headers pass through setpagelang with index_limbaj; the
                // range and the selected car and driver texts are echoed into the page as they
                // are.
                sw.WriteLine("<html><head><title>" + setpagelang("Raportarea soferului/soferilor care au iesit din rutele fixate anterior", this.index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>" + setpagelang("Raportarea soferului/soferilor care au iesit din rutele fixate anterior", this.index_limbaj) + "<br>" + this.from7.Value.ToString() + " ~ " + this.to7.Value.ToString() + "</center>&nbsp;-&nbsp;" + setpagelang("Masina", this.index_limbaj) + ": " + this.car7.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer", this.index_limbaj) + ": " + this.driver7.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina", this.index_limbaj) + "</th><th>" + setpagelang("Sofer", this.index_limbaj) + "</th><th>" + setpagelang("Ora", this.index_limbaj) + "</th><th>" + setpagelang("Detalii", this.index_limbaj) + "</th><th>" + setpagelang("Explicatie", this.index_limbaj) + "</th></tr>");

                sw.Flush();

                // Walks calendar days by comparing the current day's date at 00:00:00 with the end
                // value. Example: from 2 March 14:00 to 4 March 09:00 visits 2, 3 and 4 March,
                // because 4 March 00:00 is not later than 09:00 but 5 March 00:00 is.
                while (DateTime.Parse(DateToStringMySQL(Data) + " 00:00:00") <= this.to7.Value)
                {
                    // Day files live under zile\year\month\day\temp with unpadded numbers, so 4
                    // March is looked up in folder 3\4; days without a file are skipped silently.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + Data.Year.ToString() + Path.DirectorySeparatorChar + Data.Month.ToString() + Path.DirectorySeparatorChar + Data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt"))
                    {

                        sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + Data.Year.ToString() + Path.DirectorySeparatorChar + Data.Month.ToString() + Path.DirectorySeparatorChar + Data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt");
                        s = null;
                        while ((s = sr.ReadLine()) != null)
                        {
                            // Each line needs at least six tab-separated fields, in the order of
                            // the page columns Zi, Masina, Sofer, Ora, Detalii, Explicatie; fewer
                            // fields throw IndexOutOfRangeException.
                            values = s.Split('\t');
                            // The time field is joined to the current day's date and must parse.
                            // The result must lie in the inclusive picker range, which drops lines
                            // before the start time on the first day and after the end time on the
                            // last.
                            if (DateTime.Parse(DateToStringMySQL(Data) + " " + values[3]) >= this.from7.Value && DateTime.Parse(DateToStringMySQL(Data) + " " + values[3]) <= this.to7.Value)
                            {
                                // With Toate, the car column is matched against the combo box
                                // entries rather than accepted outright, so cars absent from the
                                // list are dropped.
                                if (this.car7.Text == "Toate")
                                {
                                    // The loop stops one short of Count, which leaves the last
                                    // list entry out of the match.
                                    for (int i = 0; i < this.car7.Items.Count - 1; i++)
                                    {
                                        if (values[1] == this.car7.Items[i].ToString())
                                        {
                                            if (this.driver7.Text == "Toti")
                                            {
                                                // Either phrase anywhere in the event text qualifies
                                                // the line; IndexOf here is case-sensitive.
                                                if (values[5].IndexOf("Masina a iesit din zona") >= 0 || values[5].IndexOf("Masina a stat afara din zona") >= 0)
                                                {
                                                    sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                                    sw.Flush();
                                                    // The seventh sub-item starts empty and is filled
                                                    // with the car's group list after all days are read.
                                                    this.raport7.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                                }
                                            }
                                            else
                                            {
                                                // A named driver must equal the driver column
                                                // exactly, in addition to passing the car and phrase
                                                // tests.
                                                if (values[2] == this.driver7.Text && (values[5].IndexOf("Masina a iesit din zona") >= 0 || values[5].IndexOf("Masina a stat afara din zona") >= 0))
                                                {
                                                    sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                                    sw.Flush();
                                                    this.raport7.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.driver7.Text == "Toti")
                                    {
                                        // A single selected car must equal the car column exactly;
                                        // unlike the lst_masini lookup below, no hyphens are
                                        // removed and case is not folded.
                                        if (values[1] == this.car7.Text && (values[5].IndexOf("Masina a iesit din zona") >= 0 || values[5].IndexOf("Masina a stat afara din zona") >= 0))
                                        {
                                            sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                            sw.Flush();
                                            this.raport7.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                        }
                                    }
                                    else
                                    {
                                        if (values[1] == this.car7.Text && values[2] == this.driver7.Text && (values[5].IndexOf("Masina a iesit din zona") >= 0 || values[5].IndexOf("Masina a stat afara din zona") >= 0))
                                        {
                                            sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                            sw.Flush();
                                            this.raport7.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                        }
                                    }

                                }
                            }
                        }
                        sr.Close();
                    }
                    Data = Data.AddDays(1);

                }
                // The closing tags are written inside the using block, so the file is complete and
                // closed before the browser loads it.
                sw.WriteLine("</table></html>");
                sw.Flush();
                }

                object Empty = null;
                // Navigate receives the absolute local path, and the four optional COM arguments
                // are passed as null references.
                this.axWebBrowser7.Navigate(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie7.html", ref Empty, ref Empty, ref Empty, ref Empty);

                // Fills column seven from lst_masini. Car names match when they are equal after
                // removing hyphens and lower-casing, so AB-12-XYZ matches ab12xyz. The first match
                // wins, and rows with no match keep an empty group list.
                for (int i = 0; i < this.raport7.Items.Count; i++)
                {
                    for (int j=0;j<this.lst_masini.Items.Count;j++)
                        if (this.raport7.Items[i].SubItems[1].Text.Replace("-", "").ToLower()== this.lst_masini.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                        {
                            this.raport7.Items[i].SubItems[6].Text = this.lst_masini.Items[j].SubItems[1].Text;
                            break;
                        }
                }
                this.treeView7.BeginUpdate();
                // The root label carries the total number of rows that passed the filters.
                this.treeView7.Nodes.Add(new TreeNode("ALL - " +this.raport7.Items.Count.ToString()));
                if (this.grup7.Text == "Toate")
                {
                    // Adds one child per group entry, except the last, and each starts at a count
                    // of zero.
                    for (int i = 0; i < this.grup7.Items.Count - 1; i++)
                    {
                        this.treeView7.Nodes[0].Nodes.Add(new TreeNode(this.grup7.Items[i].ToString() + " - 0"));
                    }
                    // Counts how many report rows list each group. The group name is the label
                    // text before its last " - ", and it must appear wrapped in semicolons in
                    // column seven. Example: node Nord - 0 and a row whose group list is
                    // ;Nord;Sud; give Nord - 1. A list without leading and trailing semicolons
                    // misses its first and last names.
                    for (int i = 0; i < this.treeView7.Nodes[0].Nodes.Count; i++)
                    {
                        for (int j = 0; j < this.raport7.Items.Count; j++)
                            if (this.raport7.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView7.Nodes[0].Nodes[i].Text.Substring(0, this.treeView7.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                                this.treeView7.Nodes[0].Nodes[i].Text = this.treeView7.Nodes[0].Nodes[i].Text.Substring(0, this.treeView7.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1) + (Int32.Parse(this.treeView7.Nodes[0].Nodes[i].Text.Substring(this.treeView7.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                    }
                }
                else
                {
                    this.treeView7.Nodes[0].Nodes.Add(new TreeNode(this.grup7.Text + " - " + raport7.Items.Count.ToString()));
                }
                this.treeView7.EndUpdate();

                // Installs the final sort manager, ascending on the first column, after all rows
                // and group lists are in place; the six sort types cover the first six columns.
                this.m_sortMgr7 = new ListViewSortManager(this.raport7, new Type[]{
            typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort),
			typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort)},
                0, SortOrder.Ascending);

            }
        }

        /// <summary>
        /// Same pipeline as get7_Click, using the second set of controls and writing
        /// selectie8.html. It keeps only lines whose sixth field contains Masina a stationat mai
        /// mult decat durata maxima admisa. The two handlers share no code, so a change to one
        /// usually has to be repeated in the other.
        /// </summary>
        private void get8_Click(object sender, System.EventArgs e)
        {
            // As in the first report, equal start and end values are rejected and the previous
            // results stay on screen.
            if (this.from8.Value >= this.to8.Value)
            {
                MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
            }
            else
            {
                raport8.Items.Clear();
                this.m_sortMgr8 = new ListViewSortManager(this.raport8, new Type[]{
            typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort),
			typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort)},
                0, SortOrder.None);

                treeList8.Items.Clear();
                treeView8.BeginUpdate();
                treeView8.Nodes.Clear();
                treeView8.EndUpdate();

                StreamWriter sw;

                StreamReader sr;

                string s;

                string[] values;

                DateTime Data;

                Data = new DateTime();
                Data = this.from8.Value;

                // Overwrites selectie8.html; the conflicte\selectii folder must already exist.
                using (sw = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie8.html"))
                {

                sw.WriteLine("<html><head><title>" + setpagelang("Raportarea soferului/soferilor care au stationat mai mult de un interval de timp dat", this.index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>RAPORT</font><br><font size='2'>" + setpagelang("Raportarea soferului/soferilor care au stationat mai mult de un interval de timp dat", this.index_limbaj) + "<br>" + this.from8.Value.ToString() + " ~ " + this.to8.Value.ToString() + "</center>&nbsp;-&nbsp;" + setpagelang("Masina", this.index_limbaj) + ": " + this.car8.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer", this.index_limbaj) + ": " + this.driver8.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina", this.index_limbaj) + "</th><th>" + setpagelang("Sofer", this.index_limbaj) + "</th><th>" + setpagelang("Ora", this.index_limbaj) + "</th><th>" + setpagelang("Detalii", this.index_limbaj) + "</th><th>" + setpagelang("Explicatie", this.index_limbaj) + "</th></tr>");

                sw.Flush();

                // Same day walk as the first report: every date from the start day through the day
                // of the end value is visited once.
                while (DateTime.Parse(DateToStringMySQL(Data) + " 00:00:00") <= this.to8.Value)
                {
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + Data.Year.ToString() + Path.DirectorySeparatorChar + Data.Month.ToString() + Path.DirectorySeparatorChar + Data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt"))
                    {

                        sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + Data.Year.ToString() + Path.DirectorySeparatorChar + Data.Month.ToString() + Path.DirectorySeparatorChar + Data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt");
                        s = null;
                        while ((s = sr.ReadLine()) != null)
                        {
                            values = s.Split('\t');
                            // Lines outside the inclusive range of from8 and to8 are dropped even
                            // when their day is visited.
                            if (DateTime.Parse(DateToStringMySQL(Data) + " " + values[3]) >= this.from8.Value && DateTime.Parse(DateToStringMySQL(Data) + " " + values[3]) <= this.to8.Value)
                            {
                                if (this.car8.Text == "Toate")
                                {
                                    // As in the first report, the last car entry is left out of
                                    // the Toate match.
                                    for (int i = 0; i < this.car8.Items.Count - 1; i++)
                                    {
                                        if (values[1] == this.car8.Items[i].ToString())
                                        {
                                            if (this.driver8.Text == "Toti")
                                            {
                                                // Only the single phrase qualifies a line here, and
                                                // the test is case-sensitive.
                                                if (values[5].IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                                {
                                                    sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                                    sw.Flush();

                                                    this.raport8.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                                }
                                            }
                                            else
                                            {
                                                if (values[2] == this.driver8.Text && values[5].IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                                {
                                                    sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                                    sw.Flush();

                                                    this.raport8.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.driver8.Text == "Toti")
                                    {
                                        if (values[1] == this.car8.Text && values[5].IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                        {
                                            sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                            sw.Flush();

                                            this.raport8.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                        }
                                    }
                                    else
                                    {
                                        if (values[1] == this.car8.Text && values[2] == this.driver8.Text && values[5].IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                        {
                                            sw.WriteLine("<tr><td><font size='1' color='#3366FF'>" + values[0] + "</font></td><td><font size='1' color='#3366FF'>" + values[1] + "</font></td><td><font size='1' color='#3366FF'>" + values[2] + "</font></td><td><font size='1' color='#3366FF'>" + values[3] + "</font></td><td><font size='1' color='#3366FF'>" + values[4] + "</font></td><td><font size='1' color='#3366FF'>" + values[5] + "</font></td></tr>");
                                            sw.Flush();

                                            this.raport8.Items.Add(new ListViewItem(new string[] { values[0], values[1], values[2], values[3], values[4], values[5],"" }));

                                        }
                                    }

                                }
                            }
                        }
                        sr.Close();
                    }
                    Data = Data.AddDays(1);

                }
                // Closing the table inside the using block means selectie8.html is flushed and
                // closed before Navigate below.
                sw.WriteLine("</table></html>");
                sw.Flush();
                }


                object Empty = null;
                this.axWebBrowser8.Navigate(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie8.html", ref Empty, ref Empty, ref Empty, ref Empty);


                // Group lists come from lst_masini using the same car match as the first report,
                // ignoring hyphens and case.
                for (int i = 0; i < this.raport8.Items.Count; i++)
                {
                    for (int j = 0; j < this.lst_masini.Items.Count; j++)
                        if (this.raport8.Items[i].SubItems[1].Text.Replace("-", "").ToLower() == this.lst_masini.Items[j].SubItems[0].Text.Replace("-", "").ToLower())
                        {
                            this.raport8.Items[i].SubItems[6].Text = this.lst_masini.Items[j].SubItems[1].Text;
                            break;
                        }
                }
                this.treeView8.BeginUpdate();
                this.treeView8.Nodes.Add(new TreeNode("ALL - " + this.raport8.Items.Count.ToString()));
                if (this.grup8.Text == "Toate")
                {
                    for (int i = 0; i < this.grup8.Items.Count - 1; i++)
                    {
                        this.treeView8.Nodes[0].Nodes.Add(new TreeNode(this.grup8.Items[i].ToString() + " - 0"));
                    }
                    // Same semicolon-delimited counting as the first tree, applied to raport8 and
                    // the grup8 entries.
                    for (int i = 0; i < this.treeView8.Nodes[0].Nodes.Count; i++)
                    {
                        for (int j = 0; j < this.raport8.Items.Count; j++)
                            if (this.raport8.Items[j].SubItems[6].Text.IndexOf(";" + this.treeView8.Nodes[0].Nodes[i].Text.Substring(0, this.treeView8.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                                this.treeView8.Nodes[0].Nodes[i].Text = this.treeView8.Nodes[0].Nodes[i].Text.Substring(0, this.treeView8.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1) + (Int32.Parse(this.treeView8.Nodes[0].Nodes[i].Text.Substring(this.treeView8.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                    }
                }
                else
                {
                    this.treeView8.Nodes[0].Nodes.Add(new TreeNode(this.grup8.Text + " - " + raport8.Items.Count.ToString()));
                }
                this.treeView8.EndUpdate();

                // Final ascending sort manager for raport8, keyed on its first column.
                this.m_sortMgr8 = new ListViewSortManager(this.raport8, new Type[]{
            typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort),
			typeof(ListViewDateSort),
			typeof(ListViewTextSort),
			typeof(ListViewTextSort)},
                0, SortOrder.Ascending);

            }
        }
     


    }
}
