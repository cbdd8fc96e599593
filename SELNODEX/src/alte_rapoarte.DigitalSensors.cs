/*
 * Handles events for the alte_rapoarte form: four select-all checkboxes, two help buttons and a
 * sensor report. The report handler turns the date range, the h1_s/h2_s hours and the interval_s
 * mode into one or two daily time windows. For each checked entry of points_car_s and each
 * selected weekday it queries parinte.activitate_senzori and fills listView1_s and listView2_s. It
 * then merges each entry's rows into listView3_s, writes them as temp/TREI.html and opens that
 * file in Form_ie. All three report list views are cleared at the start, so each click rebuilds
 * them from scratch.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;
using Joaqs.UI;
using System.IO;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// Checks or unchecks every item in points_car2 to match checkBox3; an empty list is left
		/// as it is.
		/// </summary>
		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			int i;
			if (checkBox3.Checked)
			{
				for (i=0;i<points_car2.Items.Count;i++)
				{
					points_car2.Items[i].Checked = true;
				}
			}
			else
			{
				for (i=0;i<points_car2.Items.Count;i++)
				{
					points_car2.Items[i].Checked = false;
				}
			}
		}

		/// <summary>
		/// Builds the help path from the current working directory, not the program's folder, and
		/// shows alterap1.html with the help form's two buttons hidden.
		/// </summary>
		private void xpButton2_Click(object sender, System.EventArgs e)
		{
			string t;
			t = System.IO.Directory.GetCurrentDirectory()
				+ System.IO.Path.DirectorySeparatorChar
				+ "help" + System.IO.Path.DirectorySeparatorChar + "alterap1.html";
			help fr = new help(t, null, null);
			fr.xpButton1.Visible = false;
			fr.xpButton2.Visible = false;
			fr.Show();
		}

		/// <summary>
		/// Same as xpButton2_Click, but it opens alterap3.html.
		/// </summary>
		private void xpButton4_Click(object sender, System.EventArgs e)
		{
			string t;
			t = System.IO.Directory.GetCurrentDirectory()
				+ System.IO.Path.DirectorySeparatorChar
				+ "help" + System.IO.Path.DirectorySeparatorChar + "alterap3.html";
			help fr = new help(t, null, null);
			fr.xpButton1.Visible = false;
			fr.xpButton2.Visible = false;
			fr.Show();
		}

		/// <summary>
		/// Select-all toggle for the weekday list zile_s, driven by checkBox5.
		/// </summary>
		private void checkBox5_CheckedChanged(object sender, System.EventArgs e)
		{
			int i;
			if (checkBox5.Checked)
			{
				for (i=0;i<zile_s.Items.Count;i++)
				{
					zile_s.Items[i].Checked = true;
				}
			}
			else
			{
				for (i=0;i<zile_s.Items.Count;i++)
				{
					zile_s.Items[i].Checked = false;
				}
			}		
		}

		/// <summary>
		/// Select-all toggle for the points_car_s list that the sensor report reads, driven by
		/// checkBox4.
		/// </summary>
		private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
		{
			int i;
			if (checkBox4.Checked)
			{
				for (i=0;i<points_car_s.Items.Count;i++)
				{
					points_car_s.Items[i].Checked = true;
				}
			}
			else
			{
				for (i=0;i<points_car_s.Items.Count;i++)
				{
					points_car_s.Items[i].Checked = false;
				}
			}		
		}

		private void xpButton3_Click(object sender, System.EventArgs e)
		{
			// The round trip through the date string pins the start to 00:00:01 of its first day
			// and the end to 23:59:59 of its last day, so the day loop covers whole days.
			from_s.Value = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(from_s.Value)+" 00:00:01");
			to_s.Value = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(to_s.Value)+" 23:59:59");
			listView1_s.Items.Clear();
			listView2_s.Items.Clear();
			listView3_s.Items.Clear();
			int intreaga_ziua=0;
			string sh = "";
			string sm = "";
			string sh1 = "";
			string sm1 = "";
			// intreaga_ziua is set to 1 when the window crosses midnight, because h1 is later than
			// h2 (for example h1 22:00 and h2 06:00).
			if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(h1_s.Value)) > parinte.TimeToSeconds(parinte.TimeToStringMySQL(h2_s.Value)))
				intreaga_ziua=1;
			// "IN" keeps the hours between h1 and h2, and any other text keeps the hours outside
			// them. sh1/sm1 hold a second window only when the kept hours split at midnight. IN
			// with a wrap gives h1 to 23:59:59, then 00:00:00 to h2 of the next day. Outside
			// without a wrap gives 00:00:00 to h1 and h2 to 23:59:59 of the same day.
			if (interval_s.Text == "IN")
			{
				if (intreaga_ziua == 0)
				{
					sh = parinte.TimeToStringMySQL(h1_s.Value);
					sm = parinte.TimeToStringMySQL(h2_s.Value);
				}
				else
				{
					sh = parinte.TimeToStringMySQL(h1_s.Value);
					sm = "23:59:59";
					sh1 = "00:00:00";
					sm1 = parinte.TimeToStringMySQL(h2_s.Value);
				}
			}
			else
			{
				if (intreaga_ziua == 0)
				{
					sh = "00:00:00";
					sm = parinte.TimeToStringMySQL(h1_s.Value);
					sh1 = parinte.TimeToStringMySQL(h2_s.Value);
					sm1 = "23:59:59";
				}
				else
				{
					// Outside a wrapping window is the single stretch between h2 and h1. For
					// example, 22:00–06:00 gives 06:00:00 to 22:00:00.
					sh = parinte.TimeToStringMySQL(h2_s.Value);
					sm = parinte.TimeToStringMySQL(h1_s.Value);
				}
			}
			int i;
			DateTime data;
			string[] rezultat;
			for (i=0;i<points_car_s.CheckedItems.Count;i++)
			{
				// Starts one hour after 00:00:01. Only the date part is passed on, and the
				// 23:59:59 end keeps the last day inside the <= test.
				data = from_s.Value.AddHours(1);
				while (data <= to_s.Value)
				{
					// DayOfWeek counts Sunday as 0, and adding 6 modulo 7 maps Monday to 0 and
					// Sunday to 6. The zile_s items must therefore be ordered Monday first.
					if (zile_s.Items[(((int)(data.DayOfWeek))+6)%7].Checked)
					{
						listView1_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(data),sh, sm}));
						// SubItems[1] of the entry is the key sent to the query, and SubItems[0]
						// is the label shown. The first three result elements are used: events,
						// wrapped in XXXPPP start/stop marker lines, then the summary, then a
						// further value.
						rezultat = parinte.activitate_senzori(points_car_s.CheckedItems[i].SubItems[1].Text,parinte.DateToStringMySQL(data),sh,sm);
						listView2_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text,
																				parinte.DateToStringMySQL(data)+"="+zile_s.Items[(((int)(data.DayOfWeek))+6)%7].SubItems[0].Text+"["+sh+"~"+sm+"]",
																				"XXXPPP\tPornit\t"+parinte.DateToStringMySQL(data)+"\t"+sh+"\n"+rezultat[0]+"\nXXXPPP\tOprit\t"+parinte.DateToStringMySQL(data)+"\t"+sm,
																				rezultat[1], rezultat[2]}));
						// sh1 is either empty or a full "HH:MM:SS" string, so a length above 6
						// means a second window exists.
						if (sh1.Length>6)
						{
							listView1_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text,parinte.DateToStringMySQL(data),sh1, sm1}));
							// For a midnight-crossing IN window, the 00:00:00–h2 part belongs to
							// the next day. This advance doubles as the loop's daily step. The
							// second window runs even if that next day is unchecked, because only
							// the first day's box is tested.
							if (intreaga_ziua==1) data = data.AddDays(1);
							rezultat = parinte.activitate_senzori(points_car_s.CheckedItems[i].SubItems[1].Text,parinte.DateToStringMySQL(data),sh1,sm1);
							listView2_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text,
																					parinte.DateToStringMySQL(data)+"="+zile_s.Items[(((int)(data.DayOfWeek))+6)%7].SubItems[0].Text+"["+sh1+"~"+sm1+"]",
																					"XXXPPP\tPornit\t"+parinte.DateToStringMySQL(data)+"\t"+sh1+"\n"+rezultat[0]+"\nXXXPPP\tOprit\t"+parinte.DateToStringMySQL(data)+"\t"+sm1,
																					rezultat[1],rezultat[2]}));
						}
					}
					else
					{
						// Keeps the daily step for a wrapping two-window run when the day is
						// skipped, since the advance in the checked branch did not happen.
						if (intreaga_ziua == 1 && sh1.Length > 6)
							data = data.AddDays(1);
					}
					// Every other mode advances one day per pass. The wrapping IN case is excluded
					// here because its date has already moved.
					if (intreaga_ziua == 0 || (intreaga_ziua == 1 && sh1.Length <6))
						data = data.AddDays(1);
				}
			}
			// Groups listView2_s rows by label into listView3_s. Rows of one entry are contiguous
			// because the query loop runs entry by entry. ";" means no group is open yet. A group
			// holds events (peP), the merged summary (deP) and the joined fifth-column values
			// (sumaP).
			string nume = ";";
			string peP = "";
			string deP = "";
			string sumaP = "";
			for (i=0;i<listView2_s.Items.Count;i++)
			{
				if (listView2_s.Items[i].SubItems[0].Text != nume)
				{
					if (nume != ";")
					{
						listView3_s.Items.Add(new ListViewItem(new string[] {nume,peP,deP,sumaP}));
					}
					peP = listView2_s.Items[i].SubItems[2].Text;
					sumaP = listView2_s.Items[i].SubItems[4].Text;
					deP = listView2_s.Items[i].SubItems[3].Text;
					nume = listView2_s.Items[i].SubItems[0].Text;
				}
				else
				{
					if (listView2_s.Items[i].SubItems[2].Text.Length>0)
					{
						peP = peP + "\n" + listView2_s.Items[i].SubItems[2].Text;
						sumaP = sumaP + "\n" + listView2_s.Items[i].SubItems[4].Text;
					}
					// Merges summary lines of the form "sensor;a,b;c,d" by sensor name. For each
					// new line, comun is rebuilt from the existing lines: both number pairs are
					// added where the names match, the rest are copied, and unmatched names are
					// appended. For example, "S1;10,20;1,2" merged with "S1;5,5;0,1" gives
					// "S1;15,25;1,3".
					if (listView2_s.Items[i].SubItems[3].Text.Length>0)
					{
						string[] cd = listView2_s.Items[i].SubItems[3].Text.Split('\n');
						string[] ca = deP.Split('\n');
						string comun = "";
						int p,i1;
						for (p=0; p<cd.Length;p++)
						{
							string[] cd1 = cd[p].Split(';');
							bool nou = true;
							comun = "";
							for (i1=0;i1<ca.Length;i1++)
							{
								string[] ca1 = ca[i1].Split(';');
								if (cd1[0] == ca1[0])
								{
									string[] a1 = ca1[1].Split(',');
									string[] d1 = cd1[1].Split(',');
									string[] a2 = ca1[2].Split(',');
									string[] d2 = cd1[2].Split(',');
									double a11 = double.Parse(a1[0])+double.Parse(d1[0]);
									double a12 = double.Parse(a1[1])+double.Parse(d1[1]);
									double a21 = double.Parse(a2[0])+double.Parse(d2[0]);
									double a22 = double.Parse(a2[1])+double.Parse(d2[1]);
									comun = comun + (comun.Length>0?"\n":"") + ca1[0] + ";" + a11.ToString() + "," + a12.ToString()
																				+ ";" + a21.ToString() + "," + a22.ToString();
									nou=false;
								}
								else
								{
									// Existing lines without exactly three fields are dropped,
									// such as the single empty string produced by splitting an
									// empty deP.
									if (ca1.Length == 3)
										comun = comun + (comun.Length>0?"\n":"") + ca1[0] + ";" + ca1[1] + ";" + ca1[2];
								}
							}
							if (nou)
							{
								comun = comun + (comun.Length>0?"\n":"") + cd1[0] + ";" + cd1[1] + ";" + cd1[2];
							}
							// The rebuilt list becomes the base for the next incoming line, so
							// several incoming lines accumulate.
							ca = comun.Split('\n');							
						}
						deP = comun.Trim('\n');
					}
				}
			}
			// Adds the last open group, which the label-change test above never reaches.
			if (listView2_s.Items.Count>0)
			{
				listView3_s.Items.Add(new ListViewItem(new string[] {nume,peP,deP,sumaP}));
			}
			// File.CreateText replaces any earlier TREI.html. The writer is disposed in finally
			// before Form_ie opens the file.
			System.IO.StreamWriter sw = System.IO.File.CreateText(System.IO.Directory.GetCurrentDirectory()
				+ System.IO.Path.DirectorySeparatorChar
				+ "temp" + System.IO.Path.DirectorySeparatorChar + "TREI.html");
			try
			{
				sw.Write("<html><head><title>"+setpagelang("Raport senzori",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"
					+setpagelang("Raport senzori",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"
					+parinte.DateToStringMySQL(from_s.Value)+" <--> "+parinte.DateToStringMySQL(to_s.Value)+"<br>"+parinte.TimeToStringMySQL(h1_s.Value)+"<--->"+
					parinte.TimeToStringMySQL(h2_s.Value)+"</font></center><br><br>");
				sw.Flush();
				// un collects distinct sensor names, each with a newline before and after it, so
				// the IndexOf("\n"+name+"\n") test matches whole names only.
				string un = "\n";
				for (i=0;i<listView3_s.Items.Count;i++)
				{
					sw.Write("<B>"+listView3_s.Items[i].SubItems[0].Text+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+setpagelang("Data",index_limbaj)+"</th><th>"+setpagelang("Senzor",index_limbaj)+
						"</th><th>"+setpagelang("Eveniment",index_limbaj)+"</th><th>"+setpagelang("Pozitie",index_limbaj)+"</th></tr>");
					sw.Flush();
					if (listView3_s.Items[i].SubItems[1].Text.Length>0)
					{
						rezultat = listView3_s.Items[i].SubItems[1].Text.Split('\n');
						int p;
						string[] tab;
						for (p=0; p<rezultat.Length;p++)
						{
							tab = rezultat[p].Split('\t');
							// Only event lines with eight tab-separated fields become rows, so the
							// four-field XXXPPP marker lines added per window are skipped.
							if (tab.Length == 8)
							{
								sw.Write("<tr><td>"+tab[7]+" "+tab[1]+"</td><td>"+tab[0]+"</td><td>"+tab[2]+"</td><td>"+
									tab[3]+"<br>"+tab[4]+"<br>"+tab[5]+"<br>"+tab[6]+"</td></tr>");
								sw.Flush();
							}
						}
					}
					sw.Write("</table><br><br>");
					sw.Flush();
					sw.Write("<B>//"+setpagelang("Sinteza",index_limbaj)+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+setpagelang("Senzor",index_limbaj)+"</th><th>"
							+setpagelang("Pornit",index_limbaj)+"</th><th>"+setpagelang("Oprit",index_limbaj)+"</th><th>"
							+setpagelang("Deschideri",index_limbaj)+"</th><th>"+setpagelang("Inchideri",index_limbaj)+"</th></tr>");
					sw.Flush();
					if (listView3_s.Items[i].SubItems[2].Text.Length>0)
					{
						rezultat = listView3_s.Items[i].SubItems[2].Text.Split('\n');
						int p;
						string[] tab;
						string[] ps;
						for (p=0; p<rezultat.Length;p++)
						{
							// Summary lines have three ';' fields. The first number pair is parsed
							// and formatted by s_to_t, and the second pair is written as text.
							tab = rezultat[p].Split(';');
							if (tab.Length == 3)
							{
								ps = tab[1].Split(',');
								string[] ds = tab[2].Split(',');
								sw.Write("<tr><td>"+tab[0]+"</td><td>"+parinte.s_to_t(double.Parse(ps[0]))+"</td><td>"+
									parinte.s_to_t(double.Parse(ps[1]))+"</td><td>"+ds[0]+"</td><td>"+ds[1]+"</td></tr>");
								sw.Flush();
								if (un.IndexOf("\n"+tab[0]+"\n")<0)
									un = un+tab[0]+"\n";
							}
						}
					}
					sw.Write("</table><br><br>");
					sw.Flush();
				}
				// The final table has one column group per distinct sensor. The first header row
				// holds the sensor names, each spanning four cells. The second splits each group
				// into two duration cells and two count cells, and the third holds the four
				// labels. The leading cell spans all three rows.
				if (un.Trim('\n').Length > 0)
				{
					sw.Write("<B>"+setpagelang("Sinteza finala",index_limbaj)+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th rowspan=3 BGCOLOR='#99CCFF'>"+setpagelang("Sinteza",index_limbaj)+"</th>");
					sw.Flush();
					string[] un_tab = un.Trim('\n').Split('\n');
					for (i=0;i<un_tab.Length;i++)
					{
						sw.Write("<th colspan=4  BGCOLOR='#99CCFF'>"+un_tab[i]+"</th>");
						sw.Flush();
					}
					sw.Write("</tr><tr>");
					sw.Flush();
					for (i=0;i<un_tab.Length;i++)
					{
						sw.Write("<th colspan=2 BGCOLOR='#99CCFF'>"+setpagelang("Durata",index_limbaj)+"</th><th colspan=2 BGCOLOR='#99CCFF'>"+setpagelang("Numar",index_limbaj)+"</th>");
						sw.Flush();
					}
					sw.Write("</tr><tr>");
					sw.Flush();
					for (i=0;i<un_tab.Length;i++)
					{
						sw.Write("<th BGCOLOR='#99CCFF'>"+setpagelang("Pornit",index_limbaj)+"</th><th BGCOLOR='#99CCFF'>"+setpagelang("Oprit",index_limbaj)+
							"</th><th BGCOLOR='#99CCFF'>"+setpagelang("Deschideri",index_limbaj)+"</th><th BGCOLOR='#99CCFF'>"+setpagelang("Inchideri",index_limbaj)+"</th>");
						sw.Flush();
					}
					sw.Write("</tr>");
					sw.Flush();
					// rands holds one cell group per sensor column for the current entry. It is
					// reset for each entry, so sensors missing from that entry's summary print as
					// dashes.
					string[] rands = new string[un_tab.Length];
					int p;
					for (p=0; p<listView3_s.Items.Count;p++)
					{
						if (listView3_s.Items[p].SubItems[2].Text.Length>0)
						{
							for (i=0;i<un_tab.Length;i++)
							{
								rands[i]="";
							}
							rezultat = listView3_s.Items[p].SubItems[2].Text.Split('\n');
							int nr;
							string[] tab;
							string[] ps;
							for (nr=0; nr<rezultat.Length;nr++)
							{
								tab = rezultat[nr].Split(';');
								if (tab.Length == 3)
								{
									ps = tab[1].Split(',');
									string[] ds = tab[2].Split(',');
									for (i=0;i<un_tab.Length;i++)
									{
										if (un_tab[i]==tab[0])
										{
											rands[i] = "<td>"+parinte.s_to_t(double.Parse(ps[0]))+"</td><td>"+
												parinte.s_to_t(double.Parse(ps[1]))+"</td><td>"+ds[0]+"</td><td>"+ds[1]+"</td>";
											break;
										}
									}
								}
							}
							sw.Write("<tr><td BGCOLOR='#99FF66'><B>"+listView3_s.Items[p].SubItems[0].Text+"</B></td>");
							sw.Flush();
							for (i=0;i<un_tab.Length;i++)
							{
								if (rands[i].Length > 0)
								{
									sw.Write(rands[i]);
									sw.Flush();
								}
								else
								{
									sw.Write("<td>-</td><td>-</td><td>-</td><td>-</td>");
									sw.Flush();
								}
							}
							sw.Write("</tr>");
							sw.Flush();
						}
						else
						{
							// An entry with an empty summary gets a dash group in every sensor
							// column, so the rows stay aligned with the header.
							sw.Write("<tr><td BGCOLOR='#99FF66'><B>"+listView3_s.Items[p].SubItems[0].Text+"</B></td>");
							sw.Flush();
							for (i=0;i<un_tab.Length;i++)
							{
								sw.Write("<td>-</td><td>-</td><td>-</td><td>-</td>");
								sw.Flush();
							}							
							sw.Write("</tr>");
							sw.Flush();
						}
					}
					sw.Write("</table>");
					sw.Flush();
				}
			}
			finally
			{
				if (sw != null)
					((IDisposable)sw).Dispose();
			}
			// Shows the written file in Form_ie with its extra buttons and input fields hidden.
			Form_ie frm = new Form_ie(parinte, System.IO.Directory.GetCurrentDirectory()
				+ System.IO.Path.DirectorySeparatorChar
				+ "temp" + System.IO.Path.DirectorySeparatorChar + "TREI.html");
			frm.button1.Visible = false;
			frm.xpButton1.Visible = false;
			frm.inputTextBox1.Visible = false;
			frm.inputTextBox2.Visible = false;
			frm.nms.Visible = false;
			frm.Show();
		}

		/// <summary>
		/// Select-all toggle for loco_cars, driven by checkBox6.
		/// </summary>
		private void checkBox6_CheckedChanged(object sender, System.EventArgs e)
		{
			int i;
			if (checkBox6.Checked)
			{
				for (i=0;i<loco_cars.Items.Count;i++)
				{
					loco_cars.Items[i].Checked = true;
				}
			}
			else
			{
				for (i=0;i<loco_cars.Items.Count;i++)
				{
					loco_cars.Items[i].Checked = false;
				}
			}		
		}
	}
}
