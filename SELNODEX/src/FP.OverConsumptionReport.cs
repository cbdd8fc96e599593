/*
 * Builds a report of estimated fuel consumption per vehicle and driver over a date range, from
 * tab-separated text files kept under the working directory. For each day, get9_Click collects
 * vehicle–driver pairs from the first day file that exists, then adds that day's "Consum estimat"
 * values from the day's raport_global.txt. Drivers and totals are kept across days in two arrays
 * indexed like car9's items. The result is written three ways, in this order: an HTML table that
 * the embedded browser then shows, rows in raport9, and a group tree in treeView9 whose counts
 * depend on group text copied from lst_masini.
 */
using System;
using System.Windows.Forms;
using Joaqs;
using System.IO;
using AxSHDocVw;
using Microsoft.Win32;

namespace SELNODEX
{
	public partial class FP:Form
	{

		#region Consum redus

		/// <summary>
		/// Runs the whole report for the range from9..to9, using car9 ("Toate" for every vehicle),
		/// driver9 ("Toti" for every driver) and grup9 ("Toate" for every group) as filters.
		/// </summary>
		private void get9_Click(object sender,EventArgs e)
		{
			// Equal start and end values are rejected as well, so the range always spans some
			// time.
			if(from9.Value>=to9.Value)
				MessageBox.Show("Data initiala trebuie sa fie mai mica decat cea finala");
			else
			{
				raport9.Items.Clear();
                // The sort manager is rebuilt with no sort order while rows are added; it is
                // rebuilt again with ascending order once the list is complete.
                this.m_sortMgr9 = new ListViewSortManager(raport9, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort) }, 0, SortOrder.None);
				
				treeList9.Items.Clear();
				treeView9.BeginUpdate();
				treeView9.Nodes.Clear();
				treeView9.EndUpdate();
				
				// z is the day cursor; it keeps from9's time of day and moves forward one day at a
				// time.
				DateTime z=new DateTime();
				z=from9.Value;
				// mn holds, per vehicle, every driver seen over the whole period, joined with ';'.
				// It has one slot for a single vehicle, or one slot per car9 item except the last
				// when car9 is "Toate".
				string[] mn={""};
				if(car9.Text=="Toate")
				{
					mn=new string[car9.Items.Count-1];
					for(int i=0;i<car9.Items.Count-1;i++)
						mn[i]="";
				}
				// cons holds the estimated consumption per vehicle summed over all days, indexed
				// like mn.
				decimal[] cons={new decimal(0)};
				if(car9.Text=="Toate")
				{
					cons=new decimal[car9.Items.Count-1];
					for(int i=0;i<car9.Items.Count-1;i++)
						cons[i]=new decimal(0);
				}

