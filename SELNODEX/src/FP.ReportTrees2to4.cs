/*
 * Three near-identical selection handlers each filter one report list into a detail list and then
 * tally the filtered rows into a per-key summary with one column for each of seven days. When a
 * child of the tree's root node is selected, the report rows whose SubItems[6] holds that node's
 * label are copied into treeList2, treeList3 or treeList4. Each copy is re-sorted, the seven day
 * headers are labelled from the matching from control, and the rows are counted per key and day
 * offset. Finally, day columns past the from-to span are collapsed.
 */
using System;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class FP : Form
	{
		/// <summary>
		/// Runs for tree 2 and rebuilds treeList2, l_sortMgr2, the day2 headers and listView4 from
		/// raport2 and the from2/to2 range. Each selection rebuilds all of them from scratch.
		/// </summary>
		private void treeView2_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			treeList2.Items.Clear();
			l_sortMgr2 = new ListViewSortManager(treeList2, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
				        0, SortOrder.None);//INIT
			// Only the direct children of Nodes[0] are checked, so selecting the root node copies
			// no rows.
			for (int i = 0; i < treeView2.Nodes[0].Nodes.Count; i++)
				if (treeView2.Nodes[0].Nodes[i].IsSelected)
				{
					// The key is the node text up to its last " - ", wrapped in semicolons; a node
					// labelled "AB - 3" matches rows whose SubItems[6] contains ";AB;". If a label
					// has no " - ", LastIndexOf gives -1 and Substring throws. Only columns 0 to 5
					// are copied, so the key column is not part of the detail row.
					for (int j = 0; j < raport2.Items.Count; j++)
						if (raport2.Items[j].SubItems[6].Text.IndexOf(";" + treeView2.Nodes[0].Nodes[i].Text.Substring(0,treeView2.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							treeList2.Items.Add(new ListViewItem(new String[] {raport2.Items[j].SubItems[0].Text,
							                                     raport2.Items[j].SubItems[1].Text,
							                                     raport2.Items[j].SubItems[2].Text,
							                                     raport2.Items[j].SubItems[3].Text,
							                                     raport2.Items[j].SubItems[4].Text,
							                                     raport2.Items[j].SubItems[5].Text}));

				}
			// The manager is rebuilt over the filled list with SortOrder.Ascending and the same
			// six column sort types, in which columns 0 and 3 use the date sort.
			l_sortMgr2 = new ListViewSortManager(treeList2, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
			                                     0, SortOrder.Ascending);
			// The grouping loop below only merges rows whose keys sit next to each other, so it
			// depends on the row order this call leaves.
			l_sortMgr2.Sort(4);
			
			// All seven day columns are restored to width 50 first, because the switch at the end
			// only ever narrows columns.
			day2_1.Width = 50;
			day2_2.Width = 50;
			day2_3.Width = 50;
			day2_4.Width = 50;
			day2_5.Width = 50;
			day2_6.Width = 50;
			day2_7.Width = 50;
			// Each header is the day and month of from2 plus the column's offset, joined by "-"
			// without zero padding. AddDays carries month ends over correctly.
			day2_1.Text = from2.Value.Day.ToString() + "-" + from2.Value.Month.ToString();
			day2_2.Text = from2.Value.AddDays(1).Day.ToString() + "-" + from2.Value.AddDays(1).Month.ToString();
			day2_3.Text = from2.Value.AddDays(2).Day.ToString() + "-" + from2.Value.AddDays(2).Month.ToString();
			day2_4.Text = from2.Value.AddDays(3).Day.ToString() + "-" + from2.Value.AddDays(3).Month.ToString();
			day2_5.Text = from2.Value.AddDays(4).Day.ToString() + "-" + from2.Value.AddDays(4).Month.ToString();
			day2_6.Text = from2.Value.AddDays(5).Day.ToString() + "-" + from2.Value.AddDays(5).Month.ToString();
			day2_7.Text = from2.Value.AddDays(6).Day.ToString() + "-" + from2.Value.AddDays(6).Month.ToString();
				
			// Holds the key of the summary row currently being filled; starting as empty makes the
			// first row open a new summary row unless its key is also empty.
			String doctor = "";
			listView4.Items.Clear();
			for (int i = 0; i <treeList2.Items.Count; i++)
			{
				// The key is the text of column 4 before the first '~'. If the text has no '~',
				// the whole text is the key.
				String[] k = treeList2.Items[i].SubItems[4].Text.Split('~');	
				// A new summary row starts whenever the key differs from the previous row's key.
				// Keys A, A, B, A therefore give three summary rows, not two.
				if (k[0] != doctor)
				{
					// Column 0 holds the key, column 1 the total, and columns 2 to 8 the per-day
					// counts for offsets 0 to 6.
					listView4.Items.Add(new ListViewItem(new String[] {k[0], "0", "0", "0", "0", "0", "0", "0" ,"0"}));
					doctor = k[0];
				}
				
				// Counts are kept as text and are parsed, incremented and written back, so the
				// total counts every row even if its day falls outside the switch.
				listView4.Items[listView4.Items.Count - 1].SubItems[1].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[1].Text) + 1).ToString();
			
				// Column 0 is parsed as year, month and day split on '-', and a malformed value
				// throws here. The result of day_interval selects the counter column: case n adds
				// to column n+2, and any value outside 0 to 6 adds to no day column.
				switch (day_interval(from2.Value,new DateTime(Int32.Parse(treeList2.Items[i].SubItems[0].Text.Split('-')[0]),Int32.Parse(treeList2.Items[i].SubItems[0].Text.Split('-')[1]) , Int32.Parse(treeList2.Items[i].SubItems[0].Text.Split('-')[2]), 0 , 0, 0)))
				{
					case 0:
						listView4.Items[listView4.Items.Count - 1].SubItems[2].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[2].Text) + 1).ToString();
						break;
					case 1:
						listView4.Items[listView4.Items.Count - 1].SubItems[3].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[3].Text) + 1).ToString();
						break;
					case 2:
						listView4.Items[listView4.Items.Count - 1].SubItems[4].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[4].Text) + 1).ToString();
						break;
					case 3:
						listView4.Items[listView4.Items.Count - 1].SubItems[5].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[5].Text) + 1).ToString();
						break;
					case 4:
						listView4.Items[listView4.Items.Count - 1].SubItems[6].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[6].Text) + 1).ToString();
						break;
					case 5:
						listView4.Items[listView4.Items.Count - 1].SubItems[7].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[7].Text) + 1).ToString();
						break;
					case 6:
						listView4.Items[listView4.Items.Count - 1].SubItems[8].Text = (Int32.Parse(listView4.Items[listView4.Items.Count - 1].SubItems[8].Text) + 1).ToString();
						break;
				}
			}	
			
			// The value of day_interval for the from2-to2 range decides how many day columns stay
			// visible: a result of n keeps day2_1 through day2_(n+1). For example, 2 hides day2_4
			// to day2_7.
			switch (day_interval(from2.Value,to2.Value))
				{
					case 0:
						day2_2.Width = 0;
						day2_3.Width = 0;
						day2_4.Width = 0;
						day2_5.Width = 0;
						day2_6.Width = 0;
						day2_7.Width = 0;
						break;
					case 1:
						day2_3.Width = 0;
						day2_4.Width = 0;
						day2_5.Width = 0;
						day2_6.Width = 0;
						day2_7.Width = 0;
						break;
					case 2:
						day2_4.Width = 0;
						day2_5.Width = 0;
						day2_6.Width = 0;
						day2_7.Width = 0;
						break;
					case 3:
						day2_5.Width = 0;
						day2_6.Width = 0;
						day2_7.Width = 0;
						break;
					case 4:
						day2_6.Width = 0;
						day2_7.Width = 0;
						break;
					case 5:
						day2_7.Width = 0;
						break;
					// A result of 6 keeps all seven columns, and any value not listed also leaves
					// every column at width 50.
					case 6:
						break;
				}
		}
		/// <summary>
		/// Works the same way for tree 3, using raport3, treeList3, l_sortMgr3, the day3 headers,
		/// listView5 and the from3/to3 range. It differs from the tree-2 handler in its sort calls
		/// and in using a two-column summary key.
		/// </summary>
		private void treeView3_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			treeList3.Items.Clear();
			l_sortMgr3 = new ListViewSortManager(treeList3, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
				        0, SortOrder.None);//INIT
			for (int i = 0; i < treeView3.Nodes[0].Nodes.Count; i++)
				if (treeView3.Nodes[0].Nodes[i].IsSelected)
				{
					// Uses the same semicolon-wrapped label match on SubItems[6] as tree 2, with
					// the same exception if a label has no " - ".
					for (int j = 0; j < raport3.Items.Count; j++)
						if (raport3.Items[j].SubItems[6].Text.IndexOf(";" + treeView3.Nodes[0].Nodes[i].Text.Substring(0,treeView3.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							treeList3.Items.Add(new ListViewItem(new String[] {raport3.Items[j].SubItems[0].Text,
							                                     raport3.Items[j].SubItems[1].Text,
							                                     raport3.Items[j].SubItems[2].Text,
							                                     raport3.Items[j].SubItems[3].Text,
							                                     raport3.Items[j].SubItems[4].Text,
							                                     raport3.Items[j].SubItems[5].Text}));

				}
			l_sortMgr3 = new ListViewSortManager(treeList3, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
			                                     0, SortOrder.Ascending);
			// Sort is called on column 2 and then on column 1, in that order. The grouping below
			// needs rows with equal column 1 and column 2 text to end up next to each other.
			l_sortMgr3.Sort(2);
			l_sortMgr3.Sort(1);
			// The widths are reset before the range switch at the end collapses the unused
			// columns.
			day3_1.Width = 50;
			day3_2.Width = 50;
			day3_3.Width = 50;
			day3_4.Width = 50;
			day3_5.Width = 50;
			day3_6.Width = 50;
			day3_7.Width = 50;
			day3_1.Text = from3.Value.Day.ToString() + "-" + from3.Value.Month.ToString();
			day3_2.Text = from3.Value.AddDays(1).Day.ToString() + "-" + from3.Value.AddDays(1).Month.ToString();
			day3_3.Text = from3.Value.AddDays(2).Day.ToString() + "-" + from3.Value.AddDays(2).Month.ToString();
			day3_4.Text = from3.Value.AddDays(3).Day.ToString() + "-" + from3.Value.AddDays(3).Month.ToString();
			day3_5.Text = from3.Value.AddDays(4).Day.ToString() + "-" + from3.Value.AddDays(4).Month.ToString();
			day3_6.Text = from3.Value.AddDays(5).Day.ToString() + "-" + from3.Value.AddDays(5).Month.ToString();
			day3_7.Text = from3.Value.AddDays(6).Day.ToString() + "-" + from3.Value.AddDays(6).Month.ToString();
				
			// Here the key is the text of column 1 and column 2 joined by '~'. It is used only to
			// compare consecutive rows.
			String doctor = "";
			listView5.Items.Clear();
			for (int i = 0; i <treeList3.Items.Count; i++)
			{
				if (treeList3.Items[i].SubItems[1].Text + "~" + treeList3.Items[i].SubItems[2].Text != doctor)
				{
					// The summary has ten columns: the two key parts, the total in column 2, and
					// the day counts for offsets 0 to 6 in columns 3 to 9.
					listView5.Items.Add(new ListViewItem(new String[] {treeList3.Items[i].SubItems[1].Text, treeList3.Items[i].SubItems[2].Text, "0", "0", "0", "0", "0", "0" ,"0", "0"}));
					doctor = treeList3.Items[i].SubItems[1].Text + "~" + treeList3.Items[i].SubItems[2].Text;
				}
				
				// Increments the running total of the current summary row, which is the last row
				// added.
				listView5.Items[listView5.Items.Count - 1].SubItems[2].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[2].Text) + 1).ToString();
			
				// Uses the same year-month-day parse as tree 2, but each offset is shifted by one
				// column: case n adds to column n+3.
				switch (day_interval(from3.Value,new DateTime(Int32.Parse(treeList3.Items[i].SubItems[0].Text.Split('-')[0]), Int32.Parse(treeList3.Items[i].SubItems[0].Text.Split('-')[1]), Int32.Parse(treeList3.Items[i].SubItems[0].Text.Split('-')[2]), 0 , 0, 0)))
				{
					case 0:
						listView5.Items[listView5.Items.Count - 1].SubItems[3].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[3].Text) + 1).ToString();
						break;
					case 1:
						listView5.Items[listView5.Items.Count - 1].SubItems[4].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[4].Text) + 1).ToString();
						break;
					case 2:
						listView5.Items[listView5.Items.Count - 1].SubItems[5].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[5].Text) + 1).ToString();
						break;
					case 3:
						listView5.Items[listView5.Items.Count - 1].SubItems[6].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[6].Text) + 1).ToString();
						break;
					case 4:
						listView5.Items[listView5.Items.Count - 1].SubItems[7].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[7].Text) + 1).ToString();
						break;
					case 5:
						listView5.Items[listView5.Items.Count - 1].SubItems[8].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[8].Text) + 1).ToString();
						break;
					case 6:
						listView5.Items[listView5.Items.Count - 1].SubItems[9].Text = (Int32.Parse(listView5.Items[listView5.Items.Count - 1].SubItems[9].Text) + 1).ToString();
						break;
				}
			}	
		
			// Gives the same column collapsing as tree 2. A result of 0 leaves only day3_1
			// visible, and unlisted results leave all seven visible.
			switch (day_interval(from3.Value,to3.Value))
				{
					case 0:
						day3_2.Width = 0;
						day3_3.Width = 0;
						day3_4.Width = 0;
						day3_5.Width = 0;
						day3_6.Width = 0;
						day3_7.Width = 0;
						break;
					case 1:
						day3_3.Width = 0;
						day3_4.Width = 0;
						day3_5.Width = 0;
						day3_6.Width = 0;
						day3_7.Width = 0;
						break;
					case 2:
						day3_4.Width = 0;
						day3_5.Width = 0;
						day3_6.Width = 0;
						day3_7.Width = 0;
						break;
					case 3:
						day3_5.Width = 0;
						day3_6.Width = 0;
						day3_7.Width = 0;
						break;
					case 4:
						day3_6.Width = 0;
						day3_7.Width = 0;
						break;
					case 5:
						day3_7.Width = 0;
						break;
					case 6:
						break;
				}
		}//treeView3_AfterSelect
		/// <summary>
		/// Works the same way for tree 4, using raport4, treeList4, l_sortMgr4, the day4 headers,
		/// listView6 and the from4/to4 range. It calls Sort three times and joins the summary key
		/// with '#'.
		/// </summary>
		private void treeView4_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			treeList4.Items.Clear();
			l_sortMgr4 = new ListViewSortManager(treeList4, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
				        0, SortOrder.None);//INIT
			for (int i = 0; i < treeView4.Nodes[0].Nodes.Count; i++)
				if (treeView4.Nodes[0].Nodes[i].IsSelected)
				{
					// Copies only raport4 rows whose SubItems[6] contains the selected child's
					// label prefix between semicolons.
					for (int j = 0; j < raport4.Items.Count; j++)
						if (raport4.Items[j].SubItems[6].Text.IndexOf(";" + treeView4.Nodes[0].Nodes[i].Text.Substring(0,treeView4.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")) + ";") >= 0)
							treeList4.Items.Add(new ListViewItem(new String[] {raport4.Items[j].SubItems[0].Text,
							                                     raport4.Items[j].SubItems[1].Text,
							                                     raport4.Items[j].SubItems[2].Text,
							                                     raport4.Items[j].SubItems[3].Text,
							                                     raport4.Items[j].SubItems[4].Text,
							                                     raport4.Items[j].SubItems[5].Text}));

				}
			l_sortMgr4 = new ListViewSortManager(treeList4, new Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort)},
			                                     0, SortOrder.Ascending);
			// Sort is called on columns 4, 2 and 1, in that order. Only rows with equal column 1
			// and column 2 text that end up adjacent are merged into one summary row.
			l_sortMgr4.Sort(4);
			l_sortMgr4.Sort(2);
			l_sortMgr4.Sort(1);
			day4_1.Width = 50;
			day4_2.Width = 50;
			day4_3.Width = 50;
			day4_4.Width = 50;
			day4_5.Width = 50;
			day4_6.Width = 50;
			day4_7.Width = 50;
			day4_1.Text = from4.Value.Day.ToString() + "-" + from4.Value.Month.ToString();
			day4_2.Text = from4.Value.AddDays(1).Day.ToString() + "-" + from4.Value.AddDays(1).Month.ToString();
			day4_3.Text = from4.Value.AddDays(2).Day.ToString() + "-" + from4.Value.AddDays(2).Month.ToString();
			day4_4.Text = from4.Value.AddDays(3).Day.ToString() + "-" + from4.Value.AddDays(3).Month.ToString();
			day4_5.Text = from4.Value.AddDays(4).Day.ToString() + "-" + from4.Value.AddDays(4).Month.ToString();
			day4_6.Text = from4.Value.AddDays(5).Day.ToString() + "-" + from4.Value.AddDays(5).Month.ToString();
			day4_7.Text = from4.Value.AddDays(6).Day.ToString() + "-" + from4.Value.AddDays(6).Month.ToString();
			
			// The tracked key joins column 1 and column 2 with '#', so it differs from the key
			// text used for tree 3.
			String doctor = "";
			listView6.Items.Clear();
			for (int i = 0; i <treeList4.Items.Count; i++)
			{
				if (treeList4.Items[i].SubItems[1].Text + "#" + treeList4.Items[i].SubItems[2].Text != doctor)
				{
					// The summary uses the same ten-column layout as listView5: two key columns,
					// the total, then seven day counts.
					listView6.Items.Add(new ListViewItem(new String[] {treeList4.Items[i].SubItems[1].Text, treeList4.Items[i].SubItems[2].Text, "0", "0", "0", "0", "0", "0" ,"0", "0"}));
					doctor = treeList4.Items[i].SubItems[1].Text + "#" + treeList4.Items[i].SubItems[2].Text;
				}
				
				// Every copied row adds one to the total, including rows whose day offset matches
				// no day column.
				listView6.Items[listView6.Items.Count - 1].SubItems[2].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[2].Text) + 1).ToString();
			
				// The date parse throws if column 0 is not three integer parts that form a valid
				// date. Result n increments column n+3, for n from 0 to 6.
				switch (day_interval(from4.Value,new DateTime(Int32.Parse(treeList4.Items[i].SubItems[0].Text.Split('-')[0]),Int32.Parse(treeList4.Items[i].SubItems[0].Text.Split('-')[1]) , Int32.Parse(treeList4.Items[i].SubItems[0].Text.Split('-')[2]), 0 , 0, 0)))
				{
					case 0:
						listView6.Items[listView6.Items.Count - 1].SubItems[3].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[3].Text) + 1).ToString();
						break;
					case 1:
						listView6.Items[listView6.Items.Count - 1].SubItems[4].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[4].Text) + 1).ToString();
						break;
					case 2:
						listView6.Items[listView6.Items.Count - 1].SubItems[5].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[5].Text) + 1).ToString();
						break;
					case 3:
						listView6.Items[listView6.Items.Count - 1].SubItems[6].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[6].Text) + 1).ToString();
						break;
					case 4:
						listView6.Items[listView6.Items.Count - 1].SubItems[7].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[7].Text) + 1).ToString();
						break;
					case 5:
						listView6.Items[listView6.Items.Count - 1].SubItems[8].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[8].Text) + 1).ToString();
						break;
					case 6:
						listView6.Items[listView6.Items.Count - 1].SubItems[9].Text = (Int32.Parse(listView6.Items[listView6.Items.Count - 1].SubItems[9].Text) + 1).ToString();
						break;
				}
			}	
			
			// A result of n leaves day4_1 to day4_(n+1) at width 50 and sets the rest to 0. For
			// example, 4 hides only day4_6 and day4_7.
			switch (day_interval(from4.Value,to4.Value))
				{
					case 0:
						day4_2.Width = 0;
						day4_3.Width = 0;
						day4_4.Width = 0;
						day4_5.Width = 0;
						day4_6.Width = 0;
						day4_7.Width = 0;
						break;
					case 1:
						day4_3.Width = 0;
						day4_4.Width = 0;
						day4_5.Width = 0;
						day4_6.Width = 0;
						day4_7.Width = 0;
						break;
					case 2:
						day4_4.Width = 0;
						day4_5.Width = 0;
						day4_6.Width = 0;
						day4_7.Width = 0;
						break;
					case 3:
						day4_5.Width = 0;
						day4_6.Width = 0;
						day4_7.Width = 0;
						break;
					case 4:
						day4_6.Width = 0;
						day4_7.Width = 0;
						break;
					case 5:
						day4_7.Width = 0;
						break;
					case 6:
						break;
				}
		}//treeView4_AfterSelect
	}
}
