/*
 * Handles a double-click on a row of the report list by opening a view_points dialog in one of two
 * modes: a single event placed on a map, or the route the vehicle drove around the selected time.
 * Both modes read plain tab-separated text files under the current directory. limite.txt supplies
 * map names with coordinate bounds, and the day's travel report and per-vehicle track files supply
 * times and positions. The map is chosen from the bounds that contain the data, and positions go
 * through xy_from_latlon into "~" and ";" delimited strings handed to the dialog. The shared
 * fields zonazoster, abatere_limita and stationare_limita steer map choice and route
 * simplification.
 */
using System;
using System.Windows.Forms;
using System.IO;
using mshtml;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for FP.
	/// </summary>
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only the first selected row is used. Column 4 decides the mode, and every other column
		/// is read as text at fixed positions, so a row without the expected columns or delimiters
		/// throws from Split, Substring or Parse instead of showing a message.
		/// </summary>
		private void raport4_DoubleClick(object sender, System.EventArgs e)
		{
			if (raport4.SelectedItems.Count>0)
			{
				// Rows whose column 4 contains "Motor" use the single-event mode "EV". Every other
				// row uses the route mode "DEP".
				if (raport4.SelectedItems[0].SubItems[4].Text.IndexOf("Motor")>=0)
				{
					view_points vp=new view_points();
					vp.tip="EV";
					// Takes the text after the first " la " in column 5, cuts it at the first ';'
					// and splits it on '~'. For a tail "p~B~Z;rest", bx is "B" and zz is "Z".
					// Fewer than three '~' fields throws.
					string bx=raport4.SelectedItems[0].SubItems[5].Text.Substring(raport4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")+4).Split(new char[]{';'})[0].Split(new char[]{'~'})[1];
					string zz=raport4.SelectedItems[0].SubItems[5].Text.Substring(raport4.SelectedItems[0].SubItems[5].Text.IndexOf(" la ")+4).Split(new char[]{';'})[0].Split(new char[]{'~'})[2];

					// Both coordinates being zero, in plain or "0g0m0s" form, means the position
					// is unknown, so the method stops before any map lookup.
					if ((bx=="0" && zz=="0") || (bx=="0g0m0s" && zz=="0g0m0s"))
					{
						MessageBox.Show("Evenimentul nu a putut fi pozitionat\ndeoarece modulul gps nu a fost functional la momentul respectiv");
						return;
					}
					// Matching map names are collected as "~name1~name2~". Starting with "~" puts
					// a delimiter on both sides of every name, which the later IndexOf("~name~")
					// membership tests rely on.
					string puncte="~";
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt"))
					{

						System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
						string s= null;
						while((s=sr.ReadLine())!=null)
						{
							string[] ss=s.Split(new char[]{'\t'});
							// Each limite.txt line is name, then min and max for the first
							// coordinate, then min and max for the second. All bounds are
							// inclusive, so a point on an edge matches both neighbouring maps.
							if (ll_s(ss[1])<=gmstoseconds(bx) && ll_s(ss[2])>=gmstoseconds(bx) && ll_s(ss[3])<=gmstoseconds(zz) && ll_s(ss[4])>=gmstoseconds(zz))
							{
								puncte=puncte+ss[0]+"~";
							}
						}
						sr.Close();
					}
					else
					{
						MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
						return;

					}

					// A length under 2 means puncte is still just "~", so no map's bounds contain
					// the event.
					if (puncte.Length<2)
					{
						MessageBox.Show("Coordonatele evenimentului nu se incadreaza in nici o harta disponibila");
						return;
					}
					string hartac="";
					// zonazoster is dropped whenever another map also contains the point, so a
					// more specific map wins. It is kept only when it is the sole match. If
					// several other maps match, the first of them is used.
					if (puncte=="~"+zonazoster+"~")
					{
						hartac=zonazoster;
					}
					else
					{
						hartac=primaHarta(puncte,zonazoster);

					}
					vp.harta=hartac;
					// The event is converted to pixel coordinates on the chosen map and passed to
					// the dialog as "x~y".
					double[] coordxy=xy_from_latlon(hartac,gmstoseconds(bx),gmstoseconds(zz));
					vp.detalii=coordxy[0]+"~"+coordxy[1];
					// detalii2 joins columns 1 to 3 with the part of column 5 before " la ". This
					// assumes " la " is present, which the parsing above already required.
					vp.detalii2=raport4.SelectedItems[0].SubItems[1].Text+"~"+raport4.SelectedItems[0].SubItems[2].Text+"~"+raport4.SelectedItems[0].SubItems[3].Text+"~"+raport4.SelectedItems[0].SubItems[5].Text.Substring(0,raport4.SelectedItems[0].SubItems[5].Text.IndexOf(" la "));
					vp.ShowDialog();				
				}
				else
				{
					view_points vp=new view_points();
					vp.tip="DEP";
					#region DEP
					double start=0;
					double end=0;

					// The date comes from column 0 as "y-m-d" and the time from column 3 as
					// "h:m:s". Any other layout throws from int.Parse.
					int y_s=int.Parse(raport4.SelectedItems[0].SubItems[0].Text.Split(new char[]{'-'})[0]);
					int m_s=int.Parse(raport4.SelectedItems[0].SubItems[0].Text.Split(new char[]{'-'})[1]);
					int d_s=int.Parse(raport4.SelectedItems[0].SubItems[0].Text.Split(new char[]{'-'})[2]);
					int h_s=int.Parse(raport4.SelectedItems[0].SubItems[3].Text.Split(new char[]{':'})[0]);
					int mnt_s=int.Parse(raport4.SelectedItems[0].SubItems[3].Text.Split(new char[]{':'})[1]);
					int s_s=int.Parse(raport4.SelectedItems[0].SubItems[3].Text.Split(new char[]{':'})[2]);
					DateTime current=new DateTime(y_s,m_s,d_s,h_s,mnt_s,s_s);
					// Path parts use unpadded numbers, so month 3 and day 7 give folders "3" and
					// "7", not "03" and "07".
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
					{		
						System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
						string s= null;
						while((s=sr.ReadLine())!=null)
						{
							string[] ss=s.Split(new char[]{'\t'});
							// A line matches when its vehicle column equals column 1 ignoring '-'
							// and case, its type is "deplasare", and the selected time lies
							// inclusively between columns 4 and 5. The first match wins through
							// break. With no match, start and end stay 0.
							if (ss[1].Replace("-","").ToLower()==raport4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower() && ss[2].ToLower()=="deplasare" && TimeToSeconds(ss[4])<=TimeToSeconds(raport4.SelectedItems[0].SubItems[3].Text) && TimeToSeconds(raport4.SelectedItems[0].SubItems[3].Text)<=TimeToSeconds(ss[5]))
							{
								// The window is the overlap of the trip interval with fields 3 and
								// 4 of column 4 split on '~'. For example, trip 100..500 and row
								// bounds 300..900 give start 300 and end 500.
								start=Math.Max(TimeToSeconds(ss[4]),TimeToSeconds(raport4.SelectedItems[0].SubItems[4].Text.Split(new char[]{'~'})[3]));
								end=Math.Min(TimeToSeconds(ss[5]),TimeToSeconds(raport4.SelectedItems[0].SubItems[4].Text.Split(new char[]{'~'})[4]));
								break;
							}
						}
						sr.Close();
					}
					else
					{
						MessageBox.Show("Fisierul raport_deplasare.txt din directorul conflicte pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					// hartac builds the set of maps that contain every track point in the window.
					string hartac="";
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+raport4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()+".txt"))
					{		
						System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+raport4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()+".txt");
						string s= null;
						while((s=sr.ReadLine())!=null)
						{
							string[] ss=s.Split(new char[]{'\t'});										
							// This pass uses a half-open window [start, end), while the route pass
							// below includes end.
							if (TimeToSeconds(ss[1])>=start && TimeToSeconds(ss[1])<end)
							{
								string puncte="~";
								if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt"))
								{

									// limite.txt is reopened and scanned in full for each track
									// point in the window.
									System.IO.StreamReader sr2 = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"limite.txt");
									string s2= null;
									while((s2=sr2.ReadLine())!=null)
									{
										string[] ss2=s2.Split(new char[]{'\t'});
										if (ll_s(ss2[1])<=ll_s(ss[2]) && ll_s(ss2[2])>=ll_s(ss[2]) && ll_s(ss2[3])<=ll_s(ss[3]) && ll_s(ss2[4])>=ll_s(ss[3]))
										{
											puncte=puncte+ss2[0]+"~";
										}
									}
									sr2.Close();
								}
								else
								{
									MessageBox.Show("Fisierul limite.txt fost mutat din directorul aplicatiei sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza evenimentele");
									return;

								}
								// The first point seeds the set and each later point intersects
								// it. For example, "~A~B~" and "~B~C~" give "~B~". An empty result
								// "~" is shorter than 3, so the next point's list replaces it
								// instead of intersecting. Once the set equals "~zonazoster~", it
								// stays unchanged.
								if (hartac.Length>2)
								{
										if (hartac!="~"+zonazoster+"~")
										{
											string[] points1=puncte.Split(new char[]{'~'});
											string puncteb="~";
											for (int k=0;k<points1.Length;k++)
												if (points1[k].Length>0 && hartac.IndexOf("~"+points1[k]+"~")>=0)
													puncteb=puncteb+points1[k]+"~";
											hartac=puncteb;
										}
								}
								else
								{
									hartac=puncte;
								}
							}


						}
						sr.Close();
					}
					else
					{
						MessageBox.Show("Fisierul de deplasare al masinii pe ziua dorita nu exista sau a fost redenumit.\nPana la remedierea acestui fapt nu puteti vizualiza deplasarea corespunzatoare conflictului");
						return;
					}

					// The final set is resolved to one map name, with the same rule as the event
					// mode.
					if (hartac=="~"+zonazoster+"~")
					{
						hartac=zonazoster;
					}
					else
					{
						hartac=primaHarta(hartac,zonazoster);
					}
					

					// deplasarec holds ';'-separated "x~y" pixel points. deplasare2 holds a
					// parallel record per point: "type~timestamp~speed~stopped
					// seconds~vehicle~date~time".
					string deplasarec="";
					string deplasare2="";
					// Timestamps are seconds elapsed since t0.
					DateTime t0=new DateTime(2004,1,1,0,0,0);
					// State 0 holds no point. State 1 holds anchor c. State 2 holds anchor c and
					// candidate t. n is the newly read sample, stct the stopped time at c, and
					// stctt the stopped time at t.
					int stare=0;
					double xcc=-1;
					double ycc=-1;
					string datec="";
					string timpc="";
					double timestampc=0;
					double speedc=0;
					double rpmc=0;
					double stct=0;
					double xt=-1;
					double yt=-1;
					string datet="";
					string timpt="";
					double timestampt=0;
					double stctt=0;
					double speedt=0;
					double rpmt=0;
					double xn=0;
					double yn=0;
					string daten="";
					string timpn="";
					double timestampn=0;
					double speedn=0;
					double rpmn=0;
					if (File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+raport4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()+".txt"))
					{		
						System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+current.Year.ToString()+Path.DirectorySeparatorChar+current.Month.ToString()+Path.DirectorySeparatorChar+current.Day.ToString()+Path.DirectorySeparatorChar+raport4.SelectedItems[0].SubItems[1].Text.Replace("-","").ToLower()+".txt");
						string s= null;

						while((s=sr.ReadLine())!=null)
						{
							string[] ss=s.Split(new char[]{'\t'});										
							if (TimeToSeconds(ss[1])>=start && TimeToSeconds(ss[1])<=end)
							{		
								#region
								switch (stare)
								{
									case 0:
										#region
										xcc=ll_s(ss[2]);
										ycc=ll_s(ss[3]);
										datec=DateToStringMySQL(current);
										timpc=ss[1];
										// The sample time is combined with the selected day's
										// date, so every sample is assumed to fall on that day.
										DateTime dt=DateTime.Parse(DateToStringMySQL(current)+" "+ss[1]);
										TimeSpan ts=dt.Subtract(t0);
										timestampc=ts.TotalSeconds;
										speedc=double.Parse(ss[4]);
										// rpm is the part of column 5 before its first '~' when
										// one appears after position 0, otherwise the whole field.
										rpmc=(ss[5].IndexOf("~")>0)?double.Parse(ss[5].Substring(0,ss[5].IndexOf("~"))):double.Parse(ss[5]);
										stct=0;
										stare=1;
										#endregion
										break;
									case 1:
										#region
										xn=ll_s(ss[2]);
										yn=ll_s(ss[3]);
										daten=DateToStringMySQL(current);
										timpn=ss[1];
										DateTime dt1=DateTime.Parse(DateToStringMySQL(current)+" "+ss[1]);
										TimeSpan ts1=dt1.Subtract(t0);
										timestampn=ts1.TotalSeconds;

										speedn=double.Parse(ss[4]);

										rpmn=(ss[5].IndexOf("~")>0)?double.Parse(ss[5].Substring(0,ss[5].IndexOf("~"))):double.Parse(ss[5]);
										// A zero-speed sample keeps c. stct is overwritten with
										// the time from c to this sample, so it ends up covering
										// the whole run of stopped samples.
										if (speedn==0)
										{
											stct=timestampn-timestampc;
										}
										else
										{
											// The first moving sample becomes candidate t.
											xt=xn;
											yt=yn;
											datet=daten;
											timpt=timpn;
											timestampt=timestampn;
											speedt=speedn;
											rpmt=rpmn;
											stare=2;
										}
										#endregion
										break;
									case 2:
										#region
										xn=ll_s(ss[2]);
										yn=ll_s(ss[3]);
										daten=DateToStringMySQL(current);
										timpn=ss[1];
										DateTime dt2=DateTime.Parse(DateToStringMySQL(current)+" "+ss[1]);
										TimeSpan ts2=dt2.Subtract(t0);
										timestampn=ts2.TotalSeconds;
										speedn=double.Parse(ss[4]);
										rpmn=(ss[5].IndexOf("~")>0)?double.Parse(ss[5].Substring(0,ss[5].IndexOf("~"))):double.Parse(ss[5]);
										if (speedn==0)
										{
											// A stop after t accumulates at t in the same way as
											// stct does at c.
											stctt=timestampn-timestampt;
										}
										else
										{

											double[] coord0=xy_from_latlon(hartac,xcc,ycc);
											double[] coord1=xy_from_latlon(hartac,xt,yt);
											double[] coord2=xy_from_latlon(hartac,xn,yn);
												
											double x0=Math.Round(coord0[0]);
											double y0=Math.Round(coord0[1]);
											double x1=Math.Round(coord1[0]);
											double y1=Math.Round(coord1[1]);
											double x2=Math.Round(coord2[0]);
											double y2=Math.Round(coord2[1]);
											// a, b and c are the coefficients of the line a·x +
											// b·y + c = 0 through c (x0,y0) and t (x1,y1), in
											// rounded pixels.
											double a=y1-y0;
											double b=-(x1-x0);
											double c=(y0)*(x1-x0)-(x0)*(y1-y0);
											// dist is n's perpendicular distance from that line,
											// l2 is the length of c→n measured along it, and
											// sqrt(a²+b²) is the length of c→t. Example: c=(0,0),
											// t=(10,0), n=(20,3) gives dist 3, l1 about 20.22, l2
											// 20 and a c→t length of 10.
											double dist=Math.Abs(a*x2+b*y2+c)/Math.Sqrt(a*a+b*b);
											double l1=Math.Sqrt((x2-x0)*(x2-x0)+(y2-y0)*(y2-y0));
											double l2=Math.Sqrt(l1*l1-dist*dist);
											// When n stays within abatere_limita of the line, t's
											// stop is within stationare_limita, and n lies past t
											// along the line, t is dropped and n takes its place.
											// Straight runs therefore collapse into one segment.
											if (dist<=abatere_limita && stctt<=stationare_limita && Math.Sqrt(a*a+b*b)<l2)
											{
												xt=xn;
												yt=yn;
												datet=daten;
												timpt=timpn;
												timestampt=timestampn;
												speedt=speedn;
												rpmt=rpmn;
												stctt=0;
											}
											else
											{
												// Otherwise c is emitted. Type 5 marks a stop longer
												// than stationare_limita, type 6 a shorter stop, and
												// type 4 a moving point with its speed. Stops record
												// speed 0.
												double[] coord000=xy_from_latlon(hartac,xcc,ycc);
												double x1000=Math.Round(coord000[0]);
												double y1000=Math.Round(coord000[1]);
												if (stct>0)
												{
													if (stct>stationare_limita)
													{
														deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1000.ToString()+"~"+y1000.ToString();
														deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"5~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
													}
													else
													{
														deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1000.ToString()+"~"+y1000.ToString();
														deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"6~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
													}
												}
												else
												{
													deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1000.ToString()+"~"+y1000.ToString();
													deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"4~"+timestampc.ToString()+"~"+speedc.ToString()+"~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
												}

												// The window shifts forward: t becomes the anchor
												// with its stop time, n becomes the candidate, and
												// the candidate's stop time restarts at 0.
												xcc=xt;
												ycc=yt;
												datec=datet;
												timpc=timpt;
												timestampc=timestampt;
												stct=stctt;
												speedc=speedt;
												rpmc=rpmt;
												xt=xn;
												yt=yn;
												datet=daten;
												timpt=timpn;
												timestampt=timestampn;
												speedt=speedn;
												rpmt=rpmn;
												stctt=0;
											}
										}
										#endregion
										break;
								}
								#endregion
							}


						}
						sr.Close();
					}
					// Points still held are flushed with the same type rules. State 1 emits c,
					// state 2 emits c then t, and state 0 leaves both strings empty.
					if (stare==1)
					{
						double[] coord1=xy_from_latlon(hartac,xcc,ycc);
						double x1=Math.Round(coord1[0]);
						double y1=Math.Round(coord1[1]);
						if (stct>0)
						{
							if (stct>stationare_limita)
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"5~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
							}
							else
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"6~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
							}
						}
						else
						{
							deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
							deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"4~"+timestampc.ToString()+"~"+speedc.ToString()+"~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
						}

					}
					if (stare==2)
					{

						double[] coord1=xy_from_latlon(hartac,xcc,ycc);
						double x1=Math.Round(coord1[0]);
						double y1=Math.Round(coord1[1]);
						if (stct>0)
						{
							if (stct>stationare_limita)
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"5~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
							}
							else
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"6~"+timestampc.ToString()+"~0~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
							}
						}
						else
						{
							deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x1.ToString()+"~"+y1.ToString();
							deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"4~"+timestampc.ToString()+"~"+speedc.ToString()+"~"+stct.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datec.ToString()+"~"+timpc.ToString();
						}

						double[] coord2=xy_from_latlon(hartac,xt,yt);
						double x2=Math.Round(coord2[0]);
						double y2=Math.Round(coord2[1]);
						if (stctt>0)
						{
							if (stctt>stationare_limita)
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x2.ToString()+"~"+y2.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"5~"+timestampt.ToString()+"~0~"+stctt.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datet.ToString()+"~"+timpt.ToString();
							}
							else
							{
								deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x2.ToString()+"~"+y2.ToString();
								deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"6~"+timestampt.ToString()+"~0~"+stctt.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datet.ToString()+"~"+timpt.ToString();
							}
						}
						else
						{
							deplasarec=deplasarec+((deplasarec.Length>0)?";":"")+x2.ToString()+"~"+y2.ToString();
							deplasare2=deplasare2+((deplasare2.Length>0)?";":"")+"4~"+timestampt.ToString()+"~"+speedt.ToString()+"~"+stctt.ToString()+"~"+raport4.SelectedItems[0].SubItems[1].Text+"~"+datet.ToString()+"~"+timpt.ToString();
						}

					}
					
					// The dialog receives the chosen map name and the two parallel point strings.
					vp.harta=hartac;
					vp.detalii=deplasarec;
					vp.detalii2=deplasare2;
					vp.ShowDialog();	
					#endregion
				}
			}
			
		}
	}
}
