/*
 * Rebuilds two report views whenever a node is selected in one of three tree views, and each of
 * the three handlers runs the same steps on its own set of controls. Rows of the handler's raport
 * list whose column 6 holds the selected node's key are copied into a detail list, which is then
 * sorted so equal entries sit together. One pass over that sorted list folds consecutive rows that
 * share columns 1 and 2 into a summary row holding a total and seven per-day counts. The
 * day_interval offset from the range start picker decides which count a row adds to. Day column
 * headers are labelled from the start date, and those past the range end are hidden by setting
 * their width to zero.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;

namespace SELNODEX
{
    public partial class FP : Form
    {
        #region "PRODUKCJA"

        /// <summary>
        /// PRODUKCJA
        /// </summary>
        private void treeView5_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The detail list here and the summary list further down are both rebuilt from scratch
            // on each selection, so nothing from a previous node carries over.
            treeList5.Items.Clear();
            // The sort manager is built with no sort order before rows are added and is replaced
            // after the fill with an ascending one. The column types mark columns 0 and 3 as dates
            // and the rest as text, one for each of the six cells copied below.
            this.l_sortMgr5 = new ListViewSortManager(treeList5, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
            // Only the direct children of the first root node are tested. A TreeView selects one
            // node at a time, so at most one child passes IsSelected, and selecting the root
            // itself leaves both lists empty.
            for (int e1 = 0; e1 < treeView5.Nodes[0].Nodes.Count; e1++)
            {
                if (treeView5.Nodes[0].Nodes[e1].IsSelected)
                {
                    for (int e2 = 0; e2 < raport5.Items.Count; e2++)
                    {
                        // The key is the node text up to its last ' - ', wrapped in semicolons,
                        // and column 6 is searched for it as a substring. For example, node 'ABC -
                        // 12' gives ';ABC;', which matches ';XYZ;ABC;' but not ';ABCD;'. The text
                        // must contain ' - ', or LastIndexOf returns -1 and Substring throws.
                        if (raport5.Items[e2].SubItems[6].Text.IndexOf(";" + treeView5.Nodes[0].Nodes[e1].Text.Substring(0, treeView5.Nodes[0].Nodes[e1].Text.LastIndexOf(" - ")) + ";") >= 0)
                        {
                            // Only cells 0 to 5 are copied, because column 6 is used just for
                            // matching.
                            treeList5.Items.Add(new ListViewItem(new string[] { raport5.Items[e2].SubItems[0].Text, raport5.Items[e2].SubItems[1].Text, raport5.Items[e2].SubItems[2].Text, raport5.Items[e2].SubItems[3].Text, raport5.Items[e2].SubItems[4].Text, raport5.Items[e2].SubItems[5].Text }));
                        }
                    }
                }
            }
            this.l_sortMgr5 = new ListViewSortManager(treeList5, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            // Sorting by column 4, then 2, then 1 makes column 1 the primary order. The grouping
            // loop below needs rows with equal column 1 and column 2 to be consecutive; otherwise
            // one pair is split over several summary rows. Ties keep the earlier column 2 and 4
            // order only as far as the sort manager preserves it.
            l_sortMgr5.Sort(4);
            l_sortMgr5.Sort(2);
            l_sortMgr5.Sort(1);
            // All seven day columns are reset to width 50 first, because the switch at the end of
            // this method may have set some to zero on an earlier selection.
            day5_1.Width = 50;
            day5_2.Width = 50;
            day5_3.Width = 50;
            day5_4.Width = 50;
            day5_5.Width = 50;
            day5_6.Width = 50;
            day5_7.Width = 50;
            // Each header reads day-month without padding, for the start date and the six days
            // after it. AddDays rolls over month ends, so a start of 30 January gives '30-1',
            // '31-1', '1-2' and so on.
            day5_1.Text = from5.Value.Day.ToString() + "-" + from5.Value.Month.ToString();
            day5_2.Text = from5.Value.AddDays(1).Day.ToString() + "-" + from5.Value.AddDays(1).Month.ToString();
            day5_3.Text = from5.Value.AddDays(2).Day.ToString() + "-" + from5.Value.AddDays(2).Month.ToString();
            day5_4.Text = from5.Value.AddDays(3).Day.ToString() + "-" + from5.Value.AddDays(3).Month.ToString();
            day5_5.Text = from5.Value.AddDays(4).Day.ToString() + "-" + from5.Value.AddDays(4).Month.ToString();
            day5_6.Text = from5.Value.AddDays(5).Day.ToString() + "-" + from5.Value.AddDays(5).Month.ToString();
            day5_7.Text = from5.Value.AddDays(6).Day.ToString() + "-" + from5.Value.AddDays(6).Month.ToString();
            // e3 holds the column1#column2 key of the current summary row. It starts empty, and
            // every key built below contains '#', so the first detail row always opens a new row,
            // which keeps Items.Count - 1 valid in the lines that follow.
            string e3 = "";
            listView7.Items.Clear();
            for (int e1 = 0; e1 < treeList5.Items.Count; e1++)
            {
                if (treeList5.Items[e1].SubItems[1].Text + "#" + treeList5.Items[e1].SubItems[2].Text != e3)
                {
                    // A summary row has ten cells: the two key columns, a total at index 2, and
                    // counters for day offsets 0 to 6 at indexes 3 to 9, all starting as '0'.
                    listView7.Items.Add(new ListViewItem(new string[] {  treeList5.Items[e1].SubItems[1].Text,
                                                                        treeList5.Items[e1].SubItems[2].Text,
                                                                        "0", "0", "0", "0", "0", "0", "0", "0"}));
                    e3 = treeList5.Items[e1].SubItems[1].Text + "#" + treeList5.Items[e1].SubItems[2].Text;
                }
                // Every detail row adds one to the total, even when its date matches none of the
                // seven counters. For example, rows (A,X), (A,X), (B,Y) give two summary rows with
                // totals 2 and 1.
                listView7.Items[listView7.Items.Count - 1].SubItems[2].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[2].Text)) + 1).ToString();
                // Column 0 is split on '-' and read as year, month and day, so it must hold three
                // numeric parts such as '2020-03-05'; otherwise int.Parse or the DateTime
                // constructor throws. The day_interval result against from5 picks the counter, and
                // a value outside 0 to 6 matches no case, so only the total changes.
                switch (day_interval(from5.Value, new DateTime(int.Parse(treeList5.Items[e1].SubItems[0].Text.Split('-')[0]), int.Parse(treeList5.Items[e1].SubItems[0].Text.Split('-')[1]), int.Parse(treeList5.Items[e1].SubItems[0].Text.Split('-')[2]),0,0,0)))
                {
                    // Case n adds one to cell n + 3, which sits under header day5_(n+1).
                    case 0: listView7.Items[listView7.Items.Count - 1].SubItems[3].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[3].Text)) + 1).ToString(); break;
                    case 1: listView7.Items[listView7.Items.Count - 1].SubItems[4].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[4].Text)) + 1).ToString(); break;
                    case 2: listView7.Items[listView7.Items.Count - 1].SubItems[5].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[5].Text)) + 1).ToString(); break;
                    case 3: listView7.Items[listView7.Items.Count - 1].SubItems[6].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[6].Text)) + 1).ToString(); break;
                    case 4: listView7.Items[listView7.Items.Count - 1].SubItems[7].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[7].Text)) + 1).ToString(); break;
                    case 5: listView7.Items[listView7.Items.Count - 1].SubItems[8].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[8].Text)) + 1).ToString(); break;
                    case 6: listView7.Items[listView7.Items.Count - 1].SubItems[9].Text = ((int.Parse(listView7.Items[listView7.Items.Count - 1].SubItems[9].Text)) + 1).ToString(); break;
                }
            }
            // The interval between the two pickers decides how many day columns stay visible: a
            // result n keeps day5_1 to day5_(n+1) at width 50 and sets the rest to zero. Case 6,
            // and any result with no case, leave all seven visible.
            switch (day_interval(from5.Value, to5.Value))
                {
                case 0: day5_2.Width = 0; day5_3.Width = 0; day5_4.Width = 0; day5_5.Width = 0; day5_6.Width = 0; day5_7.Width = 0; break;
                case 1: day5_3.Width = 0; day5_4.Width = 0; day5_5.Width = 0; day5_6.Width = 0; day5_7.Width = 0; break;
                case 2: day5_4.Width = 0; day5_5.Width = 0; day5_6.Width = 0; day5_7.Width = 0; break;
                case 3: day5_5.Width = 0; day5_6.Width = 0; day5_7.Width = 0; break;
                case 4: day5_6.Width = 0; day5_7.Width = 0; break;
                case 5: day5_7.Width = 0; break;
                case 6: break;
                }
        }
        /// <summary>
        /// Repeats every step of treeView5_AfterSelect, using treeView6, raport6, treeList6,
        /// listView8, l_sortMgr6, the day6 columns and the from6 and to6 pickers.
        /// </summary>
        private void treeView6_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeList6.Items.Clear();
            // As in the first handler, the manager has no order during the fill, and the six
            // column types match the copied cells.
            this.l_sortMgr6 = new ListViewSortManager(treeList6, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
            for (int e1 = 0; e1 < treeView6.Nodes[0].Nodes.Count; e1++)
            {
                if (treeView6.Nodes[0].Nodes[e1].IsSelected)
                {
                    for (int e2 = 0; e2 < raport6.Items.Count; e2++)
                    {
                        // The node text must contain ' - ', and its leading part, wrapped in
                        // semicolons, is found as a substring of column 6.
                        if (raport6.Items[e2].SubItems[6].Text.IndexOf(";" + treeView6.Nodes[0].Nodes[e1].Text.Substring(0, treeView6.Nodes[0].Nodes[e1].Text.LastIndexOf(" - ")) + ";") >= 0)
                        {
                            treeList6.Items.Add(new ListViewItem(new string[] { raport6.Items[e2].SubItems[0].Text, raport6.Items[e2].SubItems[1].Text, raport6.Items[e2].SubItems[2].Text, raport6.Items[e2].SubItems[3].Text, raport6.Items[e2].SubItems[4].Text, raport6.Items[e2].SubItems[5].Text }));
                        }
                    }
                }
            }
            this.l_sortMgr6 = new ListViewSortManager(treeList6, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            // The last sort is on column 1, and it keeps equal key pairs adjacent for the grouping
            // loop below.
            l_sortMgr6.Sort(4);
            l_sortMgr6.Sort(2);
            l_sortMgr6.Sort(1);

            // The widths are restored first, since the final switch may have hidden some columns
            // on an earlier selection.
            day6_1.Width = 50;
            day6_2.Width = 50;
            day6_3.Width = 50;
            day6_4.Width = 50;
            day6_5.Width = 50;
            day6_6.Width = 50;
            day6_7.Width = 50;
            day6_1.Text = from6.Value.Day.ToString() + "-" + from6.Value.Month.ToString();
            day6_2.Text = from6.Value.AddDays(1).Day.ToString() + "-" + from6.Value.AddDays(1).Month.ToString();
            day6_3.Text = from6.Value.AddDays(2).Day.ToString() + "-" + from6.Value.AddDays(2).Month.ToString();
            day6_4.Text = from6.Value.AddDays(3).Day.ToString() + "-" + from6.Value.AddDays(3).Month.ToString();
            day6_5.Text = from6.Value.AddDays(4).Day.ToString() + "-" + from6.Value.AddDays(4).Month.ToString();
            day6_6.Text = from6.Value.AddDays(5).Day.ToString() + "-" + from6.Value.AddDays(5).Month.ToString();
            day6_7.Text = from6.Value.AddDays(6).Day.ToString() + "-" + from6.Value.AddDays(6).Month.ToString();
            string e3 = "";
            listView8.Items.Clear();
            for (int e1 = 0; e1 < treeList6.Items.Count; e1++)
            {
                // A change in the column1#column2 key opens a new ten-cell summary row; the empty
                // starting key always differs from the first row's key.
                if (treeList6.Items[e1].SubItems[1].Text + "#" + treeList6.Items[e1].SubItems[2].Text != e3)
                {
                    listView8.Items.Add(new ListViewItem(new string[] {  treeList6.Items[e1].SubItems[1].Text,
                                                                        treeList6.Items[e1].SubItems[2].Text,
                                                                        "0", "0", "0", "0", "0", "0", "0", "0"}));
                    e3 = treeList6.Items[e1].SubItems[1].Text + "#" + treeList6.Items[e1].SubItems[2].Text;
                }
                listView8.Items[listView8.Items.Count - 1].SubItems[2].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[2].Text)) + 1).ToString();
                // Column 0 must be a numeric year-month-day string. An offset of 0 to 6 from from6
                // adds to cells 3 to 9, and any other offset counts only in the total at cell 2.
                switch (day_interval(from6.Value, new DateTime(int.Parse(treeList6.Items[e1].SubItems[0].Text.Split('-')[0]), int.Parse(treeList6.Items[e1].SubItems[0].Text.Split('-')[1]), int.Parse(treeList6.Items[e1].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0: listView8.Items[listView8.Items.Count - 1].SubItems[3].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[3].Text)) + 1).ToString(); break;
                    case 1: listView8.Items[listView8.Items.Count - 1].SubItems[4].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[4].Text)) + 1).ToString(); break;
                    case 2: listView8.Items[listView8.Items.Count - 1].SubItems[5].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[5].Text)) + 1).ToString(); break;
                    case 3: listView8.Items[listView8.Items.Count - 1].SubItems[6].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[6].Text)) + 1).ToString(); break;
                    case 4: listView8.Items[listView8.Items.Count - 1].SubItems[7].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[7].Text)) + 1).ToString(); break;
                    case 5: listView8.Items[listView8.Items.Count - 1].SubItems[8].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[8].Text)) + 1).ToString(); break;
                    case 6: listView8.Items[listView8.Items.Count - 1].SubItems[9].Text = ((int.Parse(listView8.Items[listView8.Items.Count - 1].SubItems[9].Text)) + 1).ToString(); break;
                }
            }
            // The result n keeps day6_1 to day6_(n+1) visible. Case 6, or a value with no case,
            // leaves all seven at width 50.
            switch (day_interval(from6.Value, to6.Value))
            {
                case 0: day6_2.Width = 0; day6_3.Width = 0; day6_4.Width = 0; day6_5.Width = 0; day6_6.Width = 0; day6_7.Width = 0; break;
                case 1: day6_3.Width = 0; day6_4.Width = 0; day6_5.Width = 0; day6_6.Width = 0; day6_7.Width = 0; break;
                case 2: day6_4.Width = 0; day6_5.Width = 0; day6_6.Width = 0; day6_7.Width = 0; break;
                case 3: day6_5.Width = 0; day6_6.Width = 0; day6_7.Width = 0; break;
                case 4: day6_6.Width = 0; day6_7.Width = 0; break;
                case 5: day6_7.Width = 0; break;
                case 6: break;
            }
        }
        /// <summary>
        /// Repeats the same steps for treeView7, raport7, treeList7, listView9, l_sortMgr7, the
        /// day7 columns and the from7 and to7 pickers.
        /// </summary>
        private void treeView7_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeList7.Items.Clear();
            this.l_sortMgr7 = new ListViewSortManager(treeList7, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
            for (int e1 = 0; e1 < treeView7.Nodes[0].Nodes.Count; e1++)
            {
                if (treeView7.Nodes[0].Nodes[e1].IsSelected)
                {
                    for (int e2 = 0; e2 < raport7.Items.Count; e2++)
                    {
                        // The same ';key;' substring test on column 6 applies, so a node without '
                        // - ' in its text throws here.
                        if (raport7.Items[e2].SubItems[6].Text.IndexOf(";" + treeView7.Nodes[0].Nodes[e1].Text.Substring(0, treeView7.Nodes[0].Nodes[e1].Text.LastIndexOf(" - ")) + ";") >= 0)
                        {
                            treeList7.Items.Add(new ListViewItem(new string[] { raport7.Items[e2].SubItems[0].Text, raport7.Items[e2].SubItems[1].Text, raport7.Items[e2].SubItems[2].Text, raport7.Items[e2].SubItems[3].Text, raport7.Items[e2].SubItems[4].Text, raport7.Items[e2].SubItems[5].Text }));
                        }
                    }
                }
            }
            this.l_sortMgr7 = new ListViewSortManager(treeList7, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            // The final sort on column 1 keeps rows of one key pair together, which the summary
            // pass depends on.
            l_sortMgr7.Sort(4);
            l_sortMgr7.Sort(2);
            l_sortMgr7.Sort(1);

            // The widths are reset before they are relabelled, because the switch at the end may
            // have set some to zero last time.
            day7_1.Width = 50;
            day7_2.Width = 50;
            day7_3.Width = 50;
            day7_4.Width = 50;
            day7_5.Width = 50;
            day7_6.Width = 50;
            day7_7.Width = 50;
            day7_1.Text = from7.Value.Day.ToString() + "-" + from7.Value.Month.ToString();
            day7_2.Text = from7.Value.AddDays(1).Day.ToString() + "-" + from7.Value.AddDays(1).Month.ToString();
            day7_3.Text = from7.Value.AddDays(2).Day.ToString() + "-" + from7.Value.AddDays(2).Month.ToString();
            day7_4.Text = from7.Value.AddDays(3).Day.ToString() + "-" + from7.Value.AddDays(3).Month.ToString();
            day7_5.Text = from7.Value.AddDays(4).Day.ToString() + "-" + from7.Value.AddDays(4).Month.ToString();
            day7_6.Text = from7.Value.AddDays(5).Day.ToString() + "-" + from7.Value.AddDays(5).Month.ToString();
            day7_7.Text = from7.Value.AddDays(6).Day.ToString() + "-" + from7.Value.AddDays(6).Month.ToString();
            string e3 = "";
            listView9.Items.Clear();
            for (int e1 = 0; e1 < treeList7.Items.Count; e1++)
            {
                if (treeList7.Items[e1].SubItems[1].Text + "#" + treeList7.Items[e1].SubItems[2].Text != e3)
                {
                    listView9.Items.Add(new ListViewItem(new string[] {  treeList7.Items[e1].SubItems[1].Text,
                                                                        treeList7.Items[e1].SubItems[2].Text,
                                                                        "0", "0", "0", "0", "0", "0", "0", "0"}));
                    e3 = treeList7.Items[e1].SubItems[1].Text + "#" + treeList7.Items[e1].SubItems[2].Text;
                }
                // The total at cell 2 counts every detail row of the group, whatever its date.
                listView9.Items[listView9.Items.Count - 1].SubItems[2].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[2].Text)) + 1).ToString();
                // The date parsed from column 0 is compared with from7. Offsets 0 to 6 pick cells
                // 3 to 9, and a malformed date throws before any counter changes.
                switch (day_interval(from7.Value, new DateTime(int.Parse(treeList7.Items[e1].SubItems[0].Text.Split('-')[0]), int.Parse(treeList7.Items[e1].SubItems[0].Text.Split('-')[1]), int.Parse(treeList7.Items[e1].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0: listView9.Items[listView9.Items.Count - 1].SubItems[3].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[3].Text)) + 1).ToString(); break;
                    case 1: listView9.Items[listView9.Items.Count - 1].SubItems[4].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[4].Text)) + 1).ToString(); break;
                    case 2: listView9.Items[listView9.Items.Count - 1].SubItems[5].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[5].Text)) + 1).ToString(); break;
                    case 3: listView9.Items[listView9.Items.Count - 1].SubItems[6].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[6].Text)) + 1).ToString(); break;
                    case 4: listView9.Items[listView9.Items.Count - 1].SubItems[7].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[7].Text)) + 1).ToString(); break;
                    case 5: listView9.Items[listView9.Items.Count - 1].SubItems[8].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[8].Text)) + 1).ToString(); break;
                    case 6: listView9.Items[listView9.Items.Count - 1].SubItems[9].Text = ((int.Parse(listView9.Items[listView9.Items.Count - 1].SubItems[9].Text)) + 1).ToString(); break;
                }
            }
            // Day columns past the from7 to to7 span get width 0, and case 6 or an unmatched value
            // keeps all seven shown.
            switch (day_interval(from7.Value, to7.Value))
            {
                case 0: day7_2.Width = 0; day7_3.Width = 0; day7_4.Width = 0; day7_5.Width = 0; day7_6.Width = 0; day7_7.Width = 0; break;
                case 1: day7_3.Width = 0; day7_4.Width = 0; day7_5.Width = 0; day7_6.Width = 0; day7_7.Width = 0; break;
                case 2: day7_4.Width = 0; day7_5.Width = 0; day7_6.Width = 0; day7_7.Width = 0; break;
                case 3: day7_5.Width = 0; day7_6.Width = 0; day7_7.Width = 0; break;
                case 4: day7_6.Width = 0; day7_7.Width = 0; break;
                case 5: day7_7.Width = 0; break;
                case 6: break;
            }
        }
        #endregion
    }
}
