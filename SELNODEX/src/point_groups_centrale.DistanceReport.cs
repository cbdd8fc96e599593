/*
 * Builds a report of where the checked cars stopped, measured against a chosen group of points,
 * over a date range. It runs in two passes. The first pass reads each day's raport_stationari.txt
 * file and fills points_list with stops that matched a point or, failing that, with the nearest
 * point. The second pass reads the matched rows back from points_list in order. For each pair of
 * consecutive stops it sums the raport_deplasare.txt distances between them and writes an HTML
 * table. That table is shown together with points_list and points_car in a help2 window.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;

#pragma warning disable 108


namespace SELNODEX
{
	public partial class point_groups_centrale : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs only when a group is selected, at least one car is checked and From is not after
		/// To; each failed check shows a message and stops.
		/// </summary>
		private void xpButton44_Click(object sender, System.EventArgs e)
		{			
			if(points_group.Text.Length<1)
			{
				MessageBox.Show("There is no group of points selected!");
			}
			else if(points_car.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
			}
			else if(points_from.Value>points_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
			}
			else
			{
				points_list.Items.Clear();
				// A new sort manager is built on every run so that the refilled list sorts as
				// text, starting unsorted on column 0.
				this.rap_sortMgr1 = new ListViewSortManager(this.points_list, 
					new Type[] { typeof(ListViewTextSort) , typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), 
							   typeof(ListViewTextSort), typeof(ListViewTextSort)},0,SortOrder.None);
			
				DateTime dat_curenta=new DateTime();
				dat_curenta=points_from.Value;
				string zile_lipsa="\n";
				// Each day is compared at midnight against To, so the start and end days are both
				// visited whatever their time of day. For example, From 5 Mar 14:00 and To 7 Mar
				// 09:00 visits days 5, 6 and 7.
				while(DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" 00:00:00")<=points_to.Value)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dat_curenta.Year.ToString()+Path.DirectorySeparatorChar+dat_curenta.Month.ToString()+Path.DirectorySeparatorChar+dat_curenta.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_stationari.txt"))
					{
						StreamReader clts = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dat_curenta.Year.ToString()+Path.DirectorySeparatorChar+dat_curenta.Month.ToString()+Path.DirectorySeparatorChar+dat_curenta.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_stationari.txt");
						string inputS= null;
						while ((inputS = clts.ReadLine()) != null)
						{
							// Fields are tab-separated. Column 1 is the car and columns 3 and 4
							// are the times of day. Columns 5 and 6 are the coordinates given to
							// dis_2p, and column 7 is checked against each point's threshold.
							string[] row=inputS.Split('	');
							// A stop counts only when both its start and its end, joined with the
							// current day's date, lie inside From..To.
							if(DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" "+row[3])>=points_from.Value && DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" "+row[4])<=points_to.Value)
							{
							int incar=0;
							bool v=true;
							// Clearing v after the first matching car ends the search, so a stop
							// is recorded at most once.
							while(incar<points_car.CheckedItems.Count && v)
							{
								if(row[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text.Replace("-","").ToLower())
								{
									// The large starting value lets the first point read become
									// the nearest. If the group file has no lines, the fallback
									// row shows 10000000 with an empty name.
									double punct_apropiat=10000000;
									string numepunct="";
									v=false;
									bool xx=true;
									StreamReader cltsp = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"points"+Path.DirectorySeparatorChar+"central_points"+Path.DirectorySeparatorChar+points_group.Text+".txt");
									string inputSp= null;
									while ((inputSp = cltsp.ReadLine()) != null)
									{
										string[] rowp=inputSp.Split('	');
										// Each group line supplies its name in column 0 and x/y in
										// columns 3 and 4, with column 1 passed along to the
										// conversion.
										double[] latlon=parinte.latlon_from_xy(double.Parse(rowp[3]),double.Parse(rowp[4]),rowp[1]);
										double dist=parinte.dis_2p(latlon[0],latlon[1],double.Parse(row[5]),double.Parse(row[6]));

										if(dist<punct_apropiat)
										{
											punct_apropiat=dist;
											numepunct=rowp[0];
										}

										// A match needs the distance within the point's column 5
										// and the point's column 6 not above the stop's column 7.
										// The stop is added once for every point it matches.
										if(dist<=Int32.Parse(rowp[5]) && Int32.Parse(rowp[6])<=Int32.Parse(row[7]))
										{
											xx=false;
											// Column 4 holds "car: id([date start...date
											// end]=duration{x,y})". The second pass parses the
											// car, the times and the duration back out of this
											// text.
											points_list.Items.Add(new ListViewItem(new string[]{rowp[0],rowp[1],rowp[2],"1",points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text+": "+row[0]+"(["+parinte.DateToStringMySQL(dat_curenta)+" "+row[3]+"..."+parinte.DateToStringMySQL(dat_curenta)+" "+row[4]+"]="+row[2]+"{"+row[5]+","+row[6]+"})"}));
										}

									}
									cltsp.Close();

									// A stop that matched no point is still listed, with its
									// rounded nearest distance and point name, and with "-" in
									// columns 1 to 3.
									if(xx)
									{
										points_list.Items.Add(new ListViewItem(new string[]{Math.Round((decimal)punct_apropiat,0).ToString()+"("+numepunct+")","-","-","-",points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text+": "+row[0]+"(["+parinte.DateToStringMySQL(dat_curenta)+" "+row[3]+"..."+parinte.DateToStringMySQL(dat_curenta)+" "+row[4]+"]="+row[2]+"{"+row[5]+","+row[6]+"})"}));
									}
								}

								incar++;
							}
							}
						}
						clts.Close();



					}
					else
					{
						zile_lipsa+=parinte.DateToString(dat_curenta)+"\n";
					}
					dat_curenta=dat_curenta.AddDays(1);
				}
				// An empty list is just "\n", so it trims to nothing and the warning about missing
				// days is not shown.
				if(zile_lipsa.Trim('\n').Length>6)MessageBox.Show("Nu aveti back-up-ul facut sau nu aveti generate conflictele pentru zilele:\n"+zile_lipsa);



				string masina="";
				double totalkm=0;
				double nr_km=0;
				
				//raportam detaliat
				string buffer="<html><body>";
				DateTime ultima_calatorie=new DateTime();
				DateTime urmatoarea_calatorie=new DateTime();
				for(int incar=0;incar<points_car.CheckedItems.Count;incar++)
				{
					masina="";
					totalkm=0;
						
					for (int inlist=0;inlist<points_list.Items.Count;inlist++)
					{
						// Rows are assigned to the car by the text before the first ':' in column
						// 4, ignoring hyphens and case, as in the first pass.
						if(points_list.Items[inlist].SubItems[4].Text.Substring(0,points_list.Items[inlist].SubItems[4].Text.IndexOf(":")).Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text.Replace("-","").ToLower())
						{
							// Nearest-point rows, whose columns 1 to 3 are all "-", are left out
							// of the table and the distance chain.
							if(points_list.Items[inlist].SubItems[1].Text!="-" || points_list.Items[inlist].SubItems[2].Text!="-" || points_list.Items[inlist].SubItems[3].Text!="-")
							{
								// masina marks whether this car's table has been opened. The first
								// matched stop writes the header and a row with zero distances.
								if(masina=="" )
								{
									
									masina=points_list.Items[inlist].SubItems[0].Text+"	0\n";
									buffer+="<b><font color='ff0000'>"+points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text+"</font></b><br><table border='1'><tr><th>"+setpagelang("Punct",index_limbaj)+"</th><th>"+setpagelang("Durata stationare",index_limbaj)+"</th><th>"+setpagelang("Distanta fata de punctul anterior",index_limbaj)+"</th><th>"+setpagelang("Distanta cumulata",index_limbaj)+"</th><th>"+setpagelang("Observatii",index_limbaj)+"</th></tr><tr><td>"+points_list.Items[inlist].SubItems[0].Text+"</td><td>"+points_list.Items[inlist].SubItems[4].Text.Substring(points_list.Items[inlist].SubItems[4].Text.IndexOf("=")+1).Replace(")","")+"</td><td>0</td><td>0</td><td>-</td></tr>";
									// After the '[' the code takes 41 characters, which are two
									// 19-character timestamps joined by "...". Index 1 is the end
									// time of the stop.
									ultima_calatorie=DateTime.Parse(points_list.Items[inlist].SubItems[4].Text.Substring(points_list.Items[inlist].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","	").Split('	')[1]);
				
								}
								else
								{
									
									// The next stop's start time closes the travel window that
									// began at the previous stop's end.
									urmatoarea_calatorie=DateTime.Parse(points_list.Items[inlist].SubItems[4].Text.Substring(points_list.Items[inlist].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","	").Split('	')[0]);
									dat_curenta=ultima_calatorie;
									zile_lipsa="\n";
									nr_km=0;
									while(DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" 00:00:00")<=urmatoarea_calatorie)
									{
										if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dat_curenta.Year.ToString()+Path.DirectorySeparatorChar+dat_curenta.Month.ToString()+Path.DirectorySeparatorChar+dat_curenta.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt"))
										{
											StreamReader clts = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+dat_curenta.Year.ToString()+Path.DirectorySeparatorChar+dat_curenta.Month.ToString()+Path.DirectorySeparatorChar+dat_curenta.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_deplasare.txt");
											string inputS= null;
											while ((inputS = clts.ReadLine()) != null)
											{
												string[] row=inputS.Split('	');
												// Only "deplasare" rows for this car whose times
												// fall inside the window are summed. Column 6 holds
												// the distance for each row.
												if(row[2].ToLower()=="deplasare" && row[1].Replace("-","").ToLower()==points_car.Items[points_car.CheckedIndices[incar]].SubItems[0].Text.Replace("-","").ToLower() && DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" "+row[4])>=ultima_calatorie && DateTime.Parse(parinte.DateToStringMySQL(dat_curenta)+" "+row[5])<=urmatoarea_calatorie)
												{
													nr_km+=Double.Parse(row[6]);
												}
											}
											clts.Close();



										}
										else
										{
											zile_lipsa+=parinte.DateToString(dat_curenta)+"\n";
										}
										dat_curenta=dat_curenta.AddDays(1);

									}
									// The window moves to this stop's end so that the next pair
									// measures the next leg.
									ultima_calatorie=DateTime.Parse(points_list.Items[inlist].SubItems[4].Text.Substring(points_list.Items[inlist].SubItems[4].Text.IndexOf("[")+1).Substring(0,41).Replace("...","	").Split('	')[1]);

									// The summed values are divided by 1000 and shown as Km. For
									// example, 2500 plus 1300 gives 3.8 Km.
									nr_km=nr_km/1000;
									totalkm+=nr_km;
									// Decimal points are replaced with commas, and any days
									// missing in the window are listed in the last column, joined
									// with ':'.
									buffer+="<tr><td>"+points_list.Items[inlist].SubItems[0].Text+"</td><td>"+points_list.Items[inlist].SubItems[4].Text.Substring(points_list.Items[inlist].SubItems[4].Text.IndexOf("=")+1).Replace(")","")+
										"</td><td>"+nr_km.ToString().Replace(".",",")+" Km</td><td>"+totalkm.ToString().Replace(".",",")+" Km</td><td>"+(zile_lipsa.Trim('\n').Length>6?"Zile lipsa:"+zile_lipsa.Replace("\n",":"):"-")+"</td></tr>";
								}
							}
						}
					}



					// Because masina is set with a trailing tab and "0\n", it is non-empty only
					// when a table was opened, so only an opened table gets closed.
					if(masina.Length>2)
						buffer+="</table><br><br>";
				}
				buffer+="</body></html>";
			
				StreamWriter SW;
				// The report overwrites temp/raportare.html in the working directory before the
				// window opens it.
				SW=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raportare.html");
				SW.Write(buffer);
				SW.Flush();
				SW.Close();
			
				string url=Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raportare.html";
				// The window gets the same list and car controls and shows xpButton45, so it can
				// work on these results.
				help2 msg=new help2(url);
				msg.points_list=points_list;
				msg.points_car=points_car;
				msg.xpButton45.Visible=true;
				msg.Show();
		

			}
		}
	}
}
