/*
 * Builds per-vehicle daily driving summaries, a multi-day comparison table written as HTML, and
 * speed and acceleration histograms from a vehicle's per-day data file. raport_acceleratie_zi sets
 * the regime range to the whole day in zi and calls raport_acceleratie, which fills lst_regim. It
 * then copies that list into lst_zi and merges totals from a tab-separated report file.
 * xpButton10_Click steps zi across a date range, reruns the daily report for each day, collects
 * four values per vehicle per day, and writes them to temp/accel.html, optionally as percentages
 * of a reference vehicle named in etalon. regim_acceleratie accumulates time per acceleration
 * value and per speed band into the regac and regvit lists and returns seven text summaries.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	/// <summary>
	/// Summary description for alte_rapoarte.
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds lst_zi for the day in zi. Column 0 is the name, columns 1 and 2 come from
		/// lst_regim sub-items 4 and 6, column 3 is consumption per 100 km, column 4 is distance in
		/// km, column 5 is total movement and column 6 is estimated consumption.
		/// </summary>
		private void raport_acceleratie_zi()
		{
			lst_zi.Items.Clear();

			// The range runs from 00:00:00 to 23:59:59, so the raport_acceleratie call below
			// covers exactly the calendar day held in zi.
			regim_from.Value=new DateTime(zi.Value.Year,zi.Value.Month,zi.Value.Day,0,0,0);
			regim_to.Value=new DateTime(zi.Value.Year,zi.Value.Month,zi.Value.Day,23,59,59);
			raport_acceleratie();

			// Each row gets seven sub-items so that the later writes to indices 3 to 6 have a
			// target; those cells start empty.
			for(int i=0;i<lst_regim.Items.Count;i++)
				lst_zi.Items.Add(new ListViewItem(new string[7]{lst_regim.Items[i].SubItems[0].Text,
																lst_regim.Items[i].SubItems[4].Text,
																lst_regim.Items[i].SubItems[6].Text,"","","",""}));

			// Month and day come from int.ToString, so folders are not zero-padded: month 3 is
			// folder "3", not "03". If the file is absent, columns 3 to 6 stay empty.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+zi.Value.Year.ToString()+Path.DirectorySeparatorChar+zi.Value.Month.ToString()+Path.DirectorySeparatorChar+zi.Value.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_global.txt"))
			{
				StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+zi.Value.Year.ToString()+Path.DirectorySeparatorChar+zi.Value.Month.ToString()+Path.DirectorySeparatorChar+zi.Value.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_global.txt");
				string nxt;
				string[] el;
				while((nxt=sr.ReadLine())!=null)
				{
					// Fields are tab-separated: 1 is the vehicle, 2 is a label and 3 is a value.
					// The vehicle match ignores dashes and case, so "X-12-Y" matches "x12y", and
					// only the first matching row is updated per line.
					el=nxt.Split('\t');
					for(int i=0;i<lst_zi.Items.Count;i++)
						if(el[1].Replace("-","").ToLower()==lst_zi.Items[i].SubItems[0].Text.Replace("-","").ToLower())
						{
							// Distance is divided by 1000 to give km, so 45300 becomes 45.3.
							if(el[2].ToLower()=="distanta totala parcursa")
								lst_zi.Items[i].SubItems[4].Text=((double.Parse(el[3])/1000)).ToString();
							if(el[2].ToLower()=="consum estimat")
								lst_zi.Items[i].SubItems[6].Text=el[3];
							if(el[2].ToLower()=="deplasare totala")
								lst_zi.Items[i].SubItems[5].Text=el[3];
							break;
						}
				}
			}

			// Column 3 is consumption / (km / 100), rounded to one decimal. For example, 6.3
			// litres over 45.3 km gives 6.3 / 0.453 = 13.907, shown as 13.9. Rows with no
			// consumption, no distance or zero distance keep column 3 empty.
			for(int i=0;i<lst_zi.Items.Count;i++)
				if(lst_zi.Items[i].SubItems[6].Text.Length>0 && lst_zi.Items[i].SubItems[4].Text.Length>0 && double.Parse(lst_zi.Items[i].SubItems[4].Text)>0)
					lst_zi.Items[i].SubItems[3].Text=(Math.Round(double.Parse(lst_zi.Items[i].SubItems[6].Text)/(double.Parse(lst_zi.Items[i].SubItems[4].Text)/100),1)).ToString();
		}

		private void xpButton9_Click(object sender, System.EventArgs e)
		{
			raport_acceleratie_zi();
		}

		private void xpButton10_Click(object sender, System.EventArgs e)
		{
			// Both dates are rebuilt at the same fixed time, so only the calendar days are
			// compared and the time-of-day on the pickers is ignored.
			if(DateTime.Parse(from_compar.Value.Year.ToString()+"-"+from_compar.Value.Month.ToString()+"-"+from_compar.Value.Day.ToString()+" 02:00:00")>DateTime.Parse(to_compar.Value.Year.ToString()+"-"+to_compar.Value.Month.ToString()+"-"+to_compar.Value.Day.ToString()+" 02:00:00"))
				MessageBox.Show("\"From\" must be before or equal with \"To\"");
			else
			{
				DateTime tmp=new DateTime();
				tmp=from_compar.Value;

				bool rm=true;
				// If a reference vehicle is chosen and not yet checked in regim_cars, its first
				// matching entry is checked so that it takes part in the report.
				if(etalon.Text!="None")
				{
					for(int j=0;j<regim_cars.CheckedItems.Count;j++)
						if(regim_cars.CheckedItems[j].SubItems[0].Text==etalon.Text)
						{
							rm=false;
							break;
						}
					if(rm)
						for(int j=0;j<regim_cars.Items.Count;j++)
							if(regim_cars.Items[j].SubItems[0].Text==etalon.Text)
							{
								regim_cars.Items[j].Checked=true;
								break;
							}
				}

				TimeSpan diff=DateTime.Parse(to_compar.Value.Year.ToString()+"-"+to_compar.Value.Month.ToString()+"-"+to_compar.Value.Day.ToString()+" 02:00:00").Subtract(DateTime.Parse(from_compar.Value.Year.ToString()+"-"+from_compar.Value.Month.ToString()+"-"+from_compar.Value.Day.ToString()+" 02:00:00"));
				// There is one row per checked vehicle and four slots per day. Day count is whole
				// days between the dates plus one, so a single day gives 4 columns and a three-day
				// span gives 12.
				string[,] matr=new string[regim_cars.CheckedItems.Count,4*((int)Math.Floor(diff.TotalDays)+1)];
				int k=0;
				// Each pass sets zi and reruns the daily report, which overwrites lst_zi. Only the
				// last day's rows remain in lst_zi afterwards. Slot offsets per day are: 0 =
				// lst_zi column 1, 1 = column 2, 2 = consumption per 100 km, 3 = total movement.
				while(DateTime.Parse(parinte.DateToStringMySQL(tmp)+" 00:00:00")<=to_compar.Value)
				{
					zi.Value=new DateTime(tmp.Year,tmp.Month,tmp.Day,0,0,0);
					raport_acceleratie_zi();
					for(int i=0;i<lst_zi.Items.Count;i++)
					{
						matr[i,4*k]=lst_zi.Items[i].SubItems[1].Text;
						matr[i,4*k+1]=lst_zi.Items[i].SubItems[2].Text;
						matr[i,4*k+2]=lst_zi.Items[i].SubItems[3].Text;
						matr[i,4*k+3]=lst_zi.Items[i].SubItems[5].Text;
					}
					k++;
					tmp=tmp.AddDays(1);
				}

				string mm="";
				// mm holds one or more table titles separated by tabs; "All" produces three titles
				// and therefore three tables.
				switch(tipcomparatie.Text)
				{
					case "Consum":
						if(etalon.Text=="None")
							mm="Tabel consumuri (litri/100Km)";
						else
							mm="Tabel consumuri raportate la consumul masinii: "+etalon.Text+" (procente)";
						break;
					case "Acceleration starting":
						if(etalon.Text=="None")
							mm="Tabel accelerari (timpul, in secunde, in care acceleratia a fost peste limita normala)";
						else
							mm="Tabel accelerari raportate la accelerarile masinii: "+etalon.Text+" (procente)";
						break;
					case "Acceleration braking  (timpul, in secunde, in care franarea a fost peste limita normala)":
						if(etalon.Text=="None")
							mm="Tabel decelerari";
						else
							mm="Tabel decelerari raportate la decelerarile masinii: "+etalon.Text+" (procente)";
						break;
					case "Both Acceleration":
						if(etalon.Text=="None")
							mm="Tabel accelerari/decelerari cumulate (timpul, in secunde, in care accelerarea sau franarea a fost peste limita normala)";
						else
							mm="Tabel accelerari/decelerari cumulate raportate la accelerarile/decelerarile cumulate ale masinii: "+etalon.Text+" (procente)";
						break;
					case "All":
						if(etalon.Text=="None")
							mm="Tabel consumuri (litri/100Km)\tTabel accelerari(timpul, in secunde, in care acceleratia a fost peste limita normala)\tTabel decelerari(timpul, in secunde, in care franarea a fost peste limita normala)";
						else
							mm="Tabel consumuri raportate la consumul masinii: "+etalon.Text+" (procente)\tTabel accelerari raportate la accelerarile masinii: "+etalon.Text+" (procente)\tTabel decelerari raportate la decelerarile masinii: "+etalon.Text+"  (procente)";
						break;
				}

				// egal is the reference vehicle's row in lst_zi, or -1. It is used both for the
				// red header column and as the denominator for percentages.
				int egal=-1;
				for(int i=0;i<lst_zi.Items.Count;i++)
					if(lst_zi.Items[i].SubItems[0].Text==etalon.Text)
					{
						egal=i;
						break;
					}

				// The file is overwritten on each run and is later opened by help2.
				using(StreamWriter sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"accel.html"))
				{
					sw.Write("<html><body>");
					sw.Flush();
					string aux="";
					string[] tbl=mm.Split('\t');
					for(int i=0;i<tbl.Length;i++)
					{
						// The title text selects the slot within each day's block. "consum" gives
						// 2. "cumul" gives 10, a marker meaning the sum of slots 0 and 1.
						// "accelera" gives 1 and "decelera" gives 0. "cumul" must be tested before
						// "accelera" because the combined title also contains "accelera".
						int coloana=-1;
						if(tbl[i].ToLower().IndexOf("consum")>=0)
							coloana=2;
						else
						if(tbl[i].ToLower().IndexOf("cumul")>=0)
							coloana=10;
						else
						if(tbl[i].ToLower().IndexOf("accelera")>=0)
							coloana=1;
						else
						if(tbl[i].ToLower().IndexOf("decelera")>=0)
							coloana=0;

						sw.Write("<br><center><b>"+tbl[i]+"</b></center><br><br><table border='1' cellspacing='0'>");
						sw.Flush();

						// The header row is an empty corner cell, then the reference vehicle in
						// red if found, then every other vehicle in black; the reference is
						// skipped in the loop so it appears once.
						sw.Write("<tr><th></th>");
						sw.Flush();
						if(egal>=0)
						{
							sw.Write("<th><font color='red'>"+etalon.Text+"</font></th>");
							sw.Flush();
						}
						for(int j=0;j<lst_zi.Items.Count;j++)
							if(j!=egal)
							{
								sw.Write("<th><font color='black'>"+lst_zi.Items[j].SubItems[0].Text+"</font></th>");
								sw.Flush();
							}
						sw.Write("</tr>");
						sw.Flush();

						// There is one row per day, labelled from_compar plus l days, in the same
						// order the matrix was filled.
						for(int l=0;l<matr.GetLength(1)/4;l++)
						{	
							sw.Write("<tr><td>"+parinte.DateToString(from_compar.Value.AddDays(l))+"</td>");
							sw.Flush();
							if(egal>=0)
							{
								if(coloana==10)
									aux=(double.Parse(matr[egal,4*l])+double.Parse(matr[egal,4*l+1])).ToString();
								else
									aux=matr[egal,4*l+coloana];
								sw.Write("<td><font color='red'>"+aux+"</font></td>");
								sw.Flush();
							}
							for(int j=0;j<lst_zi.Items.Count;j++)
								if(j!=egal)
								{
									if(etalon.Text=="None")
									{
										if(coloana==10)
											aux=(double.Parse(matr[j,4*l])+double.Parse(matr[j,4*l+1])).ToString();
										else
											aux=matr[j,4*l+coloana];
									}
									else
									{
										// Against a reference, each cell is the value as a
										// percentage of the reference's value for the same day, so
										// 12 against 10 gives "120%". Single-slot cells are
										// rounded to two decimals and left blank when either side
										// is empty; summed cells are not rounded.
										if(coloana==10)
											aux=((double.Parse(matr[j,4*l])+double.Parse(matr[j,4*l+1]))*100/(double.Parse(matr[egal,4*l])+double.Parse(matr[egal,4*l+1]))).ToString()+"%";
										else
											if(!string.IsNullOrEmpty(matr[j,4*l+coloana]) && !string.IsNullOrEmpty(matr[egal,4*l+coloana]))
												aux=(Math.Round(double.Parse(matr[j,4*l+coloana])*100/double.Parse(matr[egal,4*l+coloana]),2)).ToString()+"%";
											else
												aux="";
									}
									sw.Write("<td><font color='black'>"+aux+"</font></td>");
									sw.Flush();
								}
							sw.Write("</tr>");
							sw.Flush();
						}

						sw.Write("</table>");
						sw.Flush();
					}
					sw.Write("</body></html>");
					sw.Flush();
					sw.Close();
				}

				matr=null;

				help2 hlp=new help2(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"accel.html");
				hlp.Show();
			}
		}

		/// <summary>
		/// Reads date/year/month/day/&lt;car without dashes, lower-cased&gt;.txt. In each
		/// tab-separated line, field 1 is a time and field 4 is a speed value. Consecutive valid
		/// samples form intervals of dd seconds. regac and regvit are added to but never cleared
		/// here, so totals carry over between calls.
		/// </summary>
		private string[] regim_acceleratie(string car,DateTime ziua)
		{
			string[] rez = new string[7];

			double egal=0;
			double cons=0;

			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+ziua.Year.ToString()+Path.DirectorySeparatorChar+ziua.Month.ToString()+Path.DirectorySeparatorChar+ziua.Day.ToString()+Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt"))
			{
				// A scond of "-1" means there is no previous valid sample. A negative or
				// unparsable speed resets to this state, so no interval spans the gap.
				string scond="-1";
				string stime="";
				bool eg=true;
				StreamReader xr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+ziua.Year.ToString()+Path.DirectorySeparatorChar+ziua.Month.ToString()+Path.DirectorySeparatorChar+ziua.Day.ToString()+Path.DirectorySeparatorChar+car.Replace("-","").ToLower()+".txt");
				string txt;
				while((txt=xr.ReadLine())!=null)
				{
					string[] tbl=txt.Split('\t');
					if(scond=="-1")
					{
						try
						{
							if(double.Parse(tbl[4])>=0)
							{
								scond=tbl[4];
								stime=tbl[1];
							}
						}
						catch
						{
						}
					}
					else
					{
						try
						{
							if(double.Parse(tbl[4])>=0)
							{
								int dd=parinte.TimeToSeconds(tbl[1])-parinte.TimeToSeconds(stime);
								// A non-positive time difference records nothing; the current
								// sample simply becomes the new starting point.
								if(dd>0)
								{
									// Intervals where both samples are zero count as standstill
									// seconds in egal and stay out of both histograms.
									if(double.Parse(tbl[4])==0 && double.Parse(scond)==0)
										egal=egal+dd;
									else
									{
										// For speeds 10 then 16 over 3 s, acc = 6 / 3 = 2 and vit
										// = floor(26 * 3.6 / 20) = floor(4.68) = 4, later shown as
										// band "40-50". cons adds (e^(unrounded rate) - 1) *
										// 0.0002, which is negative when speed drops.
										double acc=Math.Round((double.Parse(tbl[4])-double.Parse(scond))/dd,2);
										double vit=Math.Floor((double.Parse(tbl[4])+double.Parse(scond))*3.6/20);
										cons=cons+(Math.Exp((double.Parse(tbl[4])-double.Parse(scond))/dd)-1)*0.0002;

										eg=true;
										// regac is keyed by the acc text and regvit by the vit
										// text; a matching key has dd added to its seconds,
										// otherwise a new row is appended.
										for(int i=0;i<regac.Items.Count;i++)
											if(regac.Items[i].SubItems[0].Text==acc.ToString())
											{
												regac.Items[i].SubItems[1].Text=(int.Parse(regac.Items[i].SubItems[1].Text)+dd).ToString();
												eg=false;
												break;
											}

										if(eg)
											regac.Items.Add(new ListViewItem(new string[2]{acc.ToString(),dd.ToString()}));

										eg=true;
										for(int i=0;i<regvit.Items.Count;i++)
											if(regvit.Items[i].SubItems[0].Text==vit.ToString())
											{
												regvit.Items[i].SubItems[1].Text=(int.Parse(regvit.Items[i].SubItems[1].Text)+dd).ToString();
												eg=false;
												break;
											}

										if(eg)
											regvit.Items.Add(new ListViewItem(new string[2]{vit.ToString(),dd.ToString()}));
									}

									scond=tbl[4];
									stime=tbl[1];
								}
								else
								{
									scond=tbl[4];
									stime=tbl[1];
								}
							}
							else
							{
								scond="-1";
								stime="";
							}
						}
						catch
						{
							scond="-1";
							stime="";
						}
					}
				}
			}

			string dra="";
			string tim="";

			double acc1=0;
			double dec1=0;
			double egal1=0;
			// Exchange sort by numeric key, ascending, swapping the key and seconds texts in place
			// (O(n²)).
			for(int i=0;i<regac.Items.Count-1;i++)
			{
				for(int j=i+1;j<regac.Items.Count;j++)
					if(double.Parse(regac.Items[i].SubItems[0].Text)>double.Parse(regac.Items[j].SubItems[0].Text))
					{
						dra=regac.Items[i].SubItems[0].Text;
						tim=regac.Items[i].SubItems[1].Text;
						regac.Items[i].SubItems[0].Text=regac.Items[j].SubItems[0].Text;
						regac.Items[i].SubItems[1].Text=regac.Items[j].SubItems[1].Text;
						regac.Items[j].SubItems[0].Text=dra;
						regac.Items[j].SubItems[1].Text=tim;
					}
			}

			for(int i=0;i<regvit.Items.Count-1;i++)
			{
				for(int j=i+1;j<regvit.Items.Count;j++)
					if(double.Parse(regvit.Items[i].SubItems[0].Text)>double.Parse(regvit.Items[j].SubItems[0].Text))
					{
						dra=regvit.Items[i].SubItems[0].Text;
						tim=regvit.Items[i].SubItems[1].Text;
						regvit.Items[i].SubItems[0].Text=regvit.Items[j].SubItems[0].Text;
						regvit.Items[i].SubItems[1].Text=regvit.Items[j].SubItems[1].Text;
						regvit.Items[j].SubItems[0].Text=dra;
						regvit.Items[j].SubItems[1].Text=tim;
					}
			}

			// Seconds are split by the key's sign: negative keys go to acc1, positive keys to dec1
			// and zero keys to egal1.
			for(int i=0;i<regac.Items.Count;i++)
			{
				if(double.Parse(regac.Items[i].SubItems[0].Text)<0)
					acc1=acc1+double.Parse(regac.Items[i].SubItems[1].Text);
				else
					if(double.Parse(regac.Items[i].SubItems[0].Text)>0)
					dec1=dec1+double.Parse(regac.Items[i].SubItems[1].Text);
				else
					egal1=egal1+double.Parse(regac.Items[i].SubItems[1].Text);
			}

			// rez[0] lists every key with its seconds. rez[1] gives non-zero keys as a percent of
			// acc1 + dec1. rez[2] gives positive keys as a percent of dec1, and rez[3] gives
			// negative keys as a percent of acc1. For example, 30 s out of 120 gives 25.
			for(int i=0;i<regac.Items.Count;i++)
			{
				rez[0]=rez[0]+"\n"+regac.Items[i].SubItems[0].Text+"\t"+regac.Items[i].SubItems[1].Text;
				if(regac.Items[i].SubItems[0].Text!="0")
					rez[1]=rez[1]+"\n"+regac.Items[i].SubItems[0].Text+"\t"+(Math.Round(double.Parse(regac.Items[i].SubItems[1].Text)*100/(acc1+dec1),2)).ToString();
				if(double.Parse(regac.Items[i].SubItems[0].Text)>0)
					rez[2]=rez[2]+"\n"+regac.Items[i].SubItems[0].Text+"\t"+(Math.Round(double.Parse(regac.Items[i].SubItems[1].Text)*100/dec1,2)).ToString();
				if(double.Parse(regac.Items[i].SubItems[0].Text)<0)
					rez[3]=rez[3]+"\n"+regac.Items[i].SubItems[0].Text+"\t"+(Math.Round(double.Parse(regac.Items[i].SubItems[1].Text)*100/acc1,2)).ToString();
			}
			// rez[6] starts with standstill seconds under "0", followed by one line per ten-unit
			// speed band, such as key 4 giving "40-50".
			rez[6]="0\t"+egal.ToString();
			for(int i=0;i<regvit.Items.Count;i++)
			{
				string nm=(int.Parse(regvit.Items[i].SubItems[0].Text)*10).ToString()+"-"+(int.Parse(regvit.Items[i].SubItems[0].Text)*10+10).ToString();
				rez[6]=rez[6]+"\n"+nm+"\t"+regvit.Items[i].SubItems[1].Text;
			}

			// Lines are built with a leading newline, so it is trimmed. A null entry, where no key
			// qualified, becomes an empty string.
			rez[0]=(rez[0]??"").Trim('\n');
			rez[1]=(rez[1]??"").Trim('\n');
			rez[2]=(rez[2]??"").Trim('\n');
			rez[3]=(rez[3]??"").Trim('\n');
			rez[4]=acc1.ToString()+"\t"+egal1.ToString()+"\t"+dec1.ToString()+"\t"+egal.ToString();
			rez[5]=Math.Round(cons,2).ToString();
			rez[6]=rez[6].Trim('\n');
			return rez;
		}
	}
}
