/*
 * Builds a report of cargo-door openings outside the designated work points for a chosen period,
 * car and driver, from tab-separated conflict files kept one per day. Each day from the start to
 * the end date is visited, and a line is kept when its time falls inside the period, its car and
 * driver match the selections and its explanation holds both door phrases. Each kept line is
 * written as an HTML table row and added as a list view row. The HTML file is then shown in the
 * embedded browser. Each row then gets a group text looked up from lst_masini, and a tree shows
 * the total and per-group counts.
 */
namespace SELNODEX {
    using System;
    using System.Windows;

    using System.Windows.Forms;
    using System.Drawing.Imaging;

    using System.Drawing.Printing;
    using System.IO;
    using System.Net.Mail;
    using MySQLDriverCS;
    using AxSHDocVw;

    using zipuire;

    public partial class FP : System.Windows.Forms.Form {

        private System.Windows.Forms.DateTimePicker to3;
        private System.Windows.Forms.ComboBox car3;
        private System.Windows.Forms.ComboBox driver3;
        private System.Windows.Forms.DateTimePicker from3;
        private AxSHDocVw.AxWebBrowser axWebBrowser3;
        private System.Windows.Forms.ListView raport3;
        /// <summary>
        /// Recreated twice per report: first with no sort order while rows are added, then with
        /// ascending order once the list is complete.
        /// </summary>
        private ListViewSortManager m_sortMgr3;

        private System.Windows.Forms.ComboBox subgrup3;

