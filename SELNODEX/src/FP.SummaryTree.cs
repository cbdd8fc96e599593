/*
 * Filters the rows of raport11 into listView31 by the node picked in a three-level tree, then
 * counts the filtered rows per group and per day into listView32. A first-level node picks rows by
 * a key taken from the third '~' segment of column 4. A category node under it narrows those rows
 * by phrases in columns 4 and 5. A child of one of two categories narrows them to a single phrase.
 * The filtered list is sorted on column 4 before counting, because the counting pass opens a new
 * summary row whenever the leading '~' segment changes. The summary's day columns are relabelled
 * from from11 and hidden beyond the from11 to to11 span.
 */
using System;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using MySQLDriverCS;
using System.Web.Mail;
using Microsoft.Win32;
using AxSHDocVw;
using mshtml;
using MsHtmHstInterop;

namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
		#region FMat11
		/// <summary>
		/// Rebuilds both lists from scratch on every selection change. A WinForms TreeView selects
		/// one node at a time, so at most one of the three selection passes below adds rows;
		/// selecting the root node leaves both lists empty. Each node text read here must contain "
		/// - ", because Substring(0, LastIndexOf(" - ")) throws ArgumentOutOfRangeException when
		/// the marker is missing.
		/// </summary>
		private void treeView20_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Clearing first keeps rows from the previous selection out of the new result.
			listView31.Items.Clear();
			// Columns 0 and 3 are compared as dates and the rest as text. This manager has no sort
			// order while rows are added, and after filtering it is replaced by one that sorts
			// ascending.
			s_sortMgr11 = new ListViewSortManager(listView31,new System.Type[] {typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, System.Windows.Forms.SortOrder.None); // make a new manager, specifying the types to be used for sorting the columns
			// First pass: a selected first-level node copies every raport11 row that belongs to
			// it, with no category filter.
			for(int i=0; i<treeView20.Nodes[0].Nodes.Count; i++)
			{
				if(treeView20.Nodes[0].Nodes[i].IsSelected==true)
					for(int k=0; k<raport11.Items.Count; k++)
					{
						// A row belongs to a node when column 4, split on '~', has at least three
						// parts, the third part contains '#', and the text before its first '#'
						// equals the node text before its last " - ". For example, node "X - 3"
						// gives key "X", and column 4 text "A~B~X#7" gives third part "X#7" and
						// prefix "X", so the row matches. The length check comes first so the [2]
						// index is never read on shorter rows.
						if(raport11.Items[k].SubItems[4].Text.Split('~').Length>2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#")>=0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0]==treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
							listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
					}
			}
			// Second pass: a selected category node under a first-level node adds the parent's
			// rows that also fit that category.
			for(int i=0; i<treeView20.Nodes[0].Nodes.Count; i++)
				for(int j=0; j<treeView20.Nodes[0].Nodes[i].Nodes.Count; j++)
				{
					if(treeView20.Nodes[0].Nodes[i].Nodes[j].IsSelected==true)
						for(int k=0; k<raport11.Items.Count; k++)
						{
							if(raport11.Items[k].SubItems[4].Text.Split('~').Length>2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#")>=0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0]==treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
							{
								// The category is the node text before the first " - ", found with
								// IndexOf here and with LastIndexOf in the third pass. For
								// example, "Livrare marfa - 4" gives "Livrare marfa".
								string nsx=treeView20.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Nodes[j].Text.IndexOf(" - "));
								if(nsx!=null)
								{
									// A category name that no case lists adds nothing.
									switch (nsx)
									{
										// Delivery rows need "I7=Marfa - DA" in column 4 plus one
										// of three column 5 phrases. The three ifs are
										// independent, so a row whose column 5 holds two of the
										// phrases is added twice.
										case "Livrare marfa":
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										// Uses the same three column 5 phrases as the delivery
										// case, but column 4 must hold "I7=Marfa - NU".
										case "Ridicare bani":
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											if(raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										// Both phrases must appear in column 5.
										case "Deschis usa":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Usa de marfa")>=0 && raport11.Items[k].SubItems[5].Text.IndexOf("in afara punctelor de lucru")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										// Any column 5 text containing "Motor s-a" matches.
										case "Utilizare masina":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Motor s-a")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										// Either phrase in column 5 is enough.
										case "Iesire zone":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Masina a iesit din zona")>=0 || raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stat afara din zona")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										case "Depasit viteza":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Masina a depasit viteza legala")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										// Tests exactly the same two phrases as the "Iesire zone"
										// case, so both categories select the same rows.
										case "Iesire rute":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Masina a iesit din zona")>=0 || raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stat afara din zona")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										case "Stationari":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Masina a stationat mai mult decat durata maxima admisa")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										case "Locuinta":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("a fost vizitat si nu trebuia")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
										case "Benzina":
											if(raport11.Items[k].SubItems[5].Text.IndexOf("Benzina s-a deschis in afara")>=0)
												listView31.Items.Add(new ListViewItem(new string[]{raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text}));
											break;
									}
								}
							}
						}
				}
            // Third pass: a selected child of a "Livrare marfa" or "Ridicare bani" category node
            // narrows the result to one column 5 phrase. Children are read by position 0, 1 and 2,
            // one per phrase, so each such category node needs at least three children or the
            // indexing throws ArgumentOutOfRangeException.
            for (int i = 0; i < treeView20.Nodes[0].Nodes.Count; i++)
                for (int j = 0; j < treeView20.Nodes[0].Nodes[i].Nodes.Count; j++)
                    if (treeView20.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Nodes[j].Text.LastIndexOf(" - ")) == "Livrare marfa")
                    {
                        // Child 0 pairs "I7=Marfa - DA" with "nu a fost vizitat".
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[0].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                        // Child 1 pairs "I7=Marfa - DA" with "vizitat la alta ora".
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[1].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                        // Child 2 pairs "I7=Marfa - DA" with "nu s-a produs".
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[2].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - DA") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                    }
                    else if (treeView20.Nodes[0].Nodes[i].Nodes[j].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Nodes[j].Text.LastIndexOf(" - ")) == "Ridicare bani")
                    {
                        // The same three children by position as for delivery, here paired with
                        // "I7=Marfa - NU" instead.
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[0].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu a fost vizitat") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[1].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("vizitat la alta ora") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                        if (treeView20.Nodes[0].Nodes[i].Nodes[j].Nodes[2].IsSelected == true)
                            for (int k = 0; k < raport11.Items.Count; k++)
                            {
                                if (raport11.Items[k].SubItems[4].Text.Split('~').Length > 2 && raport11.Items[k].SubItems[4].Text.Split('~')[2].IndexOf("#") >= 0 && raport11.Items[k].SubItems[4].Text.Split('~')[2].Split('#')[0] == treeView20.Nodes[0].Nodes[i].Text.Substring(0, treeView20.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
                                {
                                    if (raport11.Items[k].SubItems[4].Text.IndexOf("I7=Marfa - NU") >= 0 && raport11.Items[k].SubItems[5].Text.IndexOf("nu s-a produs") >= 0)
                                        listView31.Items.Add(new ListViewItem(new string[] { raport11.Items[k].SubItems[0].Text, raport11.Items[k].SubItems[1].Text, raport11.Items[k].SubItems[2].Text, raport11.Items[k].SubItems[3].Text, raport11.Items[k].SubItems[4].Text, raport11.Items[k].SubItems[5].Text }));
                                }
                            }
                    }
			// The counting loop below opens a new summary row each time the leading '~' segment of
			// column 4 changes. Sorting on column 4, whose text begins with that segment, brings
			// rows of one group together. A group that still ends up split into several runs gets
			// one summary row per run.
			s_sortMgr11 = new ListViewSortManager(listView31, new System.Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, System.Windows.Forms.SortOrder.Ascending); // make a new manager, specifying the types to be used for sorting the columns
            s_sortMgr11.Sort(4);
			// All seven day columns are reset to width 50 before the span check at the end hides
			// the unused ones, so columns hidden for a shorter earlier range reappear.
			days11_1.Width=50; days11_2.Width=50; days11_3.Width=50; days11_4.Width=50; days11_5.Width=50; days11_6.Width=50; days11_7.Width=50;
			// Headers show day-month for from11 and the six days after it, with no zero padding.
			// With from11 on 30 January the headers read 30-1, 31-1, 1-2, 2-2, 3-2, 4-2, 5-2.
			days11_1.Text=from11.Value.Day.ToString()+"-"+from11.Value.Month.ToString(); days11_2.Text=from11.Value.AddDays(1).Day.ToString()+"-"+from11.Value.AddDays(1).Month.ToString(); days11_3.Text=from11.Value.AddDays(2).Day.ToString()+"-"+from11.Value.AddDays(2).Month.ToString(); days11_4.Text=from11.Value.AddDays(3).Day.ToString()+"-"+from11.Value.AddDays(3).Month.ToString(); days11_5.Text=from11.Value.AddDays(4).Day.ToString()+"-"+from11.Value.AddDays(4).Month.ToString(); days11_6.Text=from11.Value.AddDays(5).Day.ToString()+"-"+from11.Value.AddDays(5).Month.ToString(); days11_7.Text=from11.Value.AddDays(6).Day.ToString()+"-"+from11.Value.AddDays(6).Month.ToString();
			
			// aux holds the group key of the summary row currently being filled.
			string aux="";
			listView32.Items.Clear();
			for(int i=0; i<listView31.Items.Count; i++)
			{
				// Only the first '~' segment of column 4 is the group key here, not the '#' key
				// used for filtering.
				string[] vm=listView31.Items[i].SubItems[4].Text.Split('~');
				if(vm[0]!=aux)
				{
					// A summary row holds the group key, a total in column 1 and one counter per
					// day in columns 2 to 8, all starting at "0".
					listView32.Items.Add(new ListViewItem(new string[]{vm[0], "0", "0", "0", "0", "0", "0", "0", "0"}));
					aux=vm[0];
				}
				// Counts are kept as cell text and parsed back on each increment. The total counts
				// every row, including one whose date falls outside the seven days.
				listView32.Items[listView32.Items.Count-1].SubItems[1].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[1].Text)+1).ToString();
				// Column 0 is parsed as year, month and day separated by '-', and int.Parse throws
				// FormatException if a part is not a number. The day_interval result between
				// from11 and that date picks the counter: 0 goes to column 2, 6 to column 8, and
				// any other value adds to no day column.
				switch(day_interval(from11.Value, new DateTime(int.Parse(listView31.Items[i].SubItems[0].Text.Split('-')[0]), int.Parse(listView31.Items[i].SubItems[0].Text.Split('-')[1]), int.Parse(listView31.Items[i].SubItems[0].Text.Split('-')[2]))))
				{
					case 0:
						listView32.Items[listView32.Items.Count-1].SubItems[2].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[2].Text)+1).ToString();
						break;
					case 1:
						listView32.Items[listView32.Items.Count-1].SubItems[3].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[3].Text)+1).ToString();
						break;
					case 2:
						listView32.Items[listView32.Items.Count-1].SubItems[4].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[4].Text)+1).ToString();
						break;
					case 3:
						listView32.Items[listView32.Items.Count-1].SubItems[5].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[5].Text)+1).ToString();
						break;
					case 4:
						listView32.Items[listView32.Items.Count-1].SubItems[6].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[6].Text)+1).ToString();
						break;
					case 5:
						listView32.Items[listView32.Items.Count-1].SubItems[7].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[7].Text)+1).ToString();
						break;
					case 6:
						listView32.Items[listView32.Items.Count-1].SubItems[8].Text=(int.Parse(listView32.Items[listView32.Items.Count-1].SubItems[8].Text)+1).ToString();
						break;
				}
			}
			// Hides day columns past the from11 to to11 span by setting their width to 0. A result
			// of 2 leaves the first three days visible, while 6 or any value outside 0 to 6 leaves
			// all seven at the width set above.
			switch(day_interval(from11.Value, to11.Value))
			{
				case 0:
					days11_2.Width=0; days11_3.Width=0; days11_4.Width=0; days11_5.Width=0; days11_6.Width=0; days11_7.Width=0;
					break;
				case 1:
					days11_3.Width=0; days11_4.Width=0; days11_5.Width=0; days11_6.Width=0; days11_7.Width=0;
					break;
				case 2:
					days11_4.Width=0; days11_5.Width=0; days11_6.Width=0; days11_7.Width=0;
					break;
				case 3:
					days11_5.Width=0; days11_6.Width=0; days11_7.Width=0;
					break;
				case 4:
					days11_6.Width=0; days11_7.Width=0;
					break;
				case 5:
					days11_7.Width=0;
					break;
				case 6:
					break;
			}
		}
		#endregion
	}
}
