/*
 * Builds three driving-regime reports for the vehicles checked in regim_cars over the regim_from
 * to regim_to range. Each report walks that range one calendar day at a time and reads
 * tab-separated log files from dated folders under the current working directory. raport_opriri
 * and raport_viteza return an HTML string. raport_acceleratie instead writes one row per vehicle
 * into lst_regim, whose double-click handler shows a summary of the selected row. The speed and
 * acceleration reports pair each in-range sample with the previous valid one and carry that
 * pairing across day boundaries.
 */
using System;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO.Ports;
namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		#region cod raport stationare
		/// <summary>
		/// Returns an HTML page with one table of stop intervals per checked vehicle, followed by a
		/// summary table. On failed validation it shows a message and returns "-". Every label
		/// passes through setpagelang with index_limbaj.
		/// </summary>
		private string raport_opriri()
		{

			// tt sums the seconds column of matching rows and total_peMasina counts them, for the
			// vehicle being processed.
			double tt=0;
			int total_peMasina=0;
			// Collects one summary row per vehicle; it is emitted only after all vehicle tables.
			string tabel="";

			string sh="<html><body><center><B>"+
				setpagelang("Raport opriri",index_limbaj)+
				"</B><br>"+
				parinte.DateTimeToStringMySQL(regim_from.Value)+
				"<-->"+
				parinte.DateTimeToStringMySQL(regim_to.Value)+
				"</center>";
			// Validation runs after the header is built, so a failed check discards that header
			// and the caller only gets "-".
			if(regim_cars.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
				return "-";
			}
			else
				if(regim_from.Value>regim_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
				return "-";
			}
			else
			{
				for(int y=0;y<regim_cars.CheckedItems.Count;y++)
				{
					// Reset per vehicle so each table total and summary row covers only that
					// vehicle.
					tt=0;
					total_peMasina=0;
					// The first column of the checked item is the vehicle label; log rows store it
					// with hyphens removed and in lower case, which the filter below reproduces.
					string masina=regim_cars.CheckedItems[y].SubItems[0].Text;
					sh=sh+"<font color=\"#ff0000\"><B>"+masina+
						"</B></font><br><table border='1'><tr><th><b>"+
						setpagelang("Interval oprire",index_limbaj)+"</b></th><th><b>"+
						setpagelang("Secunde",index_limbaj)+"</b></th><th><b>"+
						setpagelang("Durata",index_limbaj)+"</b></th></tr>";

					DateTime current=new DateTime();
					current=regim_from.Value;
					string zilefaralog="\n";
					TimeSpan diferenta=new TimeSpan(0,0,0,0,0);
					// Compares midnight of the current day with To, so every day touched by the
					// range is read: From 1 Mar 15:00 and To 3 Mar 10:00 reads 1, 2 and 3 Mar.
					// current keeps From's time of day, which is why the date is re-parsed at
					// 00:00:00.
					while(DateTime.Parse(parinte.DateToStringMySQL(current)+" 00:00:00")<=regim_to.Value)
					{
						// One raport_mers.txt per day holds rows for all vehicles, so it is reread
						// for each checked vehicle; a day without the file contributes no rows.
						if(System.IO.File.Exists(
							System.IO.Directory.GetCurrentDirectory()+
							System.IO.Path.DirectorySeparatorChar+
							"conflicte"+
							System.IO.Path.DirectorySeparatorChar+
							"zile"+
							System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
							System.IO.Path.DirectorySeparatorChar+"temp"+
							System.IO.Path.DirectorySeparatorChar+"raport_mers.txt"))
						{
							System.IO.StreamReader infile=System.IO.File.OpenText(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+
								"conflicte"+
								System.IO.Path.DirectorySeparatorChar+
								"zile"+
								System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
								System.IO.Path.DirectorySeparatorChar+"temp"+
								System.IO.Path.DirectorySeparatorChar+"raport_mers.txt");
							string line=null;
							while((line=infile.ReadLine())!=null)
							{
								// A row is kept when it belongs to this vehicle, its type in
								// column 1 is oprire or stationare in any case, and its interval
								// overlaps From..To. Overlap means the end is not before From and
								// the start is not after To, both dated on the current day. Its
								// seconds in column 7 must also be below numericUpDown1.Value.
								// Partly overlapping intervals are listed and summed whole.
								string[] parts=line.Split('\t');
								/*
								 * parts[0] are masina
								 * parts[3] este interval from
								 * parts[4] este interval to
								 * parts[7] este diferenta de timp
								 **/
								if(parts[0]==masina.Replace("-","").ToLower()&&(parts[1].ToLower()=="oprire"||parts[1].ToLower()=="stationare")&&parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(current)+" "+parts[4])>=regim_from.Value&&parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(current)+" "+parts[3])<=regim_to.Value&&decimal.Parse(parts[7])<numericUpDown1.Value)
								{
									// Each row shows the interval, the raw seconds and column 2 as
									// the duration text.
									sh=sh+"<tr><td>"+
										parinte.DateToStringMySQL(current)+" "+parts[3]+" <-> "+parinte.DateToStringMySQL(current)+" "+parts[4]+"</td><td align=\"right\">"+parts[7]+
										"</td><td align=\"right\">"+parts[2]+"</td></tr>";
									tt=tt+double.Parse(parts[7]);
									total_peMasina++;
								}
							}
							infile.Close();
						}
						else
						{
							zilefaralog+=parinte.DateToStringMySQL(current)+"\n";
						}
						current=current.AddDays(1);
					}
					// Closing row of the vehicle table: the stop count, the summed seconds and the
					// same sum formatted by parinte.s_to_t.
					sh=sh+
						"<tr><td>"+setpagelang("Total",index_limbaj)+"="+total_peMasina+" "+setpagelang("opriri",index_limbaj)+
						"</td><td align=\"right\">"+tt.ToString()+
						"</td><td align=\"right\">"+parinte.s_to_t(tt)+"</td></tr>"+
						"</table><br><br>";
					tabel += "<tr><td>"+masina+"</td><td>"+total_peMasina+"</td><td align=\"right\">"+tt.ToString()+
						"</td><td align=\"right\">"+parinte.s_to_t(tt)+"</td></tr>";
				}
				// The summary table is appended once, after all vehicle tables, and closes the
				// document.
				sh+=setpagelang("Sinteza",index_limbaj)+
				"<br><table border='1'><tr><th><b>"+
					setpagelang("Masina",index_limbaj)+"</b></th><th><b>"+
					setpagelang("Total opriri",index_limbaj)+"</b></th><th><b>"+
					setpagelang("Total secunde",index_limbaj)+"</b></th><th><b>"+
					setpagelang("Total durata",index_limbaj)+"</b></th></tr>"+tabel+
					"</table></body></html>";
				return sh;

			}

		}
		#endregion
		#region cod raport viteza
		/// <summary>
		/// Returns an HTML page where each checked vehicle gets a table of stationary time and time
		/// spent in 10-wide speed bands. The data comes from the vehicle's own per-day file
		/// date/Y/M/D/&lt;vehicle&gt;.txt. On failed validation it shows a message and returns "-".
		/// </summary>
		private string raport_viteza()
		{
			double tt=0;
			string sh="<html><body><center><B>"+
				setpagelang("Raport viteza",index_limbaj)+
				"</B><br>"+
				parinte.DateTimeToStringMySQL(regim_from.Value)+
				"<-->"+
				parinte.DateTimeToStringMySQL(regim_to.Value)+
				"</center>";
			if(regim_cars.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
				return "-";
			}
			else
				if(regim_from.Value>regim_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
				return "-";
			}
			else
			{
				for(int y = 0;y<regim_cars.CheckedItems.Count;y++)
				{
					tt=0;
					// regvit serves as a scratch table of bucket index and seconds; it is cleared
					// per vehicle so buckets never mix vehicles.
					regvit.Items.Clear();
					string masina=regim_cars.CheckedItems[y].SubItems[0].Text;
					sh=sh+"<font color=\"#ff0000\"><B>"+masina+
						"</B></font><br><table border='1'><tr><th><b>"+
						setpagelang("Interval viteza",index_limbaj)+"</b></th><th><b>"+
						setpagelang("Secunde",index_limbaj)+"</b></th><th><b>"+
						setpagelang("Durata",index_limbaj)+"</b></th></tr>";

					DateTime current=new DateTime();
					current=regim_from.Value;
					string zilefaralog="\n";
					// prevDataViteza equal to "-1" means there is no previous valid sample;
					// prevTime holds that sample's full date-time. Both are set once per vehicle,
					// not per day, so a pair can span midnight.
					string prevDataViteza="-1";
					string prevTime="";
					bool igual=true;
					TimeSpan diferenta=new TimeSpan(0,0,0,0,0);
					while(DateTime.Parse(parinte.DateToStringMySQL(current)+" 00:00:00")<=regim_to.Value)
					{
						if(System.IO.File.Exists(
							System.IO.Directory.GetCurrentDirectory()+
							System.IO.Path.DirectorySeparatorChar+
							"date"+
							System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
							System.IO.Path.DirectorySeparatorChar+masina.Replace("-","").ToLower()+".txt"))
						{
							System.IO.StreamReader infile=System.IO.File.OpenText(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+
								"date"+
								System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
								System.IO.Path.DirectorySeparatorChar+masina.Replace("-","").ToLower()+".txt");
							string line=null;
							while((line=infile.ReadLine())!=null)
							{
								string[] parts=line.Split('\t');
								// Column 1 is the time of day and column 4 the speed; only samples
								// whose time, dated on the current day, lies within From..To are
								// used.
								if(DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])>=regim_from.Value&&DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])<=regim_to.Value)
								{
									// The first usable sample only seeds the previous values; a
									// negative or unparseable speed leaves the chain empty.
									if(prevDataViteza=="-1")
									{
										try
										{
											if(double.Parse(parts[4])>=0)
											{
												prevDataViteza=parts[4];
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
											}
										}
										catch{}
									}
									else
										try
									{
										if(double.Parse(parts[4])>=0)
										{
											diferenta=(DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])).Subtract(DateTime.Parse(prevTime));
											// Gaps of one second or less, including zero or
											// negative ones, add nothing, but the current sample
											// still becomes the previous one.
											if(diferenta.TotalSeconds>1)
											{
												// When both ends of the gap have zero speed, the
												// whole gap counts as stationary time.
												if(double.Parse(parts[4])==0&&double.Parse(prevDataViteza)==0)
												{
													tt+=diferenta.TotalSeconds;
												}
												else
												{
													// Bucket index from the two endpoint speeds: their
													// sum times 3.6 over 20 equals their mean times 3.6
													// over 10. For example, speeds 10 and 12 give
													// 22*3.6/20=3.96, floor 3, printed later as the
													// 30-40 band.
													double inca=Math.Floor((double.Parse(parts[4])+double.Parse(prevDataViteza))*3.6/20);
													igual=true;
													// Linear search for an existing row with this
													// bucket; on a match the gap seconds are added to
													// its second column.
													for(int i=0;i<regvit.Items.Count;i++)
													{
														if(regvit.Items[i].SubItems[0].Text==inca.ToString())
														{
															regvit.Items[i].SubItems[1].Text=(int.Parse(regvit.Items[i].SubItems[1].Text)+diferenta.TotalSeconds).ToString();
															igual=false;
															break;
														}
													}
													// No row matched, so a new bucket row starts with
													// this gap.
													if(igual)
														regvit.Items.Add(
															new ListViewItem(new string[]{inca.ToString(),
															diferenta.TotalSeconds.ToString()}));
												}
												prevDataViteza=parts[4];
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
											}
											else
											{
												prevDataViteza=parts[4];
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
											}

										}
										else
										{
											// A negative speed breaks the chain, so the next valid
											// sample starts a fresh pair.
											prevDataViteza="-1";
											prevTime="";
										}
									}
										catch
										{
											// Any parse failure while handling a pair also resets
											// the chain.
											prevDataViteza="-1";
											prevTime="";
										}
								}
							}
							infile.Close();
						}
						else zilefaralog+=parinte.DateToStringMySQL(current)+"\n";
						current=current.AddDays(1);
					}
					string temp1="",temp2="";
					// Exchange sort of regvit rows by numeric bucket ascending, swapping both text
					// columns, so bands print from slowest to fastest.
					for(int i = 0;i<regvit.Items.Count-1;i++)
					{
						for(int j=i+1;j<regvit.Items.Count;j++)
						{
							if(double.Parse(regvit.Items[i].SubItems[0].Text)>double.Parse(regvit.Items[j].SubItems[0].Text))
							{
								temp1=regvit.Items[i].SubItems[0].Text;
								temp2=regvit.Items[i].SubItems[1].Text;
								regvit.Items[i].SubItems[0].Text=regvit.Items[j].SubItems[0].Text;
								regvit.Items[i].SubItems[1].Text=regvit.Items[j].SubItems[1].Text;
								regvit.Items[j].SubItems[0].Text=temp1;
								regvit.Items[j].SubItems[1].Text=temp2;
							}
						}
					}

					// The stationary row comes first, then one row per band.
					sh=sh+"<tr><td>"+
						setpagelang("Stationare",index_limbaj)+"</td><td align=\"right\">"+tt.ToString()+
						"</td><td align=\"right\">"+parinte.s_to_t(tt)+"</td></tr>";
					for(int i = 0;i<regvit.Items.Count;i++)
					{
						// Bucket index k is shown as k*10 to k*10+10, so 3 becomes 30-40.
						string interval=(int.Parse(regvit.Items[i].SubItems[0].Text)*10).ToString()+"-"+(int.Parse(regvit.Items[i].SubItems[0].Text)*10+10).ToString();
						sh=sh+"<tr><td>"+interval+"</td><td align=\"right\">"+regvit.Items[i].SubItems[1].Text+
							"</td><td align=\"right\">"+parinte.s_to_t(double.Parse(regvit.Items[i].SubItems[1].Text))+"</td></tr>";
					}
					sh+="</table>";
				}
				sh+="</body></html>";
				return sh;

			}
		}
		#endregion
		#region acceleratie
		/// <summary>
		/// Fills lst_regim with one row per checked vehicle describing the rate of speed change
		/// between consecutive samples. Each row holds the extreme values, the threshold counts and
		/// the sample pairs behind them. Nothing is returned; results are read from the list.
		/// </summary>
		private void raport_acceleratie()
		{
			if(regim_cars.CheckedItems.Count<1)
			{
				MessageBox.Show("There is no car checked!");
			}
			else
				if(regim_from.Value>regim_to.Value)
			{
				MessageBox.Show("\"From\" must be before \"To\"");
			}
			else
			{
				// Cleared once before the vehicle loop, so rows for all checked vehicles
				// accumulate.
				lst_regim.Items.Clear();
				for(int y = 0;y<regim_cars.CheckedItems.Count;y++)
				{
					string masina=regim_cars.CheckedItems[y].SubItems[0].Text;
					DateTime current=new DateTime();
					current=regim_from.Value;
					// Same chaining as the speed report, plus the position columns 2 and 3 of the
					// previous sample.
					string prevDataViteza="-1";
					string prevTime="";
					string prevLat="";
					string prevLon="";
					// max starts very high and is lowered with Math.Min, so it ends as the
					// smallest, most negative rate. min starts very low and is raised with
					// Math.Max, ending as the largest. If no pair qualifies they stay at 1000000
					// and -1000000.
					double max=1000000;
					double min=-1000000;
					// nrMin/sMin and nrMax/sMax count pairs below amin and above amax and sum
					// their gap seconds.
					double nrMax=0,nrMin=0;
					double sMax=0,sMin=0;
					// max_viteza and min_viteza hold the pair behind the current extreme. min_lat
					// and max_lat collect every pair past a threshold, each prefixed with ';'.
					string max_viteza="";
					string min_viteza="";
					string max_lat="";
					string min_lat="";
					TimeSpan diferenta=new TimeSpan(0,0,0,0,0);
					while(DateTime.Parse(parinte.DateToStringMySQL(current)+" 00:00:00")<=regim_to.Value)
					{
						if(System.IO.File.Exists(
							System.IO.Directory.GetCurrentDirectory()+
							System.IO.Path.DirectorySeparatorChar+"date"+	
							System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
							System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
							System.IO.Path.DirectorySeparatorChar+masina.Replace("-","").ToLower()+".txt"))
						{
							System.IO.StreamReader infile=System.IO.File.OpenText(
								System.IO.Directory.GetCurrentDirectory()+
								System.IO.Path.DirectorySeparatorChar+"date"+
								System.IO.Path.DirectorySeparatorChar+current.Year.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Month.ToString()+
								System.IO.Path.DirectorySeparatorChar+current.Day.ToString()+
								System.IO.Path.DirectorySeparatorChar+masina.Replace("-","").ToLower()+".txt");
							string line=null;
							while((line=infile.ReadLine())!=null)
							{
								string[] parts=line.Split('\t');
								if(DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])>=regim_from.Value&&DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])<=regim_to.Value)
								{
									if(prevDataViteza=="-1")
									{
										try
										{
											if(double.Parse(parts[4])>=0)
											{
												prevDataViteza=parts[4];
												prevLat=parts[2];
												prevLon=parts[3];
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
											}
										}
										catch{}
									}
									else
										try
									{
										if(double.Parse(parts[4])>=0)
										{
											diferenta=(DateTime.Parse(parinte.DateToStringMySQL(current)+" "+parts[1])).Subtract(DateTime.Parse(prevTime));
											if(diferenta.TotalSeconds>1)
											{
												// Speed change per second over the gap; for example
												// 5 to 11 in 3 s gives 2.
												double ceva=(double.Parse(parts[4])-double.Parse(prevDataViteza))/diferenta.TotalSeconds;
												max=Math.Min(max,ceva);
												// Equality after Math.Min also holds on ties, so a
												// later pair with the same extreme replaces the
												// record. Record fields, joined by '~', are:
												// previous time, speed and columns 2 and 3; then
												// current time, speed and columns 2 and 3; then gap
												// seconds.
												if(max==ceva)
													max_viteza=prevTime+"~"+prevDataViteza+"~"+prevLat+
														"~"+prevLon+"~"+parinte.DateToStringMySQL(current)+" "+
														parts[1]+"~"+parts[4]+"~"+parts[2]+"~"+parts[3]+"~"+diferenta.TotalSeconds.ToString();
												min=Math.Max(min,ceva);
												if(min==ceva)
													min_viteza=prevTime+"~"+prevDataViteza
														+"~"+prevLat+"~"+prevLon+
														"~"+parinte.DateToStringMySQL(current)+" "+parts[1]+
														"~"+parts[4]+"~"+parts[2]+"~"+parts[3]+"~"+diferenta.TotalSeconds.ToString();
												// The rate is converted to decimal to compare with
												// the amin and amax controls.
												if((decimal)ceva<amin.Value)
												{
													nrMin++;
													sMin+=diferenta.TotalSeconds;
													min_lat+=";"+prevTime+"~"+prevDataViteza+"~"+prevLat+
														"~"+prevLon+"~"+parinte.DateToStringMySQL(current)+" "+
														parts[1]+"~"+parts[4]+"~"+parts[2]+"~"+parts[3]+"~"+diferenta.TotalSeconds.ToString();
												}
												if((decimal)ceva>amax.Value)
												{
													nrMax++;
													sMax+=diferenta.TotalSeconds;
													max_lat+=";"+prevTime+"~"+prevDataViteza+"~"+prevLat+
														"~"+prevLon+"~"+parinte.DateToStringMySQL(current)+" "+
														parts[1]+"~"+parts[4]+"~"+parts[2]+"~"+parts[3]+"~"+diferenta.TotalSeconds.ToString();
												}
												// The current sample becomes the previous one only
												// after all comparisons have used the old values.
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
												prevDataViteza=parts[4];
												prevLat=parts[2];
												prevLon=parts[3];
											}
											else
											{
												prevDataViteza=parts[4];
												prevTime=parinte.DateToStringMySQL(current)+" "+parts[1];
												prevLat=parts[2];
												prevLon=parts[3];
											}

										}
										else
										{
											prevDataViteza="-1";
											prevTime="";
											prevLat="";
											prevLon="";
										}
									}
										catch
										{
											prevDataViteza="-1";
											prevTime="";
											prevLat="";
											prevLon="";
										}
								}
							}
							infile.Close();
						}
						current=current.AddDays(1);
					}
					// Column order matters because lst_regim_DoubleClick reads subitems by
					// position. Trim(';') strips the leading separator from both threshold lists.
					lst_regim.Items.Add(
						new ListViewItem(new string[]{masina,
													  Math.Round(max,3).ToString(),
													  Math.Round(min,3).ToString(),
													  nrMin.ToString(),
													  sMin.ToString(),
													  nrMax.ToString(),
													  sMax.ToString(),
													  min_lat.Trim(';') ,
													  max_lat.Trim(';'),
													  max_viteza,
													  min_viteza}));
				}
			}
		}
		#endregion
		/// <summary>
		/// Runs the acceleration report, which fills lst_regim.
		/// </summary>
		private void xpButton6_Click(object sender, System.EventArgs e)
		{
			raport_acceleratie();
		}

		/// <summary>
		/// Checks or unchecks every item in regim_cars to match checkBox7.
		/// </summary>
		private void checkBox7_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox7.Checked)
			{
				for(int i = 0;i<regim_cars.Items.Count;i++)
					regim_cars.Items[i].Checked=true;
			}
			else
			{
				for(int i = 0;i<regim_cars.Items.Count;i++)
					regim_cars.Items[i].Checked=false;
			}
		}

		/// <summary>
		/// Shows the selected row: subitem 1, the lowest rate, is labelled maximum deceleration and
		/// subitem 2 maximum acceleration. Subitems 4 and 6 are the seconds past the thresholds,
		/// and 9 and 10 the moments. The counts in 3 and 5 and the lists in 7 and 8 are not shown.
		/// </summary>
		private void lst_regim_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.lst_regim.SelectedItems.Count>0)
				MessageBox.Show("Masina:\t"+this.lst_regim.SelectedItems[0].SubItems[0].Text+
					"\r\nDeceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[1].Text+
					"\r\nAcceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[2].Text+
					"\r\nDepasire deceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[4].Text+
					" secunde\r\nDepasire acceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[6].Text+
					" secunde\r\nMoment deceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[9].Text+
					"\r\nMoment acceleratie maxima:\t"+this.lst_regim.SelectedItems[0].SubItems[10].Text);
		}
	}
}
