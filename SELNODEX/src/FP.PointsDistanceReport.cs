/*
 * Filters and summarises stop records on the FP form, and turns them into point-visit and
 * travel-distance reports. Selecting tree nodes copies matching raport17 rows into listView33.
 * Those rows are then condensed into listView34, with a total and one count per day for up to
 * seven days from from17. The report button reads per-day stop files, matches each checked car's
 * stops against a chosen point group into points_list, then walks those rows per car to sum the
 * travel between consecutive visited points into an HTML page. Double-click handlers open a
 * view_points dialog built from a row's '~'-separated detail text, and points_save_Click exports
 * points_list.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		private void treeView22_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			listView33.Items.Clear();
			// listView33 is filled under a manager with no sort order; a second manager with
			// ascending order then sorts column 4 once every row is in.
			s_sortMgr17 = new ListViewSortManager(listView33, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

			// Only selected children of the first root node count. A raport17 row is copied when
			// the third '~' field of its column 4, cut at the first '#', equals the node text
			// before its last " - ". For example, node text "Depot - 12" matches detail
			// "a~b~Depot#7". Node texts must contain " - ", or LastIndexOf gives -1 and Substring
			// throws.
			for (int i=0;i<treeView22.Nodes[0].Nodes.Count;i++)
				if(treeView22.Nodes[0].Nodes[i].IsSelected)
					for (int j=0;j<raport17.Items.Count;j++)
					{
						if(raport17.Items[j].SubItems[4].Text.Split('~')[2].Split('#')[0]==treeView22.Nodes[0].Nodes[i].Text.Substring(0,treeView22.Nodes[0].Nodes[i].Text.LastIndexOf(" - ")))
							listView33.Items.Add(new ListViewItem(new string[] {raport17.Items[j].SubItems[0].Text,raport17.Items[j].SubItems[1].Text,raport17.Items[j].SubItems[2].Text,raport17.Items[j].SubItems[3].Text,raport17.Items[j].SubItems[4].Text,raport17.Items[j].SubItems[5].Text}));
					}
			
			s_sortMgr17 = new ListViewSortManager(listView33, new Type[] { typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDateSort), typeof(ListViewTextSort), typeof(ListViewTextSort) },  0 , SortOrder.Ascending);
			// Sorting by the detail column places rows that share the same first '~' field next to
			// each other, which the grouping into listView34 below relies on.
			s_sortMgr17.Sort(4);
			
			// Each day column is labelled day-month of from17 plus its offset, 0 to 6; AddDays
			// carries over month and year ends.
			days17_1.Width=50;
			days17_2.Width=50;
			days17_3.Width=50;
			days17_4.Width=50;
			days17_5.Width=50;
			days17_6.Width=50;
			days17_7.Width=50;
			days17_1.Text=from17.Value.Day.ToString() + "-" +  from17.Value.Month.ToString();
			days17_2.Text=(from17.Value.AddDays(1)).Day.ToString() + "-" +  (from17.Value.AddDays(1)).Month.ToString();
			days17_3.Text=(from17.Value.AddDays(2)).Day.ToString() + "-" +  (from17.Value.AddDays(2)).Month.ToString();
			days17_4.Text=(from17.Value.AddDays(3)).Day.ToString() + "-" +  (from17.Value.AddDays(3)).Month.ToString();
			days17_5.Text=(from17.Value.AddDays(4)).Day.ToString() + "-" +  (from17.Value.AddDays(4)).Month.ToString();
			days17_6.Text=(from17.Value.AddDays(5)).Day.ToString() + "-" +  (from17.Value.AddDays(5)).Month.ToString();
			days17_7.Text=(from17.Value.AddDays(6)).Day.ToString() + "-" +  (from17.Value.AddDays(6)).Month.ToString();
			

			// intre_car holds the key of the current group, and a new listView34 row starts
			// whenever the key changes, so a key that reappears after another key would get a
			// second row.
			string intre_car = "";
			listView34.Items.Clear();
			for(int i=0;i<listView33.Items.Count;i++)
			{
				string[] linie =listView33.Items[i].SubItems[4].Text.Split('~');
				if(linie[0]!=intre_car)
				{
					// Row layout is the key, the total, then seven per-day counts, all kept as
					// text and incremented through int.Parse.
					listView34.Items.Add(new ListViewItem(new string[] {linie[0],"0","0","0","0","0","0","0","0"}));
					intre_car=linie[0];
				}

				
				// numar deplasari
				listView34.Items[listView34.Items.Count-1].SubItems[1].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[1].Text)+1).ToString();
				// Column 0 is read as year-month-day split on '-'. The day_interval result k from
				// from17 to that date adds one to column k+2. A result of 2, for example, goes to
				// column 4, the third day column. Results outside 0..6 only count in the total at
				// column 1.
				switch(day_interval(from17.Value,new DateTime(int.Parse(listView33.Items[i].SubItems[0].Text.Split('-')[0]),int.Parse(listView33.Items[i].SubItems[0].Text.Split('-')[1]),int.Parse(listView33.Items[i].SubItems[0].Text.Split('-')[2]),0,0,0)))
				{
					case 0:			// prima zi
						listView34.Items[listView34.Items.Count-1].SubItems[2].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[2].Text)+1).ToString();
						break;
					case 1:
						listView34.Items[listView34.Items.Count-1].SubItems[3].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[3].Text)+1).ToString();
						break;
					case 2:
						listView34.Items[listView34.Items.Count-1].SubItems[4].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[4].Text)+1).ToString();
						break;
					case 3:
						listView34.Items[listView34.Items.Count-1].SubItems[5].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[5].Text)+1).ToString();
						break;
					case 4:
						listView34.Items[listView34.Items.Count-1].SubItems[6].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[6].Text)+1).ToString();
						break;
					case 5:
						listView34.Items[listView34.Items.Count-1].SubItems[7].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[7].Text)+1).ToString();
						break;
					case 6:
						listView34.Items[listView34.Items.Count-1].SubItems[8].Text=(int.Parse(listView34.Items[listView34.Items.Count-1].SubItems[8].Text)+1).ToString();
						break;
				}
			}

			// Day columns beyond the chosen range are hidden with zero width; a result of 2 leaves
			// three columns visible. Any result outside 0..6 leaves all seven at the width of 50
			// set above.
			switch(day_interval(from17.Value,to17.Value))
			{
				case 0:			// o singura zi
					days17_2.Width=0;
					days17_3.Width=0;
					days17_4.Width=0;
					days17_5.Width=0;
					days17_6.Width=0;
					days17_7.Width=0;
					break;
				case 1:			// 2 zile
					days17_3.Width=0;
					days17_4.Width=0;
					days17_5.Width=0;
					days17_6.Width=0;
					days17_7.Width=0;
					break;
				case 2:			// 3 zile
					days17_4.Width=0;
					days17_5.Width=0;
					days17_6.Width=0;
					days17_7.Width=0;
					break;
				case 3:			// 4 zile
					days17_5.Width=0;
					days17_6.Width=0;
					days17_7.Width=0;
					break;
				case 4:			// 5 zile
					days17_6.Width=0;
					days17_7.Width=0;
					break;
				case 5:			// 6 zile
					days17_7.Width=0;
					break;
				case 6:
					break;
			}
			}
			
			/// <summary>
			/// Opens a modal view_points with the second '~' field of column 4 as harta, the whole
			/// text as detalii and tip "LM"; the following handlers use the same pattern.
			/// </summary>
			private void treeList17_DoubleClick(object sender, System.EventArgs e)
			{
				if(treeList17.SelectedItems.Count>0)
				{
					view_points fp=new view_points();
					fp.harta=treeList17.SelectedItems[0].SubItems[4].Text.Split('~')[1];
					fp.tip="LM";
					fp.detalii=treeList17.SelectedItems[0].SubItems[4].Text;
					fp.ShowDialog();
				}
			}

			private void raport17_DoubleClick(object sender, System.EventArgs e)
			{
				if(raport17.SelectedItems.Count>0)
				{
					view_points fp=new view_points();
					fp.harta=raport17.SelectedItems[0].SubItems[4].Text.Split('~')[1];
					fp.tip="LM";
					fp.detalii=raport17.SelectedItems[0].SubItems[4].Text;
					fp.ShowDialog();
				}
			}

			/// <summary>
			/// The first treeList17 row whose first '~' field equals the selected id supplies the
			/// data. If no row matches, the dialog opens with empty harta and detalii.
			/// </summary>
			private void listView20_DoubleClick_1(object sender, System.EventArgs e)
			{
				if(listView20.SelectedItems.Count>0)
				{
					string detalii="";
					string id_harta="";
					for (int i=0;i<treeList17.Items.Count;i++)
						if(treeList17.Items[i].SubItems[4].Text.Split('~')[0]==listView20.SelectedItems[0].SubItems[0].Text)
						{
							id_harta=treeList17.Items[i].SubItems[4].Text.Split('~')[1];
							detalii=treeList17.Items[i].SubItems[4].Text;
							break;
						}

					view_points fp=new view_points();
					fp.harta=id_harta;
					fp.tip="LM";
					fp.detalii=detalii;
					fp.ShowDialog();
				}
			}

			private void listView33_DoubleClick(object sender, System.EventArgs e)
			{
				if(listView33.SelectedItems.Count>0)
				{
					view_points fp=new view_points();
					fp.harta=listView33.SelectedItems[0].SubItems[4].Text.Split('~')[1];
					fp.tip="LM";
					fp.detalii=listView33.SelectedItems[0].SubItems[4].Text;
					fp.ShowDialog();
				}
			}

			private void listView34_DoubleClick(object sender, System.EventArgs e)
			{
				if(listView34.SelectedItems.Count>0)
				{
					string detalii="";
					string id_harta="";
					// Same lookup against listView33, so a summary row opens the first detail row
					// of its group.
					for (int i=0;i<listView33.Items.Count;i++)
						if(listView33.Items[i].SubItems[4].Text.Split('~')[0]==listView34.SelectedItems[0].SubItems[0].Text)
						{
							id_harta=listView33.Items[i].SubItems[4].Text.Split('~')[1];
							detalii=listView33.Items[i].SubItems[4].Text;
							break;
						}

					view_points fp=new view_points();
					fp.harta=id_harta;
					fp.tip="LM";
					fp.detalii=detalii;
					fp.ShowDialog();
				}
			}

		private void xpButton44_Click(object sender, System.EventArgs e)
		{
			// Checks run in order and each returns early: a group name, at least one checked car,
			// then from not after to.
			if (points_group.Text.Length<1)
			{
				MessageBox.Show("There is no group of points selected!");
				return;
			}
			else if (points_car.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
				return;
			}
			else if (points_from.Value > points_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
				return;
			}
			else
			{
				points_list.Items.Clear();
				rap_sortMgr1 = new ListViewSortManager(points_list, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

				// message_no_calc starts as a lone newline and gathers the dates whose stop file
				// is missing. The day loop compares each day's date string joined with 00:00:00 to
				// points_to, so the last day is read even when points_to has a later time.
				string message_no_calc="\n";
				// obtin datele pentru grupul avut
				for(DateTime a=points_from.Value;DateTime.Parse(DateToStringMySQL(a)+" 00:00:00")<=points_to.Value;a=a.AddDays(1))
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar +"zile"+Path.DirectorySeparatorChar +a.Year.ToString()+Path.DirectorySeparatorChar +a.Month.ToString()+Path.DirectorySeparatorChar +a.Day.ToString()+Path.DirectorySeparatorChar +"temp"+Path.DirectorySeparatorChar +"raport_stationari.txt"))
					{
						string line;
						// Per-day stop file under conflicte/zile/year/month/day/temp. Tab fields
						// used are 0 label, 1 car, 2 duration, 3 and 4 start and end times, 5 and
						// 6 coordinates, and 7, which is compared with a point's column 6.
						StreamReader sr =new StreamReader(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar +"zile"+Path.DirectorySeparatorChar +a.Year.ToString()+Path.DirectorySeparatorChar +a.Month.ToString()+Path.DirectorySeparatorChar +a.Day.ToString()+Path.DirectorySeparatorChar +"temp"+Path.DirectorySeparatorChar +"raport_stationari.txt");
						while((line=sr.ReadLine()) != null)
						{
							string[] datee=line.Split('\t');
							// Only stops lying wholly inside the period count; their times are
							// joined to the day's date before comparing.
							if( DateTime.Parse(DateToStringMySQL(a)+" "+datee[3])>=points_from.Value && DateTime.Parse(DateToStringMySQL(a)+" "+datee[4])<=points_to.Value)
							{
								int intre=0;
								bool b=true;
								// The first checked car whose name matches, ignoring hyphens and
								// case, takes the stop; b ends the search, so a stop is handled at
								// most once.
								while((intre<points_car.CheckedItems.Count)&&(b))
								{
									if(datee[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[intre]].SubItems[0].Text.Replace("-","").ToLower())
									{
										// min starts at 10000000 with an empty id, so an empty
										// group file yields the row "10000000()".
										double min=10000000;
										string min_id="";
										b=false;
										// caut cel mai apropiat punct din grup
										bool te_am_gasit=true;
										// The group file is reread for every matched stop. Fields
										// are 0 id, 1 map, 2 address, 3 and 4 x and y converted
										// with the map by latlon_from_xy, 5 radius and 6 the value
										// compared with the stop's column 7.
										StreamReader sr2 =new StreamReader(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar +points_group.Text+".txt");
										string line2;
										while((line2=sr2.ReadLine()) != null)
										{
											string[] datee2=line2.Split('\t');
											double[] latlonpct=latlon_from_xy(double.Parse(datee2[3]),double.Parse(datee2[4]),datee2[1]);
											double dis=dis_2p(latlonpct[0],latlonpct[1],double.Parse(datee[5]),double.Parse(datee[6]));
											if(dis<min)
											{
												min=dis;
												min_id=datee2[0];
											}
											// A point counts as visited when the distance is
											// within its radius and its column 6 is not above the
											// stop's column 7. One stop can add rows for several
											// points.
											if(dis<= int.Parse(datee2[5]) && int.Parse(datee2[6])<=int.Parse(datee[7]))
											{
												te_am_gasit=false;
												// Column 4 has the form "car: label([date
												// start...date end]=duration{c5,c6})", which the
												// loop further down parses back.
												points_list.Items.Add(new ListViewItem(new string[] {datee2[0], datee2[1], datee2[2], "1", points_car.Items[points_car.CheckedIndices[intre]].SubItems[0].Text+": "+datee[0]+"([" + DateToStringMySQL(a)+" "+datee[3]+"..."+DateToStringMySQL(a)+" "+datee[4]+"]="+datee[2]+"{"+datee[5]+","+datee[6]+"})"}));
											}
										}
										sr2.Close();
										// When no point matched, the row shows the rounded nearest
										// distance and its id, "-" for map and address, and 0
										// visits. Math.Round on a decimal rounds halves to even,
										// so 1234.5 to point P7 gives "1234(P7)".
										if(te_am_gasit)			// daca nu este punct
											points_list.Items.Add(new ListViewItem(new string[] {Math.Round((decimal)(double)min,0).ToString()+"("+min_id+")", "-", "-", "0", points_car.Items[points_car.CheckedIndices[intre]].SubItems[0].Text+": "+datee[0]+"([" + DateToStringMySQL(a)+" "+datee[3]+"..."+DateToStringMySQL(a)+" "+datee[4]+"]="+datee[2]+"{"+datee[5]+","+datee[6]+"})"}));
									}
									intre++;
								}
							}
						}
						sr.Close();
					}

					else
						message_no_calc=message_no_calc+DateToString(a)+"\n";

				// Trim drops the newlines, so an empty list has length 0; any text longer than six
				// characters shows the missing dates.
				if(message_no_calc.Trim('\n').Length>6)
					MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+message_no_calc);

				// intre_puncte only marks that the current car's table has been opened; it is
				// reset for each car.
				string intre_puncte="";			// primul punct vizitat de masina curenta
				
				
				double km1=0;
				double km2=0;

				string strr="<html><body>";
				DateTime block_from=new DateTime(2002,01,01);
				DateTime block_to=new DateTime(2002,01,01);
				for (int car=0;car<points_car.CheckedItems.Count;car++)
				{
					intre_puncte="";
					km2=0;
					// Rows are taken in the current points_list order. Only rows whose text before
					// the first ':' names this car are kept, and "no point" rows, with "-", "-"
					// and "0", are skipped.
					for(int i=0;i<points_list.Items.Count;i++)
						if(points_list.Items[i].SubItems[4].Text.Substring(0,points_list.Items[i].SubItems[4].Text.IndexOf(":")).Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[car]].SubItems[0].Text.Replace("-","").ToLower() && (points_list.Items[i].SubItems[1].Text!="-" || points_list.Items[i].SubItems[2].Text!="-" || points_list.Items[i].SubItems[3].Text!="0"))
						{
							// The first visit opens the car's table with zero distances and sets
							// block_from to the end time of that stop.
							if(intre_puncte=="")
							{
								intre_puncte = points_list.Items[i].SubItems[0].Text + "\t0\n";
								strr+="<b><font color='ff0000'>"+points_car.Items[points_car.CheckedIndices[car]].SubItems[0].Text +"</font></b><br>";
								strr+="<table border='1'><tr><th>"+setpagelang("Punct",index_limbaj)+"</th><th>"+setpagelang("Durata stationare",index_limbaj)+"</th><th>"+setpagelang("Distanta fata de punctul anterior",index_limbaj)+"</th><th>"+setpagelang("Distanta cumulata",index_limbaj)+"</th><th>"+setpagelang("Observatii",index_limbaj)+"</th></tr>";
								strr+="<tr>";
								strr+="<td>"+points_list.Items[i].SubItems[0].Text +"</td>";
								strr+="<td>"+points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("=")+1).Replace(")","") +"</td>";
								strr+="<td>0</td>";
								strr+="<td>0</td>";
								strr+="<td>-</td>";
								strr+="</tr>";

								// After "[", 41 characters hold two 19-character date-time stamps
								// around "..."; replacing "..." by a tab and splitting gives [0]
								// start and [1] end.
								block_from=DateTime.Parse(points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","\t").Split('\t')[1]);		// data_time_inceput
							}
							else
							{
								// block_to is the start of this stop, so the segment runs from
								// leaving the previous point to arriving here.
								block_to=DateTime.Parse(points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","\t").Split('\t')[0]);		// data_time_final
							   // merg prin toate zilele de la block_from pana la block_to si adun km de deplasare la km1
								km1=0;
								message_no_calc="\n";
								// Sums the "deplasare" rows of this car that lie wholly within the
								// segment, over every day the segment spans. Days without a
								// raport_deplasare.txt file are listed for this row's remark cell.
								for(DateTime a=block_from;DateTime.Parse(DateToStringMySQL(a)+" 00:00:00")<=block_to;a=a.AddDays(1))
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar +"zile"+Path.DirectorySeparatorChar +a.Year.ToString()+Path.DirectorySeparatorChar +a.Month.ToString()+Path.DirectorySeparatorChar +a.Day.ToString()+Path.DirectorySeparatorChar +"temp"+Path.DirectorySeparatorChar +"raport_deplasare.txt"))
									{
										string line;
										StreamReader sr =new StreamReader(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar +"zile"+Path.DirectorySeparatorChar +a.Year.ToString()+Path.DirectorySeparatorChar +a.Month.ToString()+Path.DirectorySeparatorChar +a.Day.ToString()+Path.DirectorySeparatorChar +"temp"+Path.DirectorySeparatorChar +"raport_deplasare.txt");
										while((line=sr.ReadLine()) != null)
										{
											string[] datee=line.Split('\t');
											if(datee[2].ToLower()=="deplasare" && datee[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[car]].SubItems[0].Text.Replace("-","").ToLower() && DateTime.Parse(DateToStringMySQL(a)+" "+datee[4])>=block_from && DateTime.Parse(DateToStringMySQL(a)+" "+datee[5])<=block_to)
											{
												km1+=double.Parse(datee[6]);
											}
										}
										sr.Close();
									}
									else
										message_no_calc=message_no_calc+DateToString(a)+"\n";

								// block_from moves to the end of this stop only after the sum, so
								// the next segment starts here.
								block_from=DateTime.Parse(points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","\t").Split('\t')[1]);		// data_time_inceput
								// Field 6 totals are divided by 1000 and shown as Km. Rows of 1500
								// and 2750 give 4.25, printed "4,25 Km" once the dot is replaced.
								// km2 accumulates per car and is reset for each car.
								km1/=1000;
								km2+=km1;
								strr+="<tr>";
								strr+="<td>"+points_list.Items[i].SubItems[0].Text +"</td>";
								strr+="<td>"+points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("=")+1).Replace(")","") +"</td>";
								strr+="<td>"+km1.ToString().Replace(".",",") +" Km</td>";
								strr+="<td>"+km2.ToString().Replace(".",",") +" Km</td>";
								if( message_no_calc.Trim('\n').Length>6)
									strr+="<td>"+"Zile lipsa:"+message_no_calc.Replace("\n",":") +"</td>";
								else
									strr+="<td>-</td>";
								strr+="</tr>";
							}
						}
					// The table is closed only when the car had at least one visit, which matches
					// when it was opened.
					if(intre_puncte.Length>2)
						strr+="</table><br><br>";
				}
				strr+="</body></html>";
				// The page goes to temp/raportare.html and replaces it on each run; the writer is
				// disposed in finally even if Write throws.
				StreamWriter st= File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar +"raportare.html");
				try
				{
					st.Write(strr);
					st.Flush();
				} 
				finally 
				{
					if ( st != null )
						((IDisposable)st).Dispose();
				}
				string devin=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar +"raportare.html";
				// help2 is shown non-modally with the page path, gets the two lists and shows its
				// extra controls.
				help2 raport=new help2(devin);
				raport.points_list=points_list;
				raport.points_car=points_car;
				raport.xpButton45.Visible=true;
				raport.textmin.Visible=true;
				raport.textsec.Visible=true;
				raport.nms.Visible=true;
				raport.Show();
			}
		}

		private void points_save_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Filter = "html files (*.html)|*.html|All files (*.*)|*.*" ;
			// FilterIndex is 1-based, so 2 preselects "All files".
			saveFileDialog1.FilterIndex = 2 ;
			saveFileDialog1.RestoreDirectory = true ;

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
				if(saveFileDialog1.FileName.Length>0)
				{
					using (StreamWriter pct = File.CreateText(saveFileDialog1.FileName))
					{
						pct.Write("<html><body><table border='1'><tr><th>"+setpagelang("Punct",index_limbaj)+"</th><th>"+setpagelang("Harta",index_limbaj)+"</th><th>"+setpagelang("Adresa",index_limbaj)+"</th><th>"+setpagelang("Vizite",index_limbaj)+"</th><th>"+setpagelang("Stationare",index_limbaj)+"</th></tr>");
						pct.Flush();
						for(int i=0;i<points_list.Items.Count;i++)
						{
							// Every points_list row is exported, including "no point" rows, and
							// '~' in column 4 becomes a line break.
							pct.Write("<tr><td>"+points_list.Items[i].SubItems[0].Text+"</td><td>"+points_list.Items[i].SubItems[1].Text+"</td><td>"+points_list.Items[i].SubItems[2].Text+"</td><td>"+points_list.Items[i].SubItems[3].Text+"</td><td>"+points_list.Items[i].SubItems[4].Text.Replace("~","<br>")+"</td></tr>");
							pct.Flush();
						}
						pct.Write("</table></body></html>");
						pct.Flush();
						pct.Close();
					}
					MessageBox.Show("Datele au fost salvate");
				}
				else
					MessageBox.Show("Nu ati ales nici un nume pentru fisierul in care vor fi salvate datele");
		}

		private void points_get_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a right click shows the text explaining what the points list contains.
			if(e.Button.Equals(MouseButtons.Right))
				MessageBox.Show("In lista de mai jos vor aparea punctele din grupul ales si in dreptul fiecaruia va fi detaliat de cate ori a fost vizitat acest punct in perioada aleasa (adica exista o stationare de cel putin 2 minute in raza definita ca relevanta in jurul punctului), de care dintre masinile bifate in lista si cand");
		}
	}
}