				// File.CreateText overwrites any earlier selectie9.html and throws if the
				// conflicte/selectii folder does not exist.
				StreamWriter myFile=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie9.html");
				try
				{
					// Writes the page head, the chosen range and filters, and the six column
					// headings; setpagelang supplies the label text for index_limbaj.
					myFile.WriteLine("<html><head><title>"+setpagelang("Raportarea soferului/soferilor care au depasit consumul teoretic de combustibil cu un procent dat",index_limbaj)+"</title></head><body bgcolor='#FFEFD5'><center><font size='3'>Raport</font><br><font size='2'>"+setpagelang("Raportarea soferului/soferilor care au depasit consumul teoretic de combustibil cu un procent dat",index_limbaj)+"<br>"+from9.Value.ToString()+" ~ "+to9.Value.ToString()+"</center>&nbsp;-&nbsp;"+setpagelang("Masina",index_limbaj)+": "+car9.Text+"<br>&nbsp;-&nbsp;"+setpagelang("Sofer",index_limbaj)+": "+driver9.Text+"</font><br><br><table border='1'><tr><th>"+setpagelang("Masina",index_limbaj)+"</th><th>"+setpagelang("Sofer",index_limbaj)+"</th><th>"+setpagelang("Consum calculat",index_limbaj)+"</th><th>"+setpagelang("Consum raportat",index_limbaj)+"</th><th>"+setpagelang("Abatere",index_limbaj)+"</th><th>"+setpagelang("Abatere",index_limbaj)+"%</th></tr>");
					myFile.Flush();
					// The cursor is compared at midnight of its day, so the last day counts even
					// if to9's time is earlier. Example: from 1st 10:00 to 3rd 09:00 gives days 1,
					// 2 and 3, since 3rd 00:00 <= 3rd 09:00.
					while(DateTime.Parse(DateToStringMySQL(z)+ " 00:00:00")<=to9.Value)
					{
						// mz collects the day's distinct pairs as "vehicle\tdriver" lines joined
						// by '\n'.
						string mz="";

						if(driver9.Text=="Toti")
						{
							if(car9.Text=="Toate")
							{
								// Source priority for the day: the schedule file under orare/zile
								// first, then the SELNODEX day file, and finally, only in the
								// all-vehicles case, every vehicle from masini.txt with an empty
								// driver.
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
								{
									StreamReader myFile3=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
									string line;
					
									while ((line=myFile3.ReadLine())!=null)
									{
										string[] data=line.Split('\t');
										// A pair is appended only if its text does not already
										// occur anywhere in mz; the same check is used in every
										// branch below.
										if(mz.Replace(data[0]+"\t"+data[1],"").Length==mz.Length)
											mz=mz+(mz.Length>0?"\n":"")+data[0]+"\t"+data[1];
									}
									myFile3.Close();
								}
								else
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
									{
										StreamReader myFile55=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
										string line55;
					
										while ((line55=myFile55.ReadLine())!=null)
										{
											string[] data=line55.Split('\t');
											// In SELNODEX day files the vehicle is column 5 and
											// the driver column 6; rows marked
											// "Nealocat" have no assignment and are
											// left out.
											if(data[5]!="Nealocat" && data[6]!="Nealocat" && mz.Replace(data[5]+"\t"+data[6],"").Length==mz.Length)
												mz=mz+(mz.Length>0?"\n":"")+data[5]+"\t"+data[6];
										}
										myFile55.Close();
									}
									else
									{
										// In the masini.txt fallback only column 0 is taken, so
										// each line gets an empty driver that the later merge
										// ignores.
										StreamReader myFile9=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"masini.txt");
										string line9;
					
										while ((line9=myFile9.ReadLine())!=null)
										{
											string[] data=line9.Split('\t');
											mz=mz+(mz.Length>0?"\n":"")+data[0]+"\t";
										}
										myFile9.Close();
									}
								}
							}
							else
							{
								// One vehicle, every driver: the same source order as above,
								// keeping only rows for car9's vehicle.
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
								{
									StreamReader myFile33=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
									string line33;
					
									while ((line33=myFile33.ReadLine())!=null)
									{
										string[] data=line33.Split('\t');
										if(data[0]==car9.Text && mz.Replace(data[0]+"\t"+data[1],"").Length==mz.Length)
											mz=mz+(mz.Length>0?"\n":"")+data[0]+"\t"+data[1];
									}
									myFile33.Close();
								}
								else
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
									{
										StreamReader myFile55=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
										string line55;
					
										while ((line55=myFile55.ReadLine())!=null)
										{
											string[] data=line55.Split('\t');
											if(data[5]==car9.Text && data[6]!="Nealocat" && mz.Replace(data[5]+"\t"+data[6],"").Length==mz.Length)
												mz=mz+(mz.Length>0?"\n":"")+data[5]+"\t"+data[6];
										}
										myFile55.Close();
									}
									else
										mz=car9.Text+"\t";
								}
							}
						}
						else
						{
							// A specific driver has no masini.txt fallback, so on a day with
							// neither day file mz stays empty and nothing matches for that day.
							if(car9.Text=="Toate")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
								{
									StreamReader myFile32=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
									string line32;
					
									while ((line32=myFile32.ReadLine())!=null)
									{
										string[] data=line32.Split('\t');
										// Column 1 of the schedule file is the driver, compared
										// exactly with driver9's text.
										if(data[1]==driver9.Text && mz.Replace(data[0]+"\t"+data[1],"").Length==mz.Length)
											mz=mz+(mz.Length>0?"\n":"")+data[0]+"\t"+data[1];
									}
									myFile32.Close();
								}
								else
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
									{
										StreamReader myFile55=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
										string line55;
					
										while ((line55=myFile55.ReadLine())!=null)
										{
											string[] data=line55.Split('\t');
											if(data[5]!="Nealocat" && data[6]==driver9.Text && mz.Replace(data[5]+"\t"+data[6],"").Length==mz.Length)
												mz=mz+(mz.Length>0?"\n":"")+data[5]+"\t"+data[6];
										}
										myFile55.Close();
									}
								}
							}
							else
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
								{
									StreamReader myFile98=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"orare"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
									string line98;
					
									while ((line98=myFile98.ReadLine())!=null)
									{
										string[] data=line98.Split('\t');
										if(data[0]==car9.Text && data[1]==driver9.Text && mz.Replace(data[0]+"\t"+data[1],"").Length==mz.Length)
											mz=mz+(mz.Length>0?"\n":"")+data[0]+"\t"+data[1];
									}
									myFile98.Close();
								}
								else
								{
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt"))
									{
										StreamReader myFile55=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"SELNODEX"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+".txt");
										string line55;
					
										while ((line55=myFile55.ReadLine())!=null)
										{
											string[] data=line55.Split('\t');
											// This branch filters on and stores columns 5 and 6,
											// like the other SELNODEX branches.
											if(data[5]==car9.Text && data[6]==driver9.Text && mz.Replace(data[5]+"\t"+data[6],"").Length==mz.Length)
												mz=mz+(mz.Length>0?"\n":"")+data[5]+"\t"+data[6];
										}
										myFile55.Close();
									}
								}
							}
						}
					
						// mn9 and cons9 are the per-day counterparts of mn and cons, rebuilt empty
						// every day with the same size and indexing.
						string[] mn9={""};
						if(car9.Text=="Toate")
						{
							mn9=new string[car9.Items.Count-1];
							for(int i=0;i<car9.Items.Count-1;i++)
								mn9[i]="";
						}
						decimal[] cons9={new decimal(0)};
						if(car9.Text=="Toate")
						{
							cons9=new decimal[car9.Items.Count-1];
							for(int i=0;i<car9.Items.Count-1;i++)
								cons9[i]=new decimal(0);
						}

						// Splits the day's pairs back apart and files each driver under its
						// vehicle's slot, skipping empty drivers and drivers whose text already
						// appears in that slot.
						string[] data9=mz.Split('\n');
						for(int i=0;i<data9.Length;i++)
						{
							string[] masina9=data9[i].Split('\t');
							if(car9.Text=="Toate")
							{
								for(int j=0;j<car9.Items.Count-1;j++)
									if(car9.Items[j].ToString()==masina9[0]) mn9[j]=mn9[j]+(masina9[1].Length>0 && mn9[j].Replace(masina9[1],"").Length==mn9[j].Length?(mn9[j].Length>0?";":"")+masina9[1]:"");
							}
							else
							{
								// With a single vehicle, only pairs for car9's text are kept, and
								// all of them go into slot 0.
								if(car9.Text==masina9[0]) mn9[0]=mn9[0]+(masina9[1].Length>0 && mn9[0].Replace(masina9[1],"").Length==mn9[0].Length?(mn9[0].Length>0?";":"")+masina9[1]:"");
							}
						}

						// If the day has no raport_global.txt, the day adds neither consumption
						// nor drivers to the totals, even when pairs were found above.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_global.txt"))
						{
							StreamReader myFile2=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"zile"+Path.DirectorySeparatorChar+z.Year.ToString()+Path.DirectorySeparatorChar+z.Month.ToString()+Path.DirectorySeparatorChar+z.Day.ToString()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"raport_global.txt");
							string line;
					
							while ((line=myFile2.ReadLine())!=null)
							{
								string[] data=line.Split('\t');
							
								// Only rows whose column 2 is "Consum estimat" count; column 1
								// names the vehicle and column 3 is the value read with
								// decimal.Parse.
								if(data[2]=="Consum estimat")
								{
									if(car9.Text=="Toate")
									{
										for(int i=0;i<car9.Items.Count-1;i++)
										{

											if(driver9.Text=="Toti")
											{
												// Vehicle names are matched with dashes removed and
												// in lower case, e.g. "AB-12-CDE" becomes "ab12cde",
												// which must equal column 1 exactly.
												if(car9.Items[i].ToString().Replace("-","").ToLower()==data[1])
													cons9[i]=cons9[i]+decimal.Parse(data[3]);
											}
											else
											{
												if(car9.Items[i].ToString().Replace("-","").ToLower()==data[1])
												{
													// Exact equality means the value counts only when
													// that vehicle had the chosen driver alone that day;
													// "Ion;Ana" does not equal "Ion".
													if(mn9[i]==driver9.Text)
														cons9[i]=cons9[i]+decimal.Parse(data[3]);
												}
											}
										}
									}
									else
									{
										if(driver9.Text=="Toti")
										{
											if(car9.Text.Replace("-","").ToLower()==data[1])
												cons9[0]=cons9[0]+decimal.Parse(data[3]);
										}
										else
										{
											if(car9.Text.Replace("-","").ToLower()==data[1] && mn9[0]==driver9.Text)
												cons9[0]=cons9[0]+decimal.Parse(data[3]);
										}
									}
								}
							}

							myFile2.Close();

							// Folds the day into the period totals: consumption is added, and the
							// day's drivers are merged into mn.
							if(car9.Text=="Toate")
							{
								for(int i=0;i<car9.Items.Count-1;i++)
								{
									cons[i]=cons[i]+cons9[i];
									if(driver9.Text=="Toti")
									{
										// For every driver, the day's ';'-joined list is merged
										// into the period list, with the same substring test
										// against repeats.
										string[] toDT=mn9[i].Split(';');
										for(int j=0;j<toDT.Length;j++)
											mn[i]=mn[i]+(toDT[j].Length>0 && mn[i].Replace(toDT[j],"").Length==mn[i].Length?(mn[i].Length>0?";":"")+toDT[j]:"");
									}
									else
									{
										// Once mn[i] equals the chosen driver it stays so;
										// otherwise it takes that day's list. Example: days
										// "Ion;Ana", then "Ion" with driver Ion gives mn[i] =
										// "Ion", and it stays "Ion" after that.
										mn[i]=(mn[i]==driver9.Text?mn[i]:mn9[i]);
									}
								}
							}
							else
							{
								cons[0]=cons[0]+cons9[0];
								if(driver9.Text=="Toti")
								{
									string[] toDT=mn9[0].Split(';');
									for(int j=0;j<toDT.Length;j++)
										mn[0]=mn[0]+(toDT[j].Length>0 && mn[0].Replace(toDT[j],"").Length==mn[0].Length?(mn[0].Length>0?";":"")+toDT[j]:"");
								}
								else
								{
									mn[0]=(mn[0]==driver9.Text?mn[0]:mn9[0]);
								}
							}
						}

						// Adding one day keeps z's time of day, which the midnight comparison in
						// the loop condition ignores.
						z=z.AddDays(1);
					}

					// Writes one row per vehicle; with a specific driver, a vehicle is listed only
					// if its final driver text is exactly that driver.
					if(car9.Text=="Toate")
					{
						for(int i=0;i<car9.Items.Count-1;i++)
						{
                            if (driver9.Text == "Toti")
                            {
                                // No reported consumption is read, so as in the other rows the
                                // reported value and both deviations are "-".
                                myFile.WriteLine("<tr><td><font size='1' color='#3366FF'>" + car9.Items[i].ToString() + "</font></td><td><font size='1' color='#3366FF'>" + (mn[i].Length > 0 ? mn[i] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + cons[i] + "</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-%</font></td></tr>");
                                myFile.Flush();
                                // The list row has a seventh, empty cell that is later filled with
                                // the vehicle's group text.
                                raport9.Items.Add(new ListViewItem(new string[] { car9.Items[i].ToString(), (mn[i].Length > 0 ? mn[i] : "-"), cons[i].ToString(), "-", "-", "-", "" }));
                            }
                            else
                            {
                                if (mn[i] == driver9.Text)
                                {
                                    myFile.WriteLine("<tr><td><font size='1' color='#3366FF'>" + car9.Items[i].ToString() + "</font></td><td><font size='1' color='#3366FF'>" + (mn[i].Length > 0 ? mn[i] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + cons[i] + "</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-%</font></td></tr>");
                                    myFile.Flush();
                                    raport9.Items.Add(new ListViewItem(new string[] {car9.Items[i].ToString(),mn[i],cons[i].ToString(),"-","-","-",""}));
                                }
                            }
						}
					}
					else
					{
                        // Single vehicle: the same two cases as above, using slot 0 and car9's
                        // text.
                        if (driver9.Text == "Toti")
                        {
                            myFile.WriteLine("<tr><td><font size='1' color='#3366FF'>" + car9.Text + "</font></td><td><font size='1' color='#3366FF'>" + (mn[0].Length > 0 ? mn[0] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + cons[0] + "</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-%</font></td></tr>");
                            myFile.Flush();
                            raport9.Items.Add(new ListViewItem(new string[] { car9.Text, mn[0], cons[0].ToString(), "-", "-", "-", "" }));
                        }
                        else
                        {
                            if (mn[0] == driver9.Text)
                            {
                                myFile.WriteLine("<tr><td><font size='1' color='#3366FF'>" + car9.Text + "</font></td><td><font size='1' color='#3366FF'>" + (mn[0].Length > 0 ? mn[0] : "-") + "</font></td><td><font size='1' color='#3366FF'>" + cons[0] + "</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-</font></td><td><font size='1' color='#3366FF'>-%</font></td></tr>");
                                myFile.Flush();
                                raport9.Items.Add(new ListViewItem(new string[] { car9.Text, mn[0], cons[0].ToString(), "-", "-", "-", "" }));
                            }
                        }
					}

					// Closing tags are written here, so they are missing if anything above throws;
					// the finally block still releases the file.
					myFile.WriteLine("</table></html>");
					myFile.Flush();
				}
				finally
				{
					if (myFile!=null) ((IDisposable)myFile).Dispose();
				}

				object mp=null;
				// The embedded browser opens the file just written; mp fills the four optional
				// Navigate arguments by reference with null.
				axWebBrowser9.Navigate(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"conflicte"+Path.DirectorySeparatorChar+"selectii"+Path.DirectorySeparatorChar+"selectie9.html",ref mp,ref mp,ref mp,ref mp);
					
				// For each report row, the first lst_masini row with the same normalized vehicle
				// name gives its column 1 text as the row's group cell.
				for(int i=0;i<raport9.Items.Count;i++)
				{
					for(int j=0;j<lst_masini.Items.Count;j++)
						if(raport9.Items[i].SubItems[0].Text.Replace("-","").ToLower()==lst_masini.Items[j].SubItems[0].Text.Replace("-","").ToLower()) 
						{
							raport9.Items[i].SubItems[6].Text=lst_masini.Items[j].SubItems[1].Text;
							break;
						}
				}

				treeView9.BeginUpdate();
				// The root node shows the number of listed rows, e.g. "ALL - 12".
				treeView9.Nodes.Add(new TreeNode("ALL - "+raport9.Items.Count.ToString()));
				if(grup9.Text=="Toate")
				{
					// One child per grup9 item except the last, each starting at " - 0".
					for(int i=0;i<grup9.Items.Count-1;i++)
					{
						treeView9.Nodes[0].Nodes.Add(new TreeNode(grup9.Items[i].ToString()+" - 0"));
					}
					for(int i=0;i<treeView9.Nodes[0].Nodes.Count;i++)
					{
						// A row counts for a group when its group cell contains ";name;". The
						// count is the text after the last space, so "Sud - 2" becomes "Sud - 3".
						// A row can count for several groups.
						for(int j=0;j<raport9.Items.Count;j++)
							if(raport9.Items[j].SubItems[6].Text.IndexOf(";"+treeView9.Nodes[0].Nodes[i].Text.Substring(0,treeView9.Nodes[0].Nodes[i].Text.LastIndexOf(" - "))+";")>=0) treeView9.Nodes[0].Nodes[i].Text=treeView9.Nodes[0].Nodes[i].Text.Substring(0,treeView9.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1)+(int.Parse(treeView9.Nodes[0].Nodes[i].Text.Substring(treeView9.Nodes[0].Nodes[i].Text.LastIndexOf(" ")+1))+1).ToString();
					}
				}
				else
				{
					// For a single chosen group, the child shows the total row count; rows are not
					// checked against that group.
					treeView9.Nodes[0].Nodes.Add(new TreeNode(grup9.Text+" - "+raport9.Items.Count.ToString()));
				}
				treeView9.EndUpdate();
                // Rebuilt with ascending order on column 0; columns 0 and 1 sort as text and the
                // other four as integers.
                this.m_sortMgr9 = new ListViewSortManager(raport9, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort), typeof(ListViewInt32Sort) }, 0, SortOrder.Ascending); 
			}
		}

		#endregion

	}
}
