/*
 * Builds a report from per-day conflict files and lets the user drill into it by group.
 * get13_Click walks each day in the chosen range and reads that day's tab-separated file. It keeps
 * records that fall in the time window, match the car and driver filters, and contain a fixed
 * marker phrase, writing them both to an HTML page in the embedded browser and to raport13. It
 * then tags each raport13 row with its car's group text from lst_masini and builds a tree of
 * per-group counts. Selecting a group node copies that group's rows to treeList13 and tallies them
 * per car/driver and per day in listView29, which depends on get13 having filled raport13 first.
 * The double-click handlers open a view_points dialog built from a row's '~'-separated details
 * field.
 */
using System;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView raport2;
		private System.Windows.Forms.ListView raport12;
		/// <summary>
		/// Sort manager for raport12, rebuilt on each get12_Click.
		/// </summary>
		private ListViewSortManager m_sortMgr12;
		/// <summary>
		/// Sort manager for raport13, replaced each time get13_Click refills the list.
		/// </summary>
		private ListViewSortManager m_sortMgr17;
		/// <summary>
		/// Sort manager for treeList13, replaced on every tree selection.
		/// </summary>
		private ListViewSortManager l_sortMgr17;
		/// <summary>
		/// Matching records from get13_Click: day, car, driver, time, details, explanation, plus a
		/// seventh column holding the car's group text copied from lst_masini.
		/// </summary>
		private System.Windows.Forms.ListView raport13;
		private AxSHDocVw.AxWebBrowser axWebBrowser13;
		/// <summary>
		/// Root node "ALL - n" with one child per group; each child's text is "group - count", and
		/// the count is parsed back out of the text.
		/// </summary>
		private System.Windows.Forms.TreeView treeView13;
		private System.Windows.Forms.DateTimePicker to13;
		private System.Windows.Forms.ComboBox car13;
		private System.Windows.Forms.ComboBox driver13;
		private System.Windows.Forms.DateTimePicker from13;
		private System.Windows.Forms.ComboBox subgrup13;
		private System.Windows.Forms.ComboBox grup13;
		private System.Windows.Forms.ListView listView3;
		private System.Windows.Forms.ListView treeList2;
		private System.Windows.Forms.ListView listView21;
		private System.Windows.Forms.ListView listView22;
		/// <summary>
		/// Rows of raport13 that belong to the group selected in treeView13.
		/// </summary>
		private System.Windows.Forms.ListView treeList13;
		/// <summary>
		/// One row per consecutive car/driver run in treeList13: car, driver, total, then one count
		/// for each of seven days starting at from13.
		/// </summary>
		private System.Windows.Forms.ListView listView29;
		/// <summary>
		/// Day headers 1 to 7 show the day-month of from13 plus 0 to 6 days; headers past the
		/// selected range are hidden by setting their width to 0.
		/// </summary>
		private System.Windows.Forms.ColumnHeader day13_1;
		private System.Windows.Forms.ColumnHeader day13_2;
		private System.Windows.Forms.ColumnHeader day13_3;
		private System.Windows.Forms.ColumnHeader day13_4;
		private System.Windows.Forms.ColumnHeader day13_5;
		private System.Windows.Forms.ColumnHeader day13_6;
		private System.Windows.Forms.ColumnHeader day13_7;

		private void get13_Click(object sender, System.EventArgs e)
		{
			// Equal start and end values are rejected too, so the range always has a positive
			// length.
			if(from13.Value>=to13.Value)
			{
				System.Windows.Forms.MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
			}
			else
			{
				// The sort manager is rebuilt before the list is filled and again afterwards with
				// ascending order. All columns are sorted as text.
				raport13.Items.Clear(); m_sortMgr17  =  new ListViewSortManager(raport13,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0, SortOrder.None);
				treeList13.Items.Clear();
				treeView13.BeginUpdate();
				treeView13.Nodes.Clear();
				treeView13.EndUpdate();
				// The loop variable keeps from13's time of day, but each iteration only uses its
				// date part.
				DateTime curent=new DateTime();curent=from13.Value;
				// Creates or overwrites the HTML page under conflicte/selectii; the using block
				// closes it before the browser loads the file.
				using(StreamWriter s=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie13.html"))
				{
					s.WriteLine("<html><head><title>"+ setpagelang("Raportarea soferului/soferilor care au umblat la rezervorul de benzina in afara benzinariilor definite",index_limbaj) +"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>"+ setpagelang("Raportarea soferului/soferilor care au umblat la rezervorul de benzina in afara benzinariilor definite",index_limbaj) +"<br>"+from13.Value.ToString()+" ~ "+to13.Value.ToString()+"</center>&nbsp;-&nbsp;Grup: "+grup13.Text+"<br>&nbsp;-&nbsp;Subgrup: "+subgrup13.Text+"<br>&nbsp;-&nbsp;"+ setpagelang("Masina",index_limbaj) +": "+car13.Text+"<br>&nbsp;-&nbsp;"+ setpagelang("Sofer",index_limbaj) +": "+driver13.Text+"</font><br><br><table border='1'><tr><th>Zi</th><th>"+ setpagelang("Masina",index_limbaj) +"</th><th>"+ setpagelang("Sofer",index_limbaj) +"</th><th>"+ setpagelang("Ora",index_limbaj) +"</th><th>"+ setpagelang("Detalii",index_limbaj) +"</th><th>"+ setpagelang("Explicatie",index_limbaj) +"</th></tr>");
					s.Flush();
					// Resetting each day to midnight makes the loop include the end day even when
					// to13's time is earlier than curent's. For example, from 10:00 on day 1 to
					// 08:00 on day 3 visits days 1, 2 and 3.
					while(DateTime.Parse(DateToStringMySQL(curent)+" 00:00:00")<=this.to13.Value)
					{
						// Each day's records live at
						// conflicte/zile/year/month/day/temp/raport_conflicte.txt with unpadded
						// numbers; days without the file are skipped.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curent.Year.ToString()+Path.DirectorySeparatorChar+curent.Month.ToString()+Path.DirectorySeparatorChar+curent.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt"))
						{
							StreamReader sReader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curent.Year.ToString()+Path.DirectorySeparatorChar+curent.Month.ToString()+Path.DirectorySeparatorChar+curent.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_conflicte.txt");
							string line;string[] parts;
							while((line=sReader.ReadLine())!=null)
							{
								// Each line must have at least six tab-separated fields, since
								// fields 3 and 5 are read. Field 3 is a time of day that is joined
								// to the current date for the range check.
								parts=(line.Split(new char[] { '\t' }));
								// The time check uses the full from/to values, so on the first and
								// last day only records inside the selected hours are kept.
								if(DateTime.Parse(DateToStringMySQL(curent)+" "+parts[3])>=this.from13.Value && DateTime.Parse(DateToStringMySQL(curent)+" "+parts[3])<=this.to13.Value)
								{
									// With the combined car choice, the record's car must equal
									// one of the list entries; the loop stops one short of the
									// end, so the last entry is never compared.
									if(car13.Text == "Toate")
									{
										for(int i=0;i<car13.Items.Count-1;i++)
										{
											if(parts[1] == car13.Items[i].ToString())
											{
												if(driver13.Text == "Toti")
												{
													// Only records whose explanation field contains this
													// phrase appear in the report; the same test repeats
													// in each filter branch.
													if(parts[5].IndexOf("Benzina s-a deschis in afara")>=0)
													{
														s.WriteLine("<tr><td><font size='1' color='#3366FF'>"+parts[0]+"</font></td><td><font size='1' color='#3366FF'>"+parts[1]+"</font></td><td><font size='1' color='#3366FF'>"+parts[2]+"</font></td><td><font size='1' color='#3366FF'>"+parts[3]+"</font></td><td><font size='1' color='#3366FF'>"+parts[4]+"</font></td><td><font size='1' color='#3366FF'>"+parts[5]+"</font></td></tr>");
														s.Flush();
														// The seventh cell starts empty and is filled with
														// group text after all days are read.
														raport13.Items.Add(new ListViewItem(new String[] { parts[0],parts[1],parts[2],parts[3],parts[4],parts[5],"" }));
													}
												}
												else
												{
													if(parts[2] == driver13.Text)
													{
														if(parts[5].IndexOf("Benzina s-a deschis in afara")>=0)
														{
															s.WriteLine("<tr><td><font size='1' color='#3366FF'>"+parts[0]+"</font></td><td><font size='1' color='#3366FF'>"+parts[1]+"</font></td><td><font size='1' color='#3366FF'>"+parts[2]+"</font></td><td><font size='1' color='#3366FF'>"+parts[3]+"</font></td><td><font size='1' color='#3366FF'>"+parts[4]+"</font></td><td><font size='1' color='#3366FF'>"+parts[5]+"</font></td></tr>");
															s.Flush();
															raport13.Items.Add(new ListViewItem(new String[] { parts[0],parts[1],parts[2],parts[3],parts[4],parts[5],"" }));
														}
													}
												}
												
											}
										}
									}
									else
									{
										// With a single car chosen, the car must match exactly;
										// the driver is also compared when a specific driver is
										// chosen.
										if(driver13.Text == "Toti")
										{
											if(parts[1] == car13.Text)
											{
												if(parts[5].IndexOf("Benzina s-a deschis in afara")>=0)
												{
													s.WriteLine("<tr><td><font size='1' color='#3366FF'>"+parts[0]+"</font></td><td><font size='1' color='#3366FF'>"+parts[1]+"</font></td><td><font size='1' color='#3366FF'>"+parts[2]+"</font></td><td><font size='1' color='#3366FF'>"+parts[3]+"</font></td><td><font size='1' color='#3366FF'>"+parts[4]+"</font></td><td><font size='1' color='#3366FF'>"+parts[5]+"</font></td></tr>");
													s.Flush();
													raport13.Items.Add(new ListViewItem(new String[] { parts[0],parts[1],parts[2],parts[3],parts[4],parts[5],"" }));
												}
											}
										}
										else
										{
											if(parts[1] == car13.Text && parts[2] == driver13.Text)
											{
												if(parts[5].IndexOf("Benzina s-a deschis in afara")>=0)
												{
													s.WriteLine("<tr><td><font size='1' color='#3366FF'>"+parts[0]+"</font></td><td><font size='1' color='#3366FF'>"+parts[1]+"</font></td><td><font size='1' color='#3366FF'>"+parts[2]+"</font></td><td><font size='1' color='#3366FF'>"+parts[3]+"</font></td><td><font size='1' color='#3366FF'>"+parts[4]+"</font></td><td><font size='1' color='#3366FF'>"+parts[5]+"</font></td></tr>");
													s.Flush();
													raport13.Items.Add(new ListViewItem(new String[] { parts[0],parts[1],parts[2],parts[3],parts[4],parts[5],"" }));
												}
											}
										}
									}
								}
							}
							// The reader is closed by hand, not by a using block, so an exception
							// while parsing leaves the file open.
							sReader.Close();
						}
						curent=curent.AddDays(1.0);
					}
					s.WriteLine("</table></html>");s.Flush();
				}

				// The browser's Navigate takes its optional arguments by reference, so a null
				// object is passed for each one.
				object nothing=null;
				axWebBrowser13.Navigate(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie13.html",ref nothing, ref nothing, ref nothing, ref nothing);

				for(int i=0;i<raport13.Items.Count;i++)
				{
					for(int j=0;j<lst_masini.Items.Count;j++)
					{
						// Car names are compared with dashes removed and case ignored. For
						// example, "B-12-ABC" matches "b12abc". The first match wins.
						if(raport13.Items[i].SubItems[1].Text.Replace("-","").ToLower() == lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower())
						{
							// Copies lst_masini's second column into column 6; the group test
							// below looks for ";group;" in it, so this text must wrap each group
							// name in semicolons.
							raport13.Items[i].SubItems[6].Text = lst_masini.Items[j].SubItems[1].Text;
							break;
						}
					}
				}
				treeView13.BeginUpdate();
				treeView13.Nodes.Add(new TreeNode("ALL - "+raport13.Items.Count.ToString()));
				// With the combined group choice, one child per group is added, skipping the last
				// list entry, and each is counted. Otherwise a single child carries the total row
				// count.
				if(grup13.Text == "Toate")
				{
					for(int i=0;i<grup13.Items.Count-1;i++)
					{
						treeView13.Nodes[0].Nodes.Add(new TreeNode(grup13.Items[i].ToString()+" - 0"));						
					}
					for(int i=0;i<treeView13.Nodes[0].Nodes.Count;i++)
					{
						for(int j=0;j<raport13.Items.Count;j++)
						{
							// Takes the name before the last " - " and counts rows whose group
							// text contains it. A row in several groups is counted under each one.
							if(raport13.Items[j].SubItems[6].Text.IndexOf(";"+treeView13.Nodes[0].Nodes[i].Text.Substring(0,treeView13.Nodes[0].Nodes[i].Text.LastIndexOf(" - "))+";")>=0)
								treeView13.Nodes[0].Nodes[i].Text = treeView13.Nodes[0].Nodes[i].Text.Substring(0,treeView13.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1)+(int.Parse(treeView13.Nodes[0].Nodes[i].Text.Substring(treeView13.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1))+1).ToString();
						}
					}
				}
				else
				{
					treeView13.Nodes[0].Nodes.Add(new TreeNode(grup13.Text+" - "+raport13.Items.Count.ToString()));	
				}
				treeView13.EndUpdate();
				// Rebuilding the manager with ascending order leaves raport13 sorted on column 0
				// once filling is complete.
				m_sortMgr17  =  new ListViewSortManager(raport13,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0, SortOrder.Ascending);
			}
		}

		private void treeView13_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			treeList13.Items.Clear(); l_sortMgr17  =  new ListViewSortManager(treeList13,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0, SortOrder.None);
			// Only children of the root are checked, so selecting the "ALL" node leaves treeList13
			// empty.
			for(int i=0;i<treeView13.Nodes[0].Nodes.Count;i++)
			{
				if(treeView13.Nodes[0].Nodes[i].IsSelected)
				{
					for(int j=0;j<raport13.Items.Count;j++)
					{
						// Uses the same ";group;" containment test as the counting in get13_Click,
						// so the list holds as many rows as the node's count.
						if(raport13.Items[j].SubItems[6].Text.IndexOf(";"+treeView13.Nodes[0].Nodes[i].Text.Substring(0,treeView13.Nodes[0].Nodes[i].Text.LastIndexOf(" - "))+";")>=0)
						{
							treeList13.Items.Add(new ListViewItem(new String[] { raport13.Items[j].SubItems[0].Text,raport13.Items[j].SubItems[1].Text,raport13.Items[j].SubItems[2].Text,raport13.Items[j].SubItems[3].Text,raport13.Items[j].SubItems[4].Text,raport13.Items[j].SubItems[5].Text }));
						}
					}
				}
			}
			l_sortMgr17  =  new ListViewSortManager(treeList13,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewTextSort)},0, SortOrder.Ascending);
			// Sorts by driver and then by car, which brings rows for the same car together for the
			// run-based tally below.
			l_sortMgr17.Sort(2);
			l_sortMgr17.Sort(1);

			day13_1.Width = 50;
			day13_2.Width = 50;
			day13_3.Width = 50;
			day13_4.Width = 50;
			day13_5.Width = 50;
			day13_6.Width = 50;
			day13_7.Width = 50;

			// Headers are "day-month" without padding, counted from from13 and not from the first
			// record.
			day13_1.Text = from13.Value.Day.ToString()+"-"+from13.Value.Month.ToString();
			day13_2.Text = from13.Value.AddDays(1.0).Day.ToString()+"-"+from13.Value.AddDays(1.0).Month.ToString();
			day13_3.Text = from13.Value.AddDays(2.0).Day.ToString()+"-"+from13.Value.AddDays(2.0).Month.ToString();
			day13_4.Text = from13.Value.AddDays(3.0).Day.ToString()+"-"+from13.Value.AddDays(3.0).Month.ToString();
			day13_5.Text = from13.Value.AddDays(4.0).Day.ToString()+"-"+from13.Value.AddDays(4.0).Month.ToString();
			day13_6.Text = from13.Value.AddDays(5.0).Day.ToString()+"-"+from13.Value.AddDays(5.0).Month.ToString();
			day13_7.Text = from13.Value.AddDays(6.0).Day.ToString()+"-"+from13.Value.AddDays(6.0).Month.ToString();

			// Key of the current car~driver run; a new listView29 row starts whenever the key
			// changes, so a pair split into two runs gets two rows.
			string index="";
			listView29.Items.Clear();
			for(int i=0;i<treeList13.Items.Count;i++)
			{
				if(treeList13.Items[i].SubItems[1].Text+"~"+treeList13.Items[i].SubItems[2].Text != index)
				{
					listView29.Items.Add(new ListViewItem(new string[] { treeList13.Items[i].SubItems[1].Text,treeList13.Items[i].SubItems[2].Text,"0","0","0","0","0","0","0","0" }));
					index = treeList13.Items[i].SubItems[1].Text+"~"+treeList13.Items[i].SubItems[2].Text;
				}
				// Column 2 counts every row in the run, including rows whose day falls outside the
				// seven day columns.
				listView29.Items[listView29.Items.Count-1].SubItems[2].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[2].Text)+1).ToString();
				// The day field is read as year-month-day separated by '-'. Results 0 to 6 from
				// day_interval map to columns 3 to 9; any other value adds to no day column.
				switch(day_interval(this.from13.Value,new DateTime(int.Parse(treeList13.Items[i].SubItems[0].Text.Split(new char[] { '-' })[0]),int.Parse(treeList13.Items[i].SubItems[0].Text.Split(new char[] { '-' })[1]),int.Parse(treeList13.Items[i].SubItems[0].Text.Split(new char[] { '-' })[2]),0,0,0)))
				{
					case 0:listView29.Items[listView29.Items.Count-1].SubItems[3].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[3].Text)+1).ToString();break;
					case 1:listView29.Items[listView29.Items.Count-1].SubItems[4].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[4].Text)+1).ToString();break;
					case 2:listView29.Items[listView29.Items.Count-1].SubItems[5].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[5].Text)+1).ToString();break;
					case 3:listView29.Items[listView29.Items.Count-1].SubItems[6].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[6].Text)+1).ToString();break;
					case 4:listView29.Items[listView29.Items.Count-1].SubItems[7].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[7].Text)+1).ToString();break;
					case 5:listView29.Items[listView29.Items.Count-1].SubItems[8].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[8].Text)+1).ToString();break;
					case 6:listView29.Items[listView29.Items.Count-1].SubItems[9].Text = (int.Parse(listView29.Items[listView29.Items.Count-1].SubItems[9].Text)+1).ToString();break;
				}
			}
			// Hides the day columns past the range length from day_interval(from13, to13). For
			// example, 2 keeps three columns; 6 or any unlisted value keeps all seven.
			switch(day_interval(from13.Value,to13.Value))
			{
				case 0:
					day13_2.Width	= 0;
					day13_3.Width	= 0;
					day13_4.Width	= 0;
					day13_5.Width	= 0;
					day13_6.Width	= 0;
					day13_7.Width	= 0;
					break;
				case 1:
					day13_3.Width	= 0;
					day13_4.Width	= 0;
					day13_5.Width	= 0;
					day13_6.Width	= 0;
					day13_7.Width	= 0;
					break;
				case 2:
					day13_4.Width	= 0;
					day13_5.Width	= 0;
					day13_6.Width	= 0;
					day13_7.Width	= 0;
					break;
				case 3:
					day13_5.Width	= 0;
					day13_6.Width	= 0;
					day13_7.Width	= 0;
					break;
				case 4:
					day13_6.Width	= 0;
					day13_7.Width	= 0;
					break;
				case 5:
					day13_7.Width	= 0;
					break;
				case 6: break;
			}
		}

		//sorter raport//

			private void get12_Click(object sender, System.EventArgs e)
			{
				// Columns 0 and 1 sort as text, columns 2 to 5 as integers; the second manager,
				// with ascending order, replaces the first.
				m_sortMgr12  =  new ListViewSortManager(raport12,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort)},0, SortOrder.None);
				m_sortMgr12  =  new ListViewSortManager(raport12,new Type[] { typeof(ListViewTextSort),typeof(ListViewTextSort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort),typeof(ListViewInt32Sort)},0, SortOrder.Ascending);
			}

		private void treeList1_DoubleClick(object sender, System.EventArgs e)
		{
			if (treeList1.SelectedItems.Count > 0)
			{
                view_points vp = new view_points();
                // Field 1 of the '~'-separated details cell becomes the map value, so the cell
                // must contain at least one '~'. The whole cell is passed as the details.
                vp.harta = treeList1.SelectedItems[0].SubItems[4].Text.Split(new char[] { '~' })[1];
				vp.tip="LM";
				vp.detalii = treeList1.SelectedItems[0].SubItems[4].Text;
				vp.ShowDialog();
			}
		}

		private void raport1_DoubleClick(object sender, System.EventArgs e)
		{
			if (raport1.SelectedItems.Count > 0)
			{
                view_points vp = new view_points();
                vp.harta = raport1.SelectedItems[0].SubItems[4].Text.Split(new char[] { '~' })[1];
				vp.tip="LM";
				vp.detalii = raport1.SelectedItems[0].SubItems[4].Text;
				vp.ShowDialog();
			}
		}

		private void treeList2_DoubleClick(object sender, System.EventArgs e)
		{
			if (treeList2.SelectedItems.Count > 0)
			{
                view_points vp = new view_points();
                vp.harta = treeList2.SelectedItems[0].SubItems[4].Text.Split(new char[] { '~' })[1];
				vp.tip="LM";
				vp.detalii = treeList2.SelectedItems[0].SubItems[4].Text;
				vp.ShowDialog();
			}
		}

		private void raport2_DoubleClick(object sender, System.EventArgs e)
		{
			if (raport2.SelectedItems.Count > 0)
			{
                view_points vp = new view_points();
                vp.harta = raport2.SelectedItems[0].SubItems[4].Text.Split(new char[] { '~' })[1];
				vp.tip="LM";
				vp.detalii = raport2.SelectedItems[0].SubItems[4].Text;
				vp.ShowDialog();
			}
		}

		private void listView3_DoubleClick_1(object sender, System.EventArgs e)
		{
			if (listView3.SelectedItems.Count > 0)
			{
				string detalii="";
				string harta="";
				for(int i=0;i<treeList1.Items.Count;i++)
				{
					// Looks up the first treeList1 row whose details field starts with the
					// selected row's first column; if none matches, the dialog opens with empty
					// map and details.
					if(treeList1.Items[i].SubItems[4].Text.Split(new char[] { '~' })[0] == listView3.SelectedItems[0].SubItems[0].Text)
					{
						harta = treeList1.Items[i].SubItems[4].Text.Split(new char[] { '~' })[1];
						detalii = treeList1.Items[i].SubItems[4].Text;
						break;
					}
				}
                view_points vp = new view_points();
				vp.harta = harta;
				vp.tip = "LM";
				vp.detalii = detalii;
				vp.ShowDialog();
			}
		}

		private void listView21_DoubleClick(object sender, System.EventArgs e)
		{
			if (listView21.SelectedItems.Count > 0)
			{
                view_points vp = new view_points();
                vp.harta = listView21.SelectedItems[0].SubItems[4].Text.Split(new char[] { '~' })[1];
				vp.tip="LM";
				vp.detalii = listView21.SelectedItems[0].SubItems[4].Text;
				vp.ShowDialog();
			}
		}

		private void listView22_DoubleClick(object sender, System.EventArgs e)
		{
			if (listView22.SelectedItems.Count > 0)
			{
				string detalii="";
				string harta="";
				for(int i=0;i<listView21.Items.Count;i++)
				{
					// Same lookup as listView3 against treeList1, here matching the selected row
					// against listView21's details fields.
					if(listView21.Items[i].SubItems[4].Text.Split(new char[] { '~' })[0] == listView22.SelectedItems[0].SubItems[0].Text)
					{
						harta = listView21.Items[i].SubItems[4].Text.Split(new char[] { '~' })[1];
						detalii = listView21.Items[i].SubItems[4].Text;
						break;
					}
				}
                view_points vp = new view_points();
				vp.harta = harta;
				vp.tip = "LM";
				vp.detalii = detalii;
				vp.ShowDialog();
			}
		}

		private void xpButton12_Click(object sender, System.EventArgs e)
		{

		}
	}
}
