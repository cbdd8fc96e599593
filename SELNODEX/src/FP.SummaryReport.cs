/*
 * Builds a report of recorded events for a chosen time span, car and driver. It reads one
 * tab-separated file per day under conflicte/zile and keeps the lines that pass the time, car and
 * driver filters. Each kept line is written both as an HTML table row in
 * conflicte/selectii/selectie11.html and as a row in the raport11 list view. The list view is then
 * the shared data source: each row is tagged with its car's group text from lst_masini, and two
 * trees are filled from it. treeView11 counts rows per group and per category, matched by phrases
 * in the explanation column, and treeView20 counts two categories per key taken from the details
 * column. The HTML file is closed before the browser control is pointed at it.
 */
using System;


using System.IO;
using System.Windows.Forms;

namespace SELNODEX
{
    public partial class FP: Form
    {
        /// <summary>
        /// Runs the whole report in one pass in the click handler: validation, file scan with HTML
        /// output, list fill, group tagging, then the two count trees. The trees come last because
        /// every count is computed from raport11's rows rather than from the files, and raport11's
        /// seventh column is filled only once the scan has finished.
        /// </summary>
        private void get11_Click(object sender, EventArgs e)
        {
            // Equal bounds are rejected too, so the span must be non-empty. On rejection nothing
            // is cleared: the previous list, trees and HTML file stay as they were.
            if (from11.Value >= to11.Value)
            {
                MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
                return;
            }
            // Rows from a previous run are dropped first. Every later step reads raport11 by index
            // and assumes it holds only this run's rows.
            raport11.Items.Clear();
            // A fresh sort manager is attached with column 0 and no sort order while rows are
            // added. The six column types (date, text, text, date, text, text) line up with the
            // day, car, driver, time, details and explanation columns. It is replaced by an
            // ascending one at the end of the method.
            m_sortMgr11 = new ListViewSortManager(raport11, new Type[] {
				typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)}, 0, SortOrder.None);
            // Both trees are emptied because later steps address their roots as Nodes[0], and
            // leftover nodes would shift those indices. Begin/EndUpdate keep the control from
            // repainting during the clear.
            treeView11.BeginUpdate();
            treeView11.Nodes.Clear();
            treeView11.EndUpdate();
            treeView20.BeginUpdate();
            treeView20.Nodes.Clear();
            treeView20.EndUpdate();
            // start walks one day at a time from the lower bound. It keeps the lower bound's time
            // of day, which is why the loop condition below compares the day's midnight rather
            // than start itself.
            DateTime start = new DateTime();
            start = from11.Value;
            // File.CreateText overwrites any earlier selectie11.html and throws if the
            // conflicte/selectii directory does not exist. The writer is opened before the try, so
            // a failure here leaves nothing for the finally block to dispose.
            StreamWriter sw11 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie11.html");
            try
            {
                // The title and most column captions pass through setpagelang with index_limbaj;
                // the first caption, Zi, is written as is. The bounds are printed with
                // DateTime.ToString, so their format follows the current culture. The filter
                // values shown are the raw combo texts, including Toate or Toti when everything is
                // selected.
                sw11.WriteLine("<html><head><title>" + setpagelang("Centralizator de abateri comise de sofer/masina/grup/flota", index_limbaj) + "</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>" + setpagelang("Centralizator de abateri comise de sofer/masina/grup/flota", index_limbaj) + "<br>" + from11.Value.ToString() + " ~ " + to11.Value.ToString() + "</center>&nbsp;-&nbsp;" + setpagelang("Masina", index_limbaj) + ": " + car11.Text + "<br>&nbsp;-&nbsp;" + setpagelang("Sofer", index_limbaj) + ": " + driver11.Text + "</font><br><br><table border='1'><tr><th>Zi</th><th>" + setpagelang("Masina", index_limbaj) + "</th><th>" + setpagelang("Sofer", index_limbaj) + "</th><th>" + setpagelang("Ora", index_limbaj) + "</th><th>" + setpagelang("Detalii", index_limbaj) + "</th><th>" + setpagelang("Explicatie", index_limbaj) + "</th></tr>");
                // Flushing after each write pushes the text into the file as it is produced, not
                // only at Dispose.
                sw11.Flush();
                // The test uses midnight of start's day, so the day that holds the upper bound is
                // still read. Example: from = day D at 14:00 and to = day D+2 at 10:00 give days
                // D, D+1 and D+2, since D+2 at 00:00 is not after 10:00. The per-line time filter
                // below then trims the first and last days.
                while (DateTime.Parse(DateToStringMySQL(start) + " 00:00:00") <= to11.Value)
                {
                    // Each day has its own file in a Year/Month/Day folder with unpadded numbers,
                    // so month 3 and day 5 give the path segments 3 and 5, not 03 and 05. Days
                    // without a file are skipped with no message.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + start.Year + Path.DirectorySeparatorChar + start.Month + Path.DirectorySeparatorChar + start.Day + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt"))
                    {
                        StreamReader sr11 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + start.Year + Path.DirectorySeparatorChar + start.Month + Path.DirectorySeparatorChar + start.Day + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_conflicte.txt");
                        string line11;
                        // ReadLine returns null at end of file, which ends the loop. An empty line
                        // still reaches the split.
                        while ((line11 = sr11.ReadLine()) != null)
                        {
                            // The fields used are 0 day, 1 car, 2 driver, 3 time, 4 details and 5
                            // explanation, in the same order as the HTML columns. Every line must
                            // yield at least six tab-separated fields, since indices 0 to 5 are
                            // read.
                            string[] separateur = line11.Split('\t');
                            // Field 3 holds only a time. Joined to the day being read it becomes a
                            // full timestamp, and the line is kept only when that timestamp lies
                            // inside the inclusive range from11 to to11.
                            if (DateTime.Parse(DateToStringMySQL(start) + " " + separateur[3]) >= from11.Value && DateTime.Parse(DateToStringMySQL(start) + " " + separateur[3]) <= to11.Value)
                            {
                                // When car11 shows the literal Toate, no single car is chosen, and
                                // the car field is compared against the entries of car11's list
                                // instead.
                                if (car11.Text == "Toate")
                                {
                                    // The comparison ignores dashes and case, so AB-12-CD and
                                    // ab12cd match. The last entry of car11 is never compared,
                                    // because the loop stops at Count - 1. The loop does not stop
                                    // at the first match, so a car listed twice in car11 adds the
                                    // line twice.
                                    for (int p = 0; p < car11.Items.Count - 1; p++)
                                        if (separateur[1].Replace("-", "").ToLower() == car11.Items[p].ToString().Replace("-", "").ToLower())
                                        {
                                            // The literal Toti in driver11 means any driver.
                                            // Otherwise the driver field must equal driver11.Text
                                            // exactly, with case and dashes significant.
                                            if (driver11.Text == "Toti")
                                            {
                                                sw11.WriteLine("<tr><td><font size='1' color='#3366FF'>" + separateur[0] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[1] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[2] + "</font>&nbsp;</td><td><font size='1' color='#3366FF'>" + separateur[3] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[4] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[5] + "</font></td></tr>");
                                                sw11.Flush();
                                                // The seventh, empty subitem is the slot for the
                                                // car's group text, which is filled after the scan.
                                                // The group counts below read SubItems[6], so every
                                                // row needs this seventh entry.
                                                raport11.Items.Add(new ListViewItem(new string[] { separateur[0], separateur[1], separateur[2], separateur[3], separateur[4], separateur[5], "" }));
                                            }
                                            else
                                                if (separateur[2] == driver11.Text)
                                                {
                                                    sw11.WriteLine("<tr><td><font size='1' color='#3366FF'>" + separateur[0] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[1] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[2] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[3] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[4] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[5] + "</font></td></tr>");
                                                    sw11.Flush();
                                                    raport11.Items.Add(new ListViewItem(new string[] { separateur[0], separateur[1], separateur[2], separateur[3], separateur[4], separateur[5], "" }));
                                                }
                                        }
                                }
                                else
                                    if (driver11.Text == "Toti")
                                    {
                                        if (separateur[1].Replace("-", "").ToLower() == car11.Text.Replace("-", "").ToLower())
                                        {
                                            sw11.WriteLine("<tr><td><font size='1' color='#3366FF'>" + separateur[0] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[1] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[2] + "</font>&nbsp;</td><td><font size='1' color='#3366FF'>" + separateur[3] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[4] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[5] + "</font></td></tr>");
                                            sw11.Flush();
                                            raport11.Items.Add(new ListViewItem(new string[] { separateur[0], separateur[1], separateur[2], separateur[3], separateur[4], separateur[5], "" }));
                                        }
                                    }
                                    else
                                        if (separateur[1].Replace("-", "").ToLower() == car11.Text.Replace("-", "").ToLower() && separateur[2] == driver11.Text)
                                        {
                                            sw11.WriteLine("<tr><td><font size='1' color='#3366FF'>" + separateur[0] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[1] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[2] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[3] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[4] + "</font></td><td><font size='1' color='#3366FF'>" + separateur[5] + "</font></td></tr>");
                                            sw11.Flush();
                                            raport11.Items.Add(new ListViewItem(new string[] { separateur[0], separateur[1], separateur[2], separateur[3], separateur[4], separateur[5], "" }));
                                        }
                            }
                        }
                        // The day's reader is closed before the loop moves to the next day.
                        sr11.Close();
                    }
                    // AddDays keeps the time of day, so start stays at the lower bound's clock
                    // time on each new day.
                    start = start.AddDays(1);
                }
                // The closing tags are written only after all days have been scanned.
                sw11.WriteLine("</table></html>");
                sw11.Flush();
            }
            finally
            {
                // The writer is disposed in finally, so the HTML file is closed even when a parse
                // or index error leaves the loop. On a normal run the browser below therefore
                // reads a finished file.
                if (sw11 != null) ((IDisposable)sw11).Dispose();
            }
            // Navigate takes its optional arguments by reference as objects, so one null variable
            // is passed for all four.
            object _null11 = null;
            axWebBrowser11.Navigate(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "selectii" + Path.DirectorySeparatorChar + "selectie11.html", ref _null11, ref _null11, ref _null11, ref _null11);
            // These are the category labels for the trees, and their order matters. Only indices 0
            // and 1 get sub-nodes, and the code reaches them at the fixed positions Nodes[0] and
            // Nodes[1]. treeView20 uses just these first two labels.
            string[] a11 = new string[] {"Livrare marfa", "Ridicare bani", "Deschis usa", "Utilizare masina", "Deplasare neautorizata", "Iesire zone", "Depasit viteza", "Iesire rute", "Stationari", "Locuinta", "Benzina" };
            // Fills SubItems[6] of each row from lst_masini: column 0 is matched against the row's
            // car with dashes and case ignored, and column 1 is copied. The break keeps only the
            // first match, and a car with no match keeps the empty text, so it belongs to no group
            // below. The group tests look for the name wrapped in semicolons, so this text matches
            // a group only when written in a form like ;Nord;Sud;.
            for (int p = 0; p < raport11.Items.Count; p++)
                for (int i = 0; i < lst_masini.Items.Count; i++)
                    if (raport11.Items[p].SubItems[1].Text.Replace("-", "").ToLower() == lst_masini.Items[i].SubItems[0].Text.Replace("-", "").ToLower())
                    {
                        raport11.Items[p].SubItems[6].Text = lst_masini.Items[i].SubItems[1].Text;
                        break;
                    }
            treeView11.BeginUpdate();
            // The root shows the number of rows in the list and is not changed afterwards.
            treeView11.Nodes.Add(new TreeNode("ALL - " + raport11.Items.Count));
            // With Toate, one node is made per grup11 entry except the last (again through Count -
            // 1), and each is counted by membership. With a single group, only that group's node
            // is made.
            if (grup11.Text == "Toate")
            {
                for (int p = 0; p < grup11.Items.Count - 1; p++)
                {
                    treeView11.Nodes[0].Nodes.Add(new TreeNode(grup11.Items[p].ToString() + " - 0"));
                }
                for (int p = 0; p < treeView11.Nodes[0].Nodes.Count; p++)
                {
                    for (int i = 0; i < raport11.Items.Count; i++)
                        if (raport11.Items[i].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                        {
                            // Every counter in both trees is updated this way: keep the text up to
                            // and including the last space, parse what follows as an int, and add
                            // one. Example: Nord - 3 becomes Nord - 4. This works only while each
                            // node text ends in a space and a number.
                            treeView11.Nodes[0].Nodes[p].Text = treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Text.Substring(treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                        }
                }
            }
            else
            {
                // Here the count is the total row count, and rows are not checked against the
                // group column. The category counts below still require ;group; in SubItems[6].
                treeView11.Nodes[0].Nodes.Add(new TreeNode(grup11.Text + " - " + raport11.Items.Count));
            }
            // Every group node gets all eleven category nodes in a11 order, each starting at zero.
            for (int p = 0; p < treeView11.Nodes[0].Nodes.Count; p++)
            {
                for (int i = 0; i < a11.Length; i++)
                {
                    treeView11.Nodes[0].Nodes[p].Nodes.Add(new TreeNode(a11[i] + " - 0"));
                    if (a11[i] == "Livrare marfa")
                    {
                        // Livrare marfa is child 0, so its three sub-nodes are added through
                        // Nodes[0]. Their order (Nevizitat, Alta ora, Nedeschis usa) is what
                        // indices 0, 1 and 2 mean in the counting code below.
                        treeView11.Nodes[0].Nodes[p].Nodes[0].Nodes.Add(new TreeNode("Nevizitat - 0"));
                        treeView11.Nodes[0].Nodes[p].Nodes[0].Nodes.Add(new TreeNode("Alta ora - 0"));
                        treeView11.Nodes[0].Nodes[p].Nodes[0].Nodes.Add(new TreeNode("Nedeschis usa - 0"));
                    }
                    if (a11[i] == "Ridicare bani")
                    {
                        // Ridicare bani is child 1 and gets the same three sub-node positions,
                        // except that the third is Deschis usa.
                        treeView11.Nodes[0].Nodes[p].Nodes[1].Nodes.Add(new TreeNode("Nevizitat - 0"));
                        treeView11.Nodes[0].Nodes[p].Nodes[1].Nodes.Add(new TreeNode("Alta ora - 0"));
                        treeView11.Nodes[0].Nodes[p].Nodes[1].Nodes.Add(new TreeNode("Deschis usa - 0"));
                    }
                }
            }
            // In this counting pass every group node, every category node and every row are
            // combined, so the work grows with groups × 11 × rows.
            for (int p = 0; p < treeView11.Nodes[0].Nodes.Count; p++)
            {
                for (int i = 0; i < treeView11.Nodes[0].Nodes[p].Nodes.Count; i++)
                {
                    for (int j = 0; j < raport11.Items.Count; j++)
                    {
                        // The category is the node text before the first ' - '. That works because
                        // no label in a11 contains that sequence.
                        switch (treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.IndexOf(" - ")))
                        {
                            // Every case first requires the row to belong to this node's group,
                            // meaning SubItems[6] contains ;group;. For Livrare marfa the details
                            // must also contain I7=Marfa - DA and the explanation one of three
                            // phrases. Each phrase raises the category and its sub-node 0, 1 or 2.
                            case "Livrare marfa": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                {
                                    // The three tests are independent ifs. An explanation that
                                    // contains two of the phrases therefore adds two to the
                                    // category and one to each matching sub-node.
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                }
                                break;
                            // Ridicare bani mirrors Livrare marfa but requires I7=Marfa - NU in
                            // the details. That flag decides which of the two categories a row
                            // counts toward.
                            case "Ridicare bani": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                {
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                    if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                }
                                break;
                            // Deschis usa counts rows whose explanation contains both Usa de marfa
                            // and in afara punctelor de lucru. It has no sub-nodes to update.
                            case "Deschis usa": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Usa de marfa") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("in afara punctelor de lucru") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            // From here on, each category raises only its own node, when the row
                            // is in the group and the explanation contains a fixed phrase.
                            case "Utilizare masina": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Motor s-a") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Deplasare neautorizata": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("deplasat neautorizat") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            // Iesire zone accepts either of two phrases in the explanation.
                            case "Iesire zone": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Depasit viteza": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a depasit viteza legala") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Iesire rute": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Stationari": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Locuinta": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("a fost vizitat si nu trebuia") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                            case "Benzina": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView11.Nodes[0].Nodes[p].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                    if (raport11.Items[j].SubItems[5].Text.IndexOf("Benzina s-a deschis in afara") >= 0)
                                    {
                                        treeView11.Nodes[0].Nodes[p].Nodes[i].Text = treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView11.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                    }
                                break;
                        }
                    }
                }
            }
            // Ending the update repaints treeView11 once, with all counts in place.
            treeView11.EndUpdate();
            treeView20.BeginUpdate();
            // treeView20's root starts at zero and, unlike treeView11's root, is raised for each
            // counted match. It therefore ends as the sum of the two categories' counts.
            treeView20.Nodes.Add(new TreeNode("ALL - 0"));
            // ss collects distinct keys in the form ;k1;k2; so that a key can be tested with
            // IndexOf(;key;). A key is the part before '#' in the third '~'-separated piece of the
            // details. Example: details a~b~K7#x give the key K7, and ss becomes ;K7;.
            string ss = ";";
            for (int i = 0; i < raport11.Items.Count; i++)
            {
                // The negated test short-circuits. When the details lack a third piece, or that
                // piece lacks '#', the right side is not evaluated, so Split('~')[2] is indexed
                // only when it exists. Keys already in ss fall into the empty branch and are not
                // added again.
                if (!(raport11.Items[i].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[i].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0) || ss.IndexOf(";" + raport11.Items[i].SubItems[4].Text.Split('~')[2].Split('#')[0] + ";") >= 0)
                {
                }
                else
                {
                    ss += raport11.Items[i].SubItems[4].Text.Split('~')[2].Split('#')[0] + ";";
                }
            }
            // Splitting ;K7;K9; gives '', K7, K9 and '', so the loop skips the first and last
            // entries. With no keys, ss is just ; and no node is added.
            string[] vs = ss.Split(';');
            for (int i = 1; i < vs.Length - 1; i++)
            {
                treeView20.Nodes[0].Nodes.Add(new TreeNode(vs[i] + " - 0"));
            }
            // Each key node gets only the first two categories of a11, with the same three
            // sub-nodes each as in treeView11.
            for (int i = 0; i < treeView20.Nodes[0].Nodes.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    treeView20.Nodes[0].Nodes[i].Nodes.Add(new TreeNode(a11[j] + " - 0"));
                    if (a11[j] == "Livrare marfa")
                    {
                        treeView20.Nodes[0].Nodes[i].Nodes[0].Nodes.Add(new TreeNode("Nevizitat - 0"));
                        treeView20.Nodes[0].Nodes[i].Nodes[0].Nodes.Add(new TreeNode("Alta ora - 0"));
                        treeView20.Nodes[0].Nodes[i].Nodes[0].Nodes.Add(new TreeNode("Nedeschis usa - 0"));
                    }
                    if (a11[j] == "Ridicare bani")
                    {
                        treeView20.Nodes[0].Nodes[i].Nodes[1].Nodes.Add(new TreeNode("Nevizitat - 0"));
                        treeView20.Nodes[0].Nodes[i].Nodes[1].Nodes.Add(new TreeNode("Alta ora - 0"));
                        treeView20.Nodes[0].Nodes[i].Nodes[1].Nodes.Add(new TreeNode("Deschis usa - 0"));
                    }
                }
            }
            // This counting pass for treeView20 runs over keys × categories × rows.
            for (int p = 0; p < treeView20.Nodes[0].Nodes.Count; p++)
            {
                for (int i = 0; i < treeView20.Nodes[0].Nodes[p].Nodes.Count; i++)
                {
                    for (int j = 0; j < raport11.Items.Count; j++)
                    {
                        switch (treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.IndexOf(" - ")))
                        {
                            // Here rows are matched by key, not by group: the row's key must equal
                            // the node name taken before the last ' - '. The same two-part guard
                            // as above protects Split('~')[2].
                            case "Livrare marfa": if (raport11.Items[j].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[j].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0)
                                    if ((raport11.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]) == treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")))
                                    {
                                        // One match raises four counters at once: the root, the
                                        // key node, the category and its sub-node. As a result
                                        // each level equals the sum of the level below it.
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                    }
                                break;
                            // Same as Livrare marfa, but the details must contain I7=Marfa - NU.
                            case "Ridicare bani": if (raport11.Items[j].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[j].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0)
                                    if ((raport11.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]) == treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")))
                                    {
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[1].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                        if (raport11.Items[j].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                        {
                                            treeView20.Nodes[0].Text = treeView20.Nodes[0].Text.Substring(0, treeView20.Nodes[0].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Text.Substring(treeView20.Nodes[0].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Text = treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Text.Substring(treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Nodes[2].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                    }
                                break;
                            case "Deschis usa": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Usa de marfa") >= 0 && raport11.Items[j].SubItems[5].Text.IndexOf("in afara punctelor de lucru") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Utilizare masina": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Motor s-a") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Iesire zone": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Depasit viteza": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a depasit viteza legala") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Iesire rute": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a iesit din zona") >= 0 || raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stat afara din zona") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Stationari": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Masina a stationat mai mult decat durata maxima admisa") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Locuinta": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("a fost vizitat si nu trebuia") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                            case "Benzina": if (raport11.Items[j].SubItems[6].Text.IndexOf(";" + treeView20.Nodes[0].Nodes[p].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Text.LastIndexOf(" - ")) + ";") >= 0)
                                        if (raport11.Items[j].SubItems[5].Text.IndexOf("Benzina s-a deschis in afara") >= 0)
                                        {
                                            treeView20.Nodes[0].Nodes[p].Nodes[i].Text = treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1) + (int.Parse(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.Substring(treeView20.Nodes[0].Nodes[p].Nodes[i].Text.LastIndexOf(" ") + 1)) + 1);
                                        }
                                break;
                        }
                    }
                }
            }
            // treeView20 is repainted once here, with all counts in place.
            treeView20.EndUpdate();
            // The sort manager is rebuilt on column 0 with ascending order only now, after both
            // trees have been filled from raport11 by index.
            m_sortMgr11 = new ListViewSortManager(raport11, new Type[] {
				typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewDateSort),typeof(ListViewTextSort),typeof(ListViewTextSort)}, 0, SortOrder.Ascending);
        }
    }
}
