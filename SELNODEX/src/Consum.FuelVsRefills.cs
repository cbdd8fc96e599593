/*
 * For each checked vehicle, the first click handler reads a tank capacity from a downloaded text
 * and that vehicle's refuel records from bonuri.txt inside the chosen date range. It rebuilds the
 * tank level as a series that alternates consumption intervals, taken from parinte.supra_consum,
 * with refuels, and re-anchors the level to the capacity at each refuel marked full. It shows one
 * modal chart per vehicle, adds qualifying full-to-full intervals to estimcons and estimcons.txt,
 * and collects an HTML table that is finally written to CONSAL.html and opened. The second handler
 * charts column 4 of one vehicle's daily log file for the start date, together with its per-second
 * rate of change between consecutive rows.
 */
namespace SELNODEX
{
	using System;
	using System.IO;
	using System.Web;
	using System.Net;
	using System.Drawing;
	using System.Windows.Forms;
	using SELNODEX;
	using AxShockwaveFlashObjects;
	using Joaqs.UI;
	using GlacialComponents.Controls;

	public partial class Consum : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the refuel-versus-consumption report; the whole report is assembled in desen and
		/// only written after every checked vehicle has been processed.
		/// </summary>
		private void xpButton29_Click(object sender, System.EventArgs e)
		{
			// Equal start and end dates pass this check; only a reversed range is refused.
			if(dela.Value > panala.Value)
			{
				MessageBox.Show("Data finala nu poate fi anterioara datei initiale");
			}
			else
			{
				string desen="";
				double ba=0.0;
				double consum=0.0;
				// Q is the capacity used as the reference level; it is set once here and not reset
				// inside the loop, so a vehicle whose downloaded text does not match the expected
				// form keeps the previous vehicle's value.
				double Q=50;
				System.Net.WebClient cl = new System.Net.WebClient();
				for(int ic=0;ic<carlist.CheckedItems.Count;ic++)
				{
					// Each vehicle's response overwrites the same temp file, which is then loaded
					// into gtext so its text can be checked.
					cl.DownloadFile("http://www.fleet-tank.example/demo/rezervor_masina.php?car="+carlist.CheckedItems[ic].SubItems[0].Text,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+
						Path.DirectorySeparatorChar+"rezervor.txt");
					gtext.LoadFile(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+
						Path.DirectorySeparatorChar+"rezervor.txt",RichTextBoxStreamType.PlainText);
					// Accepts only text of the form "(a~b)" longer than three characters; the
					// first non-empty part wins, so "(60~)" gives Q=60 and "(~55)" gives Q=55,
					// while "(~)" is rejected by the length test; double.Parse throws on
					// non-numeric text.
					if(gtext.Text.Length>3 && gtext.Text.Substring(0,1)=="(" && gtext.Text.Substring(gtext.Text.Length-1)==")")
					{
						string arg=gtext.Text.Substring(1,gtext.Text.Length-2);
						char []param = new char [1];
						param [0]='~';
						string[] val=arg.Split(param);
						if(val.Length == 2)
						{
							if(val[0].Length>0)
								Q=double.Parse(val[0]);
							else if(val[1].Length>0)
								Q=double.Parse(val[1]);
						}
					}
					// The totals are reset per vehicle because each vehicle gets its own table and
					// totals line.
					string st="";
					ba=0.0;
					consum=0.0;
					System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+
						Path.DirectorySeparatorChar+"bonuri.txt");
					string s="";
					// Keeps lines with exactly seven tab-separated fields whose field 1 matches
					// the vehicle ignoring hyphens and case, whose field 2 is not "-", and whose
					// field 0 date is after the start and at or before the end; fields 0, 2 and 5
					// are kept, joined by newlines.
					while ((s=sr.ReadLine())!=null)
					{
						string[] val = s.Split('\t');
						if(val.Length==7 && val[1].Replace("-","").ToLower()==carlist.CheckedItems[ic].SubItems[0].Text.Replace("-","").ToLower() &&
							val[2]!="-" && parinte.StringMySQLToDateTime(val[0])>dela.Value && parinte.StringMySQLToDateTime(val[0])<=panala.Value)
							st=st+(st.Length>0?"\n":"")+val[0]+"\t"+val[2]+"\t"+val[5];
					}
					sr.Close();
					string [,] date = null;
					double [,] data = null;
					double [] sumd = null;
					double [] bau = null;
					double [] consumd = null;
					// oc stays -1 until the first refuel marked full is found in the anchoring
					// pass; em holds the shift applied to the level series.
					int oc=-1;
					double em=0.0;
					if(st.Length>0)
					{
						string []val=st.Split('\n');
						st=null;
						string[,] dt=new string[val.Length,3];
						for (int i=0;i<val.Length;i++)
						{
							string []ccs=val[i].Split('\t');
							dt[i,0]=ccs[0];
							dt[i,1]=ccs[1];
							dt[i,2]=ccs[2];
							ccs=null;
						}
						val=null;
						string []var = new string[3];
						// Exchange sort by parsed date, ascending, so the refuels are walked in
						// time order below.
						for(int i=0;i<dt.GetLength(0)-1;i++)
							for(int j=i+1;j<dt.GetLength(0);j++)
								if(parinte.StringMySQLToDateTime(dt[i,0])>parinte.StringMySQLToDateTime(dt[j,0]))
								{
									var[0]=dt[i,0];
									var[1]=dt[i,1];
									var[2]=dt[i,2];
									dt[i,0]=dt[j,0];
									dt[i,1]=dt[j,1];
									dt[i,2]=dt[j,2];
									dt[j,0]=var[0];
									dt[j,1]=var[1];
									dt[j,2]=var[2];
								}
						// With n refuels, date has n+2 rows: row 0 is the range start, rows 1..n
						// are refuels, row n+1 is the range end. data row 0 holds seconds since
						// the start and row 1 holds litres, in 2n+2 columns: column 0 is the
						// start, and for refuel i, column 2i is the level just after it and column
						// 2i+1 the level at the next date.
						date = new string[dt.GetLength(0)+2,3];
						data = new double[2,2*dt.GetLength(0)+2];
						sumd = new double[dt.GetLength(0)+1];
						bau = new double[dt.GetLength(0)];
						data[0,0]=0;
						data[1,0]=Q;
						date[0,0]=parinte.DateTimeToStringMySQL(dela.Value);
						date[0,1]="-";
						date[0,2]="-";
						date[dt.GetLength(0)+1,0]=parinte.DateTimeToStringMySQL(panala.Value);
						date[dt.GetLength(0)+1,1]="-";
						date[dt.GetLength(0)+1,2]="-";
						for(int i=0;i<dt.GetLength(0);i++)
						{
							date[i+1,0]=dt[i,0];
							date[i+1,1]=dt[i,1];
							date[i+1,2]=dt[i,2];
						}
						date[dt.GetLength(0)+1,0]=parinte.DateTimeToStringMySQL(panala.Value);
						date[dt.GetLength(0)+1,1]="-";
						date[dt.GetLength(0)+1,2]="-";
					}
					else
					{
						// With no refuels there is a single interval from start to end; bau stays
						// null because the loops that use it run zero times.
						date = new string[2,3];
						data = new double[2,2];
						data[0,0]=0;
						data[1,0]=Q;
						date[0,0]=parinte.DateTimeToStringMySQL(dela.Value);
						date[0,1]="-";
						date[0,2]="-";
						date[1,0]=parinte.DateTimeToStringMySQL(panala.Value);
						date[1,1]="-";
						date[1,2]="-";
						sumd = new double[1];
					}
					desen=desen+"<b>"+carlist.CheckedItems[ic].SubItems[0].Text+"</b><br>"+
						"<table border='1'><tr>"+
						"<th><b>TIP</b></th><th><b><font color='blue'>De la</font>/<font color='red'>moment</font></b></th>"+
						"<th><b><font color='blue'>Pana la</font>/<font color='red'>cantitate(L)</font></b></th>"+
						"<th><b><font color='blue'>Consum</font>/<font color='red'>Plin?</font></b></th>"+
						"<th>In rezervor(L)</th><th>SupraAlimentare(L)</th></tr>";
					// Element 6 of the supra_consum result is taken as the litres used over the
					// interval; it is rounded to 2 decimals for the table, but the unrounded value
					// lowers the level.
					double[] supra_consum=parinte.supra_consum(carlist.CheckedItems[ic].SubItems[0].Text,date[0,0],date[1,0]);
					sumd[0]=Math.Round(supra_consum[6],2);
					// The first interval ends at date[1], which is either the first refuel or the
					// range end.
					data[0,1]=Math.Round(parinte.StringMySQLToDateTime(date[1,0]).Subtract(parinte.StringMySQLToDateTime(date[0,0])).TotalSeconds,0);
					data[1,1]=Q-supra_consum[6];
					consum=consum+supra_consum[6];
					for(int i=1;i<date.GetLength(0)-1;i++)
					{
						data[0,2*i]=data[0,2*i-1];
						// Column 2i keeps the time of column 2i-1 and adds the refuel quantity,
						// giving a vertical step in the chart.
						data[1,2*i]=data[1,2*i-1]+double.Parse(date[i,1]);
						ba=ba+double.Parse(date[i,1]);
						supra_consum=parinte.supra_consum(carlist.CheckedItems[ic].SubItems[0].Text,date[i,0],date[i+1,0]);
						sumd[i]=Math.Round(supra_consum[6],2);
						// An interval is a candidate only when the refuels at both ends are marked
						// "1" and the supra_consum result has more than 15 elements, element 2
						// below 300, element 7 equal to 0 and element 0 above 3600.
						if(date[i,2]=="1" && date[i+1,2]=="1" && supra_consum.Length>15 && supra_consum[2]<300 && supra_consum[7]==0 && supra_consum[0]>3600)
						{
							// Skips the add when a row already has the same vehicle, the same
							// elements 11 to 15 as text, and the same closing refuel quantity.
							bool libero=true;
							for(int sa=0;sa<estimcons.Items.Count;sa++)
								if(estimcons.Items[sa].SubItems[0].Text==carlist.CheckedItems[ic].SubItems[0].Text &&
									estimcons.Items[sa].SubItems[1].Text==supra_consum[11].ToString() &&
									estimcons.Items[sa].SubItems[2].Text==supra_consum[12].ToString() &&
									estimcons.Items[sa].SubItems[3].Text==supra_consum[13].ToString() &&
									estimcons.Items[sa].SubItems[4].Text==supra_consum[14].ToString() &&
									estimcons.Items[sa].SubItems[5].Text==supra_consum[15].ToString() &&
									estimcons.Items[sa].SubItems[6].Text==date[i+1,1])
								{
									libero=false;
									break;
								}
							if(libero)
							{
								estimcons.Items.Add(new ListViewItem(new string[] {carlist.CheckedItems[ic].SubItems[0].Text,
									supra_consum[11].ToString(),supra_consum[12].ToString(),supra_consum[13].ToString(),
									supra_consum[14].ToString(),supra_consum[15].ToString(),date[i+1,1]}));
								// The whole estimcons.txt is rewritten from the list each time one
								// row is added, with seven tab-separated fields per line.
								StreamWriter outf = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"estimcons.txt");
								try
								{
									for(int i1=0;i1<estimcons.Items.Count;i1++)
									{
										outf.WriteLine(estimcons.Items[i1].SubItems[0].Text+"\t"+
											estimcons.Items[i1].SubItems[1].Text+"\t"+estimcons.Items[i1].SubItems[2].Text+"\t"+
											estimcons.Items[i1].SubItems[3].Text+"\t"+estimcons.Items[i1].SubItems[4].Text+"\t"+
											estimcons.Items[i1].SubItems[5].Text+"\t"+estimcons.Items[i1].SubItems[6].Text);
										outf.Flush();
									}
									outf.Close();
									outf.Dispose();
								}
								finally
								{
									if(outf!=null)
										((System.IDisposable)outf).Dispose();
								}
							}
						}
						data[0,2*i+1]=Math.Round(parinte.StringMySQLToDateTime(date[i+1,0]).Subtract(parinte.StringMySQLToDateTime(date[0,0])).TotalSeconds,0);
						data[1,2*i+1]=data[1,2*i]-supra_consum[6];
						consum=consum+supra_consum[6];
					}
					// Anchoring pass. At the first full refuel the whole series is shifted so that
					// point reads Q; with Q=50 and a computed 42, em=8 and every column gets +8.
					// At a later full refuel, a computed 57 gives bau=7, the point is set to 50,
					// and the columns after it get -7; columns before it are unchanged. Refuels
					// not marked full are left as computed.
					for(int i=1;i<date.GetLength(0)-1;i++)
					{
						bau[i-1]=0;
						if(date[i,2]=="1")
						{
							if(oc==-1)
							{
								em=Q-data[1,2*i];
								for(int j=0;j<data.GetLength(1);j++)
									data[1,j]=data[1,j]+em;
								oc=i;
							}
							else
							{
								bau[i-1]=data[1,2*i]-Q;
								em=Q-data[1,2*i];
								data[1,2*i]=Q;
								for(int j=2*i+1;j<data.GetLength(1);j++)
									data[1,j]=data[1,j]+em;
							}
						}
					}
				
					// The opening interval row has five cells, with no overfill cell.
					desen=desen+"<tr><td><font color='blue'>Consum</font></td>"+
						"<td><font color='blue'>"+date[0,0]+"</font></td>"+
						"<td><font color='blue'>"+date[1,0]+"</font></td>"+
						"<td><font color='blue'>"+sumd[0].ToString()+"</font></td>"+
						"<td><font color='blue'>"+data[1,1].ToString()+"</font></td>"+
						"</tr>";
					for(int i=1;i<date.GetLength(0)-1;i++)
					{
						//prima data bau apoi data

						desen=desen+"<tr><td><font color='red'>Alimentare</font></td>"+
							"<td><font color='red'>"+date[i,0]+"</font></td>"+
							"<td><font color='red'>"+date[i,1]+"</font></td>"+
							"<td><font color='red'>"+(date[i,2]=="1"?"Plin":"-")+"</font></td>"+
							"<td><font color='red'>"+data[1,2*i].ToString()+"</font></td>"+
							"<td><font color='red'>"+bau[i-1].ToString()+"</font></td>"+
							"</tr>";
						desen=desen+"<tr><td><font color='blue'>Consum</font></td>"+
							"<td><font color='blue'>"+date[i,0]+"</font></td>"+
							"<td><font color='blue'>"+date[i+1,0]+"</font></td>"+
							"<td><font color='blue'>"+sumd[i].ToString()+"</font></td>"+
							"<td><font color='blue'>"+data[1,2*i+1].ToString()+"</font></td>"+
							"<td><font color='blue'>-</font></td></tr>";
					}
					// ba is the sum of the refuel quantities and consum is the sum of element 6
					// over all intervals of this vehicle.
					desen=desen+"</table>"+"<font color='red'>Total alimentari: "+ba.ToString()+" litri</font>"+
						"<br><font color='blue'>Total consum: "+consum.ToString()+"</font><br><br>";
					// The chart receives a copy of the level series with Q as its reference line;
					// ShowDialog is modal, so the loop waits on each vehicle's chart before it
					// moves on.
					SELNODEX.desen dr = new SELNODEX.desen();
					dr.datedesen = new double[2,data.GetLength(1)];
					for(int i=0;i<data.GetLength(1);i++)
					{
						dr.datedesen[0,i]=data[0,i];
						dr.datedesen[1,i]=data[1,i];
					}
					dr.minmax = new double[2,2]{{1000000,1000000},{-1000000,-1000000}};
					dr.sursa="rezervor";
					dr.referential=Q;
					dr.start_time=date[0,0];

				
					GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
					GlacialComponents.Controls.GLSubItem glSubItem = new GlacialComponents.Controls.GLSubItem();
					glItem.BackColor = System.Drawing.Color.White;
					glItem.ForeColor = System.Drawing.Color.Green;
					glItem.RowBorderColor = System.Drawing.Color.Black;
					glItem.RowBorderSize = 0;		
					glSubItem.BackColor = System.Drawing.Color.Empty;
					glSubItem.Checked = false;
					glSubItem.ForceText = false;
					glSubItem.ForeColor = System.Drawing.Color.Green;
					glSubItem.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
					glSubItem.ImageIndex = -1;
					glSubItem.Text = "Nivel rezervor";
					glSubItem.Checked = true;
					glItem.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {glSubItem});
					glItem.Text = "Nivel rezervor";
					dr.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {glItem});
					dr.ShowDialog();
				}
				// The page is written only after the loop, so it holds the tables of all checked
				// vehicles under one header built by setpagelang.
				cl.Dispose();
				StreamWriter sw = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+
					Path.DirectorySeparatorChar+"CONSAL.html");
				try
				{
					sw.Write("<html><body>"+setpagelang("Alimentari vs. Consum estimate in perioada",index_limbaj)+" "+
						parinte.DateTimeToStringMySQL(dela.Value)+"<->"+parinte.DateTimeToStringMySQL(panala.Value)+"<br><br>"+
						desen+"</body></html>");
					sw.Flush();
					sw.Close();
				}
				finally
				{
					if(sw!=null)
						((System.IDisposable)sw).Dispose();
				}
				// The viewer is opened non-modally with its input controls hidden, so it only
				// displays the page.
				Form_ie vr = new Form_ie(parinte,Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+
					Path.DirectorySeparatorChar+"CONSAL.html");
				vr.button1.Visible=false;
				vr.inputTextBox1.Visible=false;
				vr.inputTextBox2.Visible=false;
				vr.nms.Visible=false;
				vr.xpButton1.Visible=false;
				vr.Show();
			}
		}

		/// <summary>
		/// Charts one vehicle's log for the day of the start date.
		/// </summary>
		private void xpButton23_Click(object sender, System.EventArgs e)
		{
			// Exactly one checked vehicle is required.
			if(carlist.CheckedItems.Count!=1)
			{
				MessageBox.Show("Nu ati bifat nici o masina in lista din dreapta");
				return;
			}
			double v=-1,pr=-1;
			string desen="";
			// The path is date/year/month/day/plate.txt, with the plate lowercased and without
			// hyphens; month and day are not zero-padded (month 3 gives "3"). If the file is
			// missing, nothing is shown.
			if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+
				dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+
				dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt"))
			{
				System.IO.StreamReader sr = System.IO.File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+
					dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+
					dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt");
				string s="";
				while ((s=sr.ReadLine())!=null)
				{
					string[] val = s.Split('\t');
					// The first row that parses sets the baseline with rate 0; rows that throw
					// while parsing are skipped silently, both here and below.
					if(v==-1)
					{
						try
						{
							v=parinte.TimeToSeconds(val[1]);
							pr=double.Parse(val[4]);
							desen=parinte.TimeToSeconds(val[1]).ToString()+","+val[4]+",0";
						}
						catch {}
					}
					else
					{
						try
						{
							// The rate is the change in column 4 divided by the change in seconds
							// from the previous kept row; rows at 100 s with 30 and at 110 s with
							// 50 give 2. The invariant culture keeps the rate's decimal point from
							// clashing with the ',' and ';' separators.
							desen=desen+";"+parinte.TimeToSeconds(val[1]).ToString()+","+val[4]+","+((double.Parse(val[4])-pr)/(parinte.TimeToSeconds(val[1])-v)).ToString(System.Globalization.CultureInfo.InvariantCulture);
							v=parinte.TimeToSeconds(val[1]);
							pr=double.Parse(val[4]);
						}
						catch {}
					}
				}
				// If no row parsed, the method returns without a chart.
				if(desen.Length==0)
					return;
				string[] val1 = desen.Split(';');
				SELNODEX.desen dr = new SELNODEX.desen();
				// Three series: time in seconds, the column 4 value and the rate; the minmax
				// bounds are seeded with ±1000000.
				dr.datedesen = new double[3,val1.Length];
				dr.minmax = new double[2,3]{{1000000,1000000,1000000},{-1000000,-1000000,-1000000}};
				for(int i=0;i<val1.Length;i++)
				{
					string[] val2 = val1[i].Split(',');
					dr.datedesen[0,i]=double.Parse(val2[0]);
					dr.datedesen[1,i]=double.Parse(val2[1]);
					dr.datedesen[2,i]=double.Parse(val2[2],System.Globalization.CultureInfo.InvariantCulture);
				}
				dr.sursa="diagrama";
				
				// Legend entries are added for the value and the rate series, in green and blue.
				GlacialComponents.Controls.GLItem glItem = new GlacialComponents.Controls.GLItem();
				GlacialComponents.Controls.GLSubItem glSubItem = new GlacialComponents.Controls.GLSubItem();
				glItem.BackColor = System.Drawing.Color.White;
				glItem.ForeColor = System.Drawing.Color.Green;
				glItem.RowBorderColor = System.Drawing.Color.Black;
				glItem.RowBorderSize = 0;		
				glSubItem.BackColor = System.Drawing.Color.Empty;
				glSubItem.Checked = false;
				glSubItem.ForceText = false;
				glSubItem.ForeColor = System.Drawing.Color.Green;
				glSubItem.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
				glSubItem.ImageIndex = -1;
				glSubItem.Text = "Viteza";
				glSubItem.Checked = true;
				glItem.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {glSubItem});
				glItem.Text = "Viteza";
				dr.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {glItem});

				glItem = new GlacialComponents.Controls.GLItem();
				glSubItem = new GlacialComponents.Controls.GLSubItem();
				glItem.BackColor = System.Drawing.Color.White;
				glItem.ForeColor = System.Drawing.Color.Blue;
				glItem.RowBorderColor = System.Drawing.Color.Black;
				glItem.RowBorderSize = 0;		
				glSubItem.BackColor = System.Drawing.Color.Empty;
				glSubItem.Checked = false;
				glSubItem.ForceText = false;
				glSubItem.ForeColor = System.Drawing.Color.Blue;
				glSubItem.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
				glSubItem.ImageIndex = -1;
				glSubItem.Text = "Acceleratie";
				glSubItem.Checked = true;
				glItem.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {glSubItem});
				glItem.Text = "Acceleratie";
				dr.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {glItem});

				// The chart is shown modally.
				dr.ShowDialog();
			}
		}
	}
}
