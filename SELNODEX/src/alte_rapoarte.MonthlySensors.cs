/*
 * Builds a monthly HTML report of engine-on and engine-off activity for each checked vehicle,
 * writes it to temp/lunar.html under the current directory, and opens it in a Form_ie window. For
 * each vehicle it walks the days of the chosen month, stopping before today. For each day whose
 * weekday is checked, it fetches that day's sensor summary through parinte.act_senz_txt and writes
 * one table row. It also adds the row's values into eight running totals, printed as a closing
 * row.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		private void xpButton43_Click(object sender, System.EventArgs e)
		{
			DateTime data_crt = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(lunisenz.Value) + " 00:00:00");

			string[,] date = null;
			string pmotor = "";
			string mootr = "";
			string motr = "";
			string[] tmp = null;
			string[] on = null;
			string[] off = null;

			double[] sums = null;
			using (StreamWriter SW = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "lunar.html"))
			{
				SW.Write("<html><head><title>" + setpagelang("Raport lunar",index_limbaj) + "</title><meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'></head><body bgcolor='#D9D9D9' text='#0D287B'><center><font size='3' face='trebuchet, arial, verdana' color='#757575'><i>" + setpagelang("Raport lunar activitate masini luna",index_limbaj) + " " + lunisenz.Value.Month + "</i></font><br><font size='1' face='trebuchet, arial, verdana' color='#003399'>" + System.DateTime.Now + "</font></center><br><br>");
				SW.Flush();

				for(int i=0; i<points_car_s.CheckedItems.Count; i++)
				{
					SW.Write("<font size='4' color='#ff0000'><b>" + points_car_s.CheckedItems[i].SubItems[0].Text + "</b></font><br><table border='1'><tr><th rowspan='2'>" + setpagelang("Zi",index_limbaj) + "</th><th colspan='4'>" + setpagelang("Motor pornit",index_limbaj) + "</th><th colspan='4'>" + setpagelang("Motor oprit",index_limbaj) + "</th></tr><tr><th>" + setpagelang("Durata",index_limbaj) + "</th><th>" + setpagelang("Distanta",index_limbaj) + "(m)</th><th>" + setpagelang("Numar",index_limbaj) + "</th><th>" + setpagelang("Consum",index_limbaj) + "(l)</th><th>" + setpagelang("Durata",index_limbaj) + "</th><th>" + setpagelang("Distanta",index_limbaj) + "(m)</th><th>" + setpagelang("Numar",index_limbaj) + "</th><th>" + setpagelang("Consum",index_limbaj) + "(l)</th></tr>");
					SW.Flush();
					pmotor = "";
					mootr = "";
					motr = "";
					// A fresh array for each vehicle: slots 0 to 3 hold engine-on duration,
					// distance, count and consumption, and slots 4 to 7 hold the same for
					// engine-off.
					double[] suma = {0,0,0,0,0,0,0,0};
					sums = suma;
					// When the first element is 1, the second picks the data column. A third
					// element of 1 means the first half of that cell describes engine-off, so the
					// halves are swapped below.
					int[] numrs = parinte.aremotor(points_car_s.CheckedItems[i].SubItems[0].Text);
					if (numrs[0] == 1)
					{
						pmotor = numrs[1].ToString();
						mootr = numrs[2] == 1 ? "oprit" : "pornit";
						motr  = numrs[2] == 1 ? "pornit" : "oprit";
					}
					
					// Keeps the year-month prefix of the date string, including its trailing dash,
					// and appends day 01, so every vehicle starts from the first of the month.
					data_crt = parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(lunisenz.Value).Substring(0,8) + "01 00:00:00");
					// Rows end at today's midnight or at the month change, whichever comes first,
					// so a current month lists only finished days.
					while (data_crt<parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(System.DateTime.Now)+" 00:00:00") && data_crt.Month == lunisenz.Value.Month)
					{
						// DayOfWeek counts Sunday as 0, so (0+6)%7 = 6 sends Sunday to the last
						// item and Monday (1) to item 0.
						if (zile_s.Items[((int)data_crt.DayOfWeek +6)%7].Checked)
						{
							date = parinte.act_senz_txt(points_car_s.CheckedItems[i].SubItems[0].Text, parinte.DateToStringMySQL(data_crt) + " 00:00:00", parinte.DateToStringMySQL(data_crt) + " 23:59:59");
							if (pmotor.Length>0)
							{
								// The cell holds two halves split by ';'. Each half is
								// comma-separated as consumption, distance, duration in seconds
								// and count, matching the column order in the row written below.
								tmp = date[1,int.Parse(pmotor)].Split(';');
								if (mootr == "pornit")
								{
									on = tmp[0].Split(',');
									off= tmp[1].Split(',');
								}
								else
								{
									off = tmp[0].Split(',');
									on = tmp[1].Split(',');
								}
							}
							else
							{
								// With no engine column, column 0 is used and its first half is
								// taken as engine-on.
								tmp = date[1,0].Split(';');
								on = tmp[0].Split(',');
								off= tmp[1].Split(',');
							}
							// A "-" field is printed as is. Duration goes through s_to_t, and
							// distance is rounded to whole metres.
							SW.Write("<tr><td>" + data_crt.Day + "</td><td>" + (on[2]!="-"?parinte.s_to_t(double.Parse(on[2])):"-") + "</td><td>" + (on[1]!="-" ? Math.Round(decimal.Parse(on[1]),0).ToString() : "-")+ "</td><td>" + on[3] + "</td><td>" + on[0] + "</td><td>" + (off[2]!="-"?parinte.s_to_t(double.Parse(off[2])):"-") + "</td><td>" + (off[1]!="-" ? Math.Round(decimal.Parse(off[1]),0).ToString() : "-")+ "</td><td>" + off[3] + "</td><td>" + off[0] + "</td></tr>");
							SW.Flush();
							// Only days whose engine-on field 0 is not "-" go into the totals.
							// Both on and off values are parsed then; a duration or distance
							// marked "-" adds nothing.
							if (on[0] != "-")
							{
								sums[0] += on[2] != "-" ? double.Parse(on[2]) : 0;
								sums[1] += on[1] != "-" ? (double)Math.Round(decimal.Parse(on[1]),0) : 0;
								sums[2] +=double.Parse(on[3]);
								sums[3] +=double.Parse(on[0]);
								sums[4] += off[2] != "-" ? double.Parse(off[2]) : 0;
								sums[5] += off[1] != "-" ? (double)Math.Round(decimal.Parse(off[1]),0) : 0;
								sums[6] += double.Parse(off[3]);
								sums[7] += double.Parse(off[0]);
							}
						}
						data_crt = data_crt.AddDays(1);
					}
					// Only the duration totals go through s_to_t; the other totals are printed as
					// plain numbers.
					SW.Write("<tr><td>" + setpagelang("Total",index_limbaj) + ":</td><td>" + parinte.s_to_t(sums[0]) + "</td><td>" + sums[1] + "</td><td>" + sums[2] + "</td><td>" + sums[3] + "</td><td>" + parinte.s_to_t(sums[4]) + "</td><td>" + sums[5] + "</td><td>" + sums[6] + "</td><td>" + sums[7] + "</td></tr></table>");
					SW.Flush();
					
				}
				SW.Write("</body></html>");
				SW.Flush();
				SW.Close();
			}
			Form_ie f_ie = new Form_ie(null,Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "lunar.html");
			// Hides the viewer's extra controls so the window shows only the report.
			f_ie.button1.Visible=false;
			f_ie.inputTextBox1.Visible=false;
			f_ie.inputTextBox2.Visible=false;
			f_ie.nms.Visible=false;
			f_ie.xpButton1.Visible=false;
			f_ie.Show();
		}
	}
}
