/*
 * Builds an HTML sensor-activity report for every item checked in points_car_s, over the chosen
 * date range, weekdays and hour window. The click handler works in four stages. It turns h1/h2 and
 * the "IN" choice into one or two time windows per day. It calls parinte.activitate_senzori_new
 * for each checked weekday and window, collecting rows in listView1_s and listView2_s. It merges
 * those rows per item into listView3_s. It then writes temp/TREI.html with an event table and a
 * summary table per item, plus a final pivot table with one column group per sensor, and shows the
 * file in Form_ie.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using Microsoft.Win32;

namespace SELNODEX {
	public partial class alte_rapoarte : Form {

		/// <summary>
		/// Clears and refills all three list views on every click, so listView3_s reflects only the
		/// current settings; the order of the stages matters because each stage reads the list view
		/// filled by the previous one.
		/// </summary>
		private void xpButton50_Click(object sender, EventArgs e) {
			// Pins the range to the first and last second of its days, so the day loop below
			// covers whole calendar days from from_s to to_s inclusive.
			from_s.Value = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(from_s.Value)+" 00:00:01");
			to_s.Value   = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(to_s.Value)+" 23:59:59");

			listView1_s.Items.Clear();
			listView2_s.Items.Clear();
			listView3_s.Items.Clear();

			int    ju   = 0;
			String ora1 = "";
			String ora2 = "";
			String ora3 = "";
			String ora4 = "";

			// ju marks a window that crosses midnight, meaning h1 is later in the day than h2, for
			// example h1 22:00 and h2 06:00.
			if (parinte.TimeToSeconds(parinte.TimeToStringMySQL(h1_s.Value))>parinte.TimeToSeconds(parinte.TimeToStringMySQL(h2_s.Value))) ju = 1;

			if (interval_s.Text=="IN") {
				if (ju==0) {
					ora1 = parinte.TimeToStringMySQL(h1_s.Value);
					ora2 = parinte.TimeToStringMySQL(h2_s.Value);
					} else {
					// With a midnight-crossing window, "IN" uses h1 to end of day and start of day
					// to h2. Example: h1 22:00 and h2 06:00 give 22:00~23:59:59 and
					// 00:00:00~06:00.
					ora1 = parinte.TimeToStringMySQL(h1_s.Value);
					ora2 = "23:59:59";
					ora3 = "00:00:00";
					ora4 = parinte.TimeToStringMySQL(h2_s.Value);
					}
				} else {
				// Outside a same-day window the excluded span is cut out of the day. Example: h1
				// 08:00 and h2 17:00 give 00:00:00~08:00 and 17:00~23:59:59.
				if (ju==0) {
					ora1 = "00:00:00";
					ora2 = parinte.TimeToStringMySQL(h1_s.Value);
					ora3 = parinte.TimeToStringMySQL(h2_s.Value);
					ora4 = "23:59:59";
					} else {
					// Outside a midnight-crossing window the kept part is the daytime gap.
					// Example: h1 22:00 and h2 06:00 give 06:00~22:00, with no second window.
					ora1 = parinte.TimeToStringMySQL(h2_s.Value);
					ora2 = parinte.TimeToStringMySQL(h1_s.Value);
					}
				}

			int    i, j;
			int    k;
			String ss;
			String s1, s2, s3;

			for (i=0; i<points_car_s.CheckedItems.Count; i++) {
				// Starting one hour past from_s keeps day on the same date while stepping by whole
				// days; the loop ends once day passes to_s at 23:59:59.
				DateTime day = from_s.Value.AddHours(1);

				while (day<=to_s.Value) {
					// Maps DayOfWeek to zile_s order with Monday first: Monday 1 gives (1+6)%7 =
					// 0, and Sunday 0 gives 6.
					if (zile_s.Items[(((int) day.DayOfWeek)+6)%7].Checked) {
						listView1_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(day), ora1, ora2}));

						// The result must have at least three elements: s[0] holds event lines
						// placed between the start and stop marker lines, and s[1] and s[2] become
						// the summary and extra columns.
						String[] s = parinte.activitate_senzori_new(points_car_s.CheckedItems[i].SubItems[1].Text, parinte.DateToStringMySQL(day), ora1, ora2);
						listView2_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(day)+"="+zile_s.Items[(((int) day.DayOfWeek)+6)%7].SubItems[0].Text+"["+ora1+"~"+ora2+"]",
																             "XXXPPP\tPornit\t"+parinte.DateToStringMySQL(day)+"\t"+ora1+"\n"+s[0]+"\nXXXPPP\tOprit\t"+parinte.DateToStringMySQL(day)+"\t"+ora2,
																			 s[1],s[2]}));

						// ora3 is either empty or a full "HH:MM:SS" time, so this length test
						// means a second window exists for the day.
						if (ora3.Length>6) {
							listView1_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(day), ora3, ora4}));
							// For a crossing window the 00:00:00~h2 part belongs to the next date.
							// The listView2_s label and query use that date, while the listView1_s
							// row above still shows the earlier one.
							if (ju==1) day = day.AddDays(1);
							s = parinte.activitate_senzori_new(points_car_s.CheckedItems[i].SubItems[1].Text, parinte.DateToStringMySQL(day), ora3, ora4);
							listView2_s.Items.Add(new ListViewItem(new string[] {points_car_s.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(day)+"="+zile_s.Items[(((int) day.DayOfWeek)+6)%7].SubItems[0].Text+"["+ora3+"~"+ora4+"]",
																				 "XXXPPP\tPornit\t"+parinte.DateToStringMySQL(day)+"\t"+ora3+"\n"+s[0]+"\nXXXPPP\tOprit\t"+parinte.DateToStringMySQL(day)+"\t"+ora4,
																				 s[1],s[2]}));
							}
						} else {
						// An unchecked weekday still moves day on by one here in the crossing
						// two-window case, matching the single step taken in the checked branch.
						if ((ju==1)&&(ora3.Length>6)) day = day.AddDays(1);
						}
					// Every other case steps exactly one day here, so each pass of the while loop
					// advances day by one day in total.
					if ((ju==0) || ((ju==1)&&(ora3.Length<6))) day = day.AddDays(1);
					}
				}

			// ";" is a sentinel meaning no group has started yet, so the first row opens a group
			// without emitting an empty one.
			ss = ";"; s1 = ""; s2 = ""; s3 = ""; 

			for (i=0; i<listView2_s.Items.Count; i++) {
				// Groups consecutive listView2_s rows by item name; rows were added item by item,
				// so each item forms one group.
				if (listView2_s.Items[i].SubItems[0].Text!=ss) {
					if (ss!=";") listView3_s.Items.Add(new ListViewItem(new string[] {ss, s1, s2, s3}));
					s1 = listView2_s.Items[i].SubItems[2].Text;
					s3 = listView2_s.Items[i].SubItems[4].Text;
					s2 = listView2_s.Items[i].SubItems[3].Text;
					ss = listView2_s.Items[i].SubItems[0].Text;
					} else {
					if (listView2_s.Items[i].SubItems[2].Text.Length>0) {
						s1 += "\n"+listView2_s.Items[i].SubItems[2].Text;
						s3 += "\n"+listView2_s.Items[i].SubItems[4].Text;
						}
					if (listView2_s.Items[i].SubItems[3].Text.Length>0) {
						// Merges this row's summary lines into s2, line by line. Each line has the
						// form "name;a,b;c,d". Lines whose name is already present are summed
						// field by field; new names are appended.
						String[] rows_new = listView2_s.Items[i].SubItems[3].Text.Split('\n');
						String[] rows_old = s2.Split('\n');
						String write = "";
						int j1, k1;
						for (j1=0; j1<rows_new.Length; j1++) {
							String[] info_new = rows_new[j1].Split(';');
							bool write_new = true;
							write = "";
							for (k1=0; k1<rows_old.Length; k1++) {
								String[] info_old = rows_old[k1].Split(';');
								// Example: old "Usa;10,5;1,2" plus new "Usa;3,4;0,1" gives
								// "Usa;13,9;1,3". double.Parse uses the current culture.
								if (info_new[0]==info_old[0]) {
									String[] ora_new = info_new[1].Split(',');
									String[] km_new = info_new[2].Split(',');
									String[] ora_old = info_old[1].Split(',');
									String[] km_old = info_old[2].Split(',');
									double  sum_ora = double.Parse(ora_old[0])+double.Parse(ora_new[0]);
									double  sum_km  = double.Parse(ora_old[1])+double.Parse(ora_new[1]);
									double  sum_ora2 = double.Parse(km_old[0])+double.Parse(km_new[0]);
									double  sum_km2  = double.Parse(km_old[1])+double.Parse(km_new[1]);
									write += (write.Length>0?"\n":"")+info_old[0]+";"+sum_ora.ToString()+","+sum_km.ToString()+";"+sum_ora2.ToString()+","+sum_km2.ToString();
									write_new = false;
									} else if (info_old.Length==3) {
									write += (write.Length>0?"\n":"")+info_old[0]+";"+info_old[1]+";"+info_old[2];
									}
								}
							if (write_new) write += (write.Length>0?"\n":"")+info_new[0]+";"+info_new[1]+";"+info_new[2];
							// Later new lines compare against the partly merged result, so
							// duplicate names within one row are also summed.
							rows_old = write.Split('\n');
							}
						s2 = write.Trim('\n');
						}
					}
				}
			// Emits the last open group, which the loop never closes because no further name
			// follows it.
			if (listView2_s.Items.Count>0) listView3_s.Items.Add(new ListViewItem(new string[] {ss, s1, s2, s3}));

			// The report is always written to the same file under temp in the current directory;
			// File.CreateText overwrites it.
			StreamWriter woW = File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"TREI.html");
			try {
				woW.Write("<html><head><title>"+setpagelang("Raport senzori",index_limbaj)+"</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>"+
						  setpagelang("Raport senzori",index_limbaj)+"</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>"+parinte.DateToStringMySQL(from_s.Value)+" <--> "+parinte.DateToStringMySQL(to_s.Value)+"<br>"+
  						  parinte.TimeToStringMySQL(h1_s.Value)+"<--->"+parinte.TimeToStringMySQL(h2_s.Value)+"</font></center><br><br>");
				woW.Flush();
				// sv collects distinct sensor names with "\n" on both sides of each one, so
				// IndexOf matches whole names only.
				String sv = "\n";
				for (i=0; i<listView3_s.Items.Count; i++) {
					woW.Write("<B>"+listView3_s.Items[i].SubItems[0].Text+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+
							    setpagelang("Data",index_limbaj)+"</th><th>"+setpagelang("Senzor",index_limbaj)+"</th><th>"+setpagelang("Eveniment",index_limbaj)+"</th><th>"+setpagelang("Pozitie",index_limbaj)+"</th></tr>");
					woW.Flush();
					if (listView3_s.Items[i].SubItems[1].Text.Length>0) {
						String[] sss = listView3_s.Items[i].SubItems[1].Text.Split('\n');
						for (k=0; k<sss.Length; k++) {
							String[] tuxu = sss[k].Split('\t');
							// Only event lines with exactly eight tab fields are shown; the
							// four-field marker lines added around each window are skipped.
							if (tuxu.Length==8)	{
								woW.Write("<tr><td>"+tuxu[7]+" "+tuxu[1]+"</td><td>"+tuxu[0]+"</td><td>"+tuxu[2]+"</td><td>"+tuxu[3]+"<br>"+tuxu[4]+"<br>"+tuxu[5]+"<br>"+tuxu[6]+"</td></tr>");
								woW.Flush();
								}
							}
						}
					woW.Write("</table><br><br>");
					woW.Flush();
					woW.Write("<B>SINTEZA</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th>"+
							 setpagelang("Senzor",index_limbaj)+"</th><th>"+setpagelang("Pornit",index_limbaj)+"</th><th>"+setpagelang("Oprit",index_limbaj)+"</th><th>"+setpagelang("Deschideri",index_limbaj)+"</th><th>"+setpagelang("Inchideri",index_limbaj)+"</th></tr>");
					woW.Flush();
					if (listView3_s.Items[i].SubItems[2].Text.Length>0) {
						String[] sss = listView3_s.Items[i].SubItems[2].Text.Split('\n');
						for (k=0; k<sss.Length; k++) {
							String[] tata = sss[k].Split(';');
							if (tata.Length==3) {
								String[] titi = tata[1].Split(',');
								String[] tutu = tata[2].Split(',');
								// The first pair is passed through s_to_t for the Pornit/Oprit
								// columns; the second pair is printed as-is for
								// Deschideri/Inchideri.
								woW.Write("<tr><td>"+tata[0]+"</td><td>"+parinte.s_to_t(double.Parse(titi[0]))+"</td><td>"+parinte.s_to_t(double.Parse(titi[1]))+"</td><td>"+tutu[0]+"</td><td>"+tutu[1]+"</td></tr>");
								woW.Flush();
								if (sv.IndexOf("\n"+tata[0]+"\n")<0) sv += tata[0]+"\n";
								}
							}
						}
					woW.Write("</table><br><br>");
					woW.Flush();
					}

				// The final pivot table and the closing note are written only when at least one
				// sensor name was collected.
				if (sv.Trim('\n').Length>0) {
					woW.Write("<B>"+setpagelang("Sinteza finala",index_limbaj)+"</B><br><table border='1' cellspacing='1' cellpadding='0'><tr><th rowspan=3 BGCOLOR='#99CCFF'>//"+
							   setpagelang("Sinteza",index_limbaj)+"</th>");
					woW.Flush();
					// Column groups follow the order in which sensor names were first met across
					// all items.
					String[] header_col = sv.Trim('\n').Split('\n');
					for (k=0; k<header_col.Length; k++) {
						woW.Write("<th colspan=4  BGCOLOR='#99CCFF'>"+header_col[k]+"</th>");
						woW.Flush();
						}
					woW.Write("</tr><tr>");
					woW.Flush();
					for (k=0; k<header_col.Length; k++) {
						woW.Write("<th colspan=2 BGCOLOR='#99CCFF'>"+setpagelang("Durata",index_limbaj)+"</th><th colspan=2 BGCOLOR='#99CCFF'>"+setpagelang("Numar",index_limbaj)+"</th>");
						woW.Flush();
						}
					woW.Write("</tr><tr>");
					woW.Flush();
					for (k=0; k<header_col.Length; k++) {
						woW.Write("<th BGCOLOR='#99CCFF'>"+setpagelang("Pornit",index_limbaj)+"</th><th BGCOLOR='#99CCFF'>"+setpagelang("Oprit",index_limbaj)+"</th><th BGCOLOR='#99CCFF'>"+
								  setpagelang("Deschideri",index_limbaj)+"</th><th BGCOLOR='#99CCFF'>"+setpagelang("Inchideri",index_limbaj)+"</th>");
						woW.Flush();
						}
					woW.Write("</tr>");
					woW.Flush();
					// tit holds one prepared cell group per sensor column for the current row and
					// is reset for each item that has summary data.
					String[] tit = new String[header_col.Length];
					for (i=0; i<listView3_s.Items.Count; i++) {
						if (listView3_s.Items[i].SubItems[2].Text.Length>0) {
							for (k=0; k<header_col.Length; k++) {
								tit[k] = "";
								}
							String[] sss = listView3_s.Items[i].SubItems[2].Text.Split('\n');
							for (k=0; k<sss.Length; k++) {
								String[] tata  = sss[k].Split(';');
								if (tata.Length==3) {
									String[] titi = tata[1].Split(',');
									String[] tutu = tata[2].Split(',');
									for (j=0; j<header_col.Length; j++) {
										// Places the sensor's values under its own column group;
										// sensors the item lacks keep an empty entry and get
										// dashes below.
										if (header_col[j]==tata[0]) {
											tit[j] = "<td>"+parinte.s_to_t(double.Parse(titi[0]))+"</td><td>"+parinte.s_to_t(double.Parse(titi[1]))+"</td><td>"+tutu[0]+"</td><td>"+tutu[1]+"</td>";
											break;
											}
										}
									}
								}
							woW.Write("<tr><td BGCOLOR='#99FF66'><B>"+listView3_s.Items[i].SubItems[0].Text+"</B></td>");
							woW.Flush();
							for (k=0; k<header_col.Length; k++) {
								if (tit[k].Length>0) {
									woW.Write(tit[k]);
									woW.Flush();
									} else {
									woW.Write("<td>-</td><td>-</td><td>-</td><td>-</td>");
									woW.Flush();
									}
								}
							woW.Write("</tr>");
							woW.Flush();
							} else {
							// Items with no summary data still get a row, filled with dashes in
							// every column group.
							woW.Write("<tr><td BGCOLOR='#99FF66'><B>"+listView3_s.Items[i].SubItems[0].Text+"</B></td>");
							woW.Flush();
							for (k=0; k<header_col.Length; k++) {
								woW.Write("<td>-</td><td>-</td><td>-</td><td>-</td>");
								woW.Flush();
								}
							woW.Write("</tr>");
							woW.Flush();
							}
						}
					woW.Write("</table><br><br><font size='4' color='red'><b>Obs.</b> `Inchis` inseamna ca circuitul pe care se afla senzorul este activ, iar deschis ca este intrerupt.<br>" +
						      "Astfel, `<b>Motor inchis</b>` reprezinta faptul ca, din acest moment, s-a facut contactul si motorul este pornit, iar `<b>Motor deschis</b>` va insemna faptul ca, din acest moment, motorul este oprit.</font></body></html>");
					woW.Flush();
					}
				} finally {
				// Disposing in finally closes the file even when a Parse or a lookup above throws,
				// before Form_ie opens it.
				if (woW != null) ((IDisposable)woW).Dispose();
				}

			// Form_ie opens the generated file with several of its controls hidden, so the form
			// only displays the report.
			Form_ie f_ie = new Form_ie(parinte, Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"TREI.html");
			f_ie.button1.Visible = false; f_ie.xpButton1.Visible = false; f_ie.inputTextBox1.Visible = false; f_ie.inputTextBox2.Visible = false; f_ie.nms.Visible = false;
			f_ie.Show();
			}

		}

	}