        private System.Windows.Forms.ComboBox grup3;
        private System.Windows.Forms.TreeView treeView3;
        private System.Windows.Forms.ListView treeList3;
        /// <summary>
        /// Rebuilds the report from scratch on each click; the HTML file, list view and tree are
        /// all cleared and refilled.
        /// </summary>
        private void get3_Click(object sender, System.EventArgs e) {
            // Equal start and end values are rejected too, so the period always has a positive
            // length.
            if (from3.Value >= to3.Value) {
                MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
            }
            else {
                raport3.Items.Clear();
                // SortOrder.None keeps rows in the order they are read while the list is being
                // filled.
                m_sortMgr3 = new ListViewSortManager(raport3, new Type[] {
                            typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort),
                            typeof(ListViewTextSort), typeof(ListViewTextSort)
                        }, 0, SortOrder.None);
                treeList3.Items.Clear();
                treeView3.BeginUpdate();
                treeView3.Nodes.Clear();
                treeView3.EndUpdate();
                // d1 walks the period one day at a time; it starts with the start value's time of
                // day, which only matters for the first comparison.
                DateTime d1 = new DateTime();
                d1 = from3.Value;
                // The selection file is overwritten on every run and closed when the using block
                // ends, before the browser loads it.
                using (StreamWriter log = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie3.html")) {
                    // The header echoes the period and the group, subgroup, car and driver
                    // selections, then opens a six-column table whose headings go through
                    // setpagelang with index_limbaj.
                    log.WriteLine("<html><head><title>" + setpagelang("Raportarea soferului/soferilor care au deschis usa de la cabina de marfa in afara punctelor de lucru desemnate", index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>" + setpagelang("Raportarea soferului/soferilor care au deschis usa de la cabina de marfa in afara punctelor de lucru desemnate", index_limbaj) + "<br>" + from3.Value.ToString() + " ~ " + to3.Value.ToString() + "</center>&nbsp;-&nbsp;Grup: " + grup3.Text + "<br>&nbsp;-&nbsp;Subgrup: " + subgrup3.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Masina", index_limbaj) + ": " + car3.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer", index_limbaj) + ": " + driver3.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Sofer", index_limbaj) + "</th><th>" + setpagelang("Ora", index_limbaj) + "</th><th>" + setpagelang("Detalii", index_limbaj) + "</th><th>" + setpagelang("Explicatie", index_limbaj) + "</th></tr>");
                    log.Flush();
                    string line;
                    string[] linie;
                    // Compares d1's date at 00:00:00 with the end value, so the end day is visited
                    // whenever the end time is at or after midnight; an end at 09:00 still
                    // includes that day.
                    while (DateTime.Parse(DateToStringMySQL(d1) + " 00:00:00") <= to3.Value) {
                        // Day folders use unpadded numbers from int.ToString, so month 3 is folder
                        // "3", not "03"; days with no file are skipped.
                        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d1.Year.ToString() + Path.DirectorySeparatorChar + d1.Month.ToString() + Path.DirectorySeparatorChar + d1.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt")) {
                            StreamReader raport = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d1.Year.ToString() + Path.DirectorySeparatorChar + d1.Month.ToString() + Path.DirectorySeparatorChar + d1.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt");
                            while ((line = raport.ReadLine()) != null) {
                                // Fields are read as 0 day, 1 car, 2 driver, 3 time, 4 details and
                                // 5 explanation, so every line needs at least six tab-separated
                                // fields.
                                linie = line.Split(Convert.ToChar("\t"));
                                // The line's time is joined to the current day and checked
                                // inclusively against both ends, which trims the first and last
                                // days to the chosen hours.
                                if (DateTime.Parse(DateToStringMySQL(d1) + " " + linie[3]) >= from3.Value && DateTime.Parse(DateToStringMySQL(d1) + " " + linie[3]) <= to3.Value) {
                                    // "Toate" selects all cars; the loop stops before the last
                                    // car3 entry, so that entry is never compared.
                                    if (car3.Text == "Toate") {
                                        for (int i = 0; i < car3.Items.Count - 1; i++) {
                                            // Car comparison ignores dashes and case, so
                                            // "B-12-ABC" matches "b12abc".
                                            if (linie[1].Replace("-", "").ToLower() == car3.Items[i].ToString().Replace("-", "").ToLower()) {
                                                if (driver3.Text == "Toti") {
                                                    // Both phrases must appear in the explanation field;
                                                    // the check is case-sensitive.
                                                    if (linie[5].IndexOf("Usa de marfa") >= 0 && linie[5].IndexOf("in afara punctelor de lucru") >= 0) {
                                                        // An empty time shows as "-" in the HTML, while the
                                                        // list row keeps the empty string.
                                                        log.WriteLine("<tr><td><font size='1' color='#3366FF'>" + linie[0] + "</font></td><td><font size='1' color='#3366FF'>" + linie[1] + "</font></td><td><font size='1' color='#3366FF'>" + linie[2] + "</font></td><td><font size='1' color='#3366FF'>" + ((linie[3].Length > 0) ? linie[3] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + linie[4] + "</font></td><td><font size='1' color='#3366FF'>" + linie[5] + "</font></td></tr>");
                                                        log.Flush();
                                                        // The seventh column starts empty and is filled with
                                                        // the car's group text after all days are read.
                                                        raport3.Items.Add(new ListViewItem(new String[] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], "" }));
                                                    }
                                                }
                                                else {
                                                    // Driver names must match exactly, including case,
                                                    // unlike car names.
                                                    if (linie[2] == driver3.Text && linie[5].IndexOf("Usa de marfa") >= 0 && linie[5].IndexOf("in afara punctelor de lucru") >= 0) {
                                                        log.WriteLine("<tr><td><font size='1' color='#3366FF'>" + linie[0] + "</font></td><td><font size='1' color='#3366FF'>" + linie[1] + "</font></td><td><font size='1' color='#3366FF'>" + linie[2] + "</font></td><td><font size='1' color='#3366FF'>" + ((linie[3].Length > 0) ? linie[3] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + linie[4] + "</font></td><td><font size='1' color='#3366FF'>" + linie[5] + "</font></td></tr>");
                                                        log.Flush();
                                                        raport3.Items.Add(new ListViewItem(new String[] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], "" }));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        if (driver3.Text == "Toti") {
                                            // Single car with all drivers: the car comparison
                                            // ignores dashes and case, as in the all-cars branch.
                                            if (linie[1].Replace("-", "").ToLower() == car3.Text.Replace("-", "").ToLower() && linie[5].IndexOf("Usa de marfa") >= 0 && linie[5].IndexOf("in afara punctelor de lucru") >= 0) {
                                                log.WriteLine("<tr><td><font size='1' color='#3366FF'>" + linie[0] + "</font></td><td><font size='1' color='#3366FF'>" + linie[1] + "</font></td><td><font size='1' color='#3366FF'>" + linie[2] + "</font></td><td><font size='1' color='#3366FF'>" + ((linie[3].Length > 0) ? linie[3] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + linie[4] + "</font></td><td><font size='1' color='#3366FF'>" + linie[5] + "</font></td></tr>");
                                                log.Flush();
                                                raport3.Items.Add(new ListViewItem(new String[] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], "" }));
                                            }
                                        }
                                        else {
                                            // Single car and single driver: both filters and both
                                            // phrases must hold.
                                            if (linie[1].Replace("-", "").ToLower() == car3.Text.Replace("-", "").ToLower() && linie[2] == driver3.Text && linie[5].IndexOf("Usa de marfa") >= 0 && linie[5].IndexOf("in afara punctelor de lucru") >= 0) {
                                                log.WriteLine("<tr><td><font size='1' color='#3366FF'>" + linie[0] + "</font></td><td><font size='1' color='#3366FF'>" + linie[1] + "</font></td><td><font size='1' color='#3366FF'>" + linie[2] + "</font></td><td><font size='1' color='#3366FF'>" + ((linie[3].Length > 0) ? linie[3] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + linie[4] + "</font></td><td><font size='1' color='#3366FF'>" + linie[5] + "</font></td></tr>");
                                                log.Flush();
                                                raport3.Items.Add(new ListViewItem(new String[] { linie[0], linie[1], linie[2], linie[3], linie[4], linie[5], "" }));
                                            }
                                        }
                                    }
                                }
                            }
                            // Each day's reader is closed before moving to the next day.
                            raport.Close();
                        }
                        d1 = d1.AddDays(1);
                    }
                    // Closes the table and document; the using block then disposes the writer.
                    log.WriteLine("</table></html>");
                    log.Flush();
                }
                object Nothing = null;
                // Navigate runs after the writer is disposed, so the browser sees the complete
                // file; null is passed by reference for the optional arguments.
                axWebBrowser3.Navigate(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie3.html", ref Nothing, ref Nothing, ref Nothing, ref Nothing);

                // For each row, the first lst_masini entry whose car matches (ignoring dashes and
                // case) supplies its second column as the group text; rows with no match keep an
                // empty group.
                for (int i = 0; i < raport3.Items.Count; i++) {
                    for (int j = 0; j < lst_masini.Items.Count; j++) {
                        if (raport3.Items[i].SubItems[1].Text.Replace("-", "").ToLower() == lst_masini.Items[j].SubItems[0].Text.Replace("-", "").ToLower()) {
                            raport3.Items[i].SubItems[6].Text = lst_masini.Items[j].SubItems[1].Text;
                            break;
                        }
                    }
                }
                treeView3.BeginUpdate();
                // The root node shows the total row count, for example "ALL - 12".
                treeView3.Nodes.Add(new TreeNode("ALL - " + raport3.Items.Count.ToString()));
                if (grup3.Text == "Toate") {
                    // Every group except the last grup3 entry gets a node that starts at " - 0".
                    for (int i = 0; i < grup3.Items.Count - 1; i++) {
                        treeView3.Nodes[0].Nodes.Add(new TreeNode(grup3.Items[i].ToString() + " - 0"));
                    }
                    for (int i = 0; i < treeView3.Nodes[0].Nodes.Count; i++) {
                        for (int j = 0; j < raport3.Items.Count; j++) {
                            // The group name is the node text before its last " - ", and it must
                            // appear wrapped in semicolons in the row's group text; "Nord" counts
                            // a row whose text is ";Nord;Sud;".
                            if (raport3.Items[j].SubItems[6].Text.IndexOf(";" + treeView3.Nodes[0].Nodes[i].Text.Substring(0, treeView3.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0) {
                                // Replaces the number after the last space with that number plus
                                // one, so "Nord - 2" becomes "Nord - 3".
                                treeView3.Nodes[0].Nodes[i].Text = treeView3.Nodes[0].Nodes[i].Text.Substring(0, treeView3.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView3.Nodes[0].Nodes[i].Text.Substring(treeView3.Nodes[0].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1).ToString();
                            }
                        }
                    }
                }
                else {
                    // With one group selected, its node shows the total row count; rows are not
                    // filtered by group here.
                    treeView3.Nodes[0].Nodes.Add(new TreeNode(grup3.Text + " - " + raport3.Items.Count.ToString()));
                }
                treeView3.EndUpdate();

                // The rebuilt sort manager sorts the finished list ascending by the day column.
                m_sortMgr3 = new ListViewSortManager(raport3, new Type[] {
                            typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort),
                            typeof(ListViewTextSort), typeof(ListViewTextSort)
                        }, 0, SortOrder.Ascending);
            }
        }
    }
}
