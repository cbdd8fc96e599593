/*
 * Fills three detail lists from hidden source lists, keeping the rows that match the node chosen
 * in the matching tree view. Each handler takes the selected child of the tree's root and cuts its
 * text at the last " - ". It keeps source rows whose seventh column contains that name wrapped in
 * semicolons, copying their first six columns. The handlers for trees 8 and 10 then sort the
 * detail rows and roll them into a summary list keyed by columns 1 and 2. That summary counts rows
 * overall and for each of up to seven days from a start picker, and day columns past the end
 * picker are hidden. Tree 9's handler only filters and sets up sorting.
 */
using System;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;

namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
        #region Raport Forta de Munca

        /// <summary>
        /// Rebuilds treeList8 from raport8 for the node chosen in treeView8, then recomputes the
        /// listView10 summary from treeList8. Data flows one way: raport8 feeds treeList8,
        /// treeList8 feeds listView10, and from8 and to8 decide which day columns count and show.
        /// Each target list is cleared before it is refilled, so repeated selections do not pile up
        /// rows.
        /// </summary>
        private void treeView8_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            treeList8.Items.Clear();
            // The sorter types mark columns 0 and 3 as dates and the rest as text. Only a selected
            // direct child of the root is matched, so selecting the root itself copies nothing.
            // The node text must contain " - ", because LastIndexOf returns -1 otherwise and
            // Substring then throws. For a node "Team A - 5" the token is ";Team A;". That matches
            // a seventh column like ";X;Team A;" but not ";Team AB;", because the semicolons bound
            // the name.
            l_sortMgr8 = new ListViewSortManager(treeList8, new Type[] {
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort) }, 0, SortOrder.None); for (int i = 0; i < treeView8.Nodes[0].Nodes.Count; i++)
                if (treeView8.Nodes[0].Nodes[i].IsSelected)
                    for (int j = 0; j < raport8.Items.Count; j++)
                        if (raport8.Items[j].SubItems[6].Text.IndexOf(";" + treeView8.Nodes[0].Nodes[i].Text.Substring(0, treeView8.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                            treeList8.Items.Add(new ListViewItem(new string[] {
                        raport8.Items[j].SubItems[0].Text,
                        raport8.Items[j].SubItems[1].Text,
                        raport8.Items[j].SubItems[2].Text,
                        raport8.Items[j].SubItems[3].Text,
                        raport8.Items[j].SubItems[4].Text,
                        raport8.Items[j].SubItems[5].Text
            }));
            // The manager is rebuilt once the rows are in place, this time with
            // SortOrder.Ascending.
            l_sortMgr8 = new ListViewSortManager(treeList8, new Type[] {
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            // The grouping loop below merges only neighbouring rows with the same column 1 and 2
            // text, so it depends on these sorts placing such rows together. A different order can
            // split one key into several summary rows.
            l_sortMgr8.Sort(4);
            l_sortMgr8.Sort(2);
            l_sortMgr8.Sort(1);

            // All seven day columns are reset to width 50 on each run, because the switch at the
            // end only ever shrinks columns to 0 and never widens them again.
            day8_1.Width = 50;
            day8_2.Width = 50;
            day8_3.Width = 50;
            day8_4.Width = 50;
            day8_5.Width = 50;
            day8_6.Width = 50;
            day8_7.Width = 50;
            // Each header is the day and month numbers of from8 plus 0 to 6 days, joined by a
            // hyphen with no padding. AddDays carries across month ends, so the month part changes
            // there.
            day8_1.Text = from8.Value.Day.ToString() + "-" + from8.Value.Month.ToString();
            day8_2.Text = from8.Value.AddDays(1).Day.ToString() + "-" + from8.Value.AddDays(1).Month.ToString();
            day8_3.Text = from8.Value.AddDays(2).Day.ToString() + "-" + from8.Value.AddDays(2).Month.ToString();
            day8_4.Text = from8.Value.AddDays(3).Day.ToString() + "-" + from8.Value.AddDays(3).Month.ToString();
            day8_5.Text = from8.Value.AddDays(4).Day.ToString() + "-" + from8.Value.AddDays(4).Month.ToString();
            day8_6.Text = from8.Value.AddDays(5).Day.ToString() + "-" + from8.Value.AddDays(5).Month.ToString();
            day8_7.Text = from8.Value.AddDays(6).Day.ToString() + "-" + from8.Value.AddDays(6).Month.ToString();

            // key holds the column 1 and 2 text of the last summary row, joined by '#'. It starts
            // empty, and since any built key contains '#', the first detail row always opens a new
            // summary row.
            string key = "";
            listView10.Items.Clear();
            for (int i = 0; i < treeList8.Items.Count; i++)
            {
                // A new summary row starts whenever the key changes, with all eight counters set
                // to the text "0". The '#' separator keeps pairs like "ab"+"c" and "a"+"bc" apart
                // unless a value itself contains '#'.
                if (treeList8.Items[i].SubItems[1].Text + "#" + treeList8.Items[i].SubItems[2].Text != key)
                {
                    listView10.Items.Add(new ListViewItem(new string[] {
                        treeList8.Items[i].SubItems[1].Text,
                        treeList8.Items[i].SubItems[2].Text,
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0"
                    }));
                    key = treeList8.Items[i].SubItems[1].Text + "#" + treeList8.Items[i].SubItems[2].Text;
                }
                // Counters are kept as text and reparsed on every increment. SubItems[2] counts
                // every detail row of the group whatever its date, so it can exceed the sum of the
                // day counters.
                listView10.Items[listView10.Items.Count - 1].SubItems[2].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[2].Text) + 1).ToString();
                // Column 0 is split on '-' and read as year, month and day for the DateTime
                // constructor, and text not in that shape throws. The result of day_interval for
                // from8 and that date picks the counter: 0 to 6 go to SubItems 3 to 9, which line
                // up with the day8_1 to day8_7 headers. Any other result has no case, so the row
                // counts only toward the total.
                switch (day_interval(from8.Value, new DateTime(int.Parse(treeList8.Items[i].SubItems[0].Text.Split('-')[0]),
                                                               int.Parse(treeList8.Items[i].SubItems[0].Text.Split('-')[1]),
                                                               int.Parse(treeList8.Items[i].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0:
                        listView10.Items[listView10.Items.Count - 1].SubItems[3].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[3].Text) + 1).ToString();
                        break;
                    case 1:
                        listView10.Items[listView10.Items.Count - 1].SubItems[4].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[4].Text) + 1).ToString();
                        break;
                    case 2:
                        listView10.Items[listView10.Items.Count - 1].SubItems[5].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[5].Text) + 1).ToString();
                        break;
                    case 3:
                        listView10.Items[listView10.Items.Count - 1].SubItems[6].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[6].Text) + 1).ToString();
                        break;
                    case 4:
                        listView10.Items[listView10.Items.Count - 1].SubItems[7].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[7].Text) + 1).ToString();
                        break;
                    case 5:
                        listView10.Items[listView10.Items.Count - 1].SubItems[8].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[8].Text) + 1).ToString();
                        break;
                    case 6:
                        listView10.Items[listView10.Items.Count - 1].SubItems[9].Text = (int.Parse(listView10.Items[listView10.Items.Count - 1].SubItems[9].Text) + 1).ToString();
                        break;
                }
            }
            // day_interval(from8, to8) decides how many day columns stay visible: a result of k
            // keeps day8_1 through day8_(k+1) and sets the rest to width 0. For example, 2 hides
            // day8_4 to day8_7 and leaves three. Results outside 0 to 6 match no case, so all
            // seven columns keep width 50.
            switch (day_interval(from8.Value, to8.Value))
            {
                case 0:
                    day8_2.Width = 0;
                    day8_3.Width = 0;
                    day8_4.Width = 0;
                    day8_5.Width = 0;
                    day8_6.Width = 0;
                    day8_7.Width = 0;
                    break;
                case 1:
                    day8_3.Width = 0;
                    day8_4.Width = 0;
                    day8_5.Width = 0;
                    day8_6.Width = 0;
                    day8_7.Width = 0;
                    break;
                case 2:
                    day8_4.Width = 0;
                    day8_5.Width = 0;
                    day8_6.Width = 0;
                    day8_7.Width = 0;
                    break;
                case 3:
                    day8_5.Width = 0;
                    day8_6.Width = 0;
                    day8_7.Width = 0;
                    break;
                case 4:
                    day8_6.Width = 0;
                    day8_7.Width = 0;
                    break;
                case 5:
                    day8_7.Width = 0;
                    break;
                // Six keeps all seven columns shown, the same outcome as a result that matches no
                // case.
                case 6:
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Fills treeList9 from raport9 with the same node-name filter as treeView8_AfterSelect,
        /// but with no extra sorting, no summary list and no day columns.
        /// </summary>
        private void treeView9_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            treeList9.Items.Clear();
            // Columns 0 and 1 are compared as text and columns 2 to 5 as Int32.
            l_sortMgr9 = new ListViewSortManager(treeList9, new Type[] {
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort) }, 0, SortOrder.None);
            // As in the tree 8 handler, node text without " - " makes Substring throw, and
            // selecting the root copies nothing.
            for (int i = 0; i < treeView9.Nodes[0].Nodes.Count; i++)
                if (treeView9.Nodes[0].Nodes[i].IsSelected)
                    for (int j = 0; j < raport9.Items.Count; j++)
                        if (raport9.Items[j].SubItems[6].Text.IndexOf(";" + treeView9.Nodes[0].Nodes[i].Text.Substring(0, treeView9.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                            treeList9.Items.Add(new ListViewItem(new string[] {
                        raport9.Items[j].SubItems[0].Text,
                        raport9.Items[j].SubItems[1].Text,
                        raport9.Items[j].SubItems[2].Text,
                        raport9.Items[j].SubItems[3].Text,
                        raport9.Items[j].SubItems[4].Text,
                        raport9.Items[j].SubItems[5].Text
            }));
            // Rebuilt with SortOrder.Ascending once the rows are in. Unlike the other two
            // handlers, no Sort call follows here.
            l_sortMgr9 = new ListViewSortManager(treeList9, new Type[] {
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort),
                typeof(ListViewInt32Sort) }, 0, SortOrder.Ascending);
        }
        /// <summary>
        /// Does for treeView10, raport10, treeList10, from10, to10, the day10 columns and
        /// listView27 what treeView8_AfterSelect does for its own controls. The two handlers touch
        /// no common controls, so each report keeps its own state.
        /// </summary>
        private void treeView10_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            treeList10.Items.Clear();
            l_sortMgr10 = new ListViewSortManager(treeList10, new Type[] {
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort) }, 0, SortOrder.None);
            for (int i = 0; i < treeView10.Nodes[0].Nodes.Count; i++)
                if (treeView10.Nodes[0].Nodes[i].IsSelected)
                    for (int j = 0; j < raport10.Items.Count; j++)
                        if (raport10.Items[j].SubItems[6].Text.IndexOf(";" + treeView10.Nodes[0].Nodes[i].Text.Substring(0, treeView10.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
                            treeList10.Items.Add(new ListViewItem(new string[] {
                        raport10.Items[j].SubItems[0].Text,
                        raport10.Items[j].SubItems[1].Text,
                        raport10.Items[j].SubItems[2].Text,
                        raport10.Items[j].SubItems[3].Text,
                        raport10.Items[j].SubItems[4].Text,
                        raport10.Items[j].SubItems[5].Text
            }));
            l_sortMgr10 = new ListViewSortManager(treeList10, new Type[] {
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort),
                typeof(ListViewDateSort),
                typeof(ListViewTextSort),
                typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
            // Same column 4, 2, 1 sequence as for treeList8. The listView27 grouping below depends
            // on it to keep rows with equal column 1 and 2 text together.
            l_sortMgr10.Sort(4);
            l_sortMgr10.Sort(2);
            l_sortMgr10.Sort(1);

            // Widths are reset to 50 on every run because the closing switch only ever sets them
            // to 0.
            day10_1.Width = 50;
            day10_2.Width = 50;
            day10_3.Width = 50;
            day10_4.Width = 50;
            day10_5.Width = 50;
            day10_6.Width = 50;
            day10_7.Width = 50;
            day10_1.Text = from10.Value.Day.ToString() + "-" + from10.Value.Month.ToString();
            day10_2.Text = from10.Value.AddDays(1).Day.ToString() + "-" + from10.Value.AddDays(1).Month.ToString();
            day10_3.Text = from10.Value.AddDays(2).Day.ToString() + "-" + from10.Value.AddDays(2).Month.ToString();
            day10_4.Text = from10.Value.AddDays(3).Day.ToString() + "-" + from10.Value.AddDays(3).Month.ToString();
            day10_5.Text = from10.Value.AddDays(4).Day.ToString() + "-" + from10.Value.AddDays(4).Month.ToString();
            day10_6.Text = from10.Value.AddDays(5).Day.ToString() + "-" + from10.Value.AddDays(5).Month.ToString();
            day10_7.Text = from10.Value.AddDays(6).Day.ToString() + "-" + from10.Value.AddDays(6).Month.ToString();

            // Same neighbour-based grouping: a new listView27 row opens when the column 1 and 2
            // key changes, and SubItems[2] counts every row of the group.
            string key = "";
            listView27.Items.Clear();
            for (int i = 0; i < treeList10.Items.Count; i++)
            {
                if (treeList10.Items[i].SubItems[1].Text + "#" + treeList10.Items[i].SubItems[2].Text != key)
                {
                    listView27.Items.Add(new ListViewItem(new string[] {
                        treeList10.Items[i].SubItems[1].Text,
                        treeList10.Items[i].SubItems[2].Text,
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0",
                        "0"
                    }));
                    key = treeList10.Items[i].SubItems[1].Text + "#" + treeList10.Items[i].SubItems[2].Text;
                }
                listView27.Items[listView27.Items.Count - 1].SubItems[2].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[2].Text) + 1).ToString();
                // The row date is parsed as year-month-day from column 0. day_interval results 0
                // to 6 feed SubItems 3 to 9 under day10_1 to day10_7, and other results add only
                // to the total.
                switch (day_interval(from10.Value, new DateTime(int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[0]),
                                                               int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[1]),
                                                               int.Parse(treeList10.Items[i].SubItems[0].Text.Split('-')[2]), 0, 0, 0)))
                {
                    case 0:
                        listView27.Items[listView27.Items.Count - 1].SubItems[3].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[3].Text) + 1).ToString();
                        break;
                    case 1:
                        listView27.Items[listView27.Items.Count - 1].SubItems[4].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[4].Text) + 1).ToString();
                        break;
                    case 2:
                        listView27.Items[listView27.Items.Count - 1].SubItems[5].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[5].Text) + 1).ToString();
                        break;
                    case 3:
                        listView27.Items[listView27.Items.Count - 1].SubItems[6].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[6].Text) + 1).ToString();
                        break;
                    case 4:
                        listView27.Items[listView27.Items.Count - 1].SubItems[7].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[7].Text) + 1).ToString();
                        break;
                    case 5:
                        listView27.Items[listView27.Items.Count - 1].SubItems[8].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[8].Text) + 1).ToString();
                        break;
                    case 6:
                        listView27.Items[listView27.Items.Count - 1].SubItems[9].Text = (int.Parse(listView27.Items[listView27.Items.Count - 1].SubItems[9].Text) + 1).ToString();
                        break;
                }
            }
            // Trims the visible day columns to the from10 to to10 range as day_interval reports
            // it. For example, a result of 0 leaves only day10_1, and results above 6 or below 0
            // keep all seven.
            switch (day_interval(from10.Value, to10.Value))
            {
                case 0:
                    day10_2.Width = 0;
                    day10_3.Width = 0;
                    day10_4.Width = 0;
                    day10_5.Width = 0;
                    day10_6.Width = 0;
                    day10_7.Width = 0;
                    break;
                case 1:
                    day10_3.Width = 0;
                    day10_4.Width = 0;
                    day10_5.Width = 0;
                    day10_6.Width = 0;
                    day10_7.Width = 0;
                    break;
                case 2:
                    day10_4.Width = 0;
                    day10_5.Width = 0;
                    day10_6.Width = 0;
                    day10_7.Width = 0;
                    break;
                case 3:
                    day10_5.Width = 0;
                    day10_6.Width = 0;
                    day10_7.Width = 0;
                    break;
                case 4:
                    day10_6.Width = 0;
                    day10_7.Width = 0;
                    break;
                case 5:
                    day10_7.Width = 0;
                    break;
                case 6:
                    break;
            }
        }
    }
}
