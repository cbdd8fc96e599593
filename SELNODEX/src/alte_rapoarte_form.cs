/*
 * Builds a per-car trip report for the period set on the form. It reads each day's stop file for
 * the checked cars, keeps the stops that overlap the period, tags each one against clienti.txt,
 * and loads them into points_list. The list is then sorted by car and start, filtered and merged
 * by optional checkbox passes, and walked in order to write temp/raportare.html. In that file each
 * row is the trip between two consecutive stops of one car, with distance and time totals taken
 * from each day's raport_deplasare.txt. Checked cars left with no rows get a last known position,
 * and the file opens in Form_ie; every pass reads and rewrites the text columns of the same
 * points_list rows, so the column order must stay fixed.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using GlacialComponents.Controls;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs every step in one handler: validation, collection, sort, merges, HTML writing, then
		/// opening the viewer. The points_list columns it relies on are: 0 car, 1 start "date
		/// time", 2 end, 3 to 5 the stop line's fields 8 to 10, 6 always empty, 7 duration in
		/// seconds, 8 "lat;lon", 9 the client note, 10 the address text used by the " la " merge.
		/// </summary>
		private void xpButton44_Click(object sender, System.EventArgs e)
		{
			// Both guards must pass before anything is cleared, so a rejected click leaves the
			// previous results in points_list untouched.
			if (points_car2.CheckedItems.Count<1)
				MessageBox.Show("There is no car checked!");
			else
				if (points_from.Value > points_to.Value)
					MessageBox.Show("\"From\" must be before \"To\"");
				else
				{
					// Clearing first matters because the rows are rebuilt from the files; leftover
					// rows would be sorted, merged and printed together with the new ones.
					points_list.Items.Clear();
					// One text sorter per column, eleven in all, matching the eleven strings each
					// ListViewItem gets below; the column count and this array must stay in step.
					rap_sortMgr1 = new ListViewSortManager(points_list, new Type[]{typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort)}, 0, SortOrder.None);
					DateTime curr_date=default(DateTime);
					curr_date=points_from.Value;
					// Collects the dates whose day file is missing, one per line. It starts as a
					// single newline, so the later Trim('\n') check stays false while nothing has
					// been added.
					string log="\n";
					// Holds the car of the previous stop line, so consecutive lines for the same
					// car reuse one selection decision instead of rescanning the checked list.
					string curr_car="";
					// Tri-state flag: -1 before any line, 0 when the current car is not checked, 1
					// when it is. Only the value 0 causes lines to be skipped.
					int car_found=-1;
					string line;
	
					// Compares midnight of curr_date with points_to, so the day that contains
					// points_to is read even when points_to falls later that day. For example, a
					// period from 22:00 on one day to 02:00 on the next reads both day files.
					while(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" 00:00:00")<=points_to.Value)
					{
						// Day files live under conflicte/zile/year/month/day/temp. The folder
						// names come from the unpadded Year, Month and Day numbers, so month 3 is
						// folder "3", not "03".
						if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"pozitii_stationari.txt"))
						{
							StreamReader streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"pozitii_stationari.txt");
							while ((line=streader.ReadLine())!=null)
							{
								// Tab-separated stop line. The fields used are 0 date, 1 car, 3
								// start time, 4 end time, 5 and 6 coordinates, 7 duration, 8 to 10
								// text fields and an optional 11 address.
								string[] info_car=line.Split('\t');

								// Car names are matched with hyphens removed and in lower case, so
								// "AB-12-XYZ" and "ab12xyz" count as the same car. A line for the
								// same car as the previous one skips at once if that car was found
								// unchecked.
								if (info_car[1].Replace("-","").ToLower()==curr_car.Replace("-","").ToLower())
								{
									if (car_found==0)
										continue;
								}
								else
								{
									// A new car: the flag is reset to 0 and the checked items are
									// searched. The loop stops at the first match through
									// run_again.
									curr_car=info_car[1];
									car_found=0;
									bool run_again=true;
									for (int i=0;i<points_car2.CheckedItems.Count && run_again;i++)
									{
										if (info_car[1].Replace("-","").ToLower()==points_car2.Items[points_car2.CheckedIndices[i]].SubItems[0].Text.Replace("-","").ToLower())
										{
											// Swaps in the checked item's own spelling, so the
											// report groups and compares rows by the text shown in
											// points_car2, not by the file's spelling.
											curr_car=points_car2.Items[points_car2.CheckedIndices[i]].SubItems[0].Text;
											// Sends "3" and "car:date" through controlInvoker to
											// UpdateUI for each newly matched car on each day
											// read.
											controlInvoker.Invoke(new MethodCallInvoker(UpdateUI), new object[] {"3", curr_car+":"+parinte.DateToStringMySQL(curr_date)});
											run_again=false;
											car_found=1;
										}
									}
									if (car_found==0)
										continue;
								}

								// Keeps a stop only if it overlaps the period: it must end (field
								// 4) at or after points_from and start (field 3) at or before
								// points_to. Times are joined with curr_date, not with the date in
								// field 0, and an end earlier than the start is taken as falling on
								// the next day.
								DateTime t_start=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+info_car[3]);
								// Example of the next-day rule: a start of 23:50:00 and an end of
								// 00:10:00 give t_end before t_start, so one day is added and the
								// stop lasts 20 minutes.
								DateTime t_end=parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+info_car[4]);
								if (t_end<t_start) t_end=t_end.AddDays(1);
								// The stop is kept when it touches the period at all, so a stop
								// that began before points_from still appears with its full,
								// unclipped times.
								if (t_end>=points_from.Value && t_start<=points_to.Value)
								{
									// wd_d starts at 1E7 so the first parsable client always
									// becomes the nearest. wd_sr keeps that client's name.
									double wd_d=1E7;
									string wd_sr="";
									// wd_r stays true until some client passes both checks below.
									// wd_rf is the note written to column 9.
									bool wd_r=true;
									string wd_rf="";
									// clienti.txt is reread in full for every kept stop. The
									// fields used are 0 name, 5 a limit for the dis_2p value, 6 a
									// value compared with the stop's field 7, and 9 and 10
									// coordinates.
									StreamReader stream=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");
									string line_c=null;
									while ((line_c=stream.ReadLine())!=null)
									{
										string[] info_c=line_c.Split('\t');
										try
										{
											double[] zs_c=new double[2]{double.Parse(info_c[9]), double.Parse(info_c[10])};
											// Compares the client's coordinates with the stop's
											// fields 5 and 6. Any parse failure here, or in the
											// int.Parse calls below, lands in the catch.
											double wd=parinte.dis_2p(zs_c[0], zs_c[1], Double.Parse(info_car[5]), Double.Parse(info_car[6]));
											if (wd<wd_d)
											{
												wd_d=wd;
												wd_sr=info_c[0];
											}
											// A client matches when the dis_2p value is within its
											// field 5 and its field 6 is at most the stop's field
											// 7. The last matching client in file order wins
											// wd_rf.
											if (wd<=int.Parse(info_c[5]) && int.Parse(info_c[6])<=int.Parse(info_car[7]))
											{
												wd_r=false;
												wd_rf="Client: "+info_c[0];
											}
										}
										catch
										{
											// The message appears for each kept stop while the
											// faulty client stays in the file, because the file is
											// scanned again for every stop.
											MessageBox.Show("Clientul <<"+info_c[0]+">> are coordonatele eronate: "+info_c[9]+";"+info_c[10]+".\r\nRemediati acest fapt pentru a nu aparea rezultate eronate.");
										}
									}
									// Closed before the next stop reopens it. The handle would
									// otherwise stay open for each kept stop.
									stream.Close();
									
									// Only when no client matched: if the nearest dis_2p value is
									// under 100, the note becomes "CMAC: " with that value rounded
									// and the client's name. For example, 57.4 for client X gives
									// "CMAC: 57(X)". Otherwise the note is empty.
									if (wd_r)
									{
										if (wd_d<100)
										{
											wd_rf="CMAC: "+Math.Round((decimal)wd_d, 0).ToString()+"("+wd_sr+")";
										}
										else
										{
											wd_rf="";
										}
									}

									// Builds the eleven columns. The end column takes the date of
									// t_end when the stop crossed midnight, and the date of field
									// 0 otherwise, so the end text stays later than the start
									// text. Field 11 is optional and becomes an empty string when
									// missing.
									points_list.Items.Add(new ListViewItem(new string[]{curr_car, info_car[0]+" "+info_car[3], (t_end.Date>t_start.Date ? parinte.DateToStringMySQL(t_end) : info_car[0])+" "+info_car[4], info_car[8], info_car[9], info_car[10], "", info_car[7], info_car[5]+";"+info_car[6], wd_rf, info_car.Length>11 ? info_car[11] : ""}));
								}
							}
							// The day file is closed before moving on, and curr_car and car_found
							// carry over into the next day's file.
							streader.Close();
						}
						else
							log+=parinte.DateToString(curr_date)+"\n";

						curr_date=curr_date.AddDays(1);
					}

					// Exchange sort on column 0 joined with column 1, so rows group by car and run
					// in time order within each car. That order holds because the start text is
					// "date time" in a fixed-width form that sorts as text. Every later pass
					// relies on this order.
					string x="";
					for (int i=0;i<points_list.Items.Count;i++)
					{
						for (int j=i+1;j<points_list.Items.Count;j++)
						{
							if ((points_list.Items[j].SubItems[0].Text+points_list.Items[j].SubItems[1].Text).CompareTo(points_list.Items[i].SubItems[0].Text+points_list.Items[i].SubItems[1].Text)<0)
							{
								// Whole rows are exchanged by copying each column's text, since
								// the items stay in place.
								for (int k=0;k<points_list.Columns.Count;k++)
								{
									x=points_list.Items[i].SubItems[k].Text;
									points_list.Items[i].SubItems[k].Text=points_list.Items[j].SubItems[k].Text;
									points_list.Items[j].SubItems[k].Text=x;
								}
							}
						}
					}

					if (cb_durstat.Checked)
					{
						// Runs backwards so that RemoveAt does not shift rows that have not been
						// checked yet. Rows whose column 7 is at or below durstat are dropped; a
						// row whose column 7 does not parse throws out of the handler.
						for (int i=points_list.Items.Count-1;i>=0;i--)
						{
							if (Decimal.Parse(points_list.Items[i].SubItems[7].Text)<=durstat.Value)
							{
								points_list.Items.RemoveAt(i);
							}
						}
					}
					
					if (cb_adresa.Checked)
					{
						// The merge passes below share one pattern: join row i with row i+1 of the
						// same car, set row i's end to row i+1's end, recompute column 7, delete
						// row i+1, then break and rescan from i. The rescan lets the joined row be
						// tested again against its new neighbour.
						decimal d1=0, d2=0;
						string sr1="", sr2="";
						int start_pos=0, loop=1;
						while (loop==1)
						{
							loop=0;
							for (int i=start_pos;i<points_list.Items.Count-1;i++)
							{
								// Both rows need " la " after at least one character in column 10.
								// The text before the last " la " is the place, and the text after
								// it is a number followed by "m".
								if (points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text && points_list.Items[i].SubItems[10].Text.IndexOf(" la ")>0 && points_list.Items[i+1].SubItems[10].Text.IndexOf(" la ")>0)
								{
									try
									{
										// 0x0 is simply index 0. Both prefixes end at the last "
										// la ", so a place name that contains " la " itself still
										// splits on the final one.
										sr1=points_list.Items[i].SubItems[10].Text.Substring(0x0, (points_list.Items[i].SubItems[10].Text.LastIndexOf(" la ")));
										sr2=points_list.Items[i+1].SubItems[10].Text.Substring(0x0, (points_list.Items[i+1].SubItems[10].Text.LastIndexOf(" la ")));
									
										if (sr1==sr2)
										{
											// Skips the four characters of " la " and strips "m"
											// before parsing. For example, "X la 35m" gives 35; if
											// that and 20 for the next row are both within
											// dist_adresa 50, the two stops merge.
											d1=Decimal.Parse(points_list.Items[i].SubItems[10].Text.Substring(points_list.Items[i].SubItems[10].Text.LastIndexOf(" la ")+4).Replace("m", ""));
											d2=Decimal.Parse(points_list.Items[i+1].SubItems[10].Text.Substring(points_list.Items[i+1].SubItems[10].Text.LastIndexOf(" la ")+4).Replace("m", ""));
											
											if (d1<=dist_adresa.Value && d2<=dist_adresa.Value)
											{
												start_pos=i;
												loop=1;
												points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
												// The new duration covers both stops and the trip
												// between them. For example, 10:00 to 10:05 merged
												// with 10:06 to 10:20 gives 1200 seconds.
												points_list.Items[i].SubItems[7].Text=(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text))).TotalSeconds.ToString();
												points_list.Items.RemoveAt(i+1);
												break;
											}
										}
									}
									catch{}
								}
							}
						}
					}

					//COMBINARE DEPLASARI LA PUNCTE FOARTE APROPIATE
					if (cb_depls.Checked)
					{
						int start_pos=0, loop=1;
						while (loop==1)
						{
							loop=0;
							for (int i=start_pos;i<points_list.Items.Count-1;i++)
							{
								// Merges when the next stop starts less than timp_depls seconds
								// after this one ends. For example, an end of 10:05:00, a next
								// start of 10:06:00 and timp_depls 120 give a 60-second gap, so
								// the rows join.
								if (points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text && parinte.StringMySQLToDateTime(points_list.Items[i+1].SubItems[1].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text)).TotalSeconds<(double)timp_depls.Value)
								{
									start_pos=i;
									loop=1;
									points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
									points_list.Items[i].SubItems[7].Text=(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text))).TotalSeconds.ToString();
									points_list.Items.RemoveAt(i+1);
									break;
								}
							}
						}
					}
					
					//DISTANTA LA CARE S-A OPRIT UN AUTO
					if (cb_distld.Checked)
					{
						// Hold the "lat;lon" text of the two rows from column 8, split on ';'.
						string[] zs1=null;
						string[] zs2=null;
						int start_pos=0, loop=1;
						while (loop==1)
						{
							loop=0;
							for (int i=start_pos;i<points_list.Items.Count-1;i++)
							{
								if (points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text)
								{
									try
									{
										zs1=points_list.Items[i].SubItems[8].Text.Split(';');
										zs2=points_list.Items[i+1].SubItems[8].Text.Split(';');

										// Merges consecutive stops of one car when the dis_2p
										// value between their positions is below dist_ld. Because
										// column 8 is not updated on a merge, later comparisons
										// use the first stop's position.
										if (parinte.dis_2p(Double.Parse(zs1[0]), Double.Parse(zs1[1]), Double.Parse(zs2[0]), Double.Parse(zs2[1]))<(double)dist_ld.Value)
										{
											start_pos=i;
											loop=1;
											points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
											points_list.Items[i].SubItems[7].Text=(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text))).TotalSeconds.ToString();
											points_list.Items.RemoveAt(i+1);
											break;
										}
									}
									catch{}
								}
							}
						}
					}
					
					if (cb_distp.Checked || cb_vitm.Checked)
					{
						// dds holds what supra_consum returns for the car between this stop's end
						// and the next stop's start. Index 3 is compared with dist_parcursa and
						// index 4 with vit_med.
						int start_pos=0, loop=1;
						double[] dds=null;
						while (loop==1)
						{
							loop=0;
							for (int i=start_pos;i<points_list.Items.Count-1;i++)
							{
								if (points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text)
								{
									try
									{
										dds=parinte.supra_consum(points_list.Items[i].SubItems[0].Text, points_list.Items[i].SubItems[2].Text, points_list.Items[i+1].SubItems[1].Text);
										
										// && binds tighter than ||, so the rows merge when either
										// enabled check is under its limit. An unchecked box
										// contributes false.
										if (cb_distp.Checked && dds[3]<(double)dist_parcursa.Value || cb_vitm.Checked && dds[4]<(double)vit_med.Value)
										{
											start_pos=i;
											loop=1;
											points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
											points_list.Items[i].SubItems[7].Text=(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text))).TotalSeconds.ToString();
											points_list.Items.RemoveAt(i+1);
											break;
										}
									}
									catch{}
								}
							}
						}
					}

					// Shows the warning only when the trimmed list of missing dates is longer than
					// six characters.
					if (log.Trim('\n').Length>6)
						MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+log);

					string curr="";
					// Per-row sums: series_d distance, series_m moving time, series_io stopped
					// time, series_st time with the fourth kind. Per-car running totals: series_t
					// distance, total_t row time, total_m, total_io, series_s stop time. All times
					// are in seconds.
					double series_d=0, series_t=0, series_st=0, series_io=0, total_t=0, series_s=0, series_m=0, total_m=0, total_io=0;
					string startp="", curr_addr="";
					int[] zs=null;

					// File.CreateText overwrites any earlier temp/raportare.html. The finally
					// block disposes the writer even if writing throws partway.
					StreamWriter stream_wr=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raportare.html");
					try
					{
						// The page script turns a mouse press on a table cell into a "PO;" string
						// with the cell index and the texts of cells 0, 2, 1 and 3, and passes it
						// to window.external.PopulateWindow.
						stream_wr.Write("<html>\r\n<head>\r\n<title>"+setpagelang("Foaie de parcurs", index_limbaj)+"</title>\r\n<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>\r\n\t<script language=\"JavaScript\" id=\"clientEventHandlersJS\">\r\n\t\t<!--\r\n\t\tfunction callHostUI(sectionName)\r\n\t\t{\r\n\t\t\twindow.external.PopulateWindow(sectionName);\r\n\t\t}\r\n\t\t-->\r\n\t</script>\r\n</head>\r\n<body onmousedown=\"event.srcElement.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText+';'+event.srcElement.parentNode.children(1).innerText+';'+event.srcElement.parentNode.children(3).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText+';'+event.srcElement.parentNode.parentNode.children(1).innerText+';'+event.srcElement.parentNode.parentNode.children(3).innerText):{}\" bgcolor='#D9D9D9' text='#656565'>");
						stream_wr.Flush();

						DateTime date1=default(DateTime), date2=default(DateTime), date1c=default(DateTime), date2c=default(DateTime);
						// Walks the sorted rows. Each row writes the trip that ends at its stop,
						// and a change of car first closes the previous car's table with a final
						// row up to points_to.
						for (int i=0;i<points_list.Items.Count;i++)
						{
							if (points_list.Items[i].SubItems[0].Text!=curr)
							{
								// curr is empty only before the first row, so this branch writes
								// the first car's title and table header.
								if (curr=="")
								{
									log="\n";

									stream_wr.Write("<b><font color='ff0000'>Foaie de parcurs: "+points_list.Items[i].SubItems[0].Text+"("+parinte.DateTimeToStringMySQL(points_from.Value)+"<->"+parinte.DateTimeToStringMySQL(points_to.Value)+")</font></b><br><table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta cumulata", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Stationare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Observatii", index_limbaj)+"</th></tr>");
									stream_wr.Flush();
								}
								else
								{
									// Closes the previous car. The last trip runs from that car's
									// final stop end to points_to.
									date1=parinte.StringMySQLToDateTime(points_list.Items[i-1].SubItems[2].Text);
									date2=points_to.Value;
								
									if (date1<date2)
									{
										curr_date=date1;
										curr_addr="";
										if (points_list.Items[i-1].SubItems[10].Text.Length>0)
										{
											curr_addr=points_list.Items[i-1].SubItems[10].Text;
										}
										else
										{
											if (points_list.Items[i-1].SubItems[3].Text.Length>0)
												curr_addr="Area: "+points_list.Items[i-1].SubItems[3].Text;

											if (points_list.Items[i-1].SubItems[4].Text.Length>0)
												curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"POI: "+points_list.Items[i-1].SubItems[4].Text;

											if (points_list.Items[i-1].SubItems[5].Text.Length>0)
												curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"Street: "+points_list.Items[i-1].SubItems[5].Text;
										}
										if (points_list.Items[i-1].SubItems[9].Text.Length>0)
											curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+points_list.Items[i-1].SubItems[9].Text;

										startp="-";
										series_d=0;
										series_m=0;
										series_io=0;
										series_st=0;

										// Steps through each day from date1's day to date2's day,
										// reading that day's raport_deplasare.txt.
										for (;DateTime.Parse(parinte.DateToStringMySQL(curr_date)+" 00:00:00")<=date2;curr_date=curr_date.AddDays(1))
										{
											if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
											{
												StreamReader streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
												while ((line=streader.ReadLine())!=null)
												{
													string[] timeinfo=line.Split('\t');
													// "24:00:00" is rewritten to "23:59:59" so the end
													// time can be joined with the day's date.
													timeinfo[5]=timeinfo[5].Replace("24:00:00", "23:59:59");
													// date1c and date2c come from maxtime and mintime
													// applied to the segment's times and to date1 and
													// date2. A segment counts only for the same car and
													// only when date1c < date2c.
													date1c=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[4]), date1);
													date2c=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[5]), date2);
													if (timeinfo[1].Replace("-","").ToLower()==points_list.Items[i-1].SubItems[0].Text.Replace("-","").ToLower() && date1c<date2c)
													{
														if (timeinfo[2].ToLower()=="deplasare")
														{
															// Prorates field 6 by the share of the segment that
															// falls inside the window. For example, 600 of a
															// 1200-second segment whose field 6 is 6000 adds
															// 3000, rounded to three decimals.
															series_d+=Math.Round(date2c.Subtract(date1c).TotalSeconds/(parinte.TimeToSeconds(timeinfo[5])-parinte.TimeToSeconds(timeinfo[4]))*Double.Parse(timeinfo[6]),3);
															series_m+=date2c.Subtract(date1c).TotalSeconds;
														}
														else
															if (timeinfo[2].ToLower()=="oprire")
														{
															series_io+=date2c.Subtract(date1c).TotalSeconds;
														}
															else
															if (timeinfo[2].ToLower()=="stationare")
														{
															// Both "oprire" and "stationare" segments add to
															// series_io, the value printed after "Oprit". Only
															// "indisponibil" segments go to series_st.
															series_io+=date2c.Subtract(date1c).TotalSeconds;
														}
															else
															if (timeinfo[2].ToLower()=="indisponibil")
														{
															series_st+=date2c.Subtract(date1c).TotalSeconds;
														}
													}
												}
												streader.Close();
											}
											else
												log+=parinte.DateToString(curr_date)+"\n";
										}
										// The summed field-6 values are divided by 1000 before
										// being printed with a "Km" label, so 3000 prints as 3.
										series_d/=1000;
										series_t+=series_d;
										total_m+=series_m;
										total_io+=series_io;
										// total_t adds the whole row window, including time no
										// segment covers; that remainder shows up in the totals as
										// indisponibil.
										total_t+=date2.Subtract(date1).TotalSeconds;

										// In the Miscare cell, the moving time is the window minus
										// series_io and series_st, not series_m. Decimal points in
										// distances are replaced with commas.
										stream_wr.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date1)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(curr_addr.Length>0 ? curr_addr : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date2)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(startp.Length>0 ? startp : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_d.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_t.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>-</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Oprit", index_limbaj)+": "+parinte.s_to_t(series_io)+"<br>Indisponibil: "+parinte.s_to_t(series_st)+"<br>Miscare: "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds-series_io-series_st)+"<br>"+setpagelang("Total", index_limbaj)+": "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds)+"</td></tr>");
										stream_wr.Flush();
										// Car totals: indisponibil = total_t − total_m − total_io,
										// deplasare = total_m + total_io. For example, 7200, 3000
										// and 1200 give 3000 and 4200.
										stream_wr.Write("</table><br>"+(log.Trim('\n').Length>6 ? "<b>"+setpagelang("Zile lipsa", index_limbaj)+":"+log.Replace("\n", ":")+"</b><br>" : "")+"<b>"+setpagelang("Total indisponibil", index_limbaj)+": "+parinte.s_to_t(total_t-total_m-total_io)+"</b><br><b>"+setpagelang("Total stationare", index_limbaj)+": "+parinte.s_to_t(series_s)+"</b><br><b>"+setpagelang("Total deplasare", index_limbaj)+": "+parinte.s_to_t(total_m+total_io)+"</b><br>"+setpagelang("Din care", index_limbaj)+":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total miscare", index_limbaj)+": "+parinte.s_to_t(total_m)+"</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total oprire in trafic", index_limbaj)+": "+parinte.s_to_t(total_io)+"</b>");
										stream_wr.Flush();

										// aremotor returns an int array. When element 0 is 1,
										// elements 1 and 2 pick the dur_senz_txt argument and the
										// index of the result printed as "Total motor pornit".
										zs=parinte.aremotor(points_list.Items[i-1].SubItems[0].Text);
										if (zs[0]==1)
										{
											stream_wr.Write("<br><b>"+setpagelang("Total motor pornit", index_limbaj)+": "+parinte.s_to_t(parinte.dur_senz_txt(points_list.Items[i-1].SubItems[0].Text, zs[1], parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value))[zs[2]])+"</b>");
											stream_wr.Flush();
										}

										// The missing-day list is reset so each car's "Zile lipsa"
										// line lists only the days read for that car.
										log="\n";

										stream_wr.Write("<P style='page-break-before: always'><br><br><b><font color='ff0000'>Foaie de parcurs: "+points_list.Items[i].SubItems[0].Text+"("+parinte.DateTimeToStringMySQL(points_from.Value)+"<->"+parinte.DateTimeToStringMySQL(points_to.Value)+")</font></b><br><table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta cumulata", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Stationare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Observatii", index_limbaj)+"</th></tr>");
										stream_wr.Flush();

										// Per-car totals are reset after the closing summary and
										// before the next car's rows add to them.
										series_t=0;
										total_m=0;
										total_io=0;
										total_t=0;
										series_s=0;
									}
									else
										if (date2==points_to.Value)
									{
										if (parinte.StringMySQLToDateTime(points_list.Items[i-1].SubItems[1].Text)>points_from.Value)
										{
											// Adds the last stop's time from its start to
											// points_to, but only if it started after points_from;
											// otherwise series_s was already set below.
											series_s+=points_to.Value.Subtract(parinte.StringMySQLToDateTime(points_list.Items[i-1].SubItems[1].Text)).TotalSeconds;
										}
										
										stream_wr.Write("</table><br>"+(log.Trim('\n').Length>6 ? "<b>"+setpagelang("Zile lipsa", index_limbaj)+":"+log.Replace("\n", ":")+"</b><br>" : "")+"<b>"+setpagelang("Total indisponibil", index_limbaj)+": "+parinte.s_to_t(total_t-total_m-total_io)+"</b><br><b>"+setpagelang("Total stationare", index_limbaj)+": "+parinte.s_to_t(series_s)+"</b><br><b>"+setpagelang("Total deplasare", index_limbaj)+": "+parinte.s_to_t(total_m+total_io)+"</b><br>"+setpagelang("Din care", index_limbaj)+":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total miscare", index_limbaj)+": "+parinte.s_to_t(total_m)+"</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total oprire in trafic", index_limbaj)+": "+parinte.s_to_t(total_io)+"</b>");
										stream_wr.Flush();

										zs=parinte.aremotor(points_list.Items[i-1].SubItems[0].Text);
										if (zs[0]==1)
										{
											stream_wr.Write("<br><b>"+setpagelang("Total motor pornit", index_limbaj)+": "+parinte.s_to_t(parinte.dur_senz_txt(points_list.Items[i-1].SubItems[0].Text, zs[1], parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value))[zs[2]])+"</b>");
											stream_wr.Flush();
										}

										stream_wr.Write("<P style='page-break-before: always'><br><br><b><font color='ff0000'>Foaie de parcurs: "+points_list.Items[i].SubItems[0].Text+"("+parinte.DateTimeToStringMySQL(points_from.Value)+"<->"+parinte.DateTimeToStringMySQL(points_to.Value)+")</font></b><br><table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie plecare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Pozitie sosire", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Distanta cumulata", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Stationare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Observatii", index_limbaj)+"</th></tr>");
										stream_wr.Flush();

										series_t=0;
										total_m=0;
										total_io=0;
										total_t=0;
										series_s=0;
									}
								}

								// The first trip of a car runs from points_from to its first
								// stop's start. The departure cell shows "-".
								date1=points_from.Value;

								date2=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text);

								curr_date=date1;
								curr_addr="-";
								startp="";
								// Position text for the arrival: column 10 is used when it is
								// present; otherwise the non-empty columns 3 to 5 are labelled
								// Area, POI and Street. The client note in column 9 is always
								// appended, joined with <br>.
								if (points_list.Items[i].SubItems[10].Text.Length>0)
								{
									startp=points_list.Items[i].SubItems[10].Text;
								}
								else
								{
									if (points_list.Items[i].SubItems[3].Text.Length>0)
										startp="Area: "+points_list.Items[i].SubItems[3].Text;

									if (points_list.Items[i].SubItems[4].Text.Length>0)
										startp+=(startp.Length>0 ? "<br>" : "")+"POI: "+points_list.Items[i].SubItems[4].Text;

									if (points_list.Items[i].SubItems[5].Text.Length>0)
										startp+=(startp.Length>0 ? "<br>" : "")+"Street: "+points_list.Items[i].SubItems[5].Text;
								}
								if (points_list.Items[i].SubItems[9].Text.Length>0)
									startp+=(startp.Length>0 ? "<br>" : "")+points_list.Items[i].SubItems[9].Text;
							}
							else
							{
								// A trip between two stops of one car: it departs at the previous
								// stop's end with that stop's position, and arrives at this stop's
								// start with this stop's position.
								date1=parinte.StringMySQLToDateTime(points_list.Items[i-1].SubItems[2].Text);
								date2=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text);

								curr_date=date1;
								curr_addr="";
								if (points_list.Items[i-1].SubItems[10].Text.Length>0)
								{
									curr_addr=points_list.Items[i-1].SubItems[10].Text;
								}
								else
								{
									if (points_list.Items[i-1].SubItems[3].Text.Length>0)
										curr_addr="Area: "+points_list.Items[i-1].SubItems[3].Text;

									if (points_list.Items[i-1].SubItems[4].Text.Length>0)
										curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"POI: "+points_list.Items[i-1].SubItems[4].Text;

									if (points_list.Items[i-1].SubItems[5].Text.Length>0)
										curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"Street: "+points_list.Items[i-1].SubItems[5].Text;
								}
								if (points_list.Items[i-1].SubItems[9].Text.Length>0)
									curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+points_list.Items[i-1].SubItems[9].Text;
								
								startp="";
								if (points_list.Items[i].SubItems[10].Text.Length>0)
								{
									startp=points_list.Items[i].SubItems[10].Text;
								}
								else
								{
									if (points_list.Items[i].SubItems[3].Text.Length>0)
										startp="Area: "+points_list.Items[i].SubItems[3].Text;

									if (points_list.Items[i].SubItems[4].Text.Length>0)
										startp+=(startp.Length>0 ? "<br>" : "")+"POI: "+points_list.Items[i].SubItems[4].Text;

									if (points_list.Items[i].SubItems[5].Text.Length>0)
										startp+=(startp.Length>0 ? "<br>" : "")+"Street: "+points_list.Items[i].SubItems[5].Text;
								}
								if (points_list.Items[i].SubItems[9].Text.Length>0)
									startp+=(startp.Length>0 ? "<br>" : "")+points_list.Items[i].SubItems[9].Text;
							}
							series_d=0;
							series_st=0;
							series_io=0;
							series_m=0;
							// No trip row is written when the stop started at or before the window
							// start, for example a first stop already under way at points_from.
							if (date1<date2)
							{
								for (;DateTime.Parse(parinte.DateToStringMySQL(curr_date)+" 00:00:00")<=date2;curr_date=curr_date.AddDays(1))
								{
									if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
									{
										StreamReader streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
										while ((line=streader.ReadLine())!=null)
										{
											string[] timeinfo=line.Split('\t');
											timeinfo[5]=timeinfo[5].Replace("24:00:00", "23:59:59");
											date1c=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[4]), date1);
											date2c=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[5]), date2);
											if (timeinfo[1].Replace("-","").ToLower()==points_list.Items[i].SubItems[0].Text.Replace("-","").ToLower() && date1c<date2c)
											{
												if (timeinfo[2].ToLower()=="deplasare")
												{
													series_d+=Math.Round(date2c.Subtract(date1c).TotalSeconds/(parinte.TimeToSeconds(timeinfo[5])-parinte.TimeToSeconds(timeinfo[4]))*Double.Parse(timeinfo[6]),3);
													series_m+=date2c.Subtract(date1c).TotalSeconds;
												}
												else
													if (timeinfo[2].ToLower()=="oprire")
												{
													series_io+=date2c.Subtract(date1c).TotalSeconds;
												}
													else
													if (timeinfo[2].ToLower()=="stationare")
												{
													series_io+=date2c.Subtract(date1c).TotalSeconds;
												}
													else
													if (timeinfo[2].ToLower()=="indisponibil")
												{
													series_st+=date2c.Subtract(date1c).TotalSeconds;
												}
											}
										}
										streader.Close();
									}
									else
										log+=parinte.DateToString(curr_date)+"\n";
								}
								series_d/=1000;
								series_t+=series_d;
								total_io+=series_io;
								total_m+=series_m;
								total_t+=date2.Subtract(date1).TotalSeconds;

								// Adds the stop's column 7 duration to the car's stop total only
								// when the stop ends before points_to; the stop still running at
								// the end is added when the car is closed.
								if (parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text)<points_to.Value)
								{
									series_s+=Double.Parse(points_list.Items[i].SubItems[7].Text);
								}

								stream_wr.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date1)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(curr_addr.Length>0 ? curr_addr : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date2)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(startp.Length>0 ? startp : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_d.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_t.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.s_to_t(Double.Parse(points_list.Items[i].SubItems[7].Text))+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Oprit", index_limbaj)+": "+parinte.s_to_t(series_io)+"<br>Indisponibil: "+parinte.s_to_t(series_st)+"<br>Miscare: "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds-series_io-series_st)+"<br>"+setpagelang("Total", index_limbaj)+": "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds)+"</td></tr>");
								stream_wr.Flush();
							}
							else
								if (date1==points_from.Value)
								{
									if (parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text)<points_to.Value)
									{
										series_s=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(points_from.Value).TotalSeconds;
									}
									else
									{
										series_s=points_to.Value.Subtract(points_from.Value).TotalSeconds;
									}
								}
							// Records this row's car, so the next row with a different car
							// triggers the closing branch above.
							curr=points_list.Items[i].SubItems[0].Text;
						}

						// Closes the last car after the loop. The check is false when points_list
						// is empty and curr is still "".
						if (curr.Length>2)
						{
							date1=parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[2].Text);
							date2=points_to.Value;

							if (date1<date2)
							{
								curr_date=date1;
								curr_addr="";
								if (points_list.Items[points_list.Items.Count-1].SubItems[10].Text.Length>0)
								{
									curr_addr=points_list.Items[points_list.Items.Count-1].SubItems[10].Text;
								}
								else
								{
									if (points_list.Items[points_list.Items.Count-1].SubItems[3].Text.Length>0)
										curr_addr="Area: "+points_list.Items[points_list.Items.Count-1].SubItems[3].Text;

									if (points_list.Items[points_list.Items.Count-1].SubItems[4].Text.Length>0)
										curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"POI: "+points_list.Items[points_list.Items.Count-1].SubItems[4].Text;

									if (points_list.Items[points_list.Items.Count-1].SubItems[5].Text.Length>0)
										curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+"Street: "+points_list.Items[points_list.Items.Count-1].SubItems[5].Text;
								}
								if (points_list.Items[points_list.Items.Count-1].SubItems[9].Text.Length>0)
									curr_addr+=(curr_addr.Length>0 ? "<br>" : "")+points_list.Items[points_list.Items.Count-1].SubItems[9].Text;
								
								// Same closing steps as the car-change branch, applied to the
								// final row. The extra trailing breaks after the engine line set
								// off the section that follows.
								startp="-";
								series_d=0;
								series_m=0;
								series_st=0;
								series_io=0;
								for (;DateTime.Parse(parinte.DateToStringMySQL(curr_date)+" 00:00:00")<=date2;curr_date=curr_date.AddDays(1))
								{
									if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
									{
										StreamReader streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
										while ((line=streader.ReadLine())!=null)
										{
											string[] timeinfo=line.Split('\t');
											timeinfo[5]=timeinfo[5].Replace("24:00:00", "23:59:59");
											date1c=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[4]), date1);
											date2c=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+timeinfo[5]), date2);
											if (timeinfo[1].Replace("-","").ToLower()==points_list.Items[points_list.Items.Count-1].SubItems[0].Text.Replace("-","").ToLower() && date1c<date2c)
											{
												if (timeinfo[2].ToLower()=="deplasare")
												{
													series_d+=Math.Round(date2c.Subtract(date1c).TotalSeconds/(parinte.TimeToSeconds(timeinfo[5])-parinte.TimeToSeconds(timeinfo[4]))*Double.Parse(timeinfo[6]),3);
													series_m+=date2c.Subtract(date1c).TotalSeconds;
												}
												else
													if (timeinfo[2].ToLower()=="oprire")
												{
													series_io+=date2c.Subtract(date1c).TotalSeconds;
												}
													else
													if (timeinfo[2].ToLower()=="stationare")
												{
													series_io+=date2c.Subtract(date1c).TotalSeconds;
												}
													else
													if (timeinfo[2].ToLower()=="indisponibil")
												{
													series_st+=date2c.Subtract(date1c).TotalSeconds;
												}
											}
										}
										streader.Close();
									}
									else
										log+=parinte.DateToString(curr_date)+"\n";
								}
								series_d/=1000;
								series_t+=series_d;
								total_m+=series_m;
								total_io+=series_io;
								total_t+=date2.Subtract(date1).TotalSeconds;

								stream_wr.Write("<tr><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date1)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(curr_addr.Length>0 ? curr_addr : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+parinte.DateTimeToStringMySQL(date2)+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+(startp.Length>0 ? startp : "-")+"</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_d.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+series_t.ToString().Replace(".", ",")+" Km</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>-</td><td style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Oprit", index_limbaj)+": "+parinte.s_to_t(series_io)+"<br>Indisponibil: "+parinte.s_to_t(series_st)+"<br>Miscare: "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds-series_io-series_st)+"<br>"+setpagelang("Total", index_limbaj)+": "+parinte.s_to_t(date2.Subtract(date1).TotalSeconds)+"</td></tr>");
								stream_wr.Flush();

								stream_wr.Write("</table><br>"+(log.Trim('\n').Length>6 ? "<b>"+setpagelang("Zile lipsa", index_limbaj)+":"+log.Replace("\n", ":")+"</b><br>" : "")+"<b>"+setpagelang("Total indisponibil", index_limbaj)+": "+parinte.s_to_t(total_t-total_m-total_io)+"</b><br><b>"+setpagelang("Total stationare", index_limbaj)+": "+parinte.s_to_t(series_s)+"</b><br><b>"+setpagelang("Total deplasare", index_limbaj)+": "+parinte.s_to_t(total_m+total_io)+"</b><br>"+setpagelang("Din care", index_limbaj)+":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total miscare", index_limbaj)+": "+parinte.s_to_t(total_m)+"</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total oprire in trafic", index_limbaj)+": "+parinte.s_to_t(total_io)+"</b>");
								stream_wr.Flush();

								zs=parinte.aremotor(points_list.Items[points_list.Items.Count-1].SubItems[0].Text);
								if (zs[0]==1)
								{
									stream_wr.Write("<br><b>"+setpagelang("Total motor pornit", index_limbaj)+": "+parinte.s_to_t(parinte.dur_senz_txt(points_list.Items[points_list.Items.Count-1].SubItems[0].Text, zs[1], parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value))[zs[2]])+"</b><br><br>");
									stream_wr.Flush();
								}
							}
							else
								if (date2==points_to.Value)
								{
									if (parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[1].Text)>points_from.Value)
									{
										series_s+=points_to.Value.Subtract(parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[1].Text)).TotalSeconds;
									}
									
									stream_wr.Write("</table><br>"+(log.Trim('\n').Length>6 ? "<b>"+setpagelang("Zile lipsa", index_limbaj)+":"+log.Replace("\n", ":")+"</b><br>" : "")+"<b>"+setpagelang("Total indisponibil", index_limbaj)+": "+parinte.s_to_t(total_t-total_m-total_io)+"</b><br><b>"+setpagelang("Total stationare", index_limbaj)+": "+parinte.s_to_t(series_s)+"</b><br><b>"+setpagelang("Total deplasare", index_limbaj)+": "+parinte.s_to_t(total_m+total_io)+"</b><br>"+setpagelang("Din care", index_limbaj)+":<br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total miscare", index_limbaj)+": "+parinte.s_to_t(total_m)+"</b><br>&nbsp;&nbsp;&nbsp;&nbsp;<b>"+setpagelang("Total oprire in trafic", index_limbaj)+": "+parinte.s_to_t(total_io)+"</b>");
									stream_wr.Flush();

									zs=parinte.aremotor(points_list.Items[points_list.Items.Count-1].SubItems[0].Text);
									if (zs[0]==1)
									{
										stream_wr.Write("<br><b>"+setpagelang("Total motor pornit", index_limbaj)+": "+parinte.s_to_t(parinte.dur_senz_txt(points_list.Items[points_list.Items.Count-1].SubItems[0].Text, zs[1], parinte.DateTimeToStringMySQL(points_from.Value), parinte.DateTimeToStringMySQL(points_to.Value))[zs[2]])+"</b><br><br>");
										stream_wr.Flush();
									}
								}
						}

						// Builds a ';'-joined list of checked cars that have no row left in
						// points_list after the merges.
						string gasi="";
						bool adaugat=true;
						for (int i=0;i<points_car2.CheckedItems.Count;i++)
						{
							adaugat=true;
							for (int j=0;j<points_list.Items.Count;j++)
							{
								if (points_list.Items[j].SubItems[0].Text==points_car2.CheckedItems[i].SubItems[0].Text)
								{
									adaugat=false;
									break;
								}
							}
							if (adaugat)
							{
								gasi=gasi+(gasi.Length>0 ? ";" : "")+points_car2.CheckedItems[i].SubItems[0].Text;
							}
						}
						
						if (gasi.Length>0)
						{
							// One client serves every lookup in the section below and is disposed
							// after the last car.
							WebClient infov7lol=new WebClient();
							
							stream_wr.Write("<center><b>Masini fara pozitii in aceasta perioada</b></center>");
							stream_wr.Flush();

							string[] spl=gasi.Split(';');
							for (int i=0;i<spl.Length;i++)
							{
								stream_wr.Write("<br><br><b><font color='ff0000'>"+spl[i]+"</font></b><br><table border='1' cellspacing='1' cellpadding='0'><tr><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Stare", index_limbaj)+"</th><th style='border: 1pt outset; padding-left: 5.4pt; padding-right: 5.4pt; padding-top: 0in; padding-bottom: 0in' align='center' bgcolor='#D9D9D9'>"+setpagelang("Ultima pozitie cunoscuta", index_limbaj)+"</th></tr>");
								stream_wr.Flush();
								stream_wr.Write("<tr><td>Fara pozitii in aceasta perioada</td>");
								stream_wr.Flush();

								curr="";
								// Looks at points_from's own day first, then up to six days back
								// (start_pos 7 down to 1 gives offsets 0 to -6). The search stops
								// at the first day that yields a position.
								int start_pos=7;
								while (curr.Length==0 && start_pos>0)
								{
									curr_date=points_from.Value.AddDays(start_pos-7);
									// Position files live under date/year/month/day, named by the
									// car with hyphens removed and in lower case. The path
									// contains two separators in a row before the file name.
									if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+Path.DirectorySeparatorChar+spl[i].Replace("-","").ToLower()+".txt"))
									{
										StreamReader infil=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+curr_date.Year.ToString()+Path.DirectorySeparatorChar+curr_date.Month.ToString()+Path.DirectorySeparatorChar+curr_date.Day.ToString()+Path.DirectorySeparatorChar+Path.DirectorySeparatorChar+spl[i].Replace("-","").ToLower()+".txt");
										while ((line=infil.ReadLine())!=null)
										{
											string[] al=line.Split('\t');
											// Keeps the last line in the file whose time is
											// earlier than points_from. The kept text is "date
											// time;field2;field3;field4".
											if (parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(curr_date)+" "+al[1])<points_from.Value)
											{
												curr=parinte.DateToStringMySQL(curr_date)+" "+al[1]+";"+al[2]+";"+al[3]+";"+al[4];
											}
										}
										infil.Close();
									}
									start_pos--;
								}

								if (curr.Length==0)
								{
									stream_wr.Write("<td>Fara pozitii cunoscute mai noi de o saptamana</td></tr>");
									stream_wr.Flush();
								}
								else
								{
									string[] st1=curr.Split(';');
									// gtext is cleared before each lookup, so a failed download
									// falls back to coordinates instead of reusing the previous
									// car's address.
									gtext.Text="";
									try
									{
										// The two coordinate fields go through ll_s and are
										// divided by 3600, then rounded to six decimals for the
										// request. The reply is saved to temp/gasllfval.txt and
										// loaded into gtext.
										infov7lol.DownloadFile("https://maps.googleapis.com/maps/api/geocode/xml?latlng="+Math.Round(parinte.ll_s(st1[1])/3600,6).ToString()+","+Math.Round(parinte.ll_s(st1[2])/3600,6).ToString(), Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"gasllfval.txt");
										gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"gasllfval.txt", RichTextBoxStreamType.PlainText);
									}
									catch
									{}

									// Needs both tags with the closing tag after the opening one.
									// 19 is the length of "<formatted_address>", so the substring
									// is the text between them.
									if (gtext.Text.IndexOf("<formatted_address>")>=0 && gtext.Text.IndexOf("</formatted_address>")>gtext.Text.IndexOf("<formatted_address>"))
									{
										// Field 4 is multiplied by 3.6 and labelled km/h; for
										// example, 10 becomes 36.
										stream_wr.Write("<td>"+st1[0]+": viteza = "+(Double.Parse(st1[3])*3.6).ToString()+"km/h, Adresa: "+gtext.Text.Substring(gtext.Text.IndexOf("<formatted_address>")+19, (gtext.Text.IndexOf("</formatted_address>")-gtext.Text.IndexOf("<formatted_address>")-19))+"</td></tr>");
										stream_wr.Flush();
									}
									else
									{
										stream_wr.Write("<td>"+st1[0]+": viteza = "+(Double.Parse(st1[3])*3.6).ToString()+"km/h, Adresa: (LAT="+Math.Round(parinte.ll_s(st1[1])/3600,6).ToString()+", LON = "+Math.Round(parinte.ll_s(st1[2])/3600,6).ToString()+")</td></tr>");
										stream_wr.Flush();
									}
								}

								stream_wr.Write("</table>");
								stream_wr.Flush();
							}
							infov7lol.Dispose();
						}
						
						stream_wr.Write("</body></html>");
						stream_wr.Flush();
						// Closing the writer here completes the HTML before Form_ie reads it.
						stream_wr.Close();
					}
					finally 
					{
						if (stream_wr != null)
							((IDisposable)stream_wr).Dispose();
					}
					
					// Opens the written file in Form_ie. Its pozs list gets start, end and
					// "lat;lon" for each row in the same order as the report.
					Form_ie new_form_ie=new Form_ie(parinte, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raportare.html");
					new_form_ie.pozs.Items.Clear();
					for (int i=0;i<points_list.Items.Count;i++)
						new_form_ie.pozs.Items.Add(new ListViewItem(new string[]{points_list.Items[i].SubItems[1].Text, points_list.Items[i].SubItems[2].Text, points_list.Items[i].SubItems[8].Text}));
					// Hides five controls of Form_ie before it is shown.
					new_form_ie.inputTextBox1.Visible=false;
					new_form_ie.inputTextBox2.Visible=false;
					new_form_ie.nms.Visible=false;
					new_form_ie.button1.Visible=false;
					new_form_ie.xpButton1.Visible=false;
					new_form_ie.Show();
				}
		}
	}
}
