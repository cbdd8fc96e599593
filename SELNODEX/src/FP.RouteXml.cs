/*
 * Builds an XML route summary for one or more vehicles over a time window from per-day,
 * tab-separated point files stored under date/year/month/day in the working directory. get_traseu
 * reads each vehicle's files day by day and keeps the rows inside the window. A three-state
 * machine then merges nearly collinear points and turns runs of zero speed into stop records, and
 * the surviving points are appended as Firma4, Firma5 or Firma6 elements. For a single vehicle on
 * a single day it first counts the matching rows. unixtimestamp separately converts a MySQL-style
 * date string to seconds since 1970.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class FP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns one XML string covering every name in masini between dela and panala inclusive.
		/// Each name is mapped to a file name by removing dashes and lowercasing it. Columns used
		/// are [1] time of day, [2] and [3] integer coordinates, [4] speed and [5] direction. A
		/// malformed row makes int.Parse, Double.Parse or DateTime.Parse throw, and nothing is
		/// returned.
		/// </summary>
		internal string get_traseu(DateTime dela, DateTime panala, string[] masini)
		{
			// Every <time> value written below is the number of seconds since this base, not since
			// 1970.
			DateTime baza_timp = new DateTime(2004,1,1,0,0,0);

			// These bounds test the raw integer columns before ll_s converts them, so only values
			// beyond ±90000000 and ±180000000 are rejected.
			Double latitudine_min=-90000000.0;
			Double latitudine_max=90000000.0;
			Double longitudine_min=-180000000.0;
			Double longitudine_max=180000000.0;

			// This stays at 100000 unless the single-day recount below runs, so the nr_points >
			// 1500 merge gate stays open for multi-day or multi-vehicle requests.
			int nr_points=100000;


			// Recount only when there is one vehicle and both ends fall on the same date string.
			if(masini.Length == 1 && DateToStringMySQL(dela)==DateToStringMySQL(panala))
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Year.ToString()+Path.DirectorySeparatorChar+dela.Month.ToString()+Path.DirectorySeparatorChar+dela.Day.ToString()+Path.DirectorySeparatorChar+masini[0].Replace("-","").ToLower()+".txt"))
				{
					nr_points=0;
					StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Year.ToString()+Path.DirectorySeparatorChar+dela.Month.ToString()+Path.DirectorySeparatorChar+dela.Day.ToString()+Path.DirectorySeparatorChar+masini[0].Replace("-", "").ToLower()+".txt");
					String input;
					String[] dateeee;

					while ((input=sr.ReadLine()) != null) 
					{
						dateeee=input.Split('\t');

						// The time column is joined to dela's date, so a row counts only if that
						// moment lies within [dela, panala] and its coordinates are in bounds.
						if(DateTime.Parse(DateToStringMySQL(dela)+" "+dateeee[1]) >= dela && DateTime.Parse(DateToStringMySQL(dela)+" "+dateeee[1]) <= panala && int.Parse(dateeee[2]) >=latitudine_min && int.Parse(dateeee[2])<=latitudine_max && int.Parse(dateeee[3])>=longitudine_min && int.Parse(dateeee[3])<=longitudine_max)
						{
							nr_points++;
							continue;
						}
					}
					
					sr.Close();

				}
			}

			// Every element from every vehicle is appended inside this one Firme root.
			String rrr ="<Data><Firme>";

			for(int i=0; i < masini.Length; i++)
			{
				DateTime compara=new DateTime();
				compara=dela;
				// Stop detection and merging both require a window longer than 900 seconds. In a
				// shorter window every kept row becomes a separate Firma4 with duration 0.
				TimeSpan durata=panala.Subtract(dela);
				Double totalsec_durata=durata.TotalSeconds;

				TimeSpan diff=dela.Subtract(baza_timp); 
				Double dd_dela= diff.TotalSeconds;

				TimeSpan diff2=panala.Subtract(baza_timp); 
				Double dd_panala= diff2.TotalSeconds;

				// State 0 means no point yet. State 1 means only last holds a point. State 2 means
				// last plus a candidate in temp.
				int stare=0;

				// The anchor point, which is the next one to be emitted. Its stationare field
				// holds how long the vehicle stayed there with zero speed.
				Double last_latitude=-1;
				Double last_longitude=-1;
				String last_zi="";
				String last_ora="";
				Double last_timp=0;
				Double last_viteza=0;
				Double last_stationare=0;
				Double last_directie=0;

				// The candidate after last. It is either replaced by a later point that extends
				// the same line, or it becomes the new last.
				Double temp_latitude=-1;
				Double temp_longitude=-1;
				String temp_zi="";
				String temp_ora="";
				Double temp_viteza=0;
				Double temp_timp=0;
				Double temp_directie=0;
				Double temp_stationare=0;

				// The row currently being processed. It never reaches the output directly.
				Double curent_latitude=-1;
				Double curent_longitude=-1;
				String curent_zi="";
				String curent_ora="";
				Double curent_viteza=0;
				Double curent_timp=0;
				Double curent_directie=0;

				// Visits each calendar day whose midnight is at or before panala. For example,
				// dela at day 1 14:00 and panala at day 3 09:00 read days 1, 2 and 3.
				while(DateTime.Parse(DateToStringMySQL(compara)+" 00:00:00") <= panala)
				{
					if(Directory.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+compara.Year.ToString()+Path.DirectorySeparatorChar+compara.Month.ToString()+Path.DirectorySeparatorChar+compara.Day.ToString()))
					{
						// A missing day directory or vehicle file is skipped without output.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+compara.Year.ToString()+Path.DirectorySeparatorChar+compara.Month.ToString()+Path.DirectorySeparatorChar+compara.Day.ToString()+Path.DirectorySeparatorChar+masini[i].Replace("-", "").ToLower()+".txt"))
						{
							StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+compara.Year.ToString()+Path.DirectorySeparatorChar+compara.Month.ToString()+Path.DirectorySeparatorChar+compara.Day.ToString()+Path.DirectorySeparatorChar+masini[i].Replace("-", "").ToLower()+".txt");
							String input;
							String[] dateeee;

							while ((input=sr.ReadLine()) != null) 
							{
								dateeee=input.Split('\t');

								// The time is joined to the day being read, not to dela, so rows
								// from later days compare correctly against the window.
								if(DateTime.Parse(DateToStringMySQL(compara)+" "+dateeee[1]) >= dela && DateTime.Parse(DateToStringMySQL(compara)+" "+dateeee[1]) <= panala && int.Parse(dateeee[2]) >=latitudine_min && int.Parse(dateeee[2])<=latitudine_max && int.Parse(dateeee[3])>=longitudine_min && int.Parse(dateeee[3])<=longitudine_max)
								{
									switch(stare)
									{
										case 0:
										{
											last_latitude=ll_s(dateeee[2]);
											last_longitude=ll_s(dateeee[3]);
											last_zi=DateToStringMySQL(compara);
											last_ora=dateeee[1];
											TimeSpan timp_actual= DateTime.Parse(DateToStringMySQL(compara)+" "+dateeee[1]).Subtract(baza_timp);
											last_timp=timp_actual.TotalSeconds;
											last_viteza=Double.Parse(dateeee[4]);
											// When the direction column has a "~" suffix, only the
											// text before it is parsed.
											last_directie=(dateeee[5].IndexOf("~") > 0) ? Double.Parse(dateeee[5].Substring(0,dateeee[5].IndexOf("~"))):Double.Parse(dateeee[5]);
											last_stationare=0;
											stare=1;
											break;
										}
										case 1:
										{
											curent_latitude=ll_s(dateeee[2]);
											curent_longitude=ll_s(dateeee[3]);
											curent_zi=DateToStringMySQL(compara);
											curent_ora=dateeee[1];
											TimeSpan timp_actual= DateTime.Parse(DateToStringMySQL(compara)+" "+dateeee[1]).Subtract(baza_timp);
											curent_timp=timp_actual.TotalSeconds;
											curent_viteza=Double.Parse(dateeee[4]);
											curent_directie=(dateeee[5].IndexOf("~") > 0) ? Double.Parse(dateeee[5].Substring(0,dateeee[5].IndexOf("~"))):Double.Parse(dateeee[5]);

											// A stopped row is not stored. It only moves
											// last_stationare forward, so stopped rows at 1060 and
											// 1300 after last at 1000 leave 300.
											if(curent_viteza==0 && totalsec_durata > 900)
											{
												last_stationare=curent_timp-last_timp;
												
											}
											else
											{
												// The first moving row after last becomes the
												// candidate, and the state moves to 2.
												temp_latitude=curent_latitude;
												temp_longitude=curent_longitude;
												temp_zi=curent_zi;
												temp_ora=curent_ora;
												temp_timp=curent_timp;
												temp_viteza=curent_viteza;
												temp_directie=curent_directie;

												stare=2;
											} 
										
											break;
										}
										case 2:
										{
											curent_latitude=ll_s(dateeee[2]);
											curent_longitude=ll_s(dateeee[3]);
											curent_zi=DateToStringMySQL(compara);
											curent_ora=dateeee[1];
											TimeSpan timp_actual= DateTime.Parse(DateToStringMySQL(compara)+" "+dateeee[1]).Subtract(baza_timp);
											curent_timp=timp_actual.TotalSeconds;
											curent_viteza=Double.Parse(dateeee[4]);
											curent_directie=(dateeee[5].IndexOf("~") > 0) ? Double.Parse(dateeee[5].Substring(0,dateeee[5].IndexOf("~"))):Double.Parse(dateeee[5]);

											if(curent_viteza==0 && totalsec_durata > 900)
											{
												// This measures the stop at the candidate, counted
												// from the candidate's own time.
												temp_stationare=curent_timp-temp_timp;
											}
											else
											{
												// A, B and C define the line through last and temp
												// as A*lat + B*lon + C = 0, and d is the
												// perpendicular distance of curent from it.
												Double A=temp_longitude-last_longitude;
												Double B=-(temp_latitude-last_latitude);
												Double C=last_longitude*(temp_latitude-last_latitude)-last_latitude*(temp_longitude-last_longitude);

												Double d=Math.Abs(A*curent_latitude+B*curent_longitude+C)/Math.Sqrt(A*A+B*B);

												// r is the straight distance from last to curent. u
												// is that distance projected onto the last→temp
												// line.
												Double r=Math.Sqrt((curent_latitude-last_latitude)*(curent_latitude-last_latitude)+(curent_longitude-last_longitude)*(curent_longitude-last_longitude));
												Double u=Math.Sqrt(r*r-d*d);

												// The candidate is dropped in favour of curent when
												// curent stays close to the line and projects beyond
												// temp. Example: last (0,0), temp (0,10), curent
												// (1,20) gives d = 1 and u = 20, which is more than
												// the segment length of 10. When last equals temp, d
												// is NaN and the test fails.
												if(d <= abatere_limita && temp_stationare <= stationare_limita && Math.Sqrt(A*A+B*B)<u && totalsec_durata > 900 && nr_points > 1500)
												{
													temp_latitude=curent_latitude;
													temp_longitude=curent_longitude;
													temp_zi=curent_zi;
													temp_ora=curent_ora;
													temp_timp=curent_timp;
													temp_viteza=curent_viteza;
													temp_directie=curent_directie;
													temp_stationare=0;
												}
												else
												{
													// A zero-speed anchor becomes Firma5 if its stop
													// exceeds stationare_limita, otherwise Firma6. A
													// moving anchor becomes Firma4 with its recorded
													// speed.
													if(last_stationare > 0)
													{
														if(last_stationare > stationare_limita)
														{
															rrr+="<Firma5><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma5>";
														}
														else
														{
															rrr+="<Firma6><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma6>";
														}
													}
													else
													{
														rrr+="<Firma4><time>"+last_timp+"</time><viteza>"+last_viteza+"</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma4>";
													}


													// After emitting, the candidate becomes the anchor,
													// carrying its stop time with it, and curent becomes
													// the new candidate.
													last_latitude=temp_latitude;
													last_longitude=temp_longitude;
													last_zi=temp_zi;
													last_ora=temp_ora;
													last_timp=temp_timp;
													last_stationare=temp_stationare;
													last_viteza=temp_viteza;
													last_directie=temp_directie;

													temp_latitude=curent_latitude;
													temp_longitude=curent_longitude;
													temp_zi=curent_zi;
													temp_ora=curent_ora;
													temp_timp=curent_timp;
													temp_viteza=curent_viteza;
													temp_directie=curent_directie;
													temp_stationare=0;
												}
											}
											break;
										}
									}
								}
							}
							sr.Close();
						}
					}
					// Step one day forward while keeping dela's time of day. Only the date matters
					// for the loop test and for the file path.
					compara=compara.AddDays(1);
				}	
				// Flush the points still held when the files end. State 1 emits only last.
				if(stare==1)
				{
					if(last_stationare > 0)
					{
						if(last_stationare > stationare_limita)
						{
							rrr+="<Firma5><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma5>";
						}
						else
						{
							rrr+="<Firma6><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma6>";
						}
					}
					else
					{
						rrr+="<Firma4><time>"+last_timp+"</time><viteza>"+last_viteza+"</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma4>";
					}
				}
				// State 2 emits last and then temp, using the same Firma5, Firma6 and Firma4 rule
				// for each.
				if(stare==2)
				{
					if(last_stationare > 0)
					{
						if(last_stationare > stationare_limita)
						{
							rrr+="<Firma5><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma5>";
						}
						else
						{
							rrr+="<Firma6><time>"+last_timp+"</time><viteza>0</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma6>";
						}		
					}
					else
					{
						rrr+="<Firma4><time>"+last_timp+"</time><viteza>"+last_viteza+"</viteza><durata>"+last_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+last_zi+"</zi><ora>"+last_ora+"</ora><X>0</X><Y>0</Y><lat>"+last_latitude+"</lat><lon>"+last_longitude+"</lon></Firma4>";
					}
					if(temp_stationare > 0)
					{
						if(temp_stationare > stationare_limita)
						{
							rrr+="<Firma5><time>"+temp_timp+"</time><viteza>0</viteza><durata>"+temp_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+temp_zi+"</zi><ora>"+temp_ora+"</ora><X>0</X><Y>0</Y><lat>"+temp_latitude+"</lat><lon>"+temp_longitude+"</lon></Firma5>";
						}
						else
						{
							rrr+="<Firma6><time>"+temp_timp+"</time><viteza>0</viteza><durata>"+temp_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+temp_zi+"</zi><ora>"+temp_ora+"</ora><X>0</X><Y>0</Y><lat>"+temp_latitude+"</lat><lon>"+temp_longitude+"</lon></Firma6>";
						}
					}
					else
					{
						rrr+="<Firma4><time>"+temp_timp+"</time><viteza>"+temp_viteza+"</viteza><durata>"+temp_stationare+"</durata><Nume>"+masini[i]+"</Nume><zi>"+temp_zi+"</zi><ora>"+temp_ora+"</ora><X>0</X><Y>0</Y><lat>"+temp_latitude+"</lat><lon>"+temp_longitude+"</lon></Firma4>";
					}
				}
				
				}
			// With an empty masini or no matching rows, the result is just the empty root.
			rrr+="</Firme></Data>";
			return rrr;
		}

		/// <summary>
		/// Returns the seconds between the parsed date and 1970-01-01 00:00:00 with no time zone
		/// adjustment. A string that parses to 1970-01-02 00:00:00 gives 86400.
		/// </summary>
		internal double unixtimestamp(string datamysql)
		{
			DateTime dt = StringMySQLToDateTime(datamysql);
			TimeSpan diff=dt.Subtract(new DateTime(1970,1,1,0,0,0)); 
			return diff.TotalSeconds;
		}
	}
}
