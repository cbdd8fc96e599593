/*
 * Builds three HTML reports for this form and fills a sub-group list. Sensor events come from the
 * tab-separated lines held in column 3 of listView3_s. The first handler tags each event with the
 * zones of the group chosen in grupuri_geof, and the second puts the same events and the group's
 * polygons into a map page. The third estimates each checked vehicle's odometer from its latest
 * entry in bonuri.txt plus the distance parinte.supra_activitate reports since then. Each report
 * overwrites a fixed file under the temp folder of the current directory and is opened in a
 * Form_ie window with some of its controls hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Media;

namespace SELNODEX
{
	/// <summary>
	/// Alte rapoarte
	/// </summary>
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Produces the sensor-versus-zone table. It reads the group file, collects every 7-field
		/// sensor event, tests each event's position against each zone in the group, and appends
		/// the names of the matching zones to that event's eighth slot.
		/// </summary>
		private void xpButton26_Click(object sender, System.EventArgs e)
		{
			if (grupuri_geof.Text.Length < 1)
			{
				MessageBox.Show("Selectati mai intai un grup de zone");
				return;
			}

			string ad="\n";
			// The group file holds one zone per line with four tab-separated fields: source, zone
			// name, kind ("Area" or otherwise), and a fourth field that is never read. The leading
			// "\n" in ad is trimmed off before the split.
			StreamReader sd=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"grupuri"+Path.DirectorySeparatorChar+grupuri_geof.Text+".txt");
			string gdf;
			while((gdf=sd.ReadLine())!=null)
			{
				ad=ad+gdf+"\n";
			}
			sd.Close();

			string headd="";

			string[] add=ad.Trim('\n').Split('\n');
			string[,] gfgd=null;

			string bds="\n";
			for(int i=0;i<this.listView3_s.Items.Count;i++)
			{
				// Cells of 10 characters or fewer are skipped entirely. In longer cells, any line
				// that does not split into exactly 7 tab fields is dropped.
				if(this.listView3_s.Items[i].SubItems[3].Text.Length>10)
				{
					string[] asds=this.listView3_s.Items[i].SubItems[3].Text.Trim('\n').Split('\n');
					for(int k=0;k<asds.Length;k++)
					{
						string[] gfgdf=asds[k].Split('\t');
						if(gfgdf.Length==7)
						{
							bds=bds+asds[k]+"\n";
						}
											
					}
				}
			}
			// The explicit empty-array branch matters: splitting an empty string would give one
			// empty line, and copying it would index past the end of its fields. With no events,
			// gfgd has zero rows and the report shows only the header row.
			string[] asdsdf=(bds.Trim('\n').Length>0)?bds.Trim('\n').Split('\n'):new string[0];
			gfgd=new string[asdsdf.Length,8];

			for(int i=0;i<asdsdf.Length;i++)
			{
				string[] gfgdf=asdsdf[i].Split('\t');
				gfgd[i,0]=gfgdf[0];
				gfgd[i,1]=gfgdf[1];
				gfgd[i,2]=gfgdf[2];
				gfgd[i,3]=gfgdf[3];
				gfgd[i,4]=gfgdf[4];
				gfgd[i,5]=gfgdf[5];
				gfgd[i,6]=gfgdf[6];
				// Column 7 starts empty and collects "source:zone" labels joined by "<br>". An
				// event inside no zone therefore keeps an empty string, which the table prints as
				// "-".
				gfgd[i,7]="";

				gfgdf=null;
			}
			asdsdf=null;

			bds=null;

			for(int i=0;i<add.Length;i++)
			{
				string[] gdg=add[i].Split('\t');
				// Lines without exactly four fields are skipped, as are zones whose file is
				// missing.
				if(gdg.Length==4)
				{
					if(gdg[0].ToLower()=="google")
					{
						// Area zones read a .txt file and every other kind reads a .lnl file. Only
						// the first line is used: vertices separated by '#', each written as x~y.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+gdg[1]+"."+((gdg[2]=="Area")?"txt":"lnl")))
						{
							StreamReader sdacssdx=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+gdg[1]+"."+((gdg[2]=="Area")?"txt":"lnl"));
							string dassd=sdacssdx.ReadLine();
							sdacssdx.Close();

							string[] gfdgs=dassd.Split('#');

							// The arrays are one longer than the vertex count so that the first
							// vertex can be repeated at the end to close the ring. For example, 3
							// vertices fill indexes 0–2, and index 3 repeats index 0.
							double[] polyxgoog=new double[gfdgs.Length+1];
							double[] polyygoog=new double[gfdgs.Length+1];

							for(int k=0;k<gfdgs.Length;k++)
							{
								string[] asdwwe=gfdgs[k].Split('~');
								// Vertex values are multiplied by 3600 before being passed
								// alongside the gmstoseconds results of the event coordinates
								// (fields 5 and 6).
								polyxgoog[k]=double.Parse(asdwwe[0])*3600d;
								polyygoog[k]=double.Parse(asdwwe[1])*3600d;
								if(k==0)
								{
									polyxgoog[(gfdgs.Length)]=double.Parse(asdwwe[0])*3600d;
									polyygoog[(gfdgs.Length)]=double.Parse(asdwwe[1])*3600d;
								}
							}

							int chkkkmd=2;

							for(int k=0;k<gfgd.GetLength(0);k++)
							{
								chkkkmd=2;
								// Area zones use pvspoligon_simplificat and other kinds use
								// pvsliniefranta with 50. In both cases only a result of 0 or 1
								// counts as a match.
								if(gdg[2]=="Area")
									chkkkmd=parinte.pvspoligon_simplificat(new double[] {parinte.gmstoseconds(gfgd[k,5]),parinte.gmstoseconds(gfgd[k,6])},polyxgoog,polyygoog);
								else
									chkkkmd=parinte.pvsliniefranta(new double[] {parinte.gmstoseconds(gfgd[k,5]),parinte.gmstoseconds(gfgd[k,6])},polyxgoog,polyygoog,50);


								if(chkkkmd==0||chkkkmd==1)
									gfgd[k,7]=gfgd[k,7]+((gfgd[k,7].Length>0)?"<br>":"")+gdg[0]+":"+gdg[1];
							}
						}
					}
					else
					{
						// Non-Google zones live under geofencing/<source>/. The .txt file is
						// checked for existence, but the mask image loaded is the .tif with the
						// same name.
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+gdg[0]+Path.DirectorySeparatorChar+gdg[1]+".txt"))
						{
							System.Drawing.Bitmap bmp=new System.Drawing.Bitmap(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+gdg[0]+Path.DirectorySeparatorChar+gdg[1]+".tif");
							StreamReader sdacssdx=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"geofencing"+Path.DirectorySeparatorChar+gdg[0]+Path.DirectorySeparatorChar+gdg[1]+".txt");
							string dassd=sdacssdx.ReadLine();
							sdacssdx.Close();


							// Only the text after the last ';' on the first line is used, split on
							// ',' into two centre values and a level (conds[2]).
							string[] conds=dassd.Substring(dassd.LastIndexOf(";")+1).Split(',');
							// The window is the centre ±300 scaled by f = 256 / 2^((level−100)/2).
							// For example, level 102 gives f = 128, so centre 1000 yields x from
							// 89600 to 166400.
							double cond1x=(double.Parse(conds[0])-300d)*(256d/Math.Pow(2,(double)(decimal.Parse(conds[2])-new decimal(100))/2));
							double cond2x=(double.Parse(conds[0])+300d)*(256d/Math.Pow(2,(double)(decimal.Parse(conds[2])-new decimal(100))/2));
							double condy1=(double.Parse(conds[1])-300d)*(256d/Math.Pow(2,(double)(decimal.Parse(conds[2])-new decimal(100))/2));
							double condy2=(double.Parse(conds[1])+300d)*(256d/Math.Pow(2,(double)(decimal.Parse(conds[2])-new decimal(100))/2));


							for(int k=0;k<gfgd.GetLength(0);k++)
							{
								// parinte.xy_from_latlon projects the event onto the source map's
								// grid so it can be compared with the window bounds. Events
								// outside the half-open window are not tested against the image.
								double[] tempxy=parinte.xy_from_latlon(gdg[0],parinte.gmstoseconds(gfgd[k,5]),parinte.gmstoseconds(gfgd[k,6]));

								if((tempxy[0]>=cond1x)&&(tempxy[0]<cond2x)&&(tempxy[1]>=condy1)&&(tempxy[1]<condy2))
								{
									// The window maps onto 1200 pixels. Continuing the example, x
									// = 128000 gives floor(38400 × 1200 / 76800) = 600. Only a
									// pure black pixel (R, G and B all 0) counts as inside, and
									// the image must be at least 1200 × 1200 pixels.
									if((bmp.GetPixel((int)(Math.Floor(((tempxy[0]-cond1x)*1200d/(cond2x-cond1x)))),(int)(Math.Floor(((tempxy[1]-condy1)*1200d/(condy2-condy1))))).R==0)
										&&
									(bmp.GetPixel((int)(Math.Floor(((tempxy[0]-cond1x)*1200d/(cond2x-cond1x)))),(int)(Math.Floor(((tempxy[1]-condy1)*1200d/(condy2-condy1))))).G==0)
									&&
									(bmp.GetPixel((int)(Math.Floor(((tempxy[0]-cond1x)*1200d/(cond2x-cond1x)))),(int)(Math.Floor(((tempxy[1]-condy1)*1200d/(condy2-condy1))))).B==0))

										gfgd[k,7]=gfgd[k,7]+((gfgd[k,7].Length>0)?"<br>":"")+gdg[0]+":"+gdg[1];



								}
								
							}
							bmp=null;
		
							}
					}
				}

			}

			for(int i=0;i<gfgd.GetLength(0);i++)
			{
				// Columns follow the header order: field 0, field 1, field 4, fields 2 and 3
				// joined by a space, then the zone labels.
				headd=headd+"<tr><td>"+gfgd[i,0]+"</td><td>"+gfgd[i,1]+"</td><td>"+gfgd[i,4]+"</td><td>"+gfgd[i,2]+" "+gfgd[i,3]+"</td><td>"+((gfgd[i,7].Length>0)?gfgd[i,7]:"-")+"</td></tr>";
			}

			// File.CreateText replaces any earlier SENZGEOF.html, so each click shows only the
			// latest report.
			using(StreamWriter agasas=File.CreateText((Directory.GetCurrentDirectory())+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"SENZGEOF.html"))
			{
				agasas.Write("<html><head><title>"+setpagelang("Raport activitate senzori vs. grup zone",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+setpagelang("Raport activitate senzori vs. grup zone",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateTimeToStringMySQL(this.from_s.Value)+" <--> "+parinte.DateTimeToStringMySQL(this.to_s.Value)+"</font></center><br><br><table border='1'><tr><th>"+setpagelang("Masina",index_limbaj)+"</th><th>"+setpagelang("Senzor",index_limbaj)+"</th><th>"+setpagelang("Eveniment",index_limbaj)+"</th><th>"+setpagelang("Moment",index_limbaj)+"</th><th>"+setpagelang("Pozitie",index_limbaj)+"</th></tr>"+headd+"</table></body></html>");
				agasas.Flush();
				agasas.Close();
			}

			Form_ie xxx2=new Form_ie(parinte,(Directory.GetCurrentDirectory())+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"SENZGEOF.html");
			xxx2.button1.Visible=false;
			xxx2.inputTextBox1.Visible=false;
			xxx2.inputTextBox2.Visible=false;
			xxx2.nms.Visible=false;
			xxx2.Show();
		}

		/// <summary>
		/// Builds a map page listing the group's zones and the sensor events that the check boxes
		/// allow.
		/// </summary>
		private void xpButton27_Click(object sender, System.EventArgs e)
		{
			if (grupuri_geof.Text.Length < 1)
			{
				MessageBox.Show("Selectati mai intai un grup de zone");
				return;
			}


			string ad="\n";
			StreamReader sd=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"grupuri"+Path.DirectorySeparatorChar+grupuri_geof.Text+".txt");
			string gdf;
			string[] gasd;

			bool exi=false;

			// The whole file is scanned before anything is built. A single line that is not a
			// Google area zone (compared case-insensitively) rejects the whole group.
			while((gdf=sd.ReadLine())!=null)
			{
				ad=ad+gdf+"\n";
				gasd=gdf.Split('\t');
				if (((gasd[0].ToLower()!="google")) ||((gasd[2].ToLower()!="area"))) 
					exi=true;
			}
			sd.Close();

			if (exi)
			{
				MessageBox.Show("Pot fi vizualizate doar grupuri de zone tip poligon facute pe hartile Google");
				return;
			}
			else
			{
				string whhc="";

				string[] add=ad.Trim('\n').Split('\n');

				int gp=0;
				int gp2=0;
				for(int i=0;i<add.Length;i++)
				{
					gasd=add[i].Split('\t');
					if(gasd.Length==4)
					{
						if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+gasd[1]+"."+((gasd[2]=="Area")?"txt":"lnl")))
						{
							StreamReader sdacssdx=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"goog"+Path.DirectorySeparatorChar+"geof"+Path.DirectorySeparatorChar+gasd[1]+"."+((gasd[2]=="Area")?"txt":"lnl"));
							string dassd=sdacssdx.ReadLine();
							sdacssdx.Close();

							// gp is incremented inside the expression, so gp is 1 right after the
							// first option is written, and only that option is marked selected.
							// The option's value is the zone file's raw first line.
							whhc=whhc+"<option id='"+(gp++).ToString()+"' value='"+dassd+"'"+((gp==1)?" selected='selected'":"")+">"+gasd[1]+"</option>";

						}
					}
				}

				string clgnew="";

				for(int i=0;i<listView3_s.Items.Count;i++)
				{
					if(listView3_s.Items[i].SubItems[3].Text.Length>10)
					{
						string[] ffff=listView3_s.Items[i].SubItems[3].Text.Trim('\n').Split('\n');

						for(int ii=0;ii<ffff.Length;ii++)
						{
							string[] ffffasdf=ffff[ii].Split('\t');
							if(ffffasdf.Length==7)
							{

								int controlshow=0;
								// Each sensor type in field 1 ("motor", "benzina", "marfa",
								// "pompa", anything else) has a master check box plus one box per
								// event value in field 4 ("deschis" or "inchis"). Any other event
								// value is never shown.
								if((ffffasdf[1].ToLower()=="motor"))
								{
									if(((motor_chb.Checked)&&(((ffffasdf[4].ToLower()=="deschis")&&(motord_chb.Checked))||((ffffasdf[4].ToLower()=="inchis")&&(motori_chb.Checked)))))
									{
										controlshow=1;
									}
								}
								else if((ffffasdf[1].ToLower()=="benzina"))
								{
									if(((benzina_chb.Checked)&&(((ffffasdf[4].ToLower()=="deschis")&&(benzinad_chb.Checked))||((ffffasdf[4].ToLower()=="inchis")&&(benzinai_chb.Checked)))))
									{
										controlshow=1;
									}
								}
								else if((ffffasdf[1].ToLower()=="marfa"))
								{
									if(((marfa_chb.Checked)&&(((ffffasdf[4].ToLower()=="deschis")&&(marfad_chb.Checked))||((ffffasdf[4].ToLower()=="inchis")&&(marfai_chb.Checked)))))
									{
										controlshow=1;
									}
								}
								else if((ffffasdf[1].ToLower()=="pompa"))
								{
									if(((pompa_chb.Checked)&&(((ffffasdf[4].ToLower()=="deschis")&&(pompad_chb.Checked))||((ffffasdf[4].ToLower()=="inchis")&&(pompai_chb.Checked)))))
									{
										controlshow=1;
									}
								}
								else
								{
									if(((altele_chb.Checked)&&(((ffffasdf[4].ToLower()=="deschis")&&(alteled_chb.Checked))||((ffffasdf[4].ToLower()=="inchis")&&(altelei_chb.Checked)))))
									{
										controlshow=1;
									}
								}

								if (controlshow==1)
								{
									// The option value is the two coordinates from gmstoseconds
									// divided by 3600, joined by a comma. The first shown event
									// gets selected='selected' because gp2 is still 0 at that
									// point.
									clgnew=clgnew+"<option id='"+gp2.ToString()+"' value='"+(parinte.gmstoseconds(ffffasdf[5])/3600d).ToString()+","+(parinte.gmstoseconds(ffffasdf[6])/3600d).ToString()+"'"+((gp2==0)?" selected='selected'":"")+">"+ffffasdf[0]+","+ffffasdf[1]+","+ffffasdf[4]+","+ffffasdf[2]+" "+ffffasdf[3]+"</option>";
									gp2++;
								}
							


							}
							

						}

					}
				}

				using(StreamWriter agasas=File.CreateText((Directory.GetCurrentDirectory())+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"VIZSENZGEOF.html"))
				{
					// The page loads the Google Maps JavaScript API, adding key= only when
					// parinte.cheie is non-empty, plus an external script. The page's onload and
					// both GOTO buttons call functions defined in that script.
					agasas.Write("<html><head><link href='http://code.google.com/apis/maps/documentation/javascript/examples/default.css' rel='stylesheet' type='text/css' /><script type='text/javascript' src='https://maps.googleapis.com/maps/api/js?"+((parinte.cheie.Length>0)?("key="+parinte.cheie+"&"):"")+"v=3.9&sensor=false'></script><script language='javascript' type='text/javascript' src='http://www.fleet-maps.example/demo/zonevssenzori.js'></script></head><BODY  onload='initialize()'><div id='map_canvas' style='width: 80%; height: 100%; float:left;'></div><div id='stanga' style='width: 20%; height: 100%; float:right;'><select name='zone' size='6' style='width: 100%'>"+whhc+"</select><button onclick='centreazapezona()'>GOTO</button><br><br><select name='senzori' size='30' style='width: 100%'>"+clgnew+"</select><button onclick='centreazapesenzor()'>GOTO</button></div></body></html>");
					agasas.Flush();
					agasas.Close();	
				}

				


				Form_ie xxx4=new Form_ie(parinte,(Directory.GetCurrentDirectory())+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"VIZSENZGEOF.html");
				xxx4.button1.Visible=false;
				xxx4.inputTextBox1.Visible=false;
				xxx4.inputTextBox2.Visible=false;
				xxx4.nms.Visible=false;
				xxx4.Show();
			}
		}

		/// <summary>
		/// Estimates each checked vehicle's odometer at the time in panalak.
		/// </summary>
		private void xpButton28_Click(object sender, System.EventArgs e)
		{
			// The limit is today at 00:00:00, and a value exactly at midnight is still accepted.
			if(this.panalak.Value>parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(DateTime.Now)+" 00:00:00"))
			{
				MessageBox.Show("Kilometrajul poate fi estimat doar pana ieri la miezul noptii!");
			}
			else
			{

				string cont="";
				for(int i=0;i<points_car.CheckedItems.Count;i++)
				{
					bool esteinbon=false;
					// This starting date is the lower bound. Only entries strictly later than it
					// and not after panalak are kept, so the loop ends with the latest such entry
					// whatever the file's order. Among entries with equal timestamps, the first
					// one read wins.
					string eokm="1980-01-01 01:00:00";
					string kmok="";
					// bonuri.txt is reopened and read in full once for every checked vehicle.
					StreamReader sax=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"bonuri.txt");
					string asdsx;
					while((asdsx=sax.ReadLine())!=null)
					{
						string[] asdsxasdas=asdsx.Split('\t');
						// Vehicle names are matched ignoring '-' and case. A 6-field line carries
						// the odometer in field 3 and a 7-field line in field 4; a "-" in that
						// field makes the line ignored.
						if((asdsxasdas.Length==6)&&(asdsxasdas[1].Replace("-","").ToLower()==points_car.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower())&&(asdsxasdas[3]!="-"))
						{
							if((this.parinte.StringMySQLToDateTime(asdsxasdas[0])>parinte.StringMySQLToDateTime(eokm))&&(this.parinte.StringMySQLToDateTime(asdsxasdas[0])<=panalak.Value))
							{
								esteinbon=true;
								eokm=asdsxasdas[0];
								kmok=asdsxasdas[3];
							}
						}
						else if((asdsxasdas.Length==7)&&(asdsxasdas[1].Replace("-","").ToLower()==points_car.CheckedItems[i].SubItems[0].Text.Replace("-","").ToLower())&&(asdsxasdas[4]!="-"))
						{
							if((this.parinte.StringMySQLToDateTime(asdsxasdas[0])>parinte.StringMySQLToDateTime(eokm))&&(this.parinte.StringMySQLToDateTime(asdsxasdas[0])<=panalak.Value))
							{
								esteinbon=true;
								eokm=asdsxasdas[0];
								kmok=asdsxasdas[4];
							}
						}


						

					}
					sax.Close();

					if(esteinbon)
					{

						// Index 3 of the result, divided by 1000, is added to the stored odometer
						// and rounded to 3 decimals. For example, 12000 plus 2500 gives 12002.5.
						// Index 7 selects the text from parinte.tempdates for the third column,
						// and an empty string shows as &nbsp;.
						double[] km_calc=parinte.supra_activitate(points_car.CheckedItems[i].SubItems[0].Text,eokm,parinte.DateTimeToStringMySQL(panalak.Value));
						cont=cont+"<tr><td>"+points_car.CheckedItems[i].SubItems[0].Text+"</td><td>"+Math.Round(double.Parse(kmok)+(km_calc[3]/1000d),3).ToString()+"</td><td>"+((parinte.tempdates[(int)km_calc[7]].Length>0)?parinte.tempdates[(int)km_calc[7]]:"&nbsp;")+"</td></tr>";

					}
					else
					{
						// Vehicles with no usable entry get a fixed message instead of a number.
						cont=cont+"<tr><td>"+points_car.CheckedItems[i].SubItems[0].Text+"</td><td>Nu are kilometraje introduse</td><td>-</td></tr>";
					}


				}

				using(StreamWriter br=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"KILOMETRAJE.html"))
				{
					br.Write("<html><body>"+setpagelang("Kilometraje estimate la data de",index_limbaj)+" "+parinte.DateTimeToStringMySQL(panalak.Value)+"<br><br><table border='1'><tr><th>"+setpagelang("Masina",index_limbaj)+"</th><th>"+setpagelang("Kilometraj estimat",index_limbaj)+"</th><th>"+setpagelang("Zile lipsa",index_limbaj)+"</th></tr>"+cont+"</table></body></html>");
					br.Flush();
					br.Close();
				}


				Form_ie brv=new Form_ie(parinte,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"KILOMETRAJE.html");
				brv.button1.Visible=false;
				brv.inputTextBox1.Visible=false;
				brv.inputTextBox2.Visible=false;
				brv.nms.Visible=false;
				brv.xpButton1.Visible=false;
				brv.Show();


			}
		}

		/// <summary>
		/// Refills subgrup2 with the sub-groups of the group chosen in grup2, and always ends with
		/// "Toate" selected.
		/// </summary>
		private void grup2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The else below belongs to the inner if, so an empty grup2 leaves subgrup2 unchanged.
			if(grup2.Text.Length>0)
				if(grup2.Text=="Toate")
			{
				subgrup2.Items.Clear();
				subgrup2.Items.Add("Toate");
				subgrup2.Text="Toate";
			}
			else
			{
				subgrup2.Items.Clear();

				for(int i=0;i<grupuri_subgrupuri.Items.Count;i++)
				{
					// ggdd must be in the same order as grup2's items. Its text before the first
					// ';' is the group key looked up in grupuri_subgrupuri.
					if(grupuri_subgrupuri.Items[i].SubItems[0].Text==ggdd[grup2.SelectedIndex].Split(';')[0])
					{
						for(int k=0;k<lst_subgrupuri.Items.Count;k++)
							if(grupuri_subgrupuri.Items[i].SubItems[1].Text==lst_subgrupuri.Items[k].SubItems[0].Text)
						{
							// A sub-group listed twice for the group in grupuri_subgrupuri is
							// added twice.
							subgrup2.Items.Add(lst_subgrupuri.Items[k].SubItems[1].Text);
						}

					}
				}

				subgrup2.Items.Add("Toate");
				subgrup2.Text="Toate";
			}
		}
	}
}
