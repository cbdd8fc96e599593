/*
 * Handles a double-click on a row of treeList4 and opens a view_points dialog that draws either a
 * single located event or a vehicle's route, both placed on a map image. A row whose column 4
 * contains "Motor" gives a single point: its GPS position is read from column 5, and the map is
 * chosen from the boxes in limite.txt. Any other row gives a route: a matching "deplasare" line in
 * the day's raport_deplasare.txt sets a time window, and the vehicle's day file is read twice. The
 * first pass picks a map that covers the points in that window, and the second pass thins the
 * points into a polyline. Any missing file or unplaceable position shows a message and stops
 * before the dialog opens.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		private void treeList4_DoubleClick(object sender, System.EventArgs e)
		{
			// Nothing happens without a selection; only the first selected row is used.
			if (treeList4.SelectedItems.Count>0)
			{
				if (treeList4.SelectedItems[0].SubItems[4].Text.IndexOf("Motor")>=0)
				{
					view_points l = new view_points();

					l.tip = "EV";
					// Column 5 is cut after the first " la ", then to its first ';', then split on
					// '~'. For "x la a~45g30m0s~26g5m0s;b" this gives "45g30m0s" here and
					// "26g5m0s" for longitude. A field missing from the text throws an index
					// exception.
					string latitude = treeList4.SelectedItems[0].SubItems[5].Text.Substring(treeList4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")+4).Split(';')[0].Split('~')[1];
					string longitude =  treeList4.SelectedItems[0].SubItems[5].Text.Substring(treeList4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")+4).Split(';')[0].Split('~')[2];
					// Both parts must be zero in the same notation, either plain "0" or "0g0m0s",
					// for the event to count as unplaceable.
					if ((latitude.Equals("0") && longitude.Equals("0")) || (latitude.Equals("0g0m0s") && longitude.Equals("0g0m0s")))
					{
						MessageBox.Show("Evenimentul nu a putut fi pozitionat\ndeoarece modulul gps nu a fost functional la momentul respectiv");
						return;
					}
					// Matching map names are collected as "~name1~name2~", so a name can be found
					// later by searching for "~name~".
					string maps = "~";
					if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "limite.txt"))
					{
						System.IO.StreamReader s;
						s = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "limite.txt");
						string linie = null;
						while ((linie = s.ReadLine()) != null)
						{
							string[] part = linie.Split('\t');
							// Each limite.txt line is name, then lower and upper latitude, then
							// lower and upper longitude, tab-separated; all bounds are inclusive.
							// A line with fewer than five fields throws.
							if (ll_s(part[1])<=gmstoseconds(latitude) && ll_s(part[2])>=gmstoseconds(latitude) && ll_s(part[3])<=gmstoseconds(longitude) && ll_s(part[4])>=gmstoseconds(longitude))
							{
								maps += part[0]+"~";
							}
						}
						s.Close();
					}
					else
					{
						MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
						return;
					}

					// Only the leading "~" remains when no box contains the point.
					if (maps.Length<2)
					{
						MessageBox.Show("Coordonatele evenimentului nu se incadreaza in nici o harta disponibila");
						return;
					}
					string harta = "";
					// zonazoster is used only when it is the single match. Otherwise it is removed
					// and the first other name is used.
					if (maps.Equals("~"+zonazoster+"~"))
					{
						harta = zonazoster;
					}
					else
					{
						harta = primaHarta(maps,zonazoster);
					}
					l.harta = harta;
					// The position is turned into pixel coordinates on the chosen map; for a
					// single event detalii holds just "x~y".
					double[] xy = xy_from_latlon(harta,gmstoseconds(latitude),gmstoseconds(longitude));
					l.detalii = xy[0].ToString()+"~"+xy[1].ToString();
					// Holds columns 1, 2 and 3 and the part of column 5 before " la ", or all of
					// column 5 when " la " is absent, joined by '~'.
					l.detalii2 = treeList4.SelectedItems[0].SubItems[1].Text+"~"+treeList4.SelectedItems[0].SubItems[2].Text+"~"+treeList4.SelectedItems[0].SubItems[3].Text+"~"+(treeList4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")>=0?treeList4.SelectedItems[0].SubItems[5].Text.Substring(0,treeList4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")):treeList4.SelectedItems[0].SubItems[5].Text);

					l.ShowDialog();
				}
				else
				{
					view_points l = new view_points();

					l.tip = "DEP";

					double interval_inceput = 0; 
					double interval_sfarsit = 0;
					// The date is taken from column 0 as year-month-day split on '-', and the time
					// from column 3 as hours:minutes:seconds. A non-numeric part makes int.Parse
					// throw, and an invalid day makes the constructor throw.
					System.DateTime data = new DateTime(int.Parse(treeList4.SelectedItems[0].SubItems[0].Text.Split('-')[0]),int.Parse(treeList4.SelectedItems[0].SubItems[0].Text.Split('-')[1]),int.Parse(treeList4.SelectedItems[0].SubItems[0].Text.Split('-')[2]),int.Parse(treeList4.SelectedItems[0].SubItems[3].Text.Split(':')[0]),int.Parse(treeList4.SelectedItems[0].SubItems[3].Text.Split(':')[1]),int.Parse(treeList4.SelectedItems[0].SubItems[3].Text.Split(':')[2]));

					if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "conflicte"+Path.DirectorySeparatorChar + "zile"+Path.DirectorySeparatorChar + data.Year.ToString()+Path.DirectorySeparatorChar + data.Month.ToString()+Path.DirectorySeparatorChar + data.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar + "raport_deplasare.txt"))
					{
						System.IO.StreamReader s;
						s = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "conflicte"+Path.DirectorySeparatorChar + "zile"+Path.DirectorySeparatorChar + data.Year.ToString()+Path.DirectorySeparatorChar + data.Month.ToString()+Path.DirectorySeparatorChar + data.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar + "raport_deplasare.txt");
						string linie = null;
						while ((linie = s.ReadLine()) != null)
						{
							string[] part = linie.Split('\t');
							// A report line matches when its vehicle, compared without dashes and
							// case-insensitively, is the row's column 1, its kind is "deplasare",
							// and the event time lies inclusively between its start (part[4]) and
							// end (part[5]).
							if (part[1].Replace("-","").ToLower().Equals(treeList4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()) && part[2].ToLower().Equals("deplasare") && TimeToSeconds(part[4])<=TimeToSeconds(treeList4.SelectedItems[0].SubItems[3].Text) && TimeToSeconds(treeList4.SelectedItems[0].SubItems[3].Text)<=TimeToSeconds(part[5]))
							{
								// The window is the overlap of the journey and the span in '~'
								// fields 3 and 4 of column 4. For example, a journey from 08:00 to
								// 09:00 and fields of 08:30 and 10:00 give 08:30 to 09:00.
								interval_inceput = Math.Max(TimeToSeconds(part[4]),TimeToSeconds(treeList4.SelectedItems[0].SubItems[4].Text.Split('~')[3])); 				
								interval_sfarsit = Math.Min(TimeToSeconds(part[5]),TimeToSeconds(treeList4.SelectedItems[0].SubItems[4].Text.Split('~')[4]));
								// Only the first matching line counts. If no line matches, the
								// window stays 0 to 0, so this pass takes no points and the
								// drawing pass only takes points whose time converts to 0.
								break;
							}
						}
						s.Close();
					}
					else
					{
						MessageBox.Show("Fisierul raport_deplasare.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					string maps_2 = "";
					// The day file name is column 1 with dashes removed and lower-cased, under
					// date/year/month/day.
					if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "date"+Path.DirectorySeparatorChar +data.Year.ToString()+Path.DirectorySeparatorChar+data.Month.ToString()+Path.DirectorySeparatorChar+data.Day.ToString()+Path.DirectorySeparatorChar+ treeList4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() + ".txt"))
					{
						System.IO.StreamReader s;
						s = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "date"+Path.DirectorySeparatorChar +data.Year.ToString()+Path.DirectorySeparatorChar+data.Month.ToString()+Path.DirectorySeparatorChar+data.Day.ToString()+Path.DirectorySeparatorChar+ treeList4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() + ".txt");
						string linie = null;
						while ((linie = s.ReadLine()) != null)
						{
							string[] part = linie.Split('\t');
							// This map-choosing pass uses a half-open window, so a point exactly
							// at the window end does not affect the map but is still drawn later.
							if (TimeToSeconds(part[1])>=interval_inceput && TimeToSeconds(part[1])<interval_sfarsit)
							{
								string maps = "~";
								// limite.txt is reread for every point in the window, building
								// that point's own "~name~" list of containing boxes.
								if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "limite.txt"))
								{
									System.IO.StreamReader sr;
									sr = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "limite.txt");
									string linie_ = null;
									while ((linie_ = sr.ReadLine()) != null)
									{
										string[] part_ = linie_.Split('\t');
										if (ll_s(part_[1])<=ll_s(part[2]) && ll_s(part_[2])>=ll_s(part[2]) && ll_s(part_[3])<=ll_s(part[3]) && ll_s(part_[4])>=ll_s(part[3]))
										{
											maps += part_[0]+"~";
										}
									}
									sr.Close();
								}
								else
								{
									MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
									return;
								}
								// maps_2 keeps the names shared by every point seen so far. A list
								// of only zonazoster is kept as it is, even if later points fall
								// outside it.
								if (maps_2.Length>2)
								{
									if (!maps_2.Equals("~"+zonazoster+"~"))
									{
										string[] maps_ = maps.Split('~');
										string maps__ = "~";
										for (int i = 0;i<maps_.Length;i++)
											if (maps_[i].Length>0)
												if (maps_2.IndexOf("~"+maps_[i]+"~")>=0)
													maps__ = maps__+maps_[i]+"~";

										// If the intersection comes out empty, maps_2 becomes "~".
										// Because that is not longer than 2, the next point's list
										// replaces it outright.
										maps_2 = maps__;
									}
								}
								else
								{
									maps_2 = maps;
								}
							}
						}
						s.Close();
					}
					else
					{
						MessageBox.Show("Fisierul de deplasare al masinii pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					// The map is picked the same way as for a single event. If no point fell in
					// the window, maps_2 is still "" here.
					if (maps_2.Equals("~"+zonazoster+"~"))
					{
						maps_2 = zonazoster;
					}
					else
					{
						maps_2 = primaHarta(maps_2,zonazoster);
					}
					string detalii = "";
					string detalii2 = "";
					// Point times are stored as seconds since this fixed moment. Only their
					// differences matter for stop lengths, but the absolute value is written into
					// detalii2.
					System.DateTime inceput = new DateTime(2004,1,1,0,0,0); 
					
					// uc_1 is the thinning state: 0 means no point yet, 1 means an anchor point
					// (the _uc_1 variables), and 2 means an anchor plus a candidate end point (the
					// _uc variables). A sta_ value is the stop time measured from that point.
					int uc_1 = 0;
					double x_uc_1=-1,y_uc_1=-1;
					string data_uc_1 = "";
					string ora_uc_1 = "";
					double s_uc_1=0,v_uc_1=0,vit_uc_1=0,sta_uc_1=0;
					double x_uc=-1,y_uc=-1;
					string data_uc = "";
					string ora_uc = "";
					double s_uc=0,sta_uc=0,v_uc=0,vit_uc=0;



					if (File.Exists(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "date"+Path.DirectorySeparatorChar +data.Year.ToString()+Path.DirectorySeparatorChar+data.Month.ToString()+Path.DirectorySeparatorChar+data.Day.ToString()+Path.DirectorySeparatorChar+ treeList4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() + ".txt"))
					{
						System.IO.StreamReader s;
						s = File.OpenText(System.IO.Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar + "date"+Path.DirectorySeparatorChar +data.Year.ToString()+Path.DirectorySeparatorChar+data.Month.ToString()+Path.DirectorySeparatorChar+data.Day.ToString()+Path.DirectorySeparatorChar+ treeList4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() + ".txt");
						string linie = null;
						while ((linie = s.ReadLine()) != null)
						{
							string[] part = linie.Split('\t');
							// The drawing pass uses a closed window, unlike the map pass above.
							if (TimeToSeconds(part[1])>=interval_inceput && TimeToSeconds(part[1])<=interval_sfarsit)
							{
								switch (uc_1)
								{
									case 0:
										x_uc_1 = ll_s(part[2]);
										y_uc_1 = ll_s(part[3]);
										data_uc_1 = DateToStringMySQL(data);
										ora_uc_1 = part[1];
										s_uc_1 = (System.DateTime.Parse(DateToStringMySQL(data)+" "+part[1])).Subtract(inceput).TotalSeconds;
										v_uc_1 = double.Parse(part[4]);
										// Only the text before the first '~' in part[5] is parsed
										// as the number.
										vit_uc_1 = double.Parse(part[5].IndexOf("~")>0?part[5].Substring(0,part[5].IndexOf("~")):part[5]);
										sta_uc_1 = 0;
										uc_1 = 1;
										break;
									case 1:
										double x_uc_2 = ll_s(part[2]);
										double y_uc_2 = ll_s(part[3]);
										string data_uc_2 = DateToStringMySQL(data);
										string ora_uc_2 = part[1];
										double s_uc_2 = (System.DateTime.Parse(DateToStringMySQL(data)+" "+part[1])).Subtract(inceput).TotalSeconds;
										double v_uc_2 = double.Parse(part[4]);
										double vit_uc_2 = double.Parse(part[5].IndexOf("~")>0?part[5].Substring(0,part[5].IndexOf("~")):part[5]);

										// A zero-speed reading does not add to the stop time; it
										// overwrites it with the whole time elapsed since the
										// anchor. Readings at 10:00:00 and 10:00:40 give 40
										// seconds.
										if (v_uc_2==0)
											sta_uc_1=s_uc_2-s_uc_1;
										else
										{
											x_uc = x_uc_2;
											y_uc = y_uc_2;
											data_uc = data_uc_2;
											ora_uc = ora_uc_2;
											s_uc=s_uc_2;
											v_uc = v_uc_2;
											vit_uc=vit_uc_2;
											// The first moving point after the anchor becomes the
											// candidate without any test.
											uc_1 = 2;
										}										
										break;
									case 2:
										x_uc_2 = ll_s(part[2]);
										y_uc_2 = ll_s(part[3]);
										data_uc_2 = DateToStringMySQL(data);
										ora_uc_2 = part[1];
										s_uc_2 = (System.DateTime.Parse(DateToStringMySQL(data)+" "+part[1])).Subtract(inceput).TotalSeconds;
										v_uc_2 = double.Parse(part[4]);
										vit_uc_2 = double.Parse(part[5].IndexOf("~")>0?part[5].Substring(0,part[5].IndexOf("~")):part[5]);

										// Stop time at the candidate is measured the same way,
										// from the candidate's own time.
										if (v_uc_2==0)
											sta_uc=s_uc_2-s_uc;
										else
										{
											// All three points are projected onto the chosen map
											// and rounded to whole pixels before any geometry is
											// done.
											double[] xy = xy_from_latlon(maps_2,x_uc_2,y_uc_2);
											double[] xy_uc_1 = xy_from_latlon(maps_2,x_uc_1,y_uc_1);
											double[] xy_uc = xy_from_latlon(maps_2,x_uc,y_uc);
											double x_could_1 = Math.Round(xy_uc_1[0]);
											double y_could_1 = Math.Round(xy_uc_1[1]);
											double x_could = Math.Round(xy_uc[0]);
											double y_could = Math.Round(xy_uc[1]);
											double x_could_2 = Math.Round(xy[0]);
											double y_could_2 = Math.Round(xy[1]);

											// A_1·x + B_1·y + C_1 = 0 is the line through the
											// anchor and the candidate, and sqrt(A_1²+B_1²) is the
											// length between them.
											double A_1=y_could-y_could_1;
											double B_1=-(x_could-x_could_1);
											double C_1=y_could_1*(x_could-x_could_1)-x_could_1*(y_could-y_could_1);
											// d_1 is the perpendicular distance of the new point
											// from that line, and d_2 is its straight distance
											// from the anchor.
											double d_1=Math.Abs(A_1*x_could_2+B_1*y_could_2+C_1)/Math.Sqrt(A_1*A_1+B_1*B_1);

											double d_2=Math.Sqrt((x_could_2-x_could_1)*(x_could_2-x_could_1)+(y_could_2-y_could_1)*(y_could_2-y_could_1));
											// d_3 is how far along the line from the anchor the
											// new point projects.
											double d_3=Math.Sqrt(d_2*d_2-d_1*d_1);
											
											// The candidate is replaced by the new point when the
											// new point stays within abatere_limita of the line,
											// the candidate did not stop longer than
											// stationare_limita, and the new point projects beyond
											// the candidate. Example: anchor (0,0), candidate
											// (10,0) and new point (20,1) give d_1=1, a length of
											// 10 and d_3=20. If anchor and candidate round to the
											// same pixel, d_1 is 0/0 (NaN), the test fails and the
											// anchor is emitted.
											if (d_1<=abatere_limita && sta_uc<=stationare_limita && Math.Sqrt(A_1*A_1+B_1*B_1)<d_3)
											{
												x_uc = x_uc_2;
												y_uc = y_uc_2;
												data_uc = data_uc_2;
												ora_uc = ora_uc_2;
												s_uc=s_uc_2;
												v_uc = v_uc_2;
												vit_uc=vit_uc_2;
												sta_uc = 0;
											}
											else
											{
												// The anchor is emitted as a vertex: "x~y" goes into
												// detalii, and a record of
												// code~seconds~speed~stop~vehicle~date~time goes
												// into detalii2, with items in both separated by
												// ';'.
												double[] xy_uc_1_ = xy_from_latlon(maps_2,x_uc_1,y_uc_1);
												double x_uc_1__ = Math.Round(xy_uc_1_[0]);
												double y_uc_1__ = Math.Round(xy_uc_1_[1]);
												// Code 5 marks a stop longer than stationare_limita
												// and code 6 a shorter stop, both with speed written
												// as 0; code 4 marks no stop and carries the speed.
												if (sta_uc_1>0)
												{
													if (sta_uc_1>stationare_limita)
													{
														detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
														detalii2=detalii2+(detalii2.Length>0?";":"")+"5~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
													}
													else
													{
														detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
														detalii2=detalii2+(detalii2.Length>0?";":"")+"6~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
													}										
												}
												else
												{
													detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
													detalii2=detalii2+(detalii2.Length>0?";":"")+"4~"+s_uc_1.ToString()+"~"+v_uc_1.ToString()+"~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
												}												
												// The candidate becomes the new anchor, carrying its
												// stop time, and the new point becomes the candidate
												// with no stop.
												x_uc_1=x_uc;
												y_uc_1=y_uc;
												data_uc_1=data_uc;
												ora_uc_1=ora_uc;
												s_uc_1=s_uc;
												sta_uc_1=sta_uc;
												vit_uc_1=vit_uc;
												v_uc_1 = v_uc;
										
												x_uc = x_uc_2;
												y_uc = y_uc_2;
												data_uc = data_uc_2;
												ora_uc = ora_uc_2;
												s_uc=s_uc_2;
												v_uc = v_uc_2;
												vit_uc=vit_uc_2;
												sta_uc = 0;
											}
										}					
										break;
								}
							}
						}
						s.Close();
					}
					// After the last reading the points still held are emitted: the anchor alone
					// in state 1, or the anchor and then the candidate in state 2. They are
					// formatted the same way as inside the loop.
					if (uc_1==1)
					{
						double[] xy_uc_1_ = xy_from_latlon(maps_2,x_uc_1,y_uc_1);
						double x_uc_1__ = Math.Round(xy_uc_1_[0]);
						double y_uc_1__ = Math.Round(xy_uc_1_[1]);
						if (sta_uc_1>0)
						{
							if (sta_uc_1>stationare_limita)
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"5~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
							}
							else
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"6~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
							}										
						}
						else
						{
							detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
							detalii2=detalii2+(detalii2.Length>0?";":"")+"4~"+s_uc_1.ToString()+"~"+v_uc_1.ToString()+"~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
						}												
					}						
					if (uc_1==2)
					{
						double[] xy_uc_1_ = xy_from_latlon(maps_2,x_uc_1,y_uc_1);
						double x_uc_1__ = Math.Round(xy_uc_1_[0]);
						double y_uc_1__ = Math.Round(xy_uc_1_[1]);
						if (sta_uc_1>0)
						{
							if (sta_uc_1>stationare_limita)
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"5~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
							}
							else
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"6~"+s_uc_1.ToString()+"~0~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
							}										
						}
						else
						{
							detalii=detalii+(detalii.Length>0?";":"")+x_uc_1__+"~"+y_uc_1__;
							detalii2=detalii2+(detalii2.Length>0?";":"")+"4~"+s_uc_1.ToString()+"~"+v_uc_1.ToString()+"~"+sta_uc_1.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc_1.ToString()+"~"+ora_uc_1.ToString();
						}						
						// The candidate is the route's final vertex and uses its own stop time to
						// choose code 4, 5 or 6.
						double[] xy_uc_ = xy_from_latlon(maps_2,x_uc,y_uc);
						double x_uc_ = Math.Round(xy_uc_[0]);
						double y_uc_ = Math.Round(xy_uc_[1]);
						if (sta_uc>0)
						{
							if (sta_uc>stationare_limita)
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_+"~"+y_uc_;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"5~"+s_uc.ToString()+"~0~"+sta_uc.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc.ToString()+"~"+ora_uc.ToString();
							}
							else
							{
								detalii=detalii+(detalii.Length>0?";":"")+x_uc_+"~"+y_uc_;
								detalii2=detalii2+(detalii2.Length>0?";":"")+"6~"+s_uc.ToString()+"~0~"+sta_uc.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc.ToString()+"~"+ora_uc.ToString();
							}										
						}
						else
						{
							detalii=detalii+(detalii.Length>0?";":"")+x_uc_+"~"+y_uc_;
							detalii2=detalii2+(detalii2.Length>0?";":"")+"4~"+s_uc.ToString()+"~"+v_uc.ToString()+"~"+sta_uc.ToString()+"~"+treeList4.SelectedItems[0].SubItems[1].Text+"~"+data_uc.ToString()+"~"+ora_uc.ToString();
						}											
					}						
					// For a route, the dialog gets the chosen map name and the ';'-joined vertex
					// and record lists.
					l.harta = maps_2;
					l.detalii = detalii;
					l.detalii2 = detalii2;

					l.ShowDialog();
				}
			}
		}
	}
}
