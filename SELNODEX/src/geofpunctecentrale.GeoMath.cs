/*
 * Extends the geofpunctecentrale form with unrelated helpers: translating on-screen texts from
 * tab-separated tables in the config folder, posting URL-encoded form data over HTTP, filling an
 * edit dialog from a double-clicked list row, and geodetic routines. The translation code reads
 * limbaje.txt to map a language name to a column number, then walks meniu.txt and hands each
 * old/new text pair to ProcessControls, setting the form fields limbaj and index_limbaj on the
 * way. The geodetic routines work in arc-seconds and share one sheet-naming scheme,
 * letter-number-sheet with optional A–D and a–d quarters, so zona_gauss, zonag1, limite_zona and
 * centru_zona agree on the same rectangles.
 */
using System; using System.Collections; using System.ComponentModel; using System.Drawing; using System.Text; using System.IO; using System.Data; using System.Windows.Forms; using System.Threading; using System.Diagnostics; using System.Web;
using System.Net;
namespace SELNODEX
{
	public partial class geofpunctecentrale:System.Windows.Forms.Form
	{
		#region setlanguage
		// oldL=limbajul vechi, newL=limbajul nou
		internal void setlanguage(int tip, string oldL, string newL) 
		{
			// A tip of 0 loads the saved language from setari_curente.txt and translates away from
			// Romanian; any other tip translates between the named oldL and newL.
			if(tip==0)
			{
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt")==true)
				{
					StreamReader tr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"setari_curente.txt");
					string line = null;
					string[] tokens=null;							
					while ((line = tr.ReadLine()) != null) 
					{
						// Only a line starting exactly with "Limbaj:" and longer than 8 characters
						// counts; the text after the 7-character prefix is stripped of spaces and
						// tabs, so "Limbaj:\tenglish" gives "english". Reading does not stop here,
						// so a later Limbaj line is processed again.
						if(line.IndexOf("Limbaj:")==0 && line.Length>8)
						{
							limbaj=line.Substring(7).Trim().Trim(new char[]{'\t'});
							// Romanian is the source column, so choosing it skips translation.
							if(limbaj!="romana")
							{
								if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt")==true)
								{
									StreamReader tr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
									string line1 = null;
									string[] tokens1=null;							
									while ((line1 = tr1.ReadLine()) != null) 
									{
										tokens1 = line1.Split(new char[]{'\t'});
										// Each limbaje.txt line is a numeric index, a tab and a
										// language name; the first line naming limbaj wins, and a
										// non-numeric index makes int.Parse throw.
										if(tokens1.Length>1 && tokens1[1]==limbaj)
										{
											index_limbaj=int.Parse(tokens1[0]);
											break;									
										}
									}
									tr1.Close();						
								}
								// If limbaj is not listed, index_limbaj keeps the value it already
								// had, and a value of 0 or less skips translation.
								if(index_limbaj>0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt")==true)
								{
									StreamReader tr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
									string line1 = null;
									string[] tokens1=null;							
									while ((line1 = tr1.ReadLine()) != null) 
									{
										tokens1 = line1.Split(new char[]{'\t'});
										// Column 3 of meniu.txt holds the Romanian text and column
										// index_limbaj+3 the translation; a line with fewer
										// columns is skipped.
										if (tokens1.Length>index_limbaj+3)
											ProcessControls( this, tokens1[3], tokens1[index_limbaj+3]);
									}
									tr1.Close();														
								}
							}
						}
					}
					tr.Close();
				}
			}
			else
			{
				// Switching to the language already shown does nothing.
				if(oldL!=newL)
				{
					if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt")==true)
					{
						StreamReader tr1 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"limbaje.txt");
						string line1 = null;
						string[] tokens1=null;							
						int old_index_limbaj=-1, new_index_limbaj=-1;							
						while ((line1 = tr1.ReadLine()) != null) 
						{
							tokens1 = line1.Split(new char[]{'\t'});
							// Both names are found in one pass with no break, so the last matching
							// line wins for each; a name not listed leaves its index at -1, which
							// blocks the meniu.txt pass below.
							if(tokens1.Length>1 && tokens1[1]==oldL)
							{
								old_index_limbaj=int.Parse(tokens1[0]);									
							}
							else if(tokens1.Length>1 && tokens1[1]==newL)
							{
								new_index_limbaj=int.Parse(tokens1[0]);							
							}
						}
						tr1.Close();						
						// Translating from the old column rather than from Romanian lets controls
						// already showing oldL text be matched; for example, indexes 1 and 2 map
						// column 4 text to column 5 text.
						if(old_index_limbaj>=0 && new_index_limbaj>=0 && File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt")==true)
						{
							StreamReader tr2 = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"config"+Path.DirectorySeparatorChar+"meniu.txt");
							string line2 = null;
							string[] tokens2=null;							
							while ((line2 = tr2.ReadLine()) != null) 
							{
								tokens2 = line2.Split(new char[]{'\t'});
								// Every meniu.txt line must have at least max(old,new)+4
								// tab-separated columns or it is skipped.
								if (tokens2.Length>Math.Max(old_index_limbaj,new_index_limbaj)+3)
									ProcessControls( this, tokens2[old_index_limbaj+3], tokens2[new_index_limbaj+3]);
							}
							tr2.Close();														
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Sends payload as a form-encoded POST, or sends a request with no body when payload is
		/// null, and returns the response text. Failures are not thrown to the caller: the returned
		/// page holds the exception text wrapped in a small HTML body.
		/// </summary>
		public string postPage(string url, string payload)
		{
			WebResponse webResp = null;
			string page = "";
			try
			{
				WebRequest webReq = WebRequest.Create(url);
				webReq.ContentType = "application/x-www-form-urlencoded";

				//Encode the data
				StringBuilder sb = new StringBuilder();
				// The delimiters are copied as they are and only the text between them is
				// URL-encoded, so "name=a b&x=1" is sent as "name=a+b&x=1"; data containing '?',
				// '=' or '&' is split at them too.
				char[] delimiters = { '?', '=', '&' };

				byte[] bytes = null;

				if (payload != null) 
				{
					webReq.Method = "POST";

					int start = 0;
					while (start < payload.Length) 
					{
						int index = payload.IndexOfAny(delimiters, start);
						if (index == -1) 
						{
							sb.Append(HttpUtility.UrlEncode(payload.Substring(start, payload.Length - start)));
							break;
						}
						else 
						{
							sb.Append(HttpUtility.UrlEncode(payload.Substring(start, index - start)));
							sb.Append(payload.Substring(index, 1));
							start = index + 1;
						}
					}

					// ContentLength is the UTF-8 byte count, which can exceed the character count,
					// and it has to be set before the request stream is opened.
					bytes = Encoding.UTF8.GetBytes(sb.ToString());
					webReq.ContentLength = bytes.Length;

					Stream reqStream = webReq.GetRequestStream();
					reqStream.Write(bytes, 0, bytes.Length);
					reqStream.Close();
				}
				else 
				{
					//0 length body
					webReq.ContentLength = 0;
				}

				//Get the response
				webResp = webReq.GetResponse();

				Stream respStream = webResp.GetResponseStream();
				// The reply is decoded as ASCII, so bytes outside that range come out as '?'.
				Encoding ascii = Encoding.GetEncoding("ascii");
				StreamReader sr = new StreamReader(respStream, ascii);

				Char[] readBuff = new Char[256];
				int count = sr.Read(readBuff, 0, 256);

				// Reads 256 characters at a time until Read returns 0 at the end of the stream.
				while (count > 0) 
				{
					String resultData = new String(readBuff, 0, count);
					page += resultData;
					count = sr.Read(readBuff, 0, 256);
				}
			}
			catch(Exception ex)
			{ 
				// Callers can tell a failure from a real reply only by looking for "Transmission
				// error" in the page.
				page = "<html><body>\r\n" + ex.ToString() + "\r\n"+"Transmission error"+"</body></html>";
			}
			finally
			{
				// The response is closed on both the success and error paths; webResp stays null
				// when the failure happened before a response arrived.
				if (webResp != null) 
					webResp.Close();
			}
			// Leading and trailing NUL characters are removed from the result.
			return page.Trim(new char[]{'\0'});
		}		
		/// <summary>
		/// Opens the Edit_puncte_centrale dialog for the first selected row, copying its subitems
		/// into the dialog fields and configuring the ten property fields P1–P10 from
		/// proprietati_centrale.txt. Nothing happens with no selection, and any exception ends in a
		/// generic Error message box.
		/// </summary>
		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count<1) return;
			try
			{
				SELNODEX.Edit_puncte_centrale ride = new SELNODEX.Edit_puncte_centrale(this);		  
				// Column layout used throughout: 0 name, 1 label9 text, 2 county#address, 3 and 4
				// x and y, 5 distance, 6 time, 7 details, 8 point type, 9 and 10 plat and plon, 11
				// to 20 properties P1 to P10.
				ride.nume.Text = listView1.SelectedItems[0].SubItems[0].Text;
				ride.label9.Text = listView1.SelectedItems[0].SubItems[1].Text;
				ride.x.Text = listView1.SelectedItems[0].SubItems[3].Text;
				ride.y.Text = listView1.SelectedItems[0].SubItems[4].Text;
				ride.distanta.Text = listView1.SelectedItems[0].SubItems[5].Text;
				ride.timp.Text = listView1.SelectedItems[0].SubItems[6].Text;
				ride.detalii.Text = listView1.SelectedItems[0].SubItems[7].Text;
				ride.plat = listView1.SelectedItems[0].SubItems[9].Text;
				ride.plon = listView1.SelectedItems[0].SubItems[10].Text;
				int i=0;
				for(;i<this.tippunct.Items.Count;i++) ride.tippunct.Items.Add(this.tippunct.Items[i].ToString());
				ride.tippunct.Text = listView1.SelectedItems[0].SubItems[8].Text;
				ride.indexul = listView1.SelectedIndices[0];
				
				// The county list is the first tab-separated column of every judete.txt line; a
				// missing file shows a message and closes this form.
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt")==true)
				{
					System.IO.StreamReader sr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"judete.txt");
					string line = null;
					while ((line = sr.ReadLine()) != null) ride.judet.Items.Add(line.Split(new char[]{'\t'})[0]);                         
					sr.Close();	
				}
				else
				{
					MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
					Close();
				}
				// Column 2 holds county and address joined by '#', so "A#B" fills county A and
				// address B; text without '#' is all address with the county left empty.
				if(listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0)
				{
					ride.adresa.Text = listView1.SelectedItems[0].SubItems[2].Text.Split(new char[]{'#'})[1];				
					ride.judet.Text = listView1.SelectedItems[0].SubItems[2].Text.Split(new char[]{'#'})[0];									
				}
				else
				{
					ride.adresa.Text = listView1.SelectedItems[0].SubItems[2].Text;
					ride.judet.Text = "";
				}
				string valid="";
				// Slot numbers (1 to 10) of the properties labelled cod, supravegheat, telefon,
				// contact, parola and codalarma; 0 means no such property was found.
				int icod=0, isuprav=0, itelefon=0, iperscon=0, iparola=0, icodalarma=0;
				if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt")==true)
				{
					System.IO.StreamReader cr = File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"proprietati_centrale.txt");
					string line = null;
					// Each line is key, label and detail separated by tabs; every line needs at
					// least two columns and P1 to P10 lines three, otherwise indexing throws into
					// the outer catch.
					while ((line = cr.ReadLine()) != null) 
					{
						string[] prop = line.Split(new char[]{'\t'});
						switch(prop[0])
						{
							case "P1":
								ride.label_p1.Text = prop[1];
								ride.det_p1.Text = prop[2];
								// A detail starting with "Stoc(" makes that property read-only and
								// resizes it to 274 by 20.
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p1.ReadOnly=true;
									ride.p1.Size=new Size(274,20);
								}
								break;
							case "P2":
								ride.label_p2.Text = prop[1];
								ride.det_p2.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p2.ReadOnly=true;
									ride.p2.Size=new Size(274,20);
								}
								break;
							case "P3":
								ride.label_p3.Text = prop[1];
								ride.det_p3.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p3.ReadOnly=true;
									ride.p3.Size=new Size(274,20);
								}
								break;
							case "P4":
								ride.label_p4.Text = prop[1];
								ride.det_p4.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p4.ReadOnly=true;
									ride.p4.Size=new Size(274,20);
								}
								break;
							case "P5":
								ride.label_p5.Text = prop[1];
								ride.det_p5.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p5.ReadOnly=true;
									ride.p5.Size=new Size(274,20);
								}
								break;
							case "P6":
								ride.label_p6.Text = prop[1];
								ride.det_p6.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p6.ReadOnly=true;
									ride.p6.Size=new Size(274,20);
								}
								break;
							case "P7":
								ride.label_p7.Text = prop[1];
								ride.det_p7.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p7.ReadOnly=true;
									ride.p7.Size=new Size(274,20);
								}
								break;
							case "P8":
								ride.label_p8.Text = prop[1];
								ride.det_p8.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p8.ReadOnly=true;
									ride.p8.Size=new Size(274,20);
								}
								break;
							case "P9":
								ride.label_p9.Text = prop[1];
								ride.det_p9.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p9.ReadOnly=true;
									ride.p9.Size=new Size(274,20);
								}
								break;
							case "P10":
								ride.label_p10.Text = prop[1];
								ride.det_p10.Text = prop[2];
								if(prop[2].IndexOf("Stoc(")==0)
								{
									ride.p10.ReadOnly=true;
									ride.p10.Size=new Size(274,20);
								}
								break;
						}
						// Labels are compared in lower case and the slot number comes from the
						// key, so "P3" labelled "Cod" sets icod to 3. valid records whether cod
						// ("a"), supravegheat ("b") or both ("ab") were seen, in either order.
						if(prop[1].ToLower()=="cod")
						{
							icod=int.Parse(prop[0].Substring(1));
							if(valid=="") valid="a";
							else if(valid=="b") valid="ab";
						}
						else if(prop[1].ToLower()=="supravegheat")
						{
							isuprav=int.Parse(prop[0].Substring(1));
							if(valid=="") valid="b";
							else if(valid=="a") valid="ab";
						}
						else if(prop[1].ToLower()=="telefon")
							itelefon=int.Parse(prop[0].Substring(1));
						else if(prop[1].ToLower()=="contact")
							iperscon=int.Parse(prop[0].Substring(1));
						else if(prop[1].ToLower()=="parola")
							iparola=int.Parse(prop[0].Substring(1));
						else if(prop[1].ToLower()=="codalarma")
							icodalarma=int.Parse(prop[0].Substring(1));
					}
					cr.Close();	
				}
				else
				{
					MessageBox.Show("The proprietati_centrale.txt file was moved, removed or renamed unauthorised!");
					Close();
				}
				// Property n sits in subitem 10+n, which is why the slot indexes below are offset
				// by 10.
				ride.p1.Text = listView1.SelectedItems[0].SubItems[11].Text;
				ride.p2.Text = listView1.SelectedItems[0].SubItems[12].Text;
				ride.p3.Text = listView1.SelectedItems[0].SubItems[13].Text;
				ride.p4.Text = listView1.SelectedItems[0].SubItems[14].Text;
				ride.p5.Text = listView1.SelectedItems[0].SubItems[15].Text;
				ride.p6.Text = listView1.SelectedItems[0].SubItems[16].Text;
				ride.p7.Text = listView1.SelectedItems[0].SubItems[17].Text;
				ride.p8.Text = listView1.SelectedItems[0].SubItems[18].Text;
				ride.p9.Text = listView1.SelectedItems[0].SubItems[19].Text;
				ride.p10.Text = listView1.SelectedItems[0].SubItems[20].Text;
				// Only when both cod and supravegheat properties exist are their current values
				// and all slot indexes passed on and dispecerat set to 1; otherwise the dialog
				// gets none of them.
				if(valid=="ab")
				{
					// For icod 3 this reads subitem 13, the same value shown in p3.
					ride.fost_cod=listView1.SelectedItems[0].SubItems[10+icod].Text;
					ride.fost_supravegheat=listView1.SelectedItems[0].SubItems[10+isuprav].Text;
					ride.icod=icod;
					ride.isupravegheat=isuprav;
					ride.itelefon=itelefon;
					ride.iperscon=iperscon;
					ride.iparola=iparola;
					ride.icodalarma=icodalarma;					
					ride.dispecerat=1;
				}
				ride.ShowDialog();
			}
			catch
			{
				MessageBox.Show("Error");
			}
		}		
		#region functii
		/// <summary>
		/// Converts radians to arc-seconds: 648000 is 180 times 3600, the arc-seconds in π radians,
		/// so π/2 gives 324000. Rounding goes through decimal to two places.
		/// </summary>
		internal double rad_sec(double unghi)
		{
			return (double)Math.Round((decimal)(unghi*648000/System.Math.PI),2);			
		}
		/// <summary>
		/// Undoes rototrans: given its output and the same centre, scales, angle and sens, it
		/// rotates (A,B) back by the angle, divides by the scales, flips y again and re-adds the
		/// centre. The original point comes back in the order {yy, xx}, reversed from rototrans's
		/// inputs.
		/// </summary>
		internal double[] inv_rototrans(double A, double B, double CX, double CY, double px, double py,double grade, double minute, double secunde, string sens = "S")		
		{
			double alfa=(3600*grade+60*minute+secunde)*System.Math.PI/648000;
			// sens "S" keeps the angle; any other value uses 2π minus it, the opposite rotation.
			alfa = sens=="S" ? alfa : 2*System.Math.PI-alfa;
			double AA = A*Math.Cos(alfa)-B*Math.Sin(alfa);
			double BB = B*Math.Cos(alfa)+A*Math.Sin(alfa);				
			double[] rez = new double[2] {CY-BB/py, CX+AA/px};			
			return rez;
		}
		/// <summary>
		/// Parses a packed angle string of whole degrees followed by six digits of minutes times
		/// 10000 and returns signed arc-seconds: "44262500" gives 44 degrees and 26.25 minutes, so
		/// 158400+1575 = 159975. s_ll builds the same format.
		/// </summary>
		internal double ll_s(string ll)
		{
			double lla = double.Parse(ll);
			double sign = lla >= 0 ? 1 : -1;
			lla = System.Math.Abs(lla);
			double gr =System.Math.Floor(lla/1000000);
			double min = (lla-gr*1000000)/10000;
			return sign*(gr*3600+min*60);
		}

		/// <summary>
		/// Truncates toward zero, unlike Math.Floor for negatives: -2.7 gives -2.
		/// </summary>
		internal double TRUN(double x)
		{
			if (x >= 0)
			{ return(Math.Floor(x)); }
			else
			{ return(-1 * Math.Floor(-1 * x)); }		
		}
		/// <summary>
		/// Names the sheet holding a northern, eastern point given in arc-seconds: a letter for
		/// each 4-degree latitude band from 'A', a number for each 6-degree longitude strip offset
		/// by 31, and a sheet from 1 to 144 in a 12 by 12 grid of 20-minute by 30-minute cells
		/// counted from the band's north-west corner.
		/// </summary>
		internal string zona_gauss(double lat, double lon)
		{
			double lata = lat /3600; 
			double lona = lon /3600;			
			// Example: latitude 45.5 and longitude 26.2 degrees give letter 11+65 = 'L', number
			// 31+4 = 35, row 11−TRUN(1.5*3) = 7 and column TRUN(2.2*2) = 4, so sheet 12*7+4+1 = 89
			// and the name "L-35-89".
			return(((char)(TRUN (lata/4)+65)).ToString() +"-"+ Math.Round(31+TRUN(lona/6),0) +"-"+ Math.Round(12*(11-TRUN(lata % 4*3))+TRUN(lona % 6*2)+1,0));
		}
		/// <summary>
		/// Returns {minx, maxx, miny, maxy} in arc-seconds for a sheet name, with x along latitude
		/// and y along longitude; a fourth part A–D and a fifth a–d narrow it to a quarter and then
		/// a quarter of that quarter.
		/// </summary>
		internal double[] limite_zona(string zona, string NS)
		{
			double[] rez= new double[4];
			string[] temp;
			temp=zona.Split(new char[]{'-'});
			double X=double.Parse(temp[1]);
			double V=double.Parse(temp[2]);
			double minx=14400*(temp[0].ToCharArray()[0]-65);
			// For the southern hemisphere the band is mirrored below the equator, so 'A' covers
			// -14400 to 0.
			if(NS=="S") minx=-1*minx-14400;
			// Moves from the band's south edge to the sheet's south edge by counting sheet rows
			// down from the north: for L-35-89, 158400+14400−8*1200 = 163200, and miny =
			// 21600*34−648000 = 86400 plus (88 % 12)*1800 = 93600, giving a 1200 by 1800 sheet.
			minx=minx+14400-System.Math.Ceiling(V/12)*1200;;
			double miny=21600*(X-1)-648000;
			miny+=(V-1)%12*1800;
			double maxx=minx+1200;
			double maxy=miny+1800;
			if(temp.Length==3)
			{
				rez[0]=minx;
				rez[1]=maxx;
				rez[2]=miny;
				rez[3]=maxy;
			}
			else
			{
				double xmin1=minx;
				double xmax1=maxx;
				double ymin1=miny;
				double ymax1=maxy;
				switch(temp[3])
				{
					// A is the north-west quarter, B north-east, C south-west and D south-east,
					// each 600 by 900; an unknown letter leaves the sheet bounds unchanged.
					case "A": xmin1=minx+600; ymax1=miny+900;break;
					case "B": xmin1=minx+600; ymin1=miny+900;break;
					case "C": xmax1=minx+600; ymax1=miny+900;break;
					case "D": xmax1=minx+600; ymin1=miny+900;break;
				}
				if(temp.Length==4)
				{
					rez[0]=xmin1;
					rez[1]=xmax1;
					rez[2]=ymin1;
					rez[3]=ymax1;
				}
				else
				{
					double xmin2=xmin1;
					double xmax2=xmax1;
					double ymin2=ymin1;
					double ymax2=ymax1;
					switch(temp[4])
					{
						// Lower-case a–d split the quarter the same way into 300 by 450 pieces.
						case "a": xmin2=xmin1+300; ymax2=ymin1+450; break;
						case "b": xmin2=xmin1+300; ymin2=ymin1+450; break;
						case "c": xmax2=xmin1+300; ymax2=ymin1+450; break;
						case "d": xmax2=xmin1+300; ymin2=ymin1+450; break;
					}
					rez[0]=xmin2;
					rez[1]=xmax2;
					rez[2]=ymin2;
					rez[3]=ymax2;
				}
			}
			return rez;
		}
		/// <summary>
		/// Finds the sheet holding a point in arc-seconds and returns {hemisphere, name, centre x,
		/// centre y, xmin, xmax, ymin, ymax}, all as strings. detaliu 1 stops at the sheet, 2 adds
		/// the A–D quarter, and any other value goes on to the a–d piece.
		/// </summary>
		internal string[] zonag1(double lat, double lon, int detaliu)
		{
			string[] rez= new string[] {"N","","","","","","",""};
			if(lat<0)
			{
				rez[0]="S";
			}
			UTF8Encoding encoding = new UTF8Encoding();
			// The letter comes from the absolute latitude while the band limits below use the
			// signed value.
			string litera = encoding.GetChars(new byte[]{(byte)(Math.Floor(Math.Abs(lat)/14400)+65)})[0].ToString();
			int nlitera=(int)Math.Floor(Math.Abs(lat)/14400);
			double minx=Math.Floor(lat/14400)*14400;
			double miny=Math.Floor(lon/21600)*21600;
			double maxx=minx+14400;
			double maxy=miny+21600;
			string numar=(((int)Math.Floor(lon/21600))+31).ToString();
			// xprim is the distance below the band's north edge and yprim the distance east of the
			// strip's west edge, matching zona_gauss's north-first sheet numbering.
			double xprim=maxx-lat;
			double yprim=lon-miny;
			double xc=(minx+maxx)/2;
			double yc=(miny+maxy)/2;
			// Math.Min keeps a point exactly on the band's south edge in row 11. Example: lat
			// 163800, lon 94320 give xprim 9000 (row 7) and yprim 7920 (column 4), so sheet 89
			// with bounds 163200–164400 and 93600–95400.
			string suta=(Math.Min(11,Math.Floor(xprim/1200))*12+Math.Floor(yprim/1800)+1).ToString();
			double suta_ord=Math.Min(11,Math.Floor(xprim/1200));
			double suta_abs=Math.Floor(yprim/1800);
			double xmax=maxx-suta_ord*1200;
			double xmin=xmax-1200;
			double ymin=miny+suta_abs*1800;
			double ymax=ymin+1800;
			double xcs=(xmin+xmax)/2;
			double ycs=(ymin+ymax)/2;
			// xloc and yloc locate the point inside the sheet from its north-west corner; for the
			// example they are 600 and 720.
			double xloc=xmax-lat;
			double yloc=lon-ymin;
			if(detaliu==1)
			{
				rez[1]=litera+"-"+numar+"-"+suta;
				rez[2]=xcs.ToString();
				rez[3]=ycs.ToString();
				rez[4]=xmin.ToString();
				rez[5]=xmax.ToString();
				rez[6]=ymin.ToString();
				rez[7]=ymax.ToString();
			}
			else
			{
				double xlocsfm=yloc;
				double ylocsfm=xloc;
				double xminsfm=xmin;
				double yminsfm=ymin;
				double xmaxsfm=xmax;
				double ymaxsfm=ymax;
				double xcssfm=(xminsfm+xmaxsfm)/2;
				double ycssfm=(yminsfm+ymaxsfm)/2;
				string tipsfm="";

				// West half if yloc < 900, north half if xloc < 600; a point exactly on a midline
				// goes to the south or east half, so the example's xloc 600 and yloc 720 select C.
				if(yloc<900)
				{
					if(xloc<600)
					{
						xlocsfm=yloc;
						ylocsfm=xloc;
						tipsfm="A";
						xminsfm=xmax-600;
						ymaxsfm=ymin+900;
						xcssfm=(xminsfm+xmaxsfm)/2;
						ycssfm=(yminsfm+ymaxsfm)/2;
					}
					else
					{
						xlocsfm=yloc;
						ylocsfm=xloc-600;
						tipsfm="C";
						xmaxsfm=xmax-600;
						ymaxsfm=ymin+900;
						xcssfm=(xminsfm+xmaxsfm)/2;
						ycssfm=(yminsfm+ymaxsfm)/2;
					}
				}
				else
				{
					if(xloc<600)
					{
						xlocsfm=yloc-900;
						ylocsfm=xloc;
						tipsfm="B";
						xminsfm=xmax-600;
						yminsfm=ymin+900;
						xcssfm=(xminsfm+xmaxsfm)/2;
						ycssfm=(yminsfm+ymaxsfm)/2;
					}
					else
					{
						xlocsfm=yloc-900;
						ylocsfm=xloc-600;
						tipsfm="D";
						xmaxsfm=xmax-600;
						yminsfm=ymin+900;
						xcssfm=(xminsfm+xmaxsfm)/2;
						ycssfm=(yminsfm+ymaxsfm)/2;
					}
				}
				if(detaliu==2)
				{
					rez[1]=litera+"-"+numar+"-"+suta+"-"+tipsfm;
					rez[2]=xcssfm.ToString();
					rez[3]=ycssfm.ToString();
					rez[4]=xminsfm.ToString();
					rez[5]=xmaxsfm.ToString();
					rez[6]=yminsfm.ToString();
					rez[7]=ymaxsfm.ToString();
				}
				else // detaliu==3
				{
					double xlocssfm=xlocsfm;
					double ylocssfm=ylocsfm;
					double xminssfm=xminsfm;
					double yminssfm=yminsfm;
					double xmaxssfm=xmaxsfm;
					double ymaxssfm=ymaxsfm;					
					double xcsssfm=(xminssfm+xmaxssfm)/2;
					double ycsssfm=(yminssfm+ymaxssfm)/2;
					string tipssfm="";
					// Within the quarter xlocsfm is the offset east and ylocsfm the offset south,
					// compared against the 450 and 300 midlines with the same a–d layout as the
					// capitals.
					if(xlocsfm<450)
					{
						if(ylocsfm<300)
						{
							xlocssfm=xlocsfm;
							ylocssfm=ylocsfm;
							tipssfm="a";
							xminssfm=xmaxsfm-300;
							ymaxssfm=yminsfm+450;
							xcsssfm=(xminssfm+xmaxssfm)/2;
							ycsssfm=(yminssfm+ymaxssfm)/2;
						}
						else
						{
							xlocssfm=xlocsfm;
							ylocssfm=ylocsfm-300;
							tipssfm="c";
							xmaxssfm=xmaxsfm-300;
							ymaxssfm=yminsfm+450;
							xcsssfm=(xminssfm+xmaxssfm)/2;
							ycsssfm=(yminssfm+ymaxssfm)/2;
						}
					}
					else
					{
						if(ylocsfm<300)
						{
							xlocssfm=xlocsfm-450;
							ylocssfm=ylocsfm;
							tipssfm="b";
							xminssfm=xmaxsfm-300;
							yminssfm=yminsfm+450;
							xcsssfm=(xminssfm+xmaxssfm)/2;
							ycsssfm=(yminssfm+ymaxssfm)/2;
						}
						else
						{
							xlocssfm=yloc-450;
							ylocssfm=xloc-300;
							tipssfm="d";
							xmaxssfm=xmaxsfm-300;
							yminssfm=yminsfm+450;
							xcsssfm=(xminssfm+xmaxssfm)/2;
							ycsssfm=(yminssfm+ymaxssfm)/2;
						}
					}
					rez[1]=litera+"-"+numar+"-"+suta+"-"+tipsfm+"-"+tipssfm;
					rez[2]=xcsssfm.ToString();
					rez[3]=ycsssfm.ToString();
					rez[4]=xminssfm.ToString();
					rez[5]=xmaxssfm.ToString();
					rez[6]=yminssfm.ToString();
					rez[7]=ymaxssfm.ToString();
				}
			}
			return rez;
		}
		/// <summary>
		/// Takes unsigned angles with hemisphere flags: "S" negates latitude and "W" negates
		/// longitude before calling zonag1; any other flag keeps the sign.
		/// </summary>
		internal string[] zonag2(double lat, string NS, double lon, string EW, int detaliu)
		{
			if(NS=="S")
				if(EW=="W")
					return zonag1(-1*lat,-1*lon,detaliu);
				else	
					return zonag1(-1*lat,lon,detaliu);
			else
				if(EW=="W")
					return zonag1(lat,-1*lon,detaliu);
				else
					return zonag1(lat,lon,detaliu);
		}
		/// <summary>
		/// Formats arc-seconds as degrees, minutes and seconds: 159975 gives "44g26m15s", seconds
		/// rounded to two places.
		/// </summary>
		internal string s_geo(double unghi)
		{
			double grade=System.Math.Floor(unghi/3600);
			double minute=System.Math.Floor((unghi-grade*3600)/60);
			double secunde=Math.Round(unghi-grade*3600-minute*60,2);
			return grade.ToString()+"g"+minute.ToString()+"m"+secunde.ToString()+"s";
		}
		/// <summary>
		/// Inverse of rad_sec, without rounding.
		/// </summary>
		internal double sec_rad(double unghi)
		{
			return unghi*System.Math.PI/648000;
		}
		/// <summary>
		/// Great-circle distance by the spherical law of cosines on angles in arc-seconds; the
		/// central angle is scaled by 2*3183*1000 = 6,366,000, the sphere radius in the result's
		/// units.
		/// </summary>
		internal double dis_2p(double latitudine1, double longitudine1, double latitudine2, double longitudine2) 
		{
			// Identical points return 0 directly, since rounding could push the Acos argument just
			// above 1 and yield NaN.
			if(latitudine1==latitudine2 && longitudine1==longitudine2)
				return 0;
			else
				return 2 * 3183 * 1000 * System.Math.Acos(System.Math.Cos(sec_rad(latitudine1))*System.Math.Cos(sec_rad(latitudine2))*Math.Cos(sec_rad(longitudine2) - sec_rad(longitudine1))+Math.Sin(sec_rad(latitudine1))*Math.Sin(sec_rad(latitudine2)));
		}
		/// <summary>
		/// Moves a point into a frame centred on (CX, CY): it subtracts the centre, scales x by px
		/// and y by py with the y axis flipped, then rotates by the angle built from degrees,
		/// minutes and seconds. inv_rototrans reverses it.
		/// </summary>
		internal double[] rototrans(double xx, double yy, double CX, double CY, double px, double py,double grade, double minute, double secunde, string sens)		
		{
			double alfa=(3600*grade+60*minute+secunde)*System.Math.PI/648000;
			alfa = sens=="S" ? alfa : 2*System.Math.PI-alfa;
			double AA=(xx-CX)*px;
			double BB=(CY-yy)*py;
			double[] rez = new double[2] {AA*Math.Cos(alfa)+BB*Math.Sin(alfa),BB*Math.Cos(alfa)-AA*Math.Sin(alfa)};			
			return rez;
		}
		/// <summary>
		/// Returns the position of zona in zonele_desenate, or -1; wrapping it in ';' means only a
		/// whole entry matches, so "L-35-8" is not found inside ";L-35-89;".
		/// </summary>
		internal int exista_zona(string zona)
		{
			return zonele_desenate.IndexOf(";"+zona+";");
		}
		/// <summary>
		/// Pads the number's text with zeros up to cate characters, at the start for unde 0 and at
		/// the end otherwise: adzero(2500,6,0) gives "002500"; longer text is returned as is.
		/// </summary>
		internal string adzero(double cui, int cate, int unde) // unde= 0 la inceput, 1 la sfarsit
		{
			string cuis=cui.ToString();
			while(cuis.Length<cate)
				if(unde==0)
					cuis="0"+cuis;
				else
					cuis=cuis+"0";
			return cuis;
		}
		/// <summary>
		/// Inverse of ll_s: 159975 gives 44 degrees and 1575 remaining seconds, 26.25 minutes,
		/// scaled to 262500 and padded to six digits, so "44262500".
		/// </summary>
		internal string s_ll(double ss)
		{
			double gr=System.Math.Floor(ss/3600);
			double min=System.Math.Round((ss-gr*3600)/60*10000);
			return gr.ToString()+adzero(min,6,0);
		}
		/// <summary>
		/// Returns the centre {x, y} in arc-seconds of a northern sheet from its first three parts
		/// only, so quarter suffixes and det do not change it: L-35-89 gives 172800−9600+600 =
		/// 163800 and 86400+7200+900 = 94500, the midpoint of limite_zona's bounds.
		/// </summary>
		internal double[] centru_zona(string zona, int det)
		{
			string[] zz=zona.Split(new char[]{'-'});
			double[] rez = new double[2]{14400*(zz[0].ToCharArray()[0]-65+1)-System.Math.Ceiling(double.Parse(zz[2])/12)*1200+600,21600*(double.Parse(zz[1])-1)-648000+(int.Parse(zz[2])-1)%12*1800+900};
			return rez;
		}
		/// <summary>
		/// Returns the sheet name from zona_gauss with the two values from xy_from_latlon rounded
		/// to whole numbers, all as strings.
		/// </summary>
		internal string[] zonaxy_from_latlon(double latitudine, double longitudine)
		{
			string zona = zona_gauss(latitudine,longitudine);
			double[] xy = xy_from_latlon( zona, latitudine, longitudine);
			return new string[3] {zona,System.Math.Round(xy[0]).ToString(),System.Math.Round(xy[1]).ToString()};
		}		
		#endregion
	}
}
