/*
 * Connects a form to an embedded Shockwave Flash map and to a client store. load_Click records the
 * chosen map in oras and passes it to the movie. axShockwaveFlash1_FSCommand answers the movie's
 * commands: it shows scaled coordinates, writes the visible clients to temp/noduri.xml for the
 * movie, and opens an edit dialog for a clicked client. The verificare_existenta_client,
 * adauga_client and edit_client methods check, insert or update client rows. They use a MySQL
 * database when pb[2] is "mysql", and otherwise, or in addition, post to PHP pages on pb[1] or
 * server_selnodex.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using MySQLDriverCS;

namespace SELNODEX
{
	public partial class geofpunctecentrale : System.Windows.Forms.Form
	{
		private void button5_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// An empty map name only shows a message. Otherwise oras is set, and the "cerere" handler
		/// later compares it with field 1 of each client line. textul is set before naharta, so the
		/// name is already in place when naharta becomes "gata".
		/// </summary>
		private void load_Click(object sender, System.EventArgs e)
		{
			if(cbx_harta.Text.Length<1)
			{
				MessageBox.Show("You have no map selected");
			}
			else
			{
				oras=cbx_harta.Text;
				label11.Text=oras;
				axShockwaveFlash1.SetVariable("_root.textul", cbx_harta.Text);
				axShockwaveFlash1.SetVariable("_root.naharta", "gata");
			}
		}
		
		/// <summary>
		/// Dispatches on e.command. An exception thrown in any case and not caught there reaches
		/// the outer catch, which shows its full text, so it never escapes the event.
		/// </summary>
		private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
		{
			try
			{
				switch(e.command)
				{
					// Args have the form "a~b~zzz". The first two values are multiplied by
					// 25600/zzz and rounded to whole numbers. For example, "100~50~12800" gives a
					// factor of 2, so x=200 and y=100. Math.Round rounds midpoints to even, so 2.5
					// becomes 2.
					case "coordonate":
						string[] coord=e.args.Split('~');
						// zzz is a field, so the last scale stays available after the event ends.
						zzz=double.Parse(coord[2]);
						x.Text=(Math.Round(double.Parse(coord[0])*(25600/zzz),0)).ToString();
						y.Text=(Math.Round(double.Parse(coord[1])*(25600/zzz),0)).ToString();
						break;
					// Only the combo box and the label change here. oras keeps its old value until
					// load_Click runs again, so "cerere" still filters clients by the previous
					// map.
					case "newzone":
						cbx_harta.Text=e.args;
						label11.Text=e.args;
						break;
					// handler pentru cererile din flash pentru vizualizare noduri
					case "cerere":
						// lista starts with ";" and each checked type adds "name;", giving
						// ";A;B;". The later IndexOf(";"+type+";") then matches whole names only,
						// so type "A" is not found inside "AB".
						string lista=";";
						
						for(int i=0;i<this.lst_tip.Items.Count;i++)
						{
							// daca acel tip de noduri nu ne intereseaza nu-l trimitem
							if(this.lst_tip.Items[i].Checked)
								lista+=this.lst_tip.Items[i].SubItems[0].Text+";";
						}
						
						// Each request builds a new document in the fields xmldoc, date and firme.
						// The root Data holds Firme, and each shown client becomes a Firma<code>
						// child of Firme.
						xmldoc=new XmlDocument();
						xmlnode=xmldoc.CreateNode(XmlNodeType.XmlDeclaration,"","");                              
						xmldoc.AppendChild(xmlnode);
						date=xmldoc.CreateElement("","Data","");
						xmldoc.AppendChild(date);
						firme=xmldoc.CreateElement("","Firme","");
						date.AppendChild(firme);
						
						// Clients are read from clienti_centrali.txt in the current working
						// directory, one client per line with tab-separated fields. zxc counts
						// lines so the message can name the bad one.
						StreamReader sr=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"clienti_centrali.txt");
						string input=null;
						int zxc=0;
						while ((input=sr.ReadLine())!=null)
						{
							zxc++;
							string[] localitati=input.Split('\t');
							if(localitati.Length<21)
							{
								MessageBox.Show("Linia "+zxc.ToString()+" din fisierul clienti_centrali.txt este prost formatata. Pana la remedierea acestui fapt nu pot fi vizualizati clientii. Daca nu puteti remedia acest fapt apelati la furnizorul soft-ului");
							}
							                                 
							// calcule records that x_loc and y_loc got values. Only then can the
							// client be written to the XML.
							bool calcule=false;
							string x_loc="";
							string y_loc="";
							// For a client on the current map, the position comes from
							// xy_from_latlon using fields 9 and 10. It is kept only if both values
							// lie within -76800..76800 inclusive. If parsing or conversion throws,
							// the stored fields 3 and 4 are used as they are, with no range check.
							if(localitati[1]==oras)
							{
								try
								{
									double[] cX_cY=xy_from_latlon(oras,double.Parse(localitati[9]),double.Parse(localitati[10]));
									if(cX_cY[0]>=-76800 && cX_cY[0]<=76800 &&
										cX_cY[1]>=-76800 && cX_cY[1]<=76800)
									{
										x_loc=Math.Round(cX_cY[0]).ToString();
										y_loc=Math.Round(cX_cY[1]).ToString();
										calcule=true;
									}
								}
								catch
								{
									x_loc=localitati[3];
									y_loc=localitati[4];
									calcule=true;
								}
							}
							else if(localitati[10+icapturat]=="1")
							{
								double[] cX_cY=xy_from_latlon(oras,double.Parse(localitati[9]),double.Parse(localitati[10]));
								if(cX_cY[0]>=-76800 && cX_cY[0]<=76800 &&
									cX_cY[1]>=-76800 && cX_cY[1]<=76800)
								{
									x_loc=Math.Round(cX_cY[0]).ToString();
									y_loc=Math.Round(cX_cY[1]).ToString();
									calcule=true;
								}
							}
							// The client's type in field 8 must also be one of the checked types
							// collected in lista.
							if(calcule && lista.IndexOf(";"+localitati[8]+";")>=0)
							{
								// The element suffix falls back to "001" when no lst_tip row has
								// field 8 in its first column. Otherwise the second column of the
								// first matching row is used.
								string tipul_nodului="001";
								for(int j=0;j<lst_tip.Items.Count;j++)
								{
									if(lst_tip.Items[j].SubItems[0].Text==localitati[8])
									{
										tipul_nodului=lst_tip.Items[j].SubItems[1].Text;
										break;
									}
								}
								firm=xmldoc.CreateElement("","Firma"+tipul_nodului,"");
								firme.AppendChild(firm);
								elemente=xmldoc.CreateElement("","X","");
								xmltext=xmldoc.CreateTextNode(x_loc);
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Y","");
								xmltext=xmldoc.CreateTextNode(y_loc);
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								// Adresa is field 2 followed by ";;4;". Telefon joins fields 5 and
								// 6 as "d=..;t=..". Id, Sigla and WWW are constants.
								elemente=xmldoc.CreateElement("","Adresa","");
								xmltext=xmldoc.CreateTextNode(localitati[2]+";;4;");
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Nume","");
								xmltext=xmldoc.CreateTextNode(localitati[0]);
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Tip","");
								xmltext=xmldoc.CreateTextNode("Sediu central");
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Telefon","");
								xmltext=xmldoc.CreateTextNode("d="+localitati[5]+";t="+localitati[6]);
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Id","");
								xmltext=xmldoc.CreateTextNode("1");
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","Sigla","");
								xmltext=xmldoc.CreateTextNode("1");
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
								elemente=xmldoc.CreateElement("","WWW","");
								xmltext=xmldoc.CreateTextNode("ff");
								elemente.AppendChild(xmltext);
								firm.AppendChild(elemente);
							}
						}
						sr.Close();
						// The file goes to temp/noduri.xml under the current directory. If that
						// folder is missing, Save throws and the outer catch reports it. The path
						// is handed to the movie before varxml becomes "gata".
						xmldoc.Save(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
						this.axShockwaveFlash1.SetVariable("_root.temp",Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"noduri.xml");
						this.axShockwaveFlash1.SetVariable("_root.varxml", "gata");
						break;
					// "altceva" is accepted and ignored, so it does not fall to the default case,
					// which would display the command name.
					case "altceva":

						break;
					// Looks for the first listView1 row whose first column equals the args. It
					// selects and shows that row, then opens Edit_puncte_centrale filled from it.
					// Any exception inside the inner try is swallowed, so the dialog simply does
					// not open.
					case "detalii":
						for(int i=0;i<listView1.Items.Count;i++)
						{
							if(listView1.Items[i].SubItems[0].Text==e.args)
							{
								listView1.Items[i].Selected=true;
								listView1.Focus();
								listView1.Items[i].EnsureVisible();
								try
								{
									// The dialog reads subitems 0 through 20 of the selected row.
									// Every row used here must therefore have at least 21
									// subitems.
									Edit_puncte_centrale e_pc=new Edit_puncte_centrale(this);
									e_pc.nume.Text=listView1.SelectedItems[0].SubItems[0].Text;
									e_pc.label9.Text=listView1.SelectedItems[0].SubItems[1].Text;
									e_pc.x.Text=listView1.SelectedItems[0].SubItems[3].Text;
									e_pc.y.Text=listView1.SelectedItems[0].SubItems[4].Text;
									e_pc.distanta.Text=listView1.SelectedItems[0].SubItems[5].Text;
									e_pc.timp.Text=listView1.SelectedItems[0].SubItems[6].Text;
									e_pc.detalii.Text=listView1.SelectedItems[0].SubItems[7].Text;
									e_pc.plat=listView1.SelectedItems[0].SubItems[9].Text;
									e_pc.plon=listView1.SelectedItems[0].SubItems[10].Text;
									e_pc.indexul=listView1.SelectedIndices[0];
									// The type options are copied before tippunct.Text is set, so
									// the row's type can match one of the options.
									for(int j=0;j<this.tippunct.Items.Count;j++)
										e_pc.tippunct.Items.Add(this.tippunct.Items[j].ToString());
									e_pc.tippunct.Text=listView1.SelectedItems[0].SubItems[8].Text;
									// The first tab field of each line in judete.txt becomes a
									// judet option. These options are filled before judet.Text is
									// assigned below.
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt"))
									{
										StreamReader judetstream=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt");
										string linie=null;
										while ((linie=judetstream.ReadLine())!=null)
										{
											e_pc.judet.Items.Add(linie.Split('\t')[0]);
										}
										judetstream.Close();
									}
									else
									{
										MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
										this.Close();
									}
									// Subitem 2 holds "judet#adresa" when it contains '#'. For
									// example, "Cluj#Str. Mare 1" gives judet "Cluj" and adresa
									// "Str. Mare 1", and text after a second '#' is dropped.
									// Without '#', the whole text becomes the address and judet is
									// left empty.
									if(listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0)
									{
										e_pc.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text.Split('#')[1];
										e_pc.judet.Text=listView1.SelectedItems[0].SubItems[2].Text.Split('#')[0];
									}
									else
									{
										e_pc.adresa.Text=listView1.SelectedItems[0].SubItems[2].Text;
										e_pc.judet.Text="";
									}
									
									// Each line of proprietati_centrale.txt has the form
									// "Pn\tlabel\tdetail". Lines for P1..P10 set the matching
									// label and detail. A detail starting with "Stoc(" makes that
									// field read-only and sizes it to 274x20.
									string citit_param="";
									int icod=0;
									int isupravegheat=0;
									int itelefon=0;
									int iperscon=0;
									int iparola=0;
									int icodalarma=0;
									if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt"))
									{
										StreamReader proprietati_stream=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
										string linie=null;
										while ((linie=proprietati_stream.ReadLine())!=null)
										{
											string[] datele=linie.Split('\t');
											switch (datele[0])
											{
												case "P1":
													e_pc.label_p1.Text=datele[1];
													e_pc.det_p1.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p1.ReadOnly=true;
														e_pc.p1.Size=new Size(274,20);
													}															
													break;
												case "P2":
													e_pc.label_p2.Text=datele[1];
													e_pc.det_p2.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p2.ReadOnly=true;
														e_pc.p2.Size=new Size(274,20);
													}
													break;
												case "P3":
													e_pc.label_p3.Text=datele[1];
													e_pc.det_p3.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p3.ReadOnly=true;
														e_pc.p3.Size=new Size(274,20);
													}
													break;
												case "P4":
													e_pc.label_p4.Text=datele[1];
													e_pc.det_p4.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p4.ReadOnly=true;
														e_pc.p4.Size=new Size(274,20);
													}															
													break;
												case "P5":
													e_pc.label_p5.Text=datele[1];
													e_pc.det_p5.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p5.ReadOnly=true;
														e_pc.p5.Size=new Size(274,20);
													}
													break;
												case "P6":
													e_pc.label_p6.Text=datele[1];
													e_pc.det_p6.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p6.ReadOnly=true;
														e_pc.p6.Size=new Size(274,20);
													}															
													break;
												case "P7":
													e_pc.label_p7.Text=datele[1];
													e_pc.det_p7.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p7.ReadOnly=true;
														e_pc.p7.Size=new Size(274,20);
													}
													break;
												case "P8":
													e_pc.label_p8.Text=datele[1];
													e_pc.det_p8.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p8.ReadOnly=true;
														e_pc.p8.Size=new Size(274,20);
													}
													break;
												case "P9":
													e_pc.label_p9.Text=datele[1];
													e_pc.det_p9.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p9.ReadOnly=true;
														e_pc.p9.Size=new Size(274,20);
													}
													break;
												case "P10":
													e_pc.label_p10.Text=datele[1];
													e_pc.det_p10.Text=datele[2];
													if(datele[2].IndexOf("Stoc(")==0)
													{
														e_pc.p10.ReadOnly=true;
														e_pc.p10.Size=new Size(274,20);
													}															
													break;
											}
											
											// The second column names a role, and the digits after
											// the first character give its index. For example,
											// "P3\tcod" sets icod to 3. citit_param becomes "ab"
											// only after both a cod line and a supravegheat line
											// are seen, in either order. A line whose index is not
											// a number makes int.Parse throw, and the dialog is
											// then skipped.
											if(datele[1].ToLower()=="cod")
											{
												icod=int.Parse(datele[0].Substring(1));
												if(citit_param=="")
												{
													citit_param="a";
												}
												else if(citit_param=="b")
												{
													citit_param="ab";
												}
											}
											else if(datele[1].ToLower()=="supravegheat")
											{
												isupravegheat=int.Parse(datele[0].Substring(1));
												if(citit_param=="")
												{
													citit_param="b";
												}
												else if(citit_param=="a")
												{
													citit_param="ab";
												}
											}
											else if(datele[1].ToLower()=="telefon")
											{
												itelefon=int.Parse(datele[0].Substring(1));
											}
											else if(datele[1].ToLower()=="contact")
											{
												iperscon=int.Parse(datele[0].Substring(1));
											}
											else if(datele[1].ToLower()=="parola")
											{
												iparola=int.Parse(datele[0].Substring(1));
											}
											else if(datele[1].ToLower()=="codalarma")
											{
												icodalarma=int.Parse(datele[0].Substring(1));
											}
										}
										proprietati_stream.Close();
									}
									else
									{
										MessageBox.Show("The proprietati_centrale.txt file was moved, removed or renamed unauthorised!");
										this.Close();
									}
									// p1..p10 take subitems 11..20 after the properties loop, so a
									// field made read-only still shows the row's value.
									e_pc.p1.Text=listView1.SelectedItems[0].SubItems[11].Text;
									e_pc.p2.Text=listView1.SelectedItems[0].SubItems[12].Text;
									e_pc.p3.Text=listView1.SelectedItems[0].SubItems[13].Text;
									e_pc.p4.Text=listView1.SelectedItems[0].SubItems[14].Text;
									e_pc.p5.Text=listView1.SelectedItems[0].SubItems[15].Text;
									e_pc.p6.Text=listView1.SelectedItems[0].SubItems[16].Text;
									e_pc.p7.Text=listView1.SelectedItems[0].SubItems[17].Text;
									e_pc.p8.Text=listView1.SelectedItems[0].SubItems[18].Text;
									e_pc.p9.Text=listView1.SelectedItems[0].SubItems[19].Text;
									e_pc.p10.Text=listView1.SelectedItems[0].SubItems[20].Text;
									// Runs only when both roles were found. The previous values
									// come from subitem 10+index. For example, icod=3 reads
									// subitem 13, which is the value just put in p3. If either
									// role is missing, these dialog members keep their defaults.
									if(citit_param=="ab")
									{
										e_pc.fost_cod=listView1.SelectedItems[0].SubItems[10+icod].Text;
										e_pc.fost_supravegheat=listView1.SelectedItems[0].SubItems[10+isupravegheat].Text;
										e_pc.icod=icod;
										e_pc.isupravegheat=isupravegheat;
										e_pc.itelefon=itelefon;
										e_pc.iperscon=iperscon;
										e_pc.iparola=iparola;
										e_pc.icodalarma=icodalarma;
										e_pc.dispecerat=1;
									}
									// ShowDialog blocks until the editor closes. The break then
									// ends the row search after the first match.
									e_pc.ShowDialog();
								}
								catch{}
								break;
							}
						}
						break;
					default:
						MessageBox.Show(e.command);
						break;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		
		/// <summary>
		/// Returns "R:DA" if a clienti row has this firma and denumire, and "R:NU" if not. Query
		/// errors return text starting "Eroare1:" and connection errors text starting "Eroare2:".
		/// When pb[2] is set but is not "mysql", the empty string is returned. When pb[2] is empty,
		/// the reply from verclient.php is returned unchanged.
		/// </summary>
		internal string verificare_existenta_client(string nume)
		{
			string raspuns="";
			string[] codul=upsloggeofpuncte.Split('\t');
			
			if(pb[2].Length>0)
			{
				if(pb[2]=="mysql")
				{
					try
					{
						// conexiune is a field that each call replaces, opens and disposes.
						// sbaza[0..3] are passed to the connection string in that order.
						conexiune=new MySQLConnection(new MySQLConnectionString(this.sbaza[0],this.sbaza[1],this.sbaza[2],this.sbaza[3]).AsString);
						conexiune.Open();
						try
						{
							// A failure to set the session mode is ignored, so the following query
							// still runs.
							MySQLCommand comanda = new MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							comanda.ExecuteNonQuery();
							comanda.Dispose();
						}
						catch{}
						try
						{
							MySQLCommand comanda = new MySQLCommand("select distinct id_client from clienti where firma='"+text_sql(firma)+"' and denumire='"+text_sql(nume)+"'", conexiune);
							MySQLDataReader reader = comanda.ExecuteReaderEx();
							if(reader.Read())
							{
								raspuns="R:DA";
							}
							else
							{
								raspuns="R:NU";
							}
							reader.Close();
							comanda.Dispose();
						}
						catch(Exception e1)
						{
							raspuns="Eroare1:\r\n"+e1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}
					catch(Exception e2)
					{
						raspuns="Eroare2:\r\n"+e2.ToString();
					}
				}
			}
			else if(pb[1].Length>0)
			{
				raspuns=postPage(pb[1]+"/central/verclient.php","firma="+firma+"&client="+nume);
			}
			else
			{
				raspuns=postPage(server_selnodex+"/central/verclient.php","firma="+firma+"&client="+nume);
			}
			return raspuns;
		}
		
		/// <summary>
		/// The first 21 entries of datele are joined with "~,~", and spaces become "__". For
		/// example, {"A B","x",...} gives "A__B~,~x~,~...". An array shorter than 21 throws
		/// IndexOutOfRangeException. codul[0] and codul[1] are the two tab-separated parts of
		/// upsloggeofpuncte and are sent as user and pass.
		/// </summary>
		internal string adauga_client(string[] datele)
		{
			string text="";
			for(int i=0;i<21;i++)
				text+=(i>0?"~,~":"")+datele[i];
			// avem grija sa nu ajunga nimic stupid in text
			text=text.Replace(" ","__");
			
			string raspuns1="";
			string[] codul=upsloggeofpuncte.Split('\t');
			string raspuns2;
			
			if(pb[2].Length>0)
			{
				if(pb[2]=="mysql")
				{
					try
					{
						conexiune=new MySQLConnection(new MySQLConnectionString(this.sbaza[0],this.sbaza[1],this.sbaza[2],this.sbaza[3]).AsString);
						conexiune.Open();
						try
						{
							MySQLCommand comanda = new MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							comanda.ExecuteNonQuery();
							comanda.Dispose();
						}
						catch{}
						try
						{
							// Inserts the 21 values into denumire..P10. up gets "codul0,codul1",
							// lastmod gets now(), drepturi gets "~codul0,codul1~", and programe
							// and REZ1..REZ5 get empty strings.
							MySQLCommand comanda = new MySQLCommand("insert into clienti (denumire,harta,adresa,x,y,d,t,detalii,tip,lat,lon,P1,P2,P3,P4,P5,P6,P7,P8,P9,P10,up,firma,lastmod,drepturi,programe,REZ1,REZ2,REZ3,REZ4,REZ5) values('"+text_sql(datele[0])+"','"+text_sql(datele[1])+"','"+text_sql(datele[2])+"','"+text_sql(datele[3])+"','"+text_sql(datele[4])+"','"+text_sql(datele[5])+"','"+text_sql(datele[6])+"','"+text_sql(datele[7])+"','"+text_sql(datele[8])+"','"+text_sql(datele[9])+"','"+text_sql(datele[10])+"','"+text_sql(datele[11])+"','"+text_sql(datele[12])+"','"+text_sql(datele[13])+"','"+text_sql(datele[14])+"','"+text_sql(datele[15])+"','"+text_sql(datele[16])+"','"+text_sql(datele[17])+"','"+text_sql(datele[18])+"','"+text_sql(datele[19])+"','"+text_sql(datele[20])+"','"+text_sql(codul[0])+","+text_sql(codul[1])+"','"+text_sql(firma)+"',now(),'~"+text_sql(codul[0])+","+text_sql(codul[1])+"~','','','','','','')", conexiune);
							comanda.ExecuteNonQuery();
							comanda.Dispose();
						}
						catch(Exception e1)
						{
							raspuns1="Eroare1:\r\n"+e1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}
					catch(Exception e2)
					{
						raspuns1="Eroare2:\r\n"+e2.ToString();
					}
				}
			}
			else if(pb[1].Length>0)
			{
				// The pb[1] page is used only when pb[2] is empty.
				raspuns1=postPage(pb[1]+"/central/addclient.php","user="+codul[0]+"&pass="+codul[1]+"&firma="+firma+"&datele="+text);
			}
			// The post to server_selnodex runs on every path, including after a MySQL insert. The
			// result joins both replies with CRLF, and raspuns1 stays empty when no branch set it.
			raspuns2=postPage(server_selnodex+"/central/addclient.php","user="+codul[0]+"&pass="+codul[1]+"&firma="+firma+"&datele="+text);
			
			return raspuns1+"\r\n"+raspuns2;
		}
		
		/// <summary>
		/// Works like adauga_client, but it updates the row matched by firma and oldname, so a
		/// rename takes effect through denumire. oldname is also sent to editclient.php. The
		/// insert-only columns firma, drepturi, programe and REZ1..REZ5 are left untouched.
		/// </summary>
		internal string edit_client(string[] datele,string oldname)
		{
			string text="";
			for(int i=0;i<21;i++)
				text+=(i>0?"~,~":"")+datele[i];
			// avem grija sa nu ajunga nimic stupid in text
			text=text.Replace(" ","__");
			
			string raspuns1="";
			string[] codul=upsloggeofpuncte.Split('\t');
			string raspuns2;
			
			if(pb[2].Length>0)
			{
				if(pb[2]=="mysql")
				{
					try
					{
						conexiune=new MySQLConnection(new MySQLConnectionString(this.sbaza[0],this.sbaza[1],this.sbaza[2],this.sbaza[3]).AsString);
						conexiune.Open();
						try
						{
							MySQLCommand comanda = new MySQLCommand("SET SESSION sql_mode=ALLOW_INVALID_DATES", conexiune);
							comanda.ExecuteNonQuery();
							comanda.Dispose();
						}
						catch{}
						try
						{
							MySQLCommand comanda = new MySQLCommand("update clienti set denumire='"+text_sql(datele[0])+"',harta='"+text_sql(datele[1])+"',adresa='"+text_sql(datele[2])+"',x='"+text_sql(datele[3])+"',y='"+text_sql(datele[4])+"',d='"+text_sql(datele[5])+"',t='"+text_sql(datele[6])+"',detalii='"+text_sql(datele[7])+"',tip='"+text_sql(datele[8])+"',lat='"+text_sql(datele[9])+"',lon='"+text_sql(datele[10])+"',P1='"+text_sql(datele[11])+"',P2='"+text_sql(datele[12])+"',P3='"+text_sql(datele[13])+"',P4='"+text_sql(datele[14])+"',P5='"+text_sql(datele[15])+"',P6='"+text_sql(datele[16])+"',P7='"+text_sql(datele[17])+"',P8='"+text_sql(datele[18])+"',P9='"+text_sql(datele[19])+"',P10='"+text_sql(datele[20])+"',up='"+text_sql(codul[0])+","+text_sql(codul[1])+"',lastmod=now() where firma='"+text_sql(firma)+"' and denumire='"+text_sql(oldname)+"'", conexiune);
							comanda.ExecuteNonQuery();
							comanda.Dispose();
						}
						catch(Exception e1)
						{
							raspuns1="Eroare1:\r\n"+e1.ToString();
						}
						conexiune.Close();
						conexiune.Dispose();
					}
					catch(Exception e2)
					{
						raspuns1="Eroare2:\r\n"+e2.ToString();
					}
				}
			}
			else if(pb[1].Length>0)
			{
				raspuns1=postPage(pb[1]+"/central/editclient.php","user="+codul[0]+"&pass="+codul[1]+"&firma="+firma+"&oldname="+oldname+"&datele="+text);
			}
			raspuns2=postPage(server_selnodex+"/central/editclient.php","user="+codul[0]+"&pass="+codul[1]+"&firma="+firma+"&oldname="+oldname+"&datele="+text);
			
			return raspuns1+"\r\n"+raspuns2;
		}
		
		/// <summary>
		/// Backslashes are doubled before quotes are escaped. In the reverse order, the backslash
		/// added before a quote would be doubled again. For example, O'Brien becomes O\'Brien and
		/// a\b becomes a\\b. A null value is returned as null.
		/// </summary>
		private static string text_sql(string valoare)
		{
			if(valoare==null)
				return valoare;
			return valoare.Replace("\\","\\\\").Replace("'","\\'");
		}
	}
}
