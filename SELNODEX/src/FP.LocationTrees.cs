/*
 * Filters report rows by the selected tree node, counts them per id and per day over a seven-day
 * window, and opens a view_points dialog for a double-clicked row. The two AfterSelect handlers
 * are mirror copies. One uses raport1, treeView17, listView21, listView22, from1/to1 and the
 * days1_* columns. The other uses raport2, treeView18, listView23, listView24, from2/to2 and
 * days2_*. Each copies matching rows into a detail list, sorts it, then rebuilds a summary list
 * from that detail list. Each row's fifth column is a '~'-separated key whose first field is an id
 * and whose second is passed to the dialog as harta.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only children of the first root node are checked, so selecting the root itself or a
        /// deeper node leaves both lists empty after they are cleared.
        /// </summary>
        private void treeView17_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            listView21.Items.Clear();
            // Rows are added while the manager is set to SortOrder.None. An ascending manager is
            // created and sorting is applied once, after the fill loop.
            s_sortMgr1 = new ListViewSortManager(listView21, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

            for (int i = 0; i < treeView17.Nodes[0].Nodes.Count; i++)
            {
                if (treeView17.Nodes[0].Nodes[i].IsSelected)
                {
                    for (int j = 0; j < raport1.Items.Count; j++)
                    {
                        // The match key is the third '~' field of column 4, cut at its first '#'.
                        // It is compared with the node text up to its last " - ". For example,
                        // column 4 "7~m~B12#x" yields "B12", which matches a node labelled "B12 -
                        // 3". The node text must contain " - " and column 4 must have at least
                        // three '~' fields, or Substring or the array index throws.
                        if (raport1.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView17.Nodes[0].Nodes[i].Text.Substring(0, treeView17.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                        {
                            listView21.Items.Add(new ListViewItem(new string[] {
															raport1.Items[j].SubItems[0].Text,
															raport1.Items[j].SubItems[1].Text,
															raport1.Items[j].SubItems[2].Text,
															raport1.Items[j].SubItems[3].Text,
															raport1.Items[j].SubItems[4].Text,
															raport1.Items[j].SubItems[5].Text
														}));
                        }
                    }
                }
            }
            // Sort(4) is given the index of the key column, whose text starts with the id. The
            // grouping loop below counts runs of adjacent rows, so it depends on this order to
            // keep rows with the same id together.
            s_sortMgr1 = new ListViewSortManager(listView21, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending); s_sortMgr1.Sort(4);

            // All seven widths are reset to 50 so that columns hidden by an earlier selection
            // reappear before the range switch at the end hides the unused ones again.
            days1_1.Width = 50;
            days1_2.Width = 50;
            days1_3.Width = 50;
            days1_4.Width = 50;
            days1_5.Width = 50;
            days1_6.Width = 50;
            days1_7.Width = 50;

            // Headers show day-month for from1 plus 0 to 6 days, with no zero padding; a day of 5
            // in month 3 gives "5-3".
            days1_1.Text = from1.Value.Day.ToString() + "-" + from1.Value.Month.ToString();
            days1_2.Text = from1.Value.AddDays(1).Day.ToString() + "-" + from1.Value.AddDays(1).Month.ToString();
            days1_3.Text = from1.Value.AddDays(2).Day.ToString() + "-" + from1.Value.AddDays(2).Month.ToString();
            days1_4.Text = from1.Value.AddDays(3).Day.ToString() + "-" + from1.Value.AddDays(3).Month.ToString();
            days1_5.Text = from1.Value.AddDays(4).Day.ToString() + "-" + from1.Value.AddDays(4).Month.ToString();
            days1_6.Text = from1.Value.AddDays(5).Day.ToString() + "-" + from1.Value.AddDays(5).Month.ToString();
            days1_7.Text = from1.Value.AddDays(6).Day.ToString() + "-" + from1.Value.AddDays(6).Month.ToString();

            // current_id holds the id of the summary row being filled. A new summary row starts
            // whenever a detail row's id differs from the previous one, so an id that appears in
            // two separate runs gets two summary rows.
            string current_id = "";
            listView22.Items.Clear();
            for (int i = 0; i < listView21.Items.Count; i++)
            {
                string[] t = listView21.Items[i].SubItems[4].Text.Split('~');
                if (t[0] != current_id)
                {
                    // Summary row layout is the id, a total, then seven day counters in columns 2
                    // to 8, all starting as "0".
                    listView22.Items.Add(new ListViewItem(new string[] { t[0], "0", "0", "0", "0", "0", "0", "0", "0" }));
                    current_id = t[0];
                }
                // Counters are stored as text: each is parsed, incremented and written back. The
                // total counts every row in the run, including rows whose date falls outside the
                // seven days.
                listView22.Items[listView22.Items.Count - 1].SubItems[1].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[1].Text) + 1).ToString();
                // Column 0 of the detail row is parsed as year-month-day split on '-'. The
                // day_interval result from from1 to that date picks counter column result+2, so 3
                // lands in column 5. Results outside 0 to 6 match no case and only raise the
                // total.
                switch (day_interval(from1.Value, new DateTime(int.Parse(listView21.Items[i].SubItems[0].Text.Split('-')[0]), int.Parse(listView21.Items[i].SubItems[0].Text.Split('-')[1]), int.Parse(listView21.Items[i].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0: listView22.Items[listView22.Items.Count - 1].SubItems[2].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[2].Text) + 1).ToString(); break;
                    case 1: listView22.Items[listView22.Items.Count - 1].SubItems[3].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[3].Text) + 1).ToString(); break;
                    case 2: listView22.Items[listView22.Items.Count - 1].SubItems[4].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[4].Text) + 1).ToString(); break;
                    case 3: listView22.Items[listView22.Items.Count - 1].SubItems[5].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[5].Text) + 1).ToString(); break;
                    case 4: listView22.Items[listView22.Items.Count - 1].SubItems[6].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[6].Text) + 1).ToString(); break;
                    case 5: listView22.Items[listView22.Items.Count - 1].SubItems[7].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[7].Text) + 1).ToString(); break;
                    case 6: listView22.Items[listView22.Items.Count - 1].SubItems[8].Text = (int.Parse(listView22.Items[listView22.Items.Count - 1].SubItems[8].Text) + 1).ToString(); break;
                }
            }


            // A day_interval of n from from1 to to1 keeps days1_1 through days1_(n+1) at width 50
            // and sets the rest to 0; n = 2 keeps three columns. A result of 6, or any value
            // outside 0 to 6, hides nothing.
            switch (day_interval(from1.Value, to1.Value))
            {
                case 0:
                    days1_2.Width = 0;
                    days1_3.Width = 0;
                    days1_4.Width = 0;
                    days1_5.Width = 0;
                    days1_6.Width = 0;
                    days1_7.Width = 0;
                    break;
                case 1:
                    days1_3.Width = 0;
                    days1_4.Width = 0;
                    days1_5.Width = 0;
                    days1_6.Width = 0;
                    days1_7.Width = 0;
                    break;
                case 2:
                    days1_4.Width = 0;
                    days1_5.Width = 0;
                    days1_6.Width = 0;
                    days1_7.Width = 0;
                    break;
                case 3:
                    days1_5.Width = 0;
                    days1_6.Width = 0;
                    days1_7.Width = 0;
                    break;
                case 4:
                    days1_6.Width = 0;
                    days1_7.Width = 0;
                    break;
                case 5:
                    days1_7.Width = 0;
                    break;
                case 6:
                    break;
            }
        }

        /// <summary>
        /// Same steps as treeView17_AfterSelect, applied to the second set of controls. raport2 is
        /// filtered into listView23 and summarised into listView24, with from2/to2 setting the
        /// days2_* headers and widths.
        /// </summary>
        private void treeView18_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            listView23.Items.Clear();
            s_sortMgr2 = new ListViewSortManager(listView23, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

            for (int i = 0; i < treeView18.Nodes[0].Nodes.Count; i++)
            {
                if (treeView18.Nodes[0].Nodes[i].IsSelected)
                {
                    for (int j = 0; j < raport2.Items.Count; j++)
                    {
                        if (raport2.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView18.Nodes[0].Nodes[i].Text.Substring(0, treeView18.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                        {
                            listView23.Items.Add(new ListViewItem(new string[] {
															raport2.Items[j].SubItems[0].Text,
															raport2.Items[j].SubItems[1].Text,
															raport2.Items[j].SubItems[2].Text,
															raport2.Items[j].SubItems[3].Text,
															raport2.Items[j].SubItems[4].Text,
															raport2.Items[j].SubItems[5].Text
														}));
                        }
                    }
                }
            }
            s_sortMgr2 = new ListViewSortManager(listView23, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending); s_sortMgr2.Sort(4);

            days2_1.Width = 50;
            days2_2.Width = 50;
            days2_3.Width = 50;
            days2_4.Width = 50;
            days2_5.Width = 50;
            days2_6.Width = 50;
            days2_7.Width = 50;

            days2_1.Text = from2.Value.Day.ToString() + "-" + from2.Value.Month.ToString();
            days2_2.Text = from2.Value.AddDays(1).Day.ToString() + "-" + from2.Value.AddDays(1).Month.ToString();
            days2_3.Text = from2.Value.AddDays(2).Day.ToString() + "-" + from2.Value.AddDays(2).Month.ToString();
            days2_4.Text = from2.Value.AddDays(3).Day.ToString() + "-" + from2.Value.AddDays(3).Month.ToString();
            days2_5.Text = from2.Value.AddDays(4).Day.ToString() + "-" + from2.Value.AddDays(4).Month.ToString();
            days2_6.Text = from2.Value.AddDays(5).Day.ToString() + "-" + from2.Value.AddDays(5).Month.ToString();
            days2_7.Text = from2.Value.AddDays(6).Day.ToString() + "-" + from2.Value.AddDays(6).Month.ToString();

            string current_id = "";
            listView24.Items.Clear();
            for (int i = 0; i < listView23.Items.Count; i++)
            {
                string[] t = listView23.Items[i].SubItems[4].Text.Split('~');
                // Summary rows start on each change of id between adjacent detail rows, as in the
                // first handler.
                if (t[0] != current_id)
                {
                    listView24.Items.Add(new ListViewItem(new string[] { t[0], "0", "0", "0", "0", "0", "0", "0", "0" }));
                    current_id = t[0];
                }
                listView24.Items[listView24.Items.Count - 1].SubItems[1].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[1].Text) + 1).ToString();
                switch (day_interval(from2.Value, new DateTime(int.Parse(listView23.Items[i].SubItems[0].Text.Split('-')[0]), int.Parse(listView23.Items[i].SubItems[0].Text.Split('-')[1]), int.Parse(listView23.Items[i].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0: listView24.Items[listView24.Items.Count - 1].SubItems[2].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[2].Text) + 1).ToString(); break;
                    case 1: listView24.Items[listView24.Items.Count - 1].SubItems[3].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[3].Text) + 1).ToString(); break;
                    case 2: listView24.Items[listView24.Items.Count - 1].SubItems[4].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[4].Text) + 1).ToString(); break;
                    case 3: listView24.Items[listView24.Items.Count - 1].SubItems[5].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[5].Text) + 1).ToString(); break;
                    case 4: listView24.Items[listView24.Items.Count - 1].SubItems[6].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[6].Text) + 1).ToString(); break;
                    case 5: listView24.Items[listView24.Items.Count - 1].SubItems[7].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[7].Text) + 1).ToString(); break;
                    case 6: listView24.Items[listView24.Items.Count - 1].SubItems[8].Text = (int.Parse(listView24.Items[listView24.Items.Count - 1].SubItems[8].Text) + 1).ToString(); break;
                }
            }


            // A result of n keeps days2_1 through days2_(n+1) visible; other values hide nothing.
            switch (day_interval(from2.Value, to2.Value))
            {
                case 0:
                    days2_2.Width = 0;
                    days2_3.Width = 0;
                    days2_4.Width = 0;
                    days2_5.Width = 0;
                    days2_6.Width = 0;
                    days2_7.Width = 0;
                    break;
                case 1:
                    days2_3.Width = 0;
                    days2_4.Width = 0;
                    days2_5.Width = 0;
                    days2_6.Width = 0;
                    days2_7.Width = 0;
                    break;
                case 2:
                    days2_4.Width = 0;
                    days2_5.Width = 0;
                    days2_6.Width = 0;
                    days2_7.Width = 0;
                    break;
                case 3:
                    days2_5.Width = 0;
                    days2_6.Width = 0;
                    days2_7.Width = 0;
                    break;
                case 4:
                    days2_6.Width = 0;
                    days2_7.Width = 0;
                    break;
                case 5:
                    days2_7.Width = 0;
                    break;
                case 6:
                    break;
            }
        }

        /// <summary>
        /// Looks up the first treeList2 row whose key's first field equals column 0 of the selected
        /// listView4 row. If none matches, harta and detalii stay empty and the dialog still opens.
        /// Only the first selected item is used.
        /// </summary>
        private void listView4_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView4.SelectedItems.Count > 0)
            {
                string detalii = "";
                string detalii2 = "";
                for (int i = 0; i < treeList2.Items.Count; i++)
                {
                    if (treeList2.Items[i].SubItems[4].Text.Split('~')[0] == listView4.SelectedItems[0].SubItems[0].Text)
                    {
                        detalii2 = treeList2.Items[i].SubItems[4].Text.Split('~')[1];
                        detalii = treeList2.Items[i].SubItems[4].Text;
                        break;
                    }
                }
                view_points viz = new view_points();
                viz.harta = detalii2;
                viz.tip = "LM";
                viz.detalii = detalii;
                viz.ShowDialog();
            }
        }

        /// <summary>
        /// A detail row already carries its key, so its second '~' field goes straight to harta and
        /// the whole key to detalii.
        /// </summary>
        private void listView23_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView23.SelectedItems.Count > 0)
            {
                view_points viz = new view_points();
                viz.harta = listView23.SelectedItems[0].SubItems[4].Text.Split('~')[1];
                viz.tip = "LM";
                viz.detalii = listView23.SelectedItems[0].SubItems[4].Text;
                viz.ShowDialog();
            }
        }

        /// <summary>
        /// A summary row holds only the id, so the first listView23 detail row with that id
        /// supplies the key for the dialog.
        /// </summary>
        private void listView24_DoubleClick(object sender, System.EventArgs e)
        {
            if (listView24.SelectedItems.Count > 0)
            {
                string detalii = "";
                string detalii2 = "";
                for (int i = 0; i < listView23.Items.Count; i++)
                {
                    if (listView23.Items[i].SubItems[4].Text.Split('~')[0] == listView24.SelectedItems[0].SubItems[0].Text)
                    {
                        detalii2 = listView23.Items[i].SubItems[4].Text.Split('~')[1];
                        detalii = listView23.Items[i].SubItems[4].Text;
                        break;
                    }
                }
                view_points viz = new view_points();
                viz.harta = detalii2;
                viz.tip = "LM";
                viz.detalii = detalii;
                viz.ShowDialog();
            }
        }

        /// <summary>
        /// Finds the event's coordinates, picks a map from limite.txt whose bounds contain them,
        /// converts them to map x/y and shows the dialog with tip "EV". viz is created first, but
        /// each early return leaves it unshown.
        /// </summary>
        private void treeList3_DoubleClick(object sender, System.EventArgs e)
        {
            if (treeList3.SelectedItems.Count > 0)
            {
                view_points viz = new view_points();
                viz.tip = "EV";
                // These "0" defaults stay in place when raport_io.txt has no matching line, and
                // the map lookup then continues with them.
                string lat = "0";
                string lon = "0";
                if (treeList3.SelectedItems[0].SubItems[4].Text.IndexOf("~") >= 0)//vechea metoda de prezentare,directorul nu are coordonate
                {
                    // When column 4 contains '~', its first two fields are taken as latitude and
                    // longitude.
                    lat = treeList3.SelectedItems[0].SubItems[4].Text.Split('~')[0];
                    lon = treeList3.SelectedItems[0].SubItems[4].Text.Split('~')[1];
                }
                else
                {
                    // The date in column 0, read as year-month-day, picks the folder
                    // conflicte/zile/year/month/day/temp under the current working directory.
                    // Month and day are not padded, so month 3 maps to folder "3".
                    DateTime a = new DateTime(int.Parse(treeList3.SelectedItems[0].SubItems[0].Text.Split('-')[0]), int.Parse(treeList3.SelectedItems[0].SubItems[0].Text.Split('-')[1]), int.Parse(treeList3.SelectedItems[0].SubItems[0].Text.Split('-')[2]), 0, 0, 0);
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + a.Year.ToString() + Path.DirectorySeparatorChar + a.Month.ToString() + Path.DirectorySeparatorChar + a.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
                    {
                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + a.Year.ToString() + Path.DirectorySeparatorChar + a.Month.ToString() + Path.DirectorySeparatorChar + a.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt");
                        string ln = null;
                        while ((ln = sr.ReadLine()) != null)
                        {
                            // Lines are tab-separated. The first line whose column 1 equals the
                            // row's column 1, with '-' removed and case ignored, and whose column
                            // 2 equals the row's column 3 exactly, supplies latitude from column 5
                            // and longitude from column 6.
                            string[] cols = ln.Split('\t');
                            if (cols[1].Replace("-", "").ToLower() == treeList3.SelectedItems[0].SubItems[1].Text.Replace("-", "").ToLower() && cols[2] == treeList3.SelectedItems[0].SubItems[3].Text)
                            {
                                lat = cols[5];
                                lon = cols[6];
                                break;
                            }
                        }
                        sr.Close();
                    }
                    else
                    {
                        MessageBox.Show("Fisierul raport_io.txt a fost mutat din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentul");
                        return;
                    }
                }

                // The list starts as "~" and each match appends "name~", so matches a and b give
                // "~a~b~". The length stays 1 when nothing matched, which the check below relies
                // on.
                string nume_harti_posibile = "~";
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt"))
                {
                    StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "limite.txt");
                    string ln = null;
                    while ((ln = sr.ReadLine()) != null)
                    {
                        string[] cols = ln.Split('\t');
                        // Each limite.txt line holds a name, then latitude min, latitude max,
                        // longitude min and longitude max, with both bounds inclusive. Bounds pass
                        // through ll_s and the event's values through gmstoseconds before
                        // comparison. Several maps can match one event.
                        if (ll_s(cols[1]) <= gmstoseconds(lat) && ll_s(cols[2]) >= gmstoseconds(lat) && ll_s(cols[3]) <= gmstoseconds(lon) && ll_s(cols[4]) >= gmstoseconds(lon))
                        {
                            nume_harti_posibile += cols[0] + "~";                            
                        }
                    }
                    sr.Close();
                }
                else
                {
                    MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
                    return;
                }

                if (nume_harti_posibile.Length < 2)//nu am gasit harta pentru acest eveniment
                {
                    MessageBox.Show("Coordonatele evenimentului nu se incadreaza in nici o harta disponibila");
                    return;
                }
                string harta_noastra = "";
                // If the only matching map is the zonazoster one, it is used; otherwise the first
                // other matching map in the list is used.
                if (nume_harti_posibile == "~" + zonazoster + "~")
                {
                    harta_noastra = zonazoster;
                }
                else
                {
                    // Splitting "~Z~A~" with zonazoster "Z" yields "", "Z", "A", "". The empty
                    // ends and Z are skipped, so A is chosen. If every name equals zonazoster but
                    // the list is longer than the single-entry form, harta_noastra stays empty.
                    foreach (string nume in nume_harti_posibile.Split('~'))
                    {
                        if (nume != "" && nume != zonazoster)
                        {
                            harta_noastra = nume;
                            break;
                        }
                    }
                }
                viz.harta = harta_noastra;
                // xy_from_latlon receives the chosen map and both coordinates converted by
                // gmstoseconds. Its two results are rounded and joined with '~'; 120.6 and 45.2
                // give "121~45". Math.Round sends midpoints to the even neighbour, so 120.5 gives
                // "120".
                double[] xy=xy_from_latlon(harta_noastra, gmstoseconds(lat), gmstoseconds(lon));
                viz.detalii = Math.Round(xy[0]).ToString() + "~" + Math.Round(xy[1]).ToString();
                // detalii2 joins columns 1, 2, 3 and 5 of the selected row with '~'; column 4,
                // which held the coordinates or lookup data, is left out.
                viz.detalii2 = treeList3.SelectedItems[0].SubItems[1].Text+"~"+treeList3.SelectedItems[0].SubItems[2].Text+"~"+treeList3.SelectedItems[0].SubItems[3].Text+"~"+treeList3.SelectedItems[0].SubItems[5].Text;
                viz.ShowDialog();
            }
        }
    }
}
