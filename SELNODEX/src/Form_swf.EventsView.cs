/*
 * Handles two buttons of the form that drive an embedded Shockwave Flash movie through its _root
 * variables. The events button reads the query from argumente_vizualizare and accepts only one
 * vehicle over one calendar day. For today it forwards the request text to the movie; for past
 * days it builds a per-day cache file pozitii_io.tmp from the saved event and GPS files. Cache
 * rows that match the vehicle, the checked event types and the time window become an XML document
 * in temp/events.xml, and its text is handed to the movie. In each path _root.evente is set to
 * gata only after the other variables.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

using SELNODEX;

using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;

using GlacialComponents.Controls;

using System.Xml;






namespace SELNODEX
{
	/// <summary>
	/// Description of Form_swf.
	/// </summary>
	public partial class Form_swf : Form
	{
		/// <summary>
		/// Vizualizare evenimentele petrecute in perioada selectata si... "Buton Events"
		/// </summary>
		private void xpButton6_Click(object sender, EventArgs e)
		{
			// argumente_vizualizare is a list of key=value pairs joined by '&'. Keys not handled
			// below are ignored, and a later duplicate key overwrites an earlier one.
			string[] cercetare=argumente_vizualizare.Split('&');
			DateTime dela = new DateTime();
			DateTime panala = new DateTime();
			double lat_min=0;
			double lat_max=0;
			double long_min=0;
			double long_max=0;
			string id_user = "";
			string id_grup = "";
			string id_subgrup = "";
			string nrmasina = "";
			
			// Ot and Pt hold TimeToSeconds of only the time part of the start and end, so the
			// filter further down compares times of day and never dates.
			double Ot=0;
			double Pt=0;
		
			// With a text of one character or less nothing is parsed, nrmasina stays empty and the
			// check below shows the warning.
			if (argumente_vizualizare.Length>1)
			{
				for(int ig=0;ig<cercetare.Length;ig++)
				{
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="dela")
					{
						// Date and time arrive with '~' in place of the space and '_' in place of
						// ':'. So dela=<date>~08_30_00 parses as '<date> 08:30:00', while Ot gets
						// TimeToSeconds of '08:30:00'.
						dela=DateTime.Parse(cercetare[ig].Substring(cercetare[ig].IndexOf("=")+1).Replace("~", " ").Replace("_", ":"));
						Ot=TimeToSeconds( cercetare[ig].Substring(cercetare[ig].IndexOf("~")+1).Replace("_", ":") );
					}
			
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="panala") 
					{
						panala=DateTime.Parse(cercetare[ig].Substring(cercetare[ig].IndexOf("=")+1).Replace("~", " ").Replace("_", ":"));
						Pt=TimeToSeconds( cercetare[ig].Substring(cercetare[ig].IndexOf("~")+1).Replace("_", ":") );
					}
			
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="lat_min") 
						lat_min=int.Parse(  cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1)  );
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="lat_max")
						lat_max=int.Parse(  cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1)  );
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="long_min") 
						long_min=int.Parse(  cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1)  );
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="long_max") 
						long_max=int.Parse(  cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1)  );
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="Id_user") 
						id_user=cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1);
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="Id_grup") 
						id_grup=cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1);
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="Id_subgrup") 
						id_subgrup=cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1);
					if (cercetare[ig].Substring(0, cercetare[ig].IndexOf("="))=="nr_masina") 
						nrmasina=cercetare[ig].Substring ( cercetare[ig].IndexOf("=")+1);
				}
			}
				
			// Events are shown only for a vehicle number of at least two characters and a start
			// and end on the same calendar day. Anything else falls through to the warning at the
			// end.
			if (nrmasina.Length>=2 && dela.Year.ToString()==panala.Year.ToString() && dela.Month.ToString()==panala.Month.ToString() && dela.Day.ToString()==panala.Day.ToString())
			{
				// A start at or after today's midnight means the day has no saved files yet, so the
				// events are requested live.
				if (dela>=new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0))
				{
					string tips="";
					// Builds one character per row of lst_ev in list order, '1' if checked and '0'
					// if not, so three rows with only the second checked give 010.
					for (int i=0;i<lst_ev.Items.Count;i++)
					{
						if (lst_ev.Items[i].Checked == true) { tips+="1";  } else { tips+="0"; }
					}
					// rand_dom adds a random number from 0 to 999 to the request text.
					System.Random jj=new Random();
					// The request text is placed in _root.temp2 before _root.evente becomes gata.
					axShockwaveFlash1.SetVariable("_root.temp2", "evenimente;"+argumente_vizualizare+"&tip_cerere=6&tips="+tips+"&rand_dom="+jj.Next(1000));
					axShockwaveFlash1.SetVariable("_root.evente", "gata");
				}
				else
				{
					// Here tips holds the names of the checked types from column 1 of lst_ev, with
					// a leading ';' and each name closed by ';', such as ;Motor;Vanzare;. The
					// later test for ;name; therefore matches whole names only.
					string tips=";";
					for (int i=0;i<lst_ev.Items.Count;i++)
					{
						if (lst_ev.Items[i].Checked == true) tips=tips+lst_ev.Items[i].SubItems[1].Text+";";
					}
					
					
					// Saved data lives in date/year/month/day under the working directory with
					// unpadded numbers, so month 3 day 5 is date/<year>/3/5.
					if (
						!System.IO.Directory.Exists(
							System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString())
						)
						System.Windows.Forms.MessageBox.Show("You have no backup on this day");
					else
					{
						#region conversie datele
						// pozitii_io.tmp is built only when missing. After that it is reused for
						// this day even if the event or GPS files change. A copied
						// temp/raport_io.txt takes the place of building it.
						if (!System.IO.File.Exists( System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "pozitii_io.tmp"))
						{
							if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar + dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_io.txt"))
							
								System.IO.File.Copy(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"conflicte"+System.IO.Path.DirectorySeparatorChar+"zile"+System.IO.Path.DirectorySeparatorChar + dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "temp" + System.IO.Path.DirectorySeparatorChar + "raport_io.txt" , System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "pozitii_io.tmp");
							else
							{
								label1.Visible=true;
								label1.Text="Gasire pozitii IO ...";
								label1.Refresh();
						
								// Files named ev_<vehicle>.txt hold a vehicle's events and the
								// other .txt files hold its positions. The cache itself ends in
								// .tmp and is not listed here.
								System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString());
								string ioExplicite="";
								string ioGenerice="";
								foreach (System.IO.FileInfo f in dir.GetFiles("*.txt"))
								{
									if (f.Name.IndexOf("ev_")==0)
									{
										// Substring(3, Length-7) drops the ev_ prefix and the .txt
										// suffix, so ev_B-12-X.txt gives B-12-X.
										if (ioGenerice.Length==0)
											ioGenerice=f.Name.Substring(3, f.Name.Length-7);
										else
											ioGenerice+="\t"+f.Name.Substring(3, f.Name.Length-7);
									}
									else
									{
										if (ioExplicite.Length==0)
											ioExplicite=f.Name.Substring(0, f.Name.Length-4);
										else
											ioExplicite+="\t"+f.Name.Substring(0, f.Name.Length-4);
									}
								}
								// io maps event code n to the label in slot n-1. Lines of
								// inputuri.txt are I<n>, a tab and a label, with I92 filling the
								// ninth slot. Codes missing from the file leave their slot null.
								string[] io=new string[9];
								if (System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"inputuri.txt"))
								{
									System.IO.StreamReader fs_conf=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"inputuri.txt");
									string line=null;
									while ((line=fs_conf.ReadLine())!=null)
									{
										string[] date_mart=line.Split('\t');
										switch(date_mart[0])
										{
											case "I1": io[0]=date_mart[1]; break;
											case "I2": io[1]=date_mart[1]; break;
											case "I3": io[2]=date_mart[1]; break;
											case "I4": io[3]=date_mart[1]; break;
											case "I5": io[4]=date_mart[1]; break;
											case "I6": io[5]=date_mart[1]; break;
											case "I7": io[6]=date_mart[1]; break;
											case "I8": io[7]=date_mart[1]; break;
											case "I92": io[8]=date_mart[1]; break;
										}
									}
									fs_conf.Close();
								}
								else
								{
									// Without inputuri.txt the labels default to the code names,
									// and the ninth slot is Vanzare.
									io[0]="I1";
									io[1]="I2";
									io[2]="I3";
									io[3]="I4";
									io[4]="I5";
									io[5]="I6";
									io[6]="I7";
									io[7]="I8";
									io[8]="Vanzare";
								}
						
								// With no ev_ files this holds no names, and nothing is read below.
								string[] ioexp=ioGenerice.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
						
						
								try
								{
								// Any exception while the cache is built deletes the partly
								// written file and rethrows, so a later click rebuilds it instead
								// of reusing a truncated file.
								using (System.IO.StreamWriter fs2 = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "pozitii_io.tmp"))
								{
									for (int ik=0;ik<ioexp.Length;ik++)
									{
										System.IO.StreamReader fs=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "ev_"+ioexp[ik]+".txt");
										string linie=null;
										while ((linie=fs.ReadLine())!=null)
										{
											// An event line holds the time, the code, the state
											// and, for sales, a detail field, separated by tabs.
											// State 0 becomes deschis and 1 becomes inchis.
											string[] valoare_linie=linie.Split('\t');
											string ora=valoare_linie[0];
											string io_ori="";
											string s_vanz=valoare_linie[2];
											if (s_vanz=="0") s_vanz="deschis";
											if (s_vanz=="1") s_vanz="inchis";
											
											// Codes 90, 91 and 92 get fixed labels, and any other
											// code n takes io[n-1]. A code outside 1 to 9 throws,
											// which ends the build through the catch below.
											if (valoare_linie[1]=="90")
											{
												io_ori="Restartare";
												s_vanz="-";
											}
											else
											if (valoare_linie[1]=="91")
											{
												io_ori="online fara GPS";
												s_vanz="-";
											}
											else
											if (valoare_linie[1]=="92")
											{
												io_ori="Vanzare";
												s_vanz=valoare_linie[3];

												#region tratez clientul
												if (s_vanz.Substring(0, 4)=="vzz(")
												{
													// The text between the brackets is split on '#' and
													// its second field is kept, so vzz(a#17#b) yields
													// 17. That value is looked up in the first column of
													// sales/clvanz.txt and replaced by the second column
													// of the first matching line.
													string[] v_vzz=s_vanz.Substring(4, s_vanz.IndexOf(")")-s_vanz.IndexOf("(")-1).Split('#');
													s_vanz=v_vzz[1];
												
													//caut cnumele clientului in clvanz
													if (System.IO.File.Exists(
														System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"sales"+System.IO.Path.DirectorySeparatorChar+"clvanz.txt")
														)
													{
														System.IO.StreamReader dd=System.IO.File.OpenText(
															System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"sales"+System.IO.Path.DirectorySeparatorChar+"clvanz.txt" 
															);
														string linieclvanz=null;
														bool ok=true;
														while(
															(linieclvanz=dd.ReadLine())!=null
															&& ok==true )
														{
															string[] valoare_linieclvanz=linieclvanz.Split('\t');
															if (valoare_linieclvanz[0]==s_vanz)
															{
																s_vanz=valoare_linieclvanz[1];
																ok=false;
															}
														}
														dd.Close();
													}
												}
												#endregion
											}
											else
												io_ori=io[int.Parse(valoare_linie[1])-1];
											
											//pozitie GPS
											double G0=0;
											double G1=0;
											double G2=0;
											double G3=0;
											double G4=0;
											
											// The vehicle's position file is reopened and scanned
											// from its start for every event line. Field 1 of a
											// position line is the time, field 2 the latitude and
											// field 3 the longitude.
											System.IO.StreamReader gps=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + ioexp[ik]+".txt");
											string linie_gps=null;
											while (
												(linie_gps=gps.ReadLine())!=null
											)
											{
												if (TimeToSeconds(linie_gps.Split('\t')[1])>=TimeToSeconds(valoare_linie[0]))
												{
													// With an earlier point, the position is
													// interpolated linearly between it and the first
													// point at or after the event. Points at t=100 with
													// 10 and t=200 with 20, and an event at 150, give 20
													// - 50/100*10 = 15. If there is no earlier point, or
													// its latitude or longitude is not positive, the
													// later point is used as it is.
													if (G1>0 && G2>0)
													{
														G3=ll_s(linie_gps.Split('\t')[2])-(TimeToSeconds(linie_gps.Split('\t')[1])-TimeToSeconds(valoare_linie[0])) /
															(TimeToSeconds(linie_gps.Split('\t')[1])-G0) *
															(ll_s(linie_gps.Split('\t')[2])- G1);
														G4=ll_s(linie_gps.Split('\t')[3])-(TimeToSeconds(linie_gps.Split('\t')[1])-TimeToSeconds(valoare_linie[0])) / 
															(TimeToSeconds(linie_gps.Split('\t')[1])-G0) * 
															(ll_s(linie_gps.Split('\t')[3])-G2);
													}
													else
													{
														G3=ll_s(linie_gps.Split('\t')[2]);
														G4=ll_s(linie_gps.Split('\t')[3]);
													}
													break;                       
												}
												else
												{
													G1=ll_s(linie_gps.Split('\t')[2]);
													G2=ll_s(linie_gps.Split('\t')[3]);
													G0=TimeToSeconds(linie_gps.Split('\t')[1]);
												}
											}
											gps.Close();

											// Restart events are left out of the cache. Each kept
											// line holds date, vehicle, time, label, state or sale
											// detail, latitude and longitude.
											if (io_ori!="Restartare")
											{
												fs2.Write(
														DateToStringMySQL(dela)+"\t"+
														ioexp[ik]+"\t"+
														valoare_linie[0]+"\t"+
														io_ori+"\t"+
														s_vanz+"\t"+
														s_geo(G3)+"\t"+
														s_geo(G4)+"\r\n"
													);
												fs2.Flush();
											}
										}
										fs.Close();
									}
									fs2.Close();
								}
								}
								catch
								{
									System.IO.File.Delete(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "pozitii_io.tmp");
									throw;
								}
								label1.Visible=false;		
							}
						}
						
						#endregion
						#region generez si incarc fisierul de detalii

						// xmldoc, date, events, eventu, elemente and xmltext are form fields,
						// replaced on each click. The tree built is Data/Events/Event<n>.
						xmldoc=new XmlDocument();
						xmlnode=xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");
						xmldoc.AppendChild(xmlnode);
						
		
						date=xmldoc.CreateElement("","Data","");
						
						xmldoc.AppendChild(date);
						
						events=xmldoc.CreateElement("","Events","");
						date.AppendChild(events);
					

						System.IO.StreamReader fs_conf2=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar +"date"+System.IO.Path.DirectorySeparatorChar+ dela.Year.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Month.ToString() + System.IO.Path.DirectorySeparatorChar+ dela.Day.ToString() + System.IO.Path.DirectorySeparatorChar + "pozitii_io.tmp");
						string linie2=null;

						while ((linie2=fs_conf2.ReadLine())!=null)
						{
							string[] valoare_linie=linie2.Split('\t');
							// A row is kept when its vehicle equals nrmasina ignoring '-' and
							// case, and its label is one of the checked types. Its time must also
							// lie from Ot up to but not including Pt.
							if (
										nrmasina.Replace("-","").ToLower()==valoare_linie[1].Replace("-","").ToLower()
									&&
										tips.IndexOf(";"+valoare_linie[3]+";")>=0
									&&
										Ot<=TimeToSeconds(valoare_linie[2])
									&&
										TimeToSeconds(valoare_linie[2])<Pt
								)
							{
								string tip="0";
								// The element name is Event0 to Event3 by label. Marfa and Vanzare
								// share Event2, while Motor and any unlisted label give Event0.
								switch(valoare_linie[3])
								{
									case "Motor": tip="0"; break;
									case "Benzina": tip="1"; break;
									case "Marfa": tip="2"; break;
									case "Capota": tip="3"; break;
									case "Vanzare": tip="2"; break;
									default: tip="0"; break;
								}

								eventu=xmldoc.CreateElement("","Event"+tip,"");
								events.AppendChild(eventu);

								// Columns 5 and 6 are the cached latitude and longitude, converted
								// with gmstoseconds and placed by xy_from_latlon for localitatea.
								// The first value of the result goes to X and the second to Y.
								double[] punct=xy_from_latlon(localitatea, gmstoseconds(valoare_linie[5]), gmstoseconds(valoare_linie[6]));

								elemente=xmldoc.CreateElement("","X","");
								xmltext=xmldoc.CreateTextNode(  punct[0].ToString()  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Y","");
								xmltext=xmldoc.CreateTextNode(  punct[1].ToString()  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Adresa","");
								// Adresa carries the cached date and time followed by ;;4;, and
								// Telefon carries the label and state.
								xmltext=xmldoc.CreateTextNode(  valoare_linie[0]+" "+valoare_linie[2]+";;4;"  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Nume","");
								xmltext=xmldoc.CreateTextNode(  nrmasina  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Tip","");
								xmltext=xmldoc.CreateTextNode(  valoare_linie[3]  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Telefon","");
								xmltext=xmldoc.CreateTextNode(  valoare_linie[3]+" "+valoare_linie[4]  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);


								// Id, Sigla and WWW are written with the same fixed values for
								// every event.
								elemente=xmldoc.CreateElement("","Id","");
								xmltext=xmldoc.CreateTextNode(  "1"  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","Sigla","");
								xmltext=xmldoc.CreateTextNode(  "1"  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);

								elemente=xmldoc.CreateElement("","WWW","");
								xmltext=xmldoc.CreateTextNode(  "ff"  );
								elemente.AppendChild(xmltext);
								eventu.AppendChild(elemente);
							}
						}
						fs_conf2.Close();
						try
						{
							// The document is saved, read back through the container rich text box
							// as plain text, and passed whole in _root.temp. An exception in this
							// block is swallowed, and the movie variables after the failing step
							// are not set.
							xmldoc.Save(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"events.xml");
							container.LoadFile(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"temp"+System.IO.Path.DirectorySeparatorChar+"events.xml" , RichTextBoxStreamType.PlainText);
							axShockwaveFlash1.SetVariable("_root.temp2", "gata");
							axShockwaveFlash1.SetVariable("_root.temp", container.Text);
							axShockwaveFlash1.SetVariable("_root.evente", "gata");
						}
						catch
						{
						
						}
					
						#endregion
					
					}
				}
			}
			else
				System.Windows.Forms.MessageBox.Show("If you want to see the events\nthen you must choose a single car\nand into one day interval!");

		}
		
		private void xpButton7_Click(object sender, EventArgs e)
		{
			// Sets _root.temp2 to google and then signals through _root.evente, in the same order
			// as the events request.
			axShockwaveFlash1.SetVariable("_root.temp2", "google");
			axShockwaveFlash1.SetVariable("_root.evente", "gata");
		}
	}
}
