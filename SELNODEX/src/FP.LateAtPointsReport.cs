/*
 * Builds a report of late or missed visits to work points for a date range, filtered by car and
 * driver, from per-day tab-separated conflict files stored under the current directory. The Get
 * button handler reads each day's file and writes the matching rows both to an HTML page, which
 * the embedded browser then shows, and to the raport17 list. Each row's car is then matched to a
 * semicolon-delimited group list, and the rows feed two count trees: one by group and one by a key
 * taken from the details field. Selecting a group node copies that group's rows into treeList17
 * and builds a per-day count summary, so it depends on raport17 already having been filled by the
 * button handler.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;
using System.Net.Sockets;
using MySQLDriverCS;
using TreeNode = System.Windows.Forms.TreeNode;

namespace SELNODEX
{
    public partial class FP : Form
    {
        #region Izvestaj III

        /// <summary>
        /// Runs the whole report. A day's file is read only if it exists, and each kept line is a
        /// tab-split record whose fields 0–5 are day, car, driver, time, details and explanation,
        /// in the same order as the HTML header columns.
        /// </summary>
        private void get17_Click(object sender, System.EventArgs e)
        {
            // Equal start and end values are rejected as well, so the range must span at least
            // some time; nothing is cleared or written when this check fails.
            if (from17.Value >= to17.Value)
            {
                MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
                return;
            }

            raport17.Items.Clear();
            // The sort manager is created here with SortOrder.None while rows are added, and it is
            // created again with SortOrder.Ascending at the end of the method once the list is
            // complete.
            m_sortMgr18 = new ListViewSortManager(raport17, new Type[] {
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
					typeof(ListViewTextSort),
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
			}, 0, SortOrder.None);

            // Both trees and the detail list are emptied so a rerun does not mix its counts and
            // rows with the previous run's.
            treeList17.Items.Clear();
            treeView21.BeginUpdate();
            treeView21.Nodes.Clear();
            treeView21.EndUpdate();
            treeView22.BeginUpdate();
            treeView22.Nodes.Clear();
            treeView22.EndUpdate();

            // Day cursor; it starts at the full start timestamp, including its time of day, and
            // moves forward one day per loop pass.
            DateTime i = new DateTime();
            i = from17.Value;

            // File.CreateText overwrites any earlier selectie17.html and throws if the
            // conflicte/selectii folder does not exist; the using block closes the writer even if
            // reading fails partway.
            using (StreamWriter sw18 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie17.html"))
            {
                sw18.WriteLine("<html><head><title>" + setpagelang("Abaterile soferului/soferilor care au intarziat la punctele de lucru desemnate", index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>" + setpagelang("Abaterile soferului/soferilor care au intarziat la punctele de lucru desemnate", index_limbaj) + "<br>" + from17.Value.ToString() + " ~ " + to17.Value.ToString() + "</center>&nbsp;-&nbsp;" + setpagelang("Masina", index_limbaj) + ": " + car17.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer", index_limbaj) + ": " + driver17.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Sofer", index_limbaj) + "</th><th>" + setpagelang("Ora", index_limbaj) + "</th><th>" + setpagelang("Detalii", index_limbaj) + "</th><th>" + setpagelang("Explicatie", index_limbaj) + "</th></tr>");
                sw18.Flush();
                // Compares the start of day i (its date string plus midnight) to the end value, so
                // the last day is still read when the range ends partway through it.
                while (DateTime.Parse(DateToStringMySQL(i) + " 00:00:00") <= to17.Value)
                {
                    // Folder names use unpadded numbers, so the third month of a year is folder 3,
                    // not 03; days with no file are skipped silently.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + i.Year.ToString() + Path.DirectorySeparatorChar + i.Month.ToString() + Path.DirectorySeparatorChar + i.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + i.Year.ToString() + Path.DirectorySeparatorChar + i.Month.ToString() + Path.DirectorySeparatorChar + i.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt");
                        string line;
                        string[] lines;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Each line must have at least six tab-separated fields, otherwise the
                            // indexing below throws.
                            lines = line.Split('\t');
                            // The time field is joined to the current day's date, so with a range
                            // from 08:00 on the first day to 18:00 on the last, a 07:30 entry on
                            // the first day or a 19:00 entry on the last day is dropped, while
                            // every time on the days in between passes.
                            if (DateTime.Parse(DateToStringMySQL(i) + " " + lines[3]) >= from17.Value && DateTime.Parse(DateToStringMySQL(i) + " " + lines[3]) <= to17.Value)
                            {
                                // With the literal "Toate", the car is matched against the entries
                                // of the car combo list instead of against a single selected car.
                                if (car17.Text == "Toate")
                                {
                                    // The final entry of the combo list is left out of this
                                    // comparison, so a car equal only to that entry produces no
                                    // row.
                                    for (int x = 0; x < car17.Items.Count - 1; x++)
                                        if (lines[1] == car17.Items[x].ToString())
                                        {
                                            // With the literal "Toti" any driver is kept; only the
                                            // explanation text then decides whether a row is
                                            // written.
                                            if (driver17.Text == "Toti")
                                            {
                                                // Only two explanation phrases produce a row: the
                                                // first is written in orange, the second in blue. A
                                                // line containing neither is dropped, and a line
                                                // containing both takes the orange branch because it
                                                // is tested first.
                                                if (lines[5].IndexOf("vizitat la alta ora") >= 0)
                                                {
                                                    sw18.WriteLine("<tr><td><font size='1' color='#FF6600'>" + lines[0] + "</font></td><td><font size='1' color='#FF6600'>" + lines[1] + "</font></td><td><font size='1' color='#FF6600'>" + lines[2] + "</font></td><td><font size='1' color='#FF6600'>" + lines[3] + "</font></td><td><font size='1' color='#FF6600'>" + lines[4] + "</font></td><td><font size='1' color='#FF6600'>" + lines[5] + "</font></td></tr>");
                                                    sw18.Flush();
                                                    // The seventh cell starts empty and is filled later
                                                    // with the car's group list from lst_masini.
                                                    raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                                }
                                                else if (lines[5].IndexOf("nu a fost vizitat") >= 0)
                                                {
                                                    sw18.WriteLine("<tr><td><font size='1' color='#3366FF'>" + lines[0] + "</font></td><td><font size='1' color='#3366FF'>" + lines[1] + "</font></td><td><font size='1' color='#3366FF'>" + lines[2] + "</font></td><td><font size='1' color='#3366FF'>" + lines[3] + "</font></td><td><font size='1' color='#3366FF'>" + lines[4] + "</font></td><td><font size='1' color='#3366FF'>" + lines[5] + "</font></td></tr>");
                                                    sw18.Flush();
                                                    raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                                }
                                            }
                                            else
                                            {
                                                // The driver must equal the selected driver text
                                                // exactly, including case; otherwise the line is
                                                // skipped.
                                                if (lines[2] == driver17.Text && lines[5].IndexOf("vizitat la alta ora") >= 0)
                                                {
                                                    sw18.WriteLine("<tr><td><font size='1' color='#FF6600'>" + lines[0] + "</font></td><td><font size='1' color='#FF6600'>" + lines[1] + "</font></td><td><font size='1' color='#FF6600'>" + lines[2] + "</font></td><td><font size='1' color='#FF6600'>" + lines[3] + "</font></td><td><font size='1' color='#FF6600'>" + lines[4] + "</font></td><td><font size='1' color='#FF6600'>" + lines[5] + "</font></td></tr>");
                                                    sw18.Flush();
                                                    raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                                }
                                                else if (lines[2] == driver17.Text && lines[5].IndexOf("nu a fost vizitat") >= 0)
                                                {
                                                    sw18.WriteLine("<tr><td><font size='1' color='#3366FF'>" + lines[0] + "</font></td><td><font size='1' color='#3366FF'>" + lines[1] + "</font></td><td><font size='1' color='#3366FF'>" + lines[2] + "</font></td><td><font size='1' color='#3366FF'>" + lines[3] + "</font></td><td><font size='1' color='#3366FF'>" + lines[4] + "</font></td><td><font size='1' color='#3366FF'>" + lines[5] + "</font></td></tr>");
                                                    sw18.Flush();
                                                    raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                                }
                                            }
                                        }
                                }
                                else
                                {
                                    // A single selected car is matched by exact text against field
                                    // 1; this is stricter than the dash- and case-insensitive
                                    // matching used for the group lookup further down.
                                    if (driver17.Text == "Toti")
                                    {
                                        if (lines[1] == car17.Text && lines[5].IndexOf("vizitat la alta ora") >= 0)
                                        {
                                            sw18.WriteLine("<tr><td><font size='1' color='#FF6600'>" + lines[0] + "</font></td><td><font size='1' color='#FF6600'>" + lines[1] + "</font></td><td><font size='1' color='#FF6600'>" + lines[2] + "</font></td><td><font size='1' color='#FF6600'>" + lines[3] + "</font></td><td><font size='1' color='#FF6600'>" + lines[4] + "</font></td><td><font size='1' color='#FF6600'>" + lines[5] + "</font></td></tr>");
                                            sw18.Flush();
                                            raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                        }
                                        else if (lines[1] == car17.Text && lines[5].IndexOf("nu a fost vizitat") >= 0)
                                        {
                                            sw18.WriteLine("<tr><td><font size='1' color='#3366FF'>" + lines[0] + "</font></td><td><font size='1' color='#3366FF'>" + lines[1] + "</font></td><td><font size='1' color='#3366FF'>" + lines[2] + "</font></td><td><font size='1' color='#3366FF'>" + lines[3] + "</font></td><td><font size='1' color='#3366FF'>" + lines[4] + "</font></td><td><font size='1' color='#3366FF'>" + lines[5] + "</font></td></tr>");
                                            sw18.Flush();
                                            raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                        }
                                    }
                                    else
                                    {
                                        // With a specific car and a specific driver, both must
                                        // match exactly before the explanation phrase is checked.
                                        if (lines[1] == car17.Text && lines[2] == driver17.Text && lines[5].IndexOf("vizitat la alta ora") >= 0)
                                        {
                                            sw18.WriteLine("<tr><td><font size='1' color='#FF6600'>" + lines[0] + "</font></td><td><font size='1' color='#FF6600'>" + lines[1] + "</font></td><td><font size='1' color='#FF6600'>" + lines[2] + "</font></td><td><font size='1' color='#FF6600'>" + lines[3] + "</font></td><td><font size='1' color='#FF6600'>" + lines[4] + "</font></td><td><font size='1' color='#FF6600'>" + lines[5] + "</font></td></tr>");
                                            sw18.Flush();
                                            raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                        }
                                        else if (lines[1] == car17.Text && lines[2] == driver17.Text && lines[5].IndexOf("nu a fost vizitat") >= 0)
                                        {
                                            sw18.WriteLine("<tr><td><font size='1' color='#3366FF'>" + lines[0] + "</font></td><td><font size='1' color='#3366FF'>" + lines[1] + "</font></td><td><font size='1' color='#3366FF'>" + lines[2] + "</font></td><td><font size='1' color='#3366FF'>" + lines[3] + "</font></td><td><font size='1' color='#3366FF'>" + lines[4] + "</font></td><td><font size='1' color='#3366FF'>" + lines[5] + "</font></td></tr>");
                                            sw18.Flush();
                                            raport17.Items.Add(new ListViewItem(new string[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], "" }));
                                        }
                                    }
                                }
                            }
                        }
                        // Closes the day's file before moving on to the next day; an exception
                        // while reading would leave it open.
                        sr.Close();
                    }
                    // AddDays keeps the time of day, which is why the loop test above rebuilds
                    // midnight from the date string.
                    i = i.AddDays(1);
                }
                sw18.WriteLine("</table></html>");
                sw18.Flush();
            }
            object nothing = null;
            // The browser control takes optional arguments by reference, so one null object is
            // passed for all four.
            axWebBrowser17.Navigate(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie17.html", ref nothing, ref nothing, ref nothing, ref nothing);
            // Fills cell 6 with column 1 of the first lst_masini row whose column 0 matches the
            // car, ignoring dashes and case, so "AB-12-XYZ" matches "ab12xyz"; cars with no match
            // keep an empty cell.
            for (int j = 0; j < raport17.Items.Count; j++)
            {
                for (int k = 0; k < lst_masini.Items.Count; k++)
                    if (raport17.Items[j].SubItems[1].Text.Replace("-", "").ToLower() == lst_masini.Items[k].SubItems[0].Text.Replace("-", "").ToLower())
                    {
                        raport17.Items[j].SubItems[6].Text = lst_masini.Items[k].SubItems[1].Text;
                        break;
                    }
            }

            treeView21.BeginUpdate();
            // The root node text is "ALL - n", where n is the number of report rows.
            treeView21.Nodes.Add(new TreeNode("ALL - " + raport17.Items.Count.ToString()));
            if (grup17.Text == "Toate")
            {
                // Adds one child per group entry with a count of 0, leaving out the last combo
                // entry in the same way as the car filter.
                for (int j = 0; j < grup17.Items.Count - 1; j++)
                {
                    treeView21.Nodes[0].Nodes.Add(new TreeNode(grup17.Items[j].ToString() + " - 0"));
                }
                for (int j = 0; j < treeView21.Nodes[0].Nodes.Count; j++)
                {
                    // A row counts for a group when its cell 6 contains ";name;". The name is the
                    // node text before the last " - ", and the number after the last space is
                    // parsed and incremented, so "North - 2" becomes "North - 3". This needs group
                    // lists in lst_masini to start and end with a semicolon.
                    for (int k = 0; k < raport17.Items.Count; k++)
                        if (raport17.Items[k].SubItems[6].Text.IndexOf(";" + treeView21.Nodes[0].Nodes[j].Text.Substring(0, treeView21.Nodes[0].Nodes[j].Text.LastIndexOf(" - ")) + ";") >= 0)
                            treeView21.Nodes[0].Nodes[j].Text = treeView21.Nodes[0].Nodes[j].Text.Substring(0, treeView21.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView21.Nodes[0].Nodes[j].Text.Substring(treeView21.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1)) + 1).ToString();
                }
            }
            else
            {
                // With one group chosen, the single child shows the total row count; rows are not
                // checked against that group here.
                treeView21.Nodes[0].Nodes.Add(new TreeNode(grup17.Text + " - " + raport17.Items.Count.ToString()));
            }
            treeView21.EndUpdate();

            treeView22.BeginUpdate();
            treeView22.Nodes.Add(new TreeNode("ALL - " + raport17.Items.Count.ToString()));
            // Distinct keys are gathered into a ";a;b;" string. The key is the details field's
            // third "~" segment up to any "#", so details without two "~" separators throw here.
            string unici =";";
            string[] unici2;
            for (int j = 0; j < raport17.Items.Count; j++)
                if (unici.IndexOf(";" + raport17.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0] + ";") < 0) unici += raport17.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0] + ";";
            // ";a;b;" splits into "", "a", "b", "", which is why the loop below skips the first
            // and last elements.
            unici2 = unici.Split(';');
            for (int j = 1; j < unici2.Length - 1; j++)
            {
                treeView22.Nodes[0].Nodes.Add(new TreeNode(unici2[j] + " - 0"));
            }
            for (int j = 0; j < treeView22.Nodes[0].Nodes.Count; j++)
            {
                // Each key node is incremented once for every report row whose key equals the
                // node's name, using the same "name - count" text arithmetic as the group tree.
                for (int k = 0; k < raport17.Items.Count; k++)
                        if (raport17.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView22.Nodes[0].Nodes[j].Text.Substring(0, treeView22.Nodes[0].Nodes[j].Text.LastIndexOf(" - ")))
                            treeView22.Nodes[0].Nodes[j].Text = treeView22.Nodes[0].Nodes[j].Text.Substring(0, treeView22.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView22.Nodes[0].Nodes[j].Text.Substring(treeView22.Nodes[0].Nodes[j].Text.LastIndexOf(" ") + 1)) + 1).ToString();
            }
            treeView22.EndUpdate();

            // Recreated with ascending order on column 0 now that every row and group cell is in
            // place.
            m_sortMgr18 = new ListViewSortManager(raport17, new Type[] {
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
					typeof(ListViewTextSort),
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
			},0, SortOrder.Ascending);
        }

        /// <summary>
        /// Shows the rows of the selected group and a per-day summary of them. Selecting the root
        /// "ALL" node matches no child, so the detail and summary lists end up empty.
        /// </summary>
        private void treeView21_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeList17.Items.Clear();
            // l_sortMgr18 is created here with no sort order, and l_sortMgr17 is created on the
            // same list after the rows are added.
            l_sortMgr18 = new ListViewSortManager(treeList17, new Type[] {
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
					typeof(ListViewTextSort),
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
			}, 0, SortOrder.None);
            // Only one child can be selected at a time; its rows are found with the same ";name;"
            // test that produced its count.
            for (int i = 0; i < treeView21.Nodes[0].Nodes.Count; i++)
                if (treeView21.Nodes[0].Nodes[i].IsSelected)
                {
                    for (int j = 0; j < raport17.Items.Count; j++)
                        if (raport17.Items[j].SubItems[6].Text.IndexOf(";" + treeView21.Nodes[0].Nodes[i].Text.Substring(0, treeView21.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                            treeList17.Items.Add(new ListViewItem(new string[] { raport17.Items[j].SubItems[0].Text, raport17.Items[j].SubItems[1].Text, raport17.Items[j].SubItems[2].Text, raport17.Items[j].SubItems[3].Text, raport17.Items[j].SubItems[4].Text, raport17.Items[j].SubItems[5].Text}));
                }

            l_sortMgr17 = new ListViewSortManager(treeList17, new Type[] {
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
					typeof(ListViewTextSort),
					typeof(ListViewDateSort),
					typeof(ListViewTextSort),
                    typeof(ListViewTextSort),
			}, 0, SortOrder.Ascending);
            // Sorting on the details column makes rows that share the leading "~" segment
            // adjacent, which the summary loop below relies on.
            l_sortMgr17.Sort(4);

            // All seven day columns are reset to their full width first, so hiding columns for a
            // shorter range does not carry over to the next selection.
            this.day17_1.Width = 50;
            this.day17_2.Width = 50;
            this.day17_3.Width = 50;
            this.day17_4.Width = 50;
            this.day17_5.Width = 50;
            this.day17_6.Width = 50;
            this.day17_7.Width = 50;

            // Column headers are "day-month" for the start date and the next six days, without
            // padding, so a range crossing a month end shows, for example, 30-4 followed by 1-5.
            this.day17_1.Text = from17.Value.Day.ToString() + "-" + from17.Value.Month.ToString();
            this.day17_2.Text = from17.Value.AddDays(1).Day.ToString() + "-" + from17.Value.AddDays(1).Month.ToString();
            this.day17_3.Text = from17.Value.AddDays(2).Day.ToString() + "-" + from17.Value.AddDays(2).Month.ToString();
            this.day17_4.Text = from17.Value.AddDays(3).Day.ToString() + "-" + from17.Value.AddDays(3).Month.ToString();
            this.day17_5.Text = from17.Value.AddDays(4).Day.ToString() + "-" + from17.Value.AddDays(4).Month.ToString();
            this.day17_6.Text = from17.Value.AddDays(5).Day.ToString() + "-" + from17.Value.AddDays(5).Month.ToString();
            this.day17_7.Text = from17.Value.AddDays(6).Day.ToString() + "-" + from17.Value.AddDays(6).Month.ToString();

            // Builds one summary row each time the leading details segment changes. Cell 1 holds
            // that segment's total, and cells 2–8 hold counts for day offsets 0–6.
            string last = "";
            string[] inta;
            listView20.Items.Clear();
            for (int i = 0; i < treeList17.Items.Count; i++)
            {
                inta = treeList17.Items[i].SubItems[4].Text.Split('~');
                if (inta[0] != last)
                {
                    listView20.Items.Add(new ListViewItem(new string[] { inta[0], "0", "0", "0", "0", "0", "0", "0", "0"}));
                    last = inta[0];
                }
                // Every detail row raises its segment's total, even when its day offset falls
                // outside 0–6 and no day cell is raised.
                listView20.Items[listView20.Items.Count - 1].SubItems[1].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[1].Text) + 1).ToString();
                // The row's day cell is parsed as year-month-day, so it must hold three "-"
                // separated numbers. The day_interval result against the start date picks the day
                // cell, and any value other than 0–6 matches no case.
                switch (day_interval(from17.Value, new DateTime(int.Parse(treeList17.Items[i].SubItems[0].Text.Split('-')[0]), int.Parse(treeList17.Items[i].SubItems[0].Text.Split('-')[1]), int.Parse(treeList17.Items[i].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0:
                        listView20.Items[listView20.Items.Count - 1].SubItems[2].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[2].Text) + 1).ToString();
                        break;
                    case 1:
                        listView20.Items[listView20.Items.Count - 1].SubItems[3].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[3].Text) + 1).ToString();
                        break;
                    case 2:
                        listView20.Items[listView20.Items.Count - 1].SubItems[4].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[4].Text) + 1).ToString();
                        break;
                    case 3:
                        listView20.Items[listView20.Items.Count - 1].SubItems[5].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[5].Text) + 1).ToString();
                        break;
                    case 4:
                        listView20.Items[listView20.Items.Count - 1].SubItems[6].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[6].Text) + 1).ToString();
                        break;
                    case 5:
                        listView20.Items[listView20.Items.Count - 1].SubItems[7].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[7].Text) + 1).ToString();
                        break;
                    case 6:
                        listView20.Items[listView20.Items.Count - 1].SubItems[8].Text = (int.Parse(listView20.Items[listView20.Items.Count - 1].SubItems[8].Text) + 1).ToString();
                        break;
                }
            }
            // Hides the day columns beyond the range length: a value of 0 leaves only the first
            // column visible, 5 hides only the seventh, and any value not listed leaves all seven
            // shown.
            switch (day_interval(from17.Value, to17.Value))
            {
                case 0:
                    this.day17_2.Width = 0;
                    this.day17_3.Width = 0;
                    this.day17_4.Width = 0;
                    this.day17_5.Width = 0;
                    this.day17_6.Width = 0;
                    this.day17_7.Width = 0;
                    break;
                case 1:
                    this.day17_3.Width = 0;
                    this.day17_4.Width = 0;
                    this.day17_5.Width = 0;
                    this.day17_6.Width = 0;
                    this.day17_7.Width = 0;
                    break;
                case 2:
                    this.day17_4.Width = 0;
                    this.day17_5.Width = 0;
                    this.day17_6.Width = 0;
                    this.day17_7.Width = 0;
                    break;
                case 3:
                    this.day17_5.Width = 0;
                    this.day17_6.Width = 0;
                    this.day17_7.Width = 0;
                    break;
                case 4:
                    this.day17_6.Width = 0;
                    this.day17_7.Width = 0;
                    break;
                case 5:
                    this.day17_7.Width = 0;
                    break;
            }
        }
        #endregion
    }
}
