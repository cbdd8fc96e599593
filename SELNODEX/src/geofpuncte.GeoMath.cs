/*
 * Converts and locates geographic coordinates held as arcseconds, and also translates the form's
 * captions and opens the point editor for a list row. Angles are converted between radians,
 * arcseconds, a packed degrees-and-minutes number and a "g m s" string. zona_gauss, zonag1/zonag2,
 * limite_zona and centru_zona share one sheet grid: 4° latitude bands by 6° longitude columns,
 * split into 12×12 cells of 1200″ by 1800″, and each cell can be quartered twice more. rototrans
 * and inv_rototrans form a matched pair and must be given the same centre, scales, angle and sens.
 * setlanguage and the list double-click read tab-separated text files from the working directory
 * and push their columns into controls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SELNODEX
{
	public partial class geofpuncte : System.Windows.Forms.Form
	{
		/// <summary>
		/// With tip 0 the language is read from the settings file and applied only when it is not
		/// "romana"; any other tip swaps captions from oldL to newL. In both cases limbaje.txt
		/// (index, tab, name) turns a language name into a numeric index. Each meniu.txt row then
		/// holds a caption at column index+3, which ProcessControls receives as the text to find
		/// and the text to put. Missing files are skipped silently; a non-numeric index makes
		/// int.Parse throw out of this method.
		/// </summary>
		internal void setlanguage /*set language used*/(int tip,string oldL,string newL)
		{
			if(tip==0)
			{
				#region 1+2
				// 1. determina limbajul
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt")==true)
				{
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"setari_curente.txt");
					string t="";
					while ((t = f.ReadLine()) != null)
					{
						// The line needs at least two characters after the 7-character "Limbaj:"
						// prefix: "Limbaj: x" is accepted, "Limbaj:x" is not.
						if(t.IndexOf("Limbaj:")==0&&t.Length>8)
						{

							this.limbaj=t.Substring(7).Trim().Trim('\t');
						
							if(this.limbaj!="romana")
							{
								// 2. determina limbajul in engleza (pentru indexul de limba din foldere)
								if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt")==true)
								{
									System.IO.StreamReader ff=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
									string tt="";
									string[] aa=null;
									while ((tt = ff.ReadLine()) != null)
									{
										// The loop breaks, so the first row whose second field
										// equals the language wins. index_limbaj is a field and
										// keeps its previous value if no row matches.
										aa=tt.Split('\t');
										if(aa.Length>1)
										{
											if(aa[1]==this.limbaj)
											{
												index_limbaj=int.Parse(aa[0]);
												break;
											}
										}
									}
									ff.Close();
								}

								// An index of 0 or below leaves the captions untouched.
								if(index_limbaj>0)
								{
									// 2-i. seteaza limbajul
									if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")==true)
									{
										System.IO.StreamReader ff=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
										string tt="";
										string[] aa=null;
										while ((tt = ff.ReadLine()) != null)
										{
											aa=tt.Split('\t');
											// Rows too short to hold the target column are
											// skipped, and column 3 is the text currently on the
											// controls. For example, index_limbaj 2 needs at least
											// 6 fields and reads column 5.
											if(aa.Length>index_limbaj+3)
												this.ProcessControls(this,aa[3],aa[index_limbaj+3]);
										}
										ff.Close();
									}
								}
							}
						}
					}
					f.Close();
				}
				#endregion
			}
			else
			{
				if(oldL!=newL)
				{
					if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt")==true)
					{
						System.IO.StreamReader ff=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"limbaje.txt");
						string tt="";
						string[] aa=null;
						int i=-1,j=-1;
						// There is no break here, so a name that appears on several rows takes the
						// last one. The else-if means one row sets at most one of i and j.
						while ((tt = ff.ReadLine()) != null)
						{
							aa=tt.Split('\t');
							if(aa.Length>1)
							{
								if(aa[1]==oldL)
								{
									i=int.Parse(aa[0]);
								}
								else if(aa[1]==newL)
								{
									j=int.Parse(aa[0]);
								}
							}
						}
						ff.Close();
						// -1 marks a name that was not found, and both must be found. Below, a row
						// must also be long enough for the larger column: i=0, j=2 requires more
						// than 5 fields and reads columns 3 and 5.
						if(i>=0&&j>=0)
						{
							if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt")==true)
							{
								System.IO.StreamReader ff1=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"config"+System.IO.Path.DirectorySeparatorChar+"meniu.txt");
								string tt1="";
								string[] aa1=null;
								while ((tt1 = ff1.ReadLine()) != null)
								{
									aa1=tt1.Split('\t');
									if(aa1.Length>Math.Max(i,j)+3)
										this.ProcessControls(this,aa1[i+3],aa1[j+3]);
								}
								ff1.Close();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies the first selected row into a new Edit_puncte dialog and shows it modally.
		/// Subitems used: 0 name, 1 label9, 2 county and address joined by '#', 3 and 4 x and y, 5
		/// distance, 6 time, 7 details, 8 point type, 9 and 10 plat and plon, 11 to 20 the values
		/// of properties P1 to P10. Any exception, such as a row with fewer subitems or a property
		/// line with no tab, ends in a single "Error" box.
		/// </summary>
		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count<1) return;

			try
			{
				// 1) se deschid nintrile corespunztoare
				Edit_puncte edform1=new Edit_puncte(this);

				edform1.nume.Text=this.listView1.SelectedItems[0].SubItems[0].Text;
				edform1.label9.Text=this.listView1.SelectedItems[0].SubItems[1].Text;

				edform1.x.Text=this.listView1.SelectedItems[0].SubItems[3].Text;
				edform1.y.Text=this.listView1.SelectedItems[0].SubItems[4].Text;

				edform1.distanta.Text=this.listView1.SelectedItems[0].SubItems[5].Text;
				edform1.timp.Text=this.listView1.SelectedItems[0].SubItems[6].Text;

				edform1.detalii.Text=this.listView1.SelectedItems[0].SubItems[7].Text;

				edform1.plat=this.listView1.SelectedItems[0].SubItems[9].Text;
				edform1.plon=this.listView1.SelectedItems[0].SubItems[10].Text;

				// The type list is copied so the editor offers the same choices as this form.
				for(int q=0;q<this.tippunct.Items.Count;q++)
					edform1.tippunct.Items.Add(this.tippunct.Items[q].ToString());
				edform1.tippunct.Text=this.listView1.SelectedItems[0].SubItems[8].Text;
			
				// indexul is the row's position in the list.
				edform1.indexul=this.listView1.SelectedIndices[0];

				// seteaza viorile judetelor
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"judete.txt")==true)
				{
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"judete.txt");
					string linie="";
					while((linie=f.ReadLine())!=null)
						edform1.judet.Items.Add(linie.Split('\t')[0]);
					f.Close();
				}
				else 
				{
					System.Windows.Forms.MessageBox.Show("The judete.txt file was moved, removed or renamed unauthorised!");
					this.Close();
				}

				// Only the first two '#' pieces are used: "AB#street#2" gives county "AB" and
				// address "street".
				if(this.listView1.SelectedItems[0].SubItems[2].Text.IndexOf("#")>=0)
				{
					edform1.adresa.Text=this.listView1.SelectedItems[0].SubItems[2].Text.Split('#')[1];
					edform1.judet.Text=this.listView1.SelectedItems[0].SubItems[2].Text.Split('#')[0];
				}
				else
				{
					edform1.adresa.Text=this.listView1.SelectedItems[0].SubItems[2].Text;
					edform1.judet.Text="";
				}
				// citeste proprietatile
				string dispec="";
				int icod=0,isupravegheat=0,itelefon=0,iperscon=0,iparola=0,icodalarma=0;
				if(System.IO.File.Exists(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"proprietati.txt")==true)
				{
					System.IO.StreamReader f=System.IO.File.OpenText(System.IO.Directory.GetCurrentDirectory()+System.IO.Path.DirectorySeparatorChar+"proprietati.txt");
					string linie="";
					while((linie=f.ReadLine())!=null)
					{
						// Each line is a P-key, tab, caption, tab, detail.
						string[] sect=linie.Split('\t');
						switch(sect[0])
						{
							case "P1":
								edform1.label_p1.Text=sect[1];
								edform1.det_p1.Text=sect[2];
								// A detail starting with "Stoc(" makes the value box read-only and
								// sizes it to 274×20.
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p1.ReadOnly=true;
									edform1.p1.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P2":
								edform1.label_p2.Text=sect[1];
								edform1.det_p2.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p2.ReadOnly=true;
									edform1.p2.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P3":
								edform1.label_p3.Text=sect[1];
								edform1.det_p3.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p3.ReadOnly=true;
									edform1.p3.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P4":
								edform1.label_p4.Text=sect[1];
								edform1.det_p4.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p4.ReadOnly=true;
									edform1.p4.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P5":
								edform1.label_p5.Text=sect[1];
								edform1.det_p5.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p5.ReadOnly=true;
									edform1.p5.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P6":
								edform1.label_p6.Text=sect[1];
								edform1.det_p6.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p6.ReadOnly=true;
									edform1.p6.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P7":
								edform1.label_p7.Text=sect[1];
								edform1.det_p7.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p7.ReadOnly=true;
									edform1.p7.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P8":
								edform1.label_p8.Text=sect[1];
								edform1.det_p8.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p8.ReadOnly=true;
									edform1.p8.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P9":
								edform1.label_p9.Text=sect[1];
								edform1.det_p9.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p9.ReadOnly=true;
									edform1.p9.Size=new System.Drawing.Size(274,20);
								}
								break;
							case "P10":
								edform1.label_p10.Text=sect[1];
								edform1.det_p10.Text=sect[2];
								if(sect[2].IndexOf("Stoc(")==0)
								{
									edform1.p10.ReadOnly=true;
									edform1.p10.Size=new System.Drawing.Size(274,20);
								}
								break;
						}

						// Captions are matched case-insensitively. The property number is the
						// P-key without its first letter, so "P4" with caption "Cod" sets icod to
						// 4.
						if(sect[1].ToLower()=="cod") 
						{
							icod=int.Parse(sect[0].Substring(1));
							// dispec records which of cod ("a") and supravegheat ("b") have been
							// seen. It reaches "ab" only when both appear, in either order, and
							// repeats do not change it.
							if(dispec.Equals("")) dispec="a";
							else if(dispec.Equals("b")) dispec="ab";
						}
						else if(sect[1].ToLower()=="supravegheat") 
						{
							isupravegheat=int.Parse(sect[0].Substring(1));
							if(dispec.Equals("")) dispec="b";
							else if(dispec.Equals("a")) dispec="ab";
						}
						else if(sect[1].ToLower()=="telefon")
						{
							itelefon=int.Parse(sect[0].Substring(1));
						}
						else if(sect[1].ToLower()=="contact")
						{
							iperscon=int.Parse(sect[0].Substring(1));
						}
						else if(sect[1].ToLower()=="parola")
						{
							iparola=int.Parse(sect[0].Substring(1));
						}
						else if(sect[1].ToLower()=="codalarma")
						{
							icodalarma=int.Parse(sect[0].Substring(1));
						}
					}
					f.Close();
				}
				else 
				{
					System.Windows.Forms.MessageBox.Show("The proprietati.txt file was moved, removed or renamed unauthorised!");
					this.Close();
				}

				// Property n sits in subitem 10+n, which the "ab" block below relies on.
				edform1.p1.Text=this.listView1.SelectedItems[0].SubItems[11].Text;
				edform1.p2.Text=this.listView1.SelectedItems[0].SubItems[12].Text;
				edform1.p3.Text=this.listView1.SelectedItems[0].SubItems[13].Text;
				edform1.p4.Text=this.listView1.SelectedItems[0].SubItems[14].Text;
				edform1.p5.Text=this.listView1.SelectedItems[0].SubItems[15].Text;
				edform1.p6.Text=this.listView1.SelectedItems[0].SubItems[16].Text;
				edform1.p7.Text=this.listView1.SelectedItems[0].SubItems[17].Text;
				edform1.p8.Text=this.listView1.SelectedItems[0].SubItems[18].Text;
				edform1.p9.Text=this.listView1.SelectedItems[0].SubItems[19].Text;
				edform1.p10.Text=this.listView1.SelectedItems[0].SubItems[20].Text;

				// Only when both properties are present are the old cod and supravegheat values
				// and all six property numbers passed on, with dispecerat set to 1. Otherwise
				// those editor fields keep their defaults.
				if(dispec.Equals("ab"))
				{
					edform1.fost_cod=this.listView1.SelectedItems[0].SubItems[10+icod].Text;
					edform1.fost_supravegheat=this.listView1.SelectedItems[0].SubItems[10+isupravegheat].Text;
					edform1.icod=icod;
					edform1.isupravegheat=isupravegheat;
						
					edform1.itelefon=itelefon;
					edform1.iperscon=iperscon;
					edform1.iparola=iparola;
					edform1.icodalarma=icodalarma;

					edform1.dispecerat=1;
				}

				edform1.ShowDialog();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error");
			}
		}

		/// <summary>
		/// Converts radians to arcseconds, using 648000″ for π radians (180°). The result is
		/// rounded to 2 decimals through decimal, so 1 rad gives 206264.81. NaN or infinity makes
		/// the decimal cast throw.
		/// </summary>
		internal double rad_sec(double unghi) // transformarea in secunde sexagesimale
		{
			return (double)Math.Round((decimal)(unghi*648000.0/Math.PI),2);
		}
 
		/// <summary>
		/// Undoes rototrans by rotating (A,B) through the opposite angle, dividing by the scales
		/// and re-adding the centre. It returns y first and x second (val[0]=CY-yy/py,
		/// val[1]=CX+xx/px), the reverse of the xx,yy order rototrans takes. sens "S" uses the
		/// degree-minute-second angle directly; any other value uses 2π minus it.
		/// </summary>
		internal double[] inv_rototrans(double A,double B,double CX,double CY,double px,double py,double grade,double minute,double secunde,string sens)
		{
			double unghi=(grade*3600+minute*60+secunde)*Math.PI/648000.0;
			unghi=(sens.Equals("S"))?unghi:2*Math.PI-unghi;

			double xx=A*Math.Cos(unghi) - B*Math.Sin(unghi);
			double yy=B*Math.Cos(unghi) + A*Math.Sin(unghi);

			double[] val=new double[2];
			val[0]=CY-yy/py;
			val[1]=CX+xx/px;

			return val;
		}

		/// <summary>
		/// Unpacks a number written as degrees followed by six digits of minutes (four of them
		/// decimals) into signed arcseconds. For "45301234": lg=45, mn=30.1234, and the result is
		/// 45*3600+30.1234*60 = 163807.404. The sign is removed and re-applied at the end, so
		/// "-45301234" gives -163807.404.
		/// </summary>
		internal double ll_s(string ll)
		{
			double vall=double.Parse(ll);
			double eee=(vall>=0)?1:-1;
			vall=Math.Abs(vall);
			double lg,mn,ss;
			lg=Math.Floor(vall/1000000.0);
			mn=(vall-lg*1000000)/10000.0;
			ss=eee*(lg*3600 + mn*60);
			return ss;
		}

		/// <summary>
		/// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, where Math.Floor would give -3.
		/// </summary>
		internal double TRUN(double x)
		{
			double val=0;
			if(x>=0) {val=Math.Floor(x);}
			else {val=-1*Math.Floor(-1*x);}
			return val;
		}

		/// <summary>
		/// Builds the sheet code from arcsecond coordinates. It joins a letter for the 4° latitude
		/// band ('A' plus the band number), 31 plus the 6° longitude column, and a cell number
		/// 1–144 counted from the band's north-west corner in 12 rows of 20′ by 12 columns of 30′.
		/// For lat 163800″ (45.5°) and lon 94500″ (26.25°): band 11 gives "L" and the column is
		/// 31+4=35. The row is 11-TRUN(1.5*3)=7 and the column within the block is TRUN(2.25*2)=4,
		/// so the cell is 12*7+4+1=89, giving "L-35-89".
		/// </summary>
		internal string zona_gauss(double lat,double lon)
		{
			double latit=lat/3600.0;
			double longit=lon/3600.0;
			return ((char)(TRUN(latit/4)+65)).ToString()+"-"+Math.Round(31+TRUN(longit/6),0)+"-"+Math.Round(12*(11-TRUN(latit%4*3))+TRUN(longit%6*2)+1,0);
		}

		/// <summary>
		/// Turns a code from zona_gauss or zonag1 back into arcsecond bounds; here x is latitude
		/// and y longitude. For "L-35-89": px=14400*11=158400, then +14400-ceil(89/12)*1200 =
		/// 163200. py=21600*34-648000=86400, then +(88%12)*1800 = 93600. The cell is therefore
		/// latitude 163200–164400 and longitude 93600–95400. "S" mirrors the band south of the
		/// equator.
		/// </summary>
		internal double[] limite_zona(string zona,string NS)
		{
			double[] v={0,0,0,0}; // min x, max x, min y, max y
			string[] aa=zona.Split('-');

			double vy=double.Parse(aa[1]),vx=double.Parse(aa[2]);
			
			double px=14400*(aa[0].ToCharArray()[0]-65);
			if(NS.Equals("S")) px=-1*px-14400;
			double py=21600*(vy-1)-648000;

			px=px+14400-Math.Ceiling(vx/12)*1200;
			py=py+(vx-1)%12*1800;

			double px1=px+1200;
			double py1=py+1800;

			if(aa.Length==3)
			{
				v[0]=px; v[1]=px1; v[2]=py; v[3]=py1;
			}
			else
			{
				// In this switch px2 and py2 are the latitude bounds and qx2 and qy2 the longitude
				// bounds. A keeps the north-west quarter, B the north-east, C the south-west and D
				// the south-east, each 600″ by 900″. An unknown letter keeps the whole cell.
				double px2=px,py2=px1,qx2=py,qy2=py1;
				switch(aa[3])
				{
					case "A": px2=px+600;qy2=py+900;break;
					case "B": px2=px+600;qx2=py+900;break;
					case "C": py2=px+600;qy2=py+900;break;
					case "D": py2=px+600;qx2=py+900;break;
				}

				if(aa.Length==4)
				{
					v[0]=px2; v[1]=py2; v[2]=qx2; v[3]=qy2;
				}
				else
				{
					// Applies the same quartering with lowercase a–d at 300″ by 450″, offsetting
					// from the quarter's lower latitude and lower longitude.
					double px4=px2,py4=py2,qx4=qx2,qy4=qy2;
					switch(aa[4])
					{
						case "a": px4=px2+300;qy4=qx2+450;break;
						case "b": px4=px2+300;qx4=qx2+450;break;
						case "c": py4=px2+300;qy4=qx2+450;break;
						case "d": py4=px2+300;qx4=qx2+450;break;
					}
					v[0]=px4; v[1]=py4; v[2]=qx4; v[3]=qy4;
				}
			}
			return v;
		}

		/// <summary>
		/// Locates a point given in signed arcseconds and returns eight strings. [0] is "N" or "S",
		/// [1] the sheet code, [2] and [3] the centre latitude and longitude, and [4]–[7] the low
		/// and high latitude then the low and high longitude. detaliu 1 stops at the 20′ by 30′
		/// cell, 2 adds the A–D quarter, and any other value also adds the a–d sub-quarter.
		/// </summary>
		internal string[] zonag1(double lat,double lon,int detaliu)
		{
			string[] val={"N","","","","","","",""};
			
			if(lat<0) {val[0]="S";}

			// cadranul si taranul
			Encoding ascii = Encoding.ASCII;
			// The band letter comes from the absolute latitude, so 0–4° gives 'A'.
			Byte[] arr24byby={(byte)(Math.Floor(Math.Abs(lat)/14400)+65)};
            string tara=ascii.GetChars(arr24byby)[0].ToString();
			int valt=(int)Math.Floor(Math.Abs(lat)/14400);

			// Floor of the signed values finds the enclosing 4°×6° block, and the longitude column
			// is 31 plus the block number.
			double lowLat=Math.Floor(lat/14400.0)*14400;
			double lowLon=Math.Floor(lon/21600.0)*21600;
			double upLat=lowLat+14400;
			double upLon=lowLon+21600;

			string zona=((int)Math.Floor(lon/21600.0)+31).ToString();
			double newLat=upLat-lat;
			double newLon=lon-lowLon;
			double cenLat=(lowLat+upLat)/2.0;
			double cenLon=(lowLon+upLon)/2.0;

			// Rows count down from the block's north edge (newLat) and columns across from its
			// west edge. Min(11, …) keeps a point exactly on the south edge in row 11 rather than
			// a thirteenth row. For the zona_gauss example: newLat=172800-163800=9000 gives row 7
			// and newLon=94500-86400=8100 gives column 4, so the cell is 89.
			string pc12=(Math.Min(11,Math.Floor(newLat/1200.0))*12+Math.Floor(newLon/1800.0)+1).ToString();
			double latpc12=Math.Min(11,Math.Floor(newLat/1200.0));
			double lonpc12=Math.Floor(newLon/1800.0);
			double upLatpc12=upLat-latpc12*1200;
			double lowLatpc12=upLatpc12-1200;
			double lowLonpc12=lowLon+lonpc12*1800;
			double upLonpc12=lowLonpc12+1800;
			double cenLatpc12=(lowLatpc12+upLatpc12)/2.0;
			double cenLonpc12=(lowLonpc12+upLonpc12)/2.0;
			double newLatpc12=upLatpc12-lat;
			double newLonpc12=lon-lowLonpc12;

			if(detaliu==1)
			{
				val[1]=tara+"-"+zona+"-"+pc12; val[2]=cenLatpc12.ToString();val[3]=cenLonpc12.ToString();
				val[4]=lowLatpc12.ToString();val[5]=upLatpc12.ToString();val[6]=lowLonpc12.ToString();val[7]=upLonpc12.ToString();
			}
			else
			{
				double newLatpc=newLatpc12;
				double newLonpc=newLonpc12;
				double lowLatpc=lowLatpc12;
				double lowLonpc=lowLonpc12;
				double upLatpc=upLatpc12;
				double upLonpc=upLonpc12;
				double cenLatpc=(lowLatpc+upLatpc)/2.0;
				double cenLonpc=(lowLonpc+upLonpc)/2.0;
				string acinepc="";

				// The comparisons are strict, so a point on a middle line falls east or south. In
				// the example newLatpc12=600 and newLonpc12=900, which gives quarter "D".
				if(newLonpc12<900) // vest
				{
					if(newLatpc12<600) // nord
					{
						newLatpc=newLatpc12;newLonpc=newLonpc12;
						acinepc="A";
						lowLatpc=upLatpc12-600;upLonpc=lowLonpc12+900;
						cenLatpc=(lowLatpc+upLatpc)/2;cenLonpc=(lowLonpc+upLonpc)/2;
					}
					else
					{
						newLatpc=newLatpc12-600;newLonpc=newLonpc12;
						acinepc="C";
						upLatpc=upLatpc12-600;upLonpc=lowLonpc12+900;
						cenLatpc=(lowLatpc+upLatpc)/2;cenLonpc=(lowLonpc+upLonpc)/2;
					}
				}
				else
				{
					if(newLatpc12<600) // nord
					{
						newLatpc=newLatpc12;newLonpc=newLonpc12-900;
						acinepc="B";
						lowLatpc=upLatpc12-600;lowLonpc=lowLonpc12+900;
						cenLatpc=(lowLatpc+upLatpc)/2;cenLonpc=(lowLonpc+upLonpc)/2;
					}
					else
					{
						newLatpc=newLatpc12-600;newLonpc=newLonpc12-900;
						acinepc="D";
						upLatpc=upLatpc12-600;lowLonpc=lowLonpc12+900;
						cenLatpc=(lowLatpc+upLatpc)/2;cenLonpc=(lowLonpc+upLonpc)/2;
					}
				}

				if(detaliu==2)
				{
					val[1]=tara+"-"+zona+"-"+pc12+"-"+acinepc; val[2]=cenLatpc.ToString();val[3]=cenLonpc.ToString();
					val[4]=lowLatpc.ToString();val[5]=upLatpc.ToString();val[6]=lowLonpc.ToString();val[7]=upLonpc.ToString();
				}
				else
				{
					double newLatpc1=newLatpc,newLonpc1=newLonpc,lowLatpc1=lowLatpc,lowLonpc1=lowLonpc,upLatpc1=upLatpc,upLonpc1=upLonpc;
					double cenLatpc1=(lowLatpc1+upLatpc1)/2.0;
					double cenLonpc1=(lowLonpc1+upLonpc1)/2.0;
					string acinepc1="";

					// Repeats the split at half the size, using the offsets inside the chosen
					// quarter.
					if(newLonpc<450) // vest
					{
						if(newLatpc<300) // nord
						{
							newLatpc1=newLatpc;newLonpc1=newLonpc;
							acinepc1="a";
							lowLatpc1=upLatpc-300;upLonpc1=lowLonpc+450;
							cenLatpc1=(lowLatpc1+upLatpc1)/2;cenLonpc1=(lowLonpc1+upLonpc1)/2;
						}
						else
						{
							newLatpc1=newLatpc-300;newLonpc1=newLonpc;
							acinepc1="c";
							upLatpc1=upLatpc-300;upLonpc1=lowLonpc+450;
							cenLatpc1=(lowLatpc1+upLatpc1)/2;cenLonpc1=(lowLonpc1+upLonpc1)/2;
						}
					}
					else
					{
						if(newLatpc<300) // nord
						{
							newLatpc1=newLatpc;newLonpc1=newLonpc-450;
							acinepc1="b";
							lowLatpc1=upLatpc-300;lowLonpc1=lowLonpc+450;
							cenLatpc1=(lowLatpc1+upLatpc1)/2;cenLonpc1=(lowLonpc1+upLonpc1)/2;
						}
						else
						{
							newLatpc1=newLatpc12-300;newLonpc1=newLonpc12-450;
							acinepc1="d";
							upLatpc1=upLatpc-300;lowLonpc1=lowLonpc+450;
							cenLatpc1=(lowLatpc1+upLatpc1)/2;cenLonpc1=(lowLonpc1+upLonpc1)/2;
						}
					}

					// The numbers are turned into text with the current culture's ToString.
					val[1]=tara+"-"+zona+"-"+pc12+"-"+acinepc+"-"+acinepc1; val[2]=cenLatpc1.ToString();val[3]=cenLonpc1.ToString();
					val[4]=lowLatpc1.ToString();val[5]=upLatpc1.ToString();val[6]=lowLonpc1.ToString();val[7]=upLonpc1.ToString();
				}
			}

			return val;
		}

		/// <summary>
		/// Takes unsigned magnitudes plus hemisphere letters. "S" negates the latitude, "W" negates
		/// the longitude, and any other letter keeps the sign before delegating to zonag1.
		/// </summary>
		internal string[] zonag2(double lat,string NS,double lon,string EW,int detaliu)
		{
			if(NS.Equals("S"))
				if(EW.Equals("W")) return zonag1(-1*lat,-1*lon,detaliu);
				else return zonag1(-1*lat,lon,detaliu);
			else
				if(EW.Equals("W")) return zonag1(lat,-1*lon,detaliu);
				else return zonag1(lat,lon,detaliu);
		}

		/// <summary>
		/// Converts arcseconds to "DgMmSs" with seconds rounded to 2 decimals, so 163807.404 gives
		/// "45g30m7.4s".
		/// </summary>
		internal string s_geo(double unghi) // transf. in sex.geo.
		{
			double grade=Math.Floor(unghi/3600);
			double minute=Math.Floor((unghi-grade*3600)/60);
			double secunde=Math.Round(unghi-grade*3600-minute*60,2);
			return grade+"g"+minute+"m"+secunde+"s";
		}

		/// <summary>
		/// Converts arcseconds to radians, the inverse of rad_sec but without rounding.
		/// </summary>
		internal double sec_rad(double unghi)
		{
			return unghi*Math.PI/648000;
		}

		/// <summary>
		/// Computes the great-circle distance by the spherical law of cosines from arcsecond
		/// inputs, scaled by 6366000 so the result is in that radius's unit. Identical points
		/// return 0 directly, because rounding can push the cosine sum slightly above 1, where Acos
		/// yields NaN.
		/// </summary>
		internal double dis_2p(double latitudine1,double longitudine1,double latitudine2,double longitudine2)
		{
			if((latitudine1==latitudine2)&&(longitudine1==longitudine2)){return 0;}
			else
				return 6366000.0*Math.Acos(Math.Cos(sec_rad(latitudine1))*Math.Cos(sec_rad(latitudine2))*Math.Cos(sec_rad(longitudine2)-sec_rad(longitudine1))+Math.Sin(sec_rad(latitudine1))*Math.Sin(sec_rad(latitudine2)));
		}
		
		/// <summary>
		/// Shifts (xx,yy) to the centre (CX,CY) with yy flipped (CY-yy), then scales by px and py.
		/// It rotates by the degree-minute-second angle when sens is "S", otherwise by 2π minus
		/// that angle. With 90°, sens "S", A=1 and B=0 the result is (0,-1) up to rounding.
		/// </summary>
		internal double[] rototrans(double xx,double yy,double CX,double CY,double px,double py,double grade,double minute,double secunde,string sens)
		{
			double unghi=(grade*3600+minute*60+secunde)*Math.PI/648000.0;
			unghi=(sens.Equals("S"))?unghi:2*Math.PI-unghi;

			double A=(xx-CX)*px;
			double B=(CY-yy)*py;

			double[] val={A*Math.Cos(unghi)+B*Math.Sin(unghi),B*Math.Cos(unghi)-A*Math.Sin(unghi)};

			return val;
		}

		/// <summary>
		/// Returns the position of the code in zonele_desenate, or -1 if absent. Wrapping the code
		/// in semicolons stops "L-35-8" from matching inside "L-35-89". This works only if every
		/// stored code, first and last included, sits between semicolons.
		/// </summary>
		internal int exista_zona(string zona)
		{
			return this.zonele_desenate.IndexOf(";"+zona+";");
		}

		/// <summary>
		/// Pads the number's text with zeros up to cate characters, in front when unde is 0 and
		/// behind otherwise. Longer text is returned unchanged, so (1234,6,0) gives "001234".
		/// </summary>
		internal string adzero(double cui,int cate,int unde)
		{
			string val=cui.ToString();
			while(val.Length<cate)
			{
				if(unde==0) val="0"+val;
				else val=val+"0";
			}
			return val;
		}

		/// <summary>
		/// Reverses ll_s for positive values: whole degrees, then minutes times 10000 padded to six
		/// digits. 163807.404 gives "45"+"301234".
		/// </summary>
		internal string s_ll(double ss)
		{
			double eee=Math.Floor(ss/3600);
			double val=Math.Round((ss-eee*3600)/60.0*10000);
			return eee+adzero(val,6,0);
		}

		/// <summary>
		/// Gives the centre of a 20′×30′ cell in arcseconds from its code, using only its first
		/// three parts. For "L-35-89" the latitude is 14400*12-8*1200+600 = 163800 and the
		/// longitude is 86400+4*1800+900 = 94500.
		/// </summary>
		internal double[] centru_zona(string zona,int det) // x,y real de la centroidul zonei..
		{
			string[] z=zona.Split('-');
			double[] v={0,0};
			v[0]=14400*((byte)(z[0].ToCharArray()[0])-65+1)-Math.Ceiling(double.Parse(z[2])/12.0)*1200+600;
			v[1]=21600*(double.Parse(z[1])-1)-648000+((int.Parse(z[2])-1)%12)*1800+900;
			return v;
		}

		/// <summary>
		/// Pairs zona_gauss with xy_from_latlon: [0] holds the code, and [1] and [2] the two values
		/// from xy_from_latlon rounded to whole numbers as text.
		/// </summary>
		internal string[] zonaxy_from_latlon(double latitudine,double longitudine)
		{
			string[] aa={"","",""};

			string zgras=zona_gauss(latitudine,longitudine);
			double[] bb=xy_from_latlon(zgras,latitudine,longitudine);
			aa[0]=zgras;
			aa[1]=Math.Round(bb[0]).ToString();
			aa[2]=Math.Round(bb[1]).ToString();
			
			return aa;
		}
	}
}
