/*
 * Builds a vehicle trip sheet for one car over the period from dela to panala, from per-day
 * tab-separated files under conflicte/zile/year/month/day/temp in the working directory. Stops are
 * read from pozitii_stationari.txt into the points_list grid, labelled with the nearest client
 * from clienti.txt, sorted, and then merged pairwise according to the checked options. The gaps
 * before, between and after the stops become trip segments whose distance, movement, stop and
 * unavailable time are summed from raport_deplasare.txt. The result is two strings: one
 * tab-separated line per segment, and a totals line. Time and date conversion, distance and the
 * sensor lookup are delegated to parinte.
 */
namespace SELNODEX
{
	using System;
	using System.IO;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Net.Sockets;

	using Joaqs.UI;
	

	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Returns rez[0] with one line per trip segment and rez[1] with the totals; it also leaves
		/// the merged stops in points_list, whose column layout the later steps rely on: 0 car, 1
		/// start, 2 end, 3 zone, 4 PDI, 5 street, 6 empty, 7 duration in seconds, 8 "x;y"
		/// coordinates, 9 client label, 10 address.
		/// </summary>
		private string[] FoaieDeParcurs(string car, string dela, string panala)
			{
				// Both entries start empty, so when there are no stops and dela is not before
				// panala, rez[0] is returned as "".
				string[] rez = {"",""};
				points_list.Items.Clear();
				// Registers text sorting for all eleven columns, starting unsorted on column 0.
				this.rap_sortMgr1 = new ListViewSortManager(points_list, new Type[] {
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
														  typeof(ListViewTextSort),
																			  }, 0,  SortOrder.None);
				DateTime j1=new DateTime();
				j1=parinte.StringMySQLToDateTime(dela);
				// Collects the days whose day file is missing, one per line; it starts with a
				// newline, so it is trimmed before any length check.
				string linie="\n";
							
				// Compares the midnight of j1 with panala, so every calendar day touched by the
				// period is visited even though j1 keeps dela's time of day.
				for(;parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " 00:00:00") <= parinte.StringMySQLToDateTime(panala);j1=j1.AddDays(1))
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"pozitii_stationari.txt"))
					{
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"pozitii_stationari.txt");
						string line;
						// Each line is one stop; fields 3 and 4 are its start and end times of
						// day, 5 and 6 its position, 7 its duration, 8 to 10 the zone, PDI and
						// street texts, and 11 an optional address.
						while ((line=sr.ReadLine())!=null)
						{
							string[] split={"\t"};
							string[] linie_masina=line.Split(split[0].ToCharArray());	
							// Keeps a stop that overlaps the period (it ends at or after dela and
							// starts at or before panala) and whose car id equals car once dashes
							// and letter case are ignored. The parsing here is unguarded, so a
							// short or non-numeric line stops the method with an exception.
							if(System.DateTime.Parse(parinte.DateToStringMySQL(j1) + " " + linie_masina[4] ) >= parinte.StringMySQLToDateTime(dela) && System.DateTime.Parse(parinte.DateToStringMySQL(j1) + " " + linie_masina[3]) <= parinte.StringMySQLToDateTime(panala) && linie_masina[1].Replace("-","").ToLower()==car.Replace("-","").ToLower())
							{
								// determin cel mai apropiat client
								double dis_min=10000000;
								// no_client stays true unless some client's radius and minimum
								// stay both fit; cs becomes the label shown in column 9.
								string nume_client="";
								bool no_client=true;
								string cs="";
								// The whole client file is read again for each kept stop.
								StreamReader s_clienti=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti.txt");	
								string l_clienti;			
								while ((l_clienti=s_clienti.ReadLine())!=null)
								{
									string[] split_c={"\t"};
									string[] linie_client=l_clienti.Split(split_c[0].ToCharArray());	
									double [] pozitie_client_c=new double[2];
									// Client fields 9 and 10 hold its position, field 5 its radius
									// and field 6 the minimum stop duration needed to count as a
									// visit.
									pozitie_client_c[0]=double.Parse(linie_client[9]);
									pozitie_client_c[1]=double.Parse(linie_client[10]);
									double dis=parinte.dis_2p(pozitie_client_c[0],pozitie_client_c[1],double.Parse(linie_masina[5]),double.Parse(linie_masina[6]));
									// Tracks the nearest client, used only when no client matches
									// by radius.
									if(dis<dis_min)
									{
										dis_min=dis;
										nume_client=linie_client[0];
									}
									// For example, a client with radius 200 and minimum 300
									// matches a stop 150 away whose field 7 is 600. When several
									// clients match, the last one in the file wins, because cs is
									// overwritten.
									if(dis<=int.Parse(linie_client[5]) && int.Parse(linie_client[6])<=int.Parse(linie_masina[7]))
									{
										no_client=false;
										cs="Client: "+linie_client[0];
									}
								}
								s_clienti.Close();
								if(no_client)
								{
									// With no matching client, the nearest one is named only if it
									// is closer than 100; a distance of 73.6 gives "CMAC:
									// 74(name)".
									if(dis_min<100)
										cs="CMAC: "+Math.Round((decimal)dis_min,0).ToString()+"("+nume_client+")";
									else
										cs="";
								}	

								// The start and end columns join the stop's date field with its
								// times, so later steps can parse them as full date-times; column
								// 10 is "" when the line has no eleventh field.
								points_list.Items.Add(new System.Windows.Forms.ListViewItem(new string[]{car, linie_masina[0]+" "+linie_masina[3], linie_masina[0]+" "+linie_masina[4], linie_masina[8], linie_masina[9], linie_masina[10],"",linie_masina[7],linie_masina[5]+";"+linie_masina[6] , cs,(linie_masina.Length > 11) ? linie_masina[11]:"" }));
							}											
						}
						sr.Close();
					}
					else
					{
						linie=linie+parinte.DateToString(j1)+"\n";
					}
				}

				// Orders the rows by car text followed by start text, swapping the text of every
				// column in place. Text order matches time order only while the start texts share
				// one fixed-width date-time format.
				string tmp="";
				//sortez dupa data
				for (int i=0;i<points_list.Items.Count;i++)
					for (int j=i+1;j<points_list.Items.Count;j++)
						if ((points_list.Items[j].SubItems[0].Text+points_list.Items[j].SubItems[1].Text).CompareTo(points_list.Items[i].SubItems[0].Text+points_list.Items[i].SubItems[1].Text)<0)
							for (int k=0;k<points_list.Columns.Count;k++)
							{
								tmp=points_list.Items[i].SubItems[k].Text;
								points_list.Items[i].SubItems[k].Text=points_list.Items[j].SubItems[k].Text;
								points_list.Items[j].SubItems[k].Text=tmp;
							}

				// Address merge: two consecutive stops of the same car are joined when their
				// addresses have the same text before the last " la " and both distances after it
				// are within dist_adresa.
				if(cb_adresa.Checked)
				{
					decimal dist_a1=0,dist_a2=0;
					string a1="",a2="";
					int jj=0;
					int l=1;
					// After each merge the scan restarts at the merged row (jj), so one stop can
					// absorb several followers. The loop ends when a full pass merges nothing.
					while(l==1)
					{
						l=0;
						// " la " must appear after position 0 in both address texts, otherwise the
						// pair is skipped.
						for(int i=jj;i<points_list.Items.Count-1;i++)
						{
							// daca s au obtinut adresele si sunt pe strazi proximitatea cerura
							if((points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text) && points_list.Items[i].SubItems[10].Text.IndexOf(" la ")>0 && points_list.Items[i+1].SubItems[10].Text.IndexOf(" la ")>0)
							{
								try
								{
									// For example, "Street X la 15m" gives the prefix "Street X",
									// and the text after " la " with "m" removed parses to 15.
									a1=points_list.Items[i].SubItems[10].Text.Substring(0,points_list.Items[i].SubItems[10].Text.LastIndexOf(" la "));
									a2=points_list.Items[i+1].SubItems[10].Text.Substring(0,points_list.Items[i+1].SubItems[10].Text.LastIndexOf(" la "));
									if(a1==a2)
									{
										dist_a1=decimal.Parse(points_list.Items[i].SubItems[10].Text.Substring(points_list.Items[i].SubItems[10].Text.LastIndexOf(" la ")+4).Replace("m",""));
										dist_a2=decimal.Parse(points_list.Items[i+1].SubItems[10].Text.Substring(points_list.Items[i+1].SubItems[10].Text.LastIndexOf(" la ")+4).Replace("m",""));
										if(dist_a1<=this.dist_adresa.Value && dist_a2<=dist_adresa.Value)
										{
											// A parse failure on either distance throws into the
											// empty catch below, which just skips this pair.
											jj=i;
											l=1;
											// combin cele doua stationari
											points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
											// Merging keeps row i, moves its end to row i+1's end,
											// recomputes column 7 as end minus start in seconds,
											// and deletes row i+1. Every merge step below follows
											// this same pattern.
											points_list.Items[i].SubItems[7].Text=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text)).TotalSeconds.ToString();
											points_list.Items.RemoveAt(i+1);
											// Breaking here matters: the row indexes shifted after
											// RemoveAt, so the scan starts again from jj.
											break;
										}
									}
						
								}catch{}
							}
						}
					}
				}
				// Short-move merge: consecutive stops of the same car are joined when the gap from
				// the first's end to the next one's start is shorter than timp_depls seconds; for
				// example, with a threshold of 120, a 90-second gap merges.
				if(cb_depls.Checked)
				{
					int jj=0;
					int l=1;
					while(l==1)
					{
						l=0;
						for(int i=jj;i<points_list.Items.Count-1;i++)
						{
							// un prag intre doua stationari consecutive
							if((points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text) && (parinte.StringMySQLToDateTime(points_list.Items[i+1].SubItems[1].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text)).TotalSeconds < (double) timp_depls.Value))
							{
								// Unlike the other merge steps, this one has no try, so an
								// unparsable start or end text throws out of the method.
								jj=i;
								l=1;
								// combin cele doua stationari
								points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
								points_list.Items[i].SubItems[7].Text=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text)).TotalSeconds.ToString();
								points_list.Items.RemoveAt(i+1);
								
								break;
							}
						}
					}
				}
				// Close-stop merge: consecutive stops of the same car are joined when their
				// column-8 positions are closer than dist_ld by parinte.dis_2p.
				if(cb_distld.Checked)
				{
					string[] coord_stat_1=null;
					string[] coord_stat_2=null;
					
					int jj=0;
					int l=1;
					while(l==1)
					{
						l=0;
						for(int i=jj;i<points_list.Items.Count-1;i++)
						{
							if((points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text))
							{
								try
								{
						
									// Column 8 holds "x;y" as built when the row was added; a
									// missing part or a parse error is swallowed by the catch, and
									// the pair stays separate.
									coord_stat_1=points_list.Items[i].SubItems[8].Text.Split(';');
									coord_stat_2=points_list.Items[i+1].SubItems[8].Text.Split(';');
									if(parinte.dis_2p(double.Parse(coord_stat_1[0]),double.Parse(coord_stat_1[1]),double.Parse(coord_stat_2[0]),double.Parse(coord_stat_2[1])) < (double) dist_ld.Value)
									{
										jj=i;
										l=1;
										// combin cele doua stationari
										points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
										points_list.Items[i].SubItems[7].Text=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text)).TotalSeconds.ToString();
										points_list.Items.RemoveAt(i+1);
										break;
									}
								}
								catch
								{}

							}
						}
					}
				}

				// Trip merge: parinte.supra_consum is asked about the stretch between one stop's
				// end and the next one's start, and the two stops are joined when its value 3 is
				// below dist_parcursa (cb_distp) or its value 4 is below vit_med (cb_vitm).
				if(cb_distp.Checked || cb_vitm.Checked)
				{
				// calculez distanta parcursa si km/h intre doua stationari distincte
					int jj=0,parc=1;
					double [] consum;
					while(parc==1)
					{
						parc=0;
						for(int i=jj;i<points_list.Items.Count-1;i++)
						{
							if((points_list.Items[i].SubItems[0].Text==points_list.Items[i+1].SubItems[0].Text))
							{
								try
								{
						
									consum=parinte.supra_consum(points_list.Items[i].SubItems[0].Text,points_list.Items[i].SubItems[2].Text,points_list.Items[i+1].SubItems[1].Text);
									// Either checked condition alone is enough to merge; if
									// supra_consum throws or returns a shorter array, the pair is
									// skipped.
									if((cb_distp.Checked && consum[3]<(double) dist_parcursa.Value) || (cb_vitm.Checked && consum[4]<(double) vit_med.Value))
									{
										jj=i;
										parc=1;
										// combin cele doua stationari
										points_list.Items[i].SubItems[2].Text=points_list.Items[i+1].SubItems[2].Text;
										points_list.Items[i].SubItems[7].Text=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text)).TotalSeconds.ToString();
										points_list.Items.RemoveAt(i+1);
										break;
									}
								}
								catch
								{}

							}
						}
					}
				}
				// Warns about days without a stops file before the segments are built. Missing
				// days found by the segment loops below are added to linie after this, so they
				// appear only in rez[1].
				if(linie.Trim('\n').Length>6) MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+linie);
				// The _t values are totals over all segments. dist_p is a segment's distance,
				// converted to km by dividing by 1000; dist_preluata is a segment's movement
				// seconds, opr its stop seconds, indf its unavailable seconds; dist_preluata_pc
				// sums the time spent in the listed stops.
				double dist_p=0,dist_p_t=0,opr=0,opr_t=0,dist_preluata=0,dist_preluata_t=0,dist_preluata_pc=0,indf=0,indf_t=0,durata_td=0;
				string adr1="",adr2="";
				int [] sursa=null;
				{
					// Segments run between the stops: dela to the first stop's start, each stop's
					// end to the next stop's start, and the last stop's end to panala.
					DateTime data1=parinte.StringMySQLToDateTime(dela),data2=parinte.StringMySQLToDateTime(panala), j2=new DateTime(), j3=new DateTime();
					// With no stops, the whole period is one segment with "-" as both addresses.
					if(points_list.Items.Count==0)
					{
						data1=parinte.StringMySQLToDateTime(dela);
						data2=parinte.StringMySQLToDateTime(panala);

						j1=data1;
						adr1="-";
						adr2="-";
						dist_p=0;
						dist_preluata=0;
						opr=0;
						indf=0;
						if(data1<data2)
						{
							// This for has no braces, so its body is only the following if/else;
							// the totals and the rez line after it run once per segment.
							for(;System.DateTime.Parse( parinte.DateToStringMySQL(j1) + " 00:00:00") <= data2;j1=j1.AddDays(1))
							
							if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
							{
								StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
								string line;
								while ((line=sr.ReadLine())!=null)
								{
									string[] split={"\t"};
									string[] linie_masina=line.Split(split[0].ToCharArray());
									// The end time "24:00:00" becomes "23:59:59" so it parses as a
									// time of the same day; the changed value is also what
									// TimeToSeconds uses for the record length below.
									linie_masina[5]=linie_masina[5].Replace("24:00:00","23:59:59");
									// Clips each record to the segment: j2 is the later of the
									// record's start and data1, j3 the earlier of its end and
									// data2, and records that do not overlap give j2 >= j3 and are
									// ignored.
									j2=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[4] ),data1);
									j3=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[5] ),data2);
									if(linie_masina[1].Replace("-","").ToLower()==car.Replace("-","").ToLower() && j2<j3)
									{
										if(linie_masina[2].ToLower()=="deplasare")
										{
											// The record's distance is prorated by the clipped
											// share of its length. For example, a 10:00 to 11:00
											// record of 6000 with a segment starting at 10:30 adds
											// 1800/3600*6000 = 3000, which is 3 after the division
											// by 1000.
											dist_p+=(j3.Subtract(j2)).TotalSeconds/(parinte.TimeToSeconds(linie_masina[5])-parinte.TimeToSeconds(linie_masina[4]))*double.Parse(linie_masina[6]);
											dist_preluata+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="oprire")
										{
											opr+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="indisponibil")
										{
											indf+=j3.Subtract(j2).TotalSeconds;
										}
										else
										{
										}

									}															
								}
								sr.Close();
							}
							else
							{
								linie=linie+parinte.DateToString(j1)+"\n";
							}
							// Distances are summed in the file's units and divided by 1000 only
							// after all days of the segment are read.
							dist_p/=1000;
							dist_p_t+=dist_p;
							opr_t+=opr;
							indf_t+=indf;
							dist_preluata_t+=dist_preluata;
							durata_td+=data2.Subtract(data1).TotalSeconds;
							dist_preluata_pc=0;

							// Line layout: start, address, end, address, km, running km, stop
							// time, then stop~other~movement~total time joined by "~". Other time
							// is the segment length minus stop and movement time, so unavailable
							// time falls into it; decimal points are written as commas.
							rez[0]=parinte.DateTimeToStringMySQL(data1)+"\t"+adr1+"\t"+parinte.DateTimeToStringMySQL(data2)+"\t"+adr2+"\t"+dist_p.ToString().Replace(".",",")+"\t"+dist_p_t.ToString().Replace(".",",")+"\t"+parinte.s_to_t(dist_preluata_pc)+"\t"+parinte.s_to_t(opr)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds-opr-dist_preluata)+"~"+parinte.s_to_t(dist_preluata)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds)+"\n";
						}
					}
					else
					{
						// With stops, the first segment runs from dela to the first stop's start
						// and ends at that stop's address.
						data1=parinte.StringMySQLToDateTime(dela);
						data2=parinte.StringMySQLToDateTime(points_list.Items[0].SubItems[1].Text);

						j1=data1;
						adr1="-";
						// The address column wins when present; otherwise the zone, PDI and street
						// texts are joined by "<br>". The client label from column 9 is appended
						// in both cases.
						if(points_list.Items[0].SubItems[10].Text.Length > 0)
						{
							adr2=points_list.Items[0].SubItems[10].Text;
						}
						else
						{
							if (points_list.Items[0].SubItems[3].Text.Length>0) adr2="Zona: "+points_list.Items[0].SubItems[3].Text;
							if (points_list.Items[0].SubItems[4].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+"PDI: "+points_list.Items[0].SubItems[4].Text;
							if (points_list.Items[0].SubItems[5].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+"Strada: "+points_list.Items[0].SubItems[5].Text;
						}
						if (points_list.Items[0].SubItems[9].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+points_list.Items[0].SubItems[9].Text;
						dist_p=0;
						dist_preluata=0;
						opr=0; indf=0;
						if(data1<data2)
						{
							for(;System.DateTime.Parse( parinte.DateToStringMySQL(j1) + " 00:00:00") <= data2;j1=j1.AddDays(1))
							
							if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
							{
								StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
								string line;
								while ((line=sr.ReadLine())!=null)
								{
									string[] split={"\t"};
									string[] linie_masina=line.Split(split[0].ToCharArray());
									linie_masina[5]=linie_masina[5].Replace("24:00:00","23:59:59");
									j2=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[4] ),data1);
									j3=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[5] ),data2);
									if(linie_masina[1].Replace("-","").ToLower()==car.Replace("-","").ToLower() && j2<j3)
									{
										if(linie_masina[2].ToLower()=="deplasare")
										{
											dist_p+=(j3.Subtract(j2)).TotalSeconds/(parinte.TimeToSeconds(linie_masina[5])-parinte.TimeToSeconds(linie_masina[4]))*double.Parse(linie_masina[6]);
											dist_preluata+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="oprire")
										{
											opr+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="indisponibil")
										{
											indf+=j3.Subtract(j2).TotalSeconds;
										}
										else
										{
										}

									}															
								}
								sr.Close();
							}
							else
							{
								linie=linie+parinte.DateToString(j1)+"\n";
							}
							dist_p/=1000;
							dist_p_t+=dist_p;
							opr_t+=opr;
							indf_t+=indf;
							dist_preluata_t+=dist_preluata;
							durata_td+=data2.Subtract(data1).TotalSeconds;
							// The stop's column-7 seconds count toward dist_preluata_pc only when
							// the stop ends before panala.
							if(parinte.StringMySQLToDateTime(points_list.Items[0].SubItems[2].Text)<parinte.StringMySQLToDateTime(panala))
							{
								dist_preluata_pc+=double.Parse(points_list.Items[0].SubItems[7].Text);
							}
							// rez[0] is assigned rather than appended here, since this is the
							// first segment.
							rez[0]=parinte.DateTimeToStringMySQL(data1)+"\t"+adr1+"\t"+parinte.DateTimeToStringMySQL(data2)+"\t"+adr2+"\t"+dist_p.ToString().Replace(".",",")+"\t"+dist_p_t.ToString().Replace(".",",")+"\t"+parinte.s_to_t(double.Parse(points_list.Items[0].SubItems[7].Text))+"\t"+parinte.s_to_t(opr)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds-opr-dist_preluata)+"~"+parinte.s_to_t(dist_preluata)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds)+"\n";
			
					}
					else
					{
						// When the first stop starts at or before dela there is no leading
						// segment, and only the part of that stop from dela to the earlier of its
						// end and panala is counted as stop time; for example, a stop ending 30
						// minutes after dela adds 1800.
						if(parinte.StringMySQLToDateTime(points_list.Items[0].SubItems[2].Text)<parinte.StringMySQLToDateTime(panala))
						{
							dist_preluata_pc+=parinte.StringMySQLToDateTime(points_list.Items[0].SubItems[2].Text).Subtract(parinte.StringMySQLToDateTime(dela)).TotalSeconds;
						}
						else
						{
							dist_preluata_pc+=parinte.StringMySQLToDateTime(panala).Subtract(parinte.StringMySQLToDateTime(dela)).TotalSeconds;
						}
					}

						// Inner segments: from stop i-1's end to stop i's start, with stop i-1's
						// address as the origin and stop i's as the destination; segments where
						// the next stop starts no later than the previous one ends are skipped.
						for(int i=1;i<points_list.Items.Count;i++)
						{
							data1=parinte.StringMySQLToDateTime(points_list.Items[i-1].SubItems[2].Text);
							data2=parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[1].Text);
							j1=data1;
						adr1="";
						if(points_list.Items[i-1].SubItems[10].Text.Length > 0)
						{
							adr1=points_list.Items[i-1].SubItems[10].Text;
						}
						else
						{
							if (points_list.Items[i-1].SubItems[3].Text.Length>0) adr1="Zona: "+points_list.Items[i-1].SubItems[3].Text;
							if (points_list.Items[i-1].SubItems[4].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+"PDI: "+points_list.Items[i-1].SubItems[4].Text;
							if (points_list.Items[i-1].SubItems[5].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+"Strada: "+points_list.Items[i-1].SubItems[5].Text;
						}
						if (points_list.Items[i-1].SubItems[9].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+points_list.Items[i-1].SubItems[9].Text;
						adr2="";
						if(points_list.Items[i].SubItems[10].Text.Length > 0)
						{
							adr2=points_list.Items[i].SubItems[10].Text;
						}
						else
						{
							if (points_list.Items[i].SubItems[3].Text.Length>0) adr2="Zona: "+points_list.Items[i].SubItems[3].Text;
							if (points_list.Items[i].SubItems[4].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+"PDI: "+points_list.Items[i].SubItems[4].Text;
							if (points_list.Items[i].SubItems[5].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+"Strada: "+points_list.Items[i].SubItems[5].Text;
						}
						if (points_list.Items[i].SubItems[9].Text.Length>0) adr2+=(adr2.Length>0?"<br>":"")+points_list.Items[i].SubItems[9].Text;
						dist_p=0;
						dist_preluata=0;
						opr=0; indf=0;
						if(data1<data2)
						{
							for(;System.DateTime.Parse( parinte.DateToStringMySQL(j1) + " 00:00:00") <= data2;j1=j1.AddDays(1))
							
							if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
							{
								StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
								string line;
								while ((line=sr.ReadLine())!=null)
								{
									string[] split={"\t"};
									string[] linie_masina=line.Split(split[0].ToCharArray());
									linie_masina[5]=linie_masina[5].Replace("24:00:00","23:59:59");
									j2=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[4] ),data1);
									j3=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[5] ),data2);
									if(linie_masina[1].Replace("-","").ToLower()==car.Replace("-","").ToLower() && j2<j3)
									{
										if(linie_masina[2].ToLower()=="deplasare")
										{
											dist_p+=(j3.Subtract(j2)).TotalSeconds/(parinte.TimeToSeconds(linie_masina[5])-parinte.TimeToSeconds(linie_masina[4]))*double.Parse(linie_masina[6]);
											dist_preluata+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="oprire")
										{
											opr+=j3.Subtract(j2).TotalSeconds;
										}
										else if(linie_masina[2].ToLower()=="indisponibil")
										{
											indf+=j3.Subtract(j2).TotalSeconds;
										}
										else
										{
										}

									}															
								}
								sr.Close();
							}
							else
							{
								linie=linie+parinte.DateToString(j1)+"\n";
							}
							dist_p/=1000;
							dist_p_t+=dist_p;
							opr_t+=opr;
							indf_t+=indf;
							dist_preluata_t+=dist_preluata;
							durata_td+=data2.Subtract(data1).TotalSeconds;
							// Each following stop's own duration is counted once here, with the
							// same "ends before panala" rule as for the first stop.
							if(parinte.StringMySQLToDateTime(points_list.Items[i].SubItems[2].Text)<parinte.StringMySQLToDateTime(panala))
							{
								dist_preluata_pc+=double.Parse(points_list.Items[i].SubItems[7].Text);
							}
							// Appended after the earlier lines; the stop-time column shows stop
							// i's column-7 duration.
							rez[0]=rez[0]+parinte.DateTimeToStringMySQL(data1)+"\t"+adr1+"\t"+parinte.DateTimeToStringMySQL(data2)+"\t"+adr2+"\t"+dist_p.ToString().Replace(".",",")+"\t"+dist_p_t.ToString()+"\t"+parinte.s_to_t(double.Parse(points_list.Items[i].SubItems[7].Text))+"\t"+parinte.s_to_t(opr)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds-opr-dist_preluata)+"~"+parinte.s_to_t(dist_preluata)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds)+"\n";
			
						}
					}
					// The last segment runs from the last stop's end to panala and has "-" as its
					// destination.
					data1=parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[2].Text);
					data2=parinte.StringMySQLToDateTime(panala);
					if(data1<data2)
					{
						j1=data1;
						adr1="";
						if(points_list.Items[points_list.Items.Count-1].SubItems[10].Text.Length > 0)
						{
							adr1=points_list.Items[points_list.Items.Count-1].SubItems[10].Text;
						}
						else
						{
							if (points_list.Items[points_list.Items.Count-1].SubItems[3].Text.Length>0) adr1="Zona: "+points_list.Items[points_list.Items.Count-1].SubItems[3].Text;
							if (points_list.Items[points_list.Items.Count-1].SubItems[4].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+"PDI: "+points_list.Items[points_list.Items.Count-1].SubItems[4].Text;
							if (points_list.Items[points_list.Items.Count-1].SubItems[5].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+"Strada: "+points_list.Items[points_list.Items.Count-1].SubItems[5].Text;
						}
						if (points_list.Items[points_list.Items.Count-1].SubItems[9].Text.Length>0) adr1+=(adr1.Length>0?"<br>":"")+points_list.Items[points_list.Items.Count-1].SubItems[9].Text;
						adr2="-";
						dist_p=0;
						dist_preluata=0;
						opr=0; indf=0;
						// Same day loop without braces as above: only the file check is repeated
						// per day.
						for(;System.DateTime.Parse( parinte.DateToStringMySQL(j1) + " 00:00:00") <= data2;j1=j1.AddDays(1))
							
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
						{
							StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+j1.Year.ToString()+Path.DirectorySeparatorChar+j1.Month.ToString()+Path.DirectorySeparatorChar+j1.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
							string line;
							while ((line=sr.ReadLine())!=null)
							{
								string[] split={"\t"};
								string[] linie_masina=line.Split(split[0].ToCharArray());
								linie_masina[5]=linie_masina[5].Replace("24:00:00","23:59:59");
								j2=parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[4] ),data1);
								j3=parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(j1) + " " + linie_masina[5] ),data2);
								if(linie_masina[1].Replace("-","").ToLower()==car.Replace("-","").ToLower() && j2<j3)
								{
									if(linie_masina[2].ToLower()=="deplasare")
									{
										dist_p+=(j3.Subtract(j2)).TotalSeconds/(parinte.TimeToSeconds(linie_masina[5])-parinte.TimeToSeconds(linie_masina[4]))*double.Parse(linie_masina[6]);
										dist_preluata+=j3.Subtract(j2).TotalSeconds;
									}
									else if(linie_masina[2].ToLower()=="oprire")
									{
										opr+=j3.Subtract(j2).TotalSeconds;
									}
									else if(linie_masina[2].ToLower()=="indisponibil")
									{
										indf+=j3.Subtract(j2).TotalSeconds;
									}
									else
									{}

								}															
							}
							sr.Close();
						}
						else
						{
							linie=linie+parinte.DateToString(j1)+"\n";
						}
						dist_p/=1000;
						dist_p_t+=dist_p;
						indf_t+=indf;
						opr_t+=opr;
						dist_preluata_t+=dist_preluata;
						durata_td+=data2.Subtract(data1).TotalSeconds;
						// This last line gets no trailing newline, unlike the segment lines before
						// it.
						rez[0]=rez[0]+parinte.DateTimeToStringMySQL(data1)+"\t"+adr1+"\t"+parinte.DateTimeToStringMySQL(data2)+"\t"+adr2+"\t"+dist_p.ToString().Replace(".",",")+"\t"+dist_p_t.ToString().Replace(".",",")+"\t"+parinte.s_to_t(double.Parse(points_list.Items[points_list.Items.Count-1].SubItems[7].Text))+"\t"+parinte.s_to_t(opr)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds-opr-dist_preluata)+"~"+parinte.s_to_t(dist_preluata)+"~"+parinte.s_to_t(data2.Subtract(data1).TotalSeconds);
			
					}
					else
					{
						// When the last stop reaches panala, the part of it after its start is
						// counted as stop time, provided it started after dela.
						if(data2==parinte.StringMySQLToDateTime(panala))
						{
							if(parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[1].Text)>parinte.StringMySQLToDateTime(dela))
							{
								dist_preluata_pc+=parinte.StringMySQLToDateTime(panala).Subtract(parinte.StringMySQLToDateTime(points_list.Items[points_list.Items.Count-1].SubItems[1].Text)).TotalSeconds;
							}
						}
					}
					}
				}
				// Totals line: missing days with newlines turned into ":" (only past the same
				// six-character threshold as the warning), then the other time (total segment
				// length minus movement and stop time), the time in listed stops, movement plus
				// stop time, movement time and stop time, all in seconds.
				rez[1]=((linie.Trim('\n').Length>6)? linie.Replace("\n",":"):"")+"\t"+(durata_td-dist_preluata_t-opr_t).ToString()+"\t"+dist_preluata_pc.ToString()+"\t"+(dist_preluata_t+opr_t).ToString()+"\t"+dist_preluata_t.ToString()+"\t"+opr_t.ToString(); 
				// aremotor decides whether a sensor duration is added: when its first value is 1,
				// its second is passed to dur_senz_txt and its third picks which entry of the
				// result is appended; otherwise "-" is written.
				sursa=parinte.aremotor(car);
				if(sursa[0]==1) rez[1]+="\t"+parinte.dur_senz_txt(car,sursa[1],dela,panala)[sursa[2]].ToString();
				else rez[1]+="\t-";
				// Ends with the total km, not converted to commas, and a fixed 0 field.
				rez[1]+="\t"+dist_p_t.ToString()+"\t0";
				return rez;
			}
	}
}
