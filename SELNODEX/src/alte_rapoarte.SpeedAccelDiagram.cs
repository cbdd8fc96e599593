/*
 * Event handlers for the alte_rapoarte form. One button reads a per-vehicle, per-day tab-separated
 * file and opens a desen chart dialog with three series: time, the fifth column's value, and that
 * value's rate of change between readings. Another button copies a time range and an interval onto
 * every checked row of the zile list. Two list views show a selected row's columns in a message
 * box on double-click.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;
using System.IO;
using System.Drawing;
using Joaqs.UI;
using GlacialComponents.Controls;
using System.Drawing.Imaging;

namespace SELNODEX
{
	public partial class alte_rapoarte : System.Windows.Forms.Form
	{
		/// <summary>
		/// The file path is built from dela_analogday's year, month and day as folders under
		/// "date", plus analogcar's text with dashes removed and lowercased; if the file is
		/// missing, nothing happens.
		/// </summary>
		private void xpButton23_Click(object sender, System.EventArgs e) {
			// l1 and l2 hold the previous reading's seconds and value; l1 == -1 means no reading
			// has been parsed yet.
			double l1 = -1, l2 = -1;
			string buf = "";

			if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dela_analogday.Value.Year.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Month.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-","").ToLower() + ".txt")) {
				StreamReader fvit = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + dela_analogday.Value.Year.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Month.ToString() + Path.DirectorySeparatorChar + dela_analogday.Value.Day.ToString() + Path.DirectorySeparatorChar + analogcar.Text.Replace("-","").ToLower() + ".txt");
				string str;
				while ((str = fvit.ReadLine()) != null) {
					// Column 1 holds the time and column 4 the value; lines too short or not
					// parseable throw and are skipped by the empty catch blocks.
					string[] tok = (str).Split('\t');
					if (l1 == -1) {
						try {
							l2 = double.Parse(tok[4]);
							l1 = parinte.TimeToSeconds(tok[1]);
							// The first parsed reading gets a rate of 0 because it has no
							// predecessor.
							buf = parinte.TimeToSeconds(tok[1]) + "|" + tok[4] + "|" + "0";
						}
						catch {
						}
					}
					else {
						try {
							// Rate is the value change divided by the seconds elapsed: if
							// TimeToSeconds gives 10 with value 50, then 12 with value 60, this
							// appends "12|60|5". The whole expression is evaluated before buf is
							// assigned, so a failing line leaves buf unchanged.
							buf = buf + ";" + parinte.TimeToSeconds(tok[1]) + "|" + tok[4] + "|" + ((double.Parse(tok[4]) - l2) / (parinte.TimeToSeconds(tok[1]) - l1));
							l1 = parinte.TimeToSeconds(tok[1]);
							l2 = double.Parse(tok[4]);
						}
						catch {
						}
					}
				}

				// Each ';'-separated frame becomes one column of datedesen: row 0 is seconds, row
				// 1 the value, row 2 the rate.
				string[] frame = (buf).Split(';');
				desen o = new desen();
				o.datedesen = new double[3, frame.Length];
				// minmax starts each of the three series at 1000000 in its first row and -1000000
				// in its second.
				o.minmax = new double[,] {{1000000,1000000,1000000}, {-1000000,-1000000,-1000000}};
				for (int t = 0; t < frame.Length; t++) {
					string[] tim = (frame[t]).Split('|');
					o.datedesen[0,t] = double.Parse(tim[0]);
					o.datedesen[1,t] = double.Parse(tim[1]);
					o.datedesen[2,t] = double.Parse(tim[2]);
				}
				o.sursa = "diagrama";
				// Two legend rows are added in series order: green "Viteza", then blue
				// "Acceleratie"; the same variables are reused for the second row.
				GlacialComponents.Controls.GLItem joints1_bounds0_c = new GlacialComponents.Controls.GLItem();
				GlacialComponents.Controls.GLSubItem joints1_bounds0 = new GlacialComponents.Controls.GLSubItem();
				joints1_bounds0_c.BackColor = System.Drawing.Color.White;
				joints1_bounds0_c.ForeColor = System.Drawing.Color.Green;
				joints1_bounds0_c.RowBorderColor = System.Drawing.Color.Black;
				joints1_bounds0_c.RowBorderSize = 0;
				joints1_bounds0.BackColor = System.Drawing.Color.Empty;
				joints1_bounds0.Checked = false;
				joints1_bounds0.ForceText = false;
				joints1_bounds0.ForeColor = System.Drawing.Color.Green;
				joints1_bounds0.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
				joints1_bounds0.ImageIndex = -1;
				joints1_bounds0.Text = "Viteza";
				// The later assignment wins, so the legend entry ends up checked.
				joints1_bounds0.Checked = true;
				joints1_bounds0_c.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {joints1_bounds0});
				joints1_bounds0_c.Text = "Viteza";
				o.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {joints1_bounds0_c});

				joints1_bounds0_c = new GlacialComponents.Controls.GLItem();
				joints1_bounds0 = new GlacialComponents.Controls.GLSubItem();
				joints1_bounds0_c.BackColor = System.Drawing.Color.White;
				joints1_bounds0_c.ForeColor = System.Drawing.Color.Blue;
				joints1_bounds0_c.RowBorderColor = System.Drawing.Color.Black;
				joints1_bounds0_c.RowBorderSize = 0;
				joints1_bounds0.BackColor = System.Drawing.Color.Empty;
				joints1_bounds0.Checked = false;
				joints1_bounds0.ForceText = false;
				joints1_bounds0.ForeColor = System.Drawing.Color.Blue;
				joints1_bounds0.ImageAlignment = System.Windows.Forms.HorizontalAlignment.Left;
				joints1_bounds0.ImageIndex = -1;
				joints1_bounds0.Text = "Acceleratie";
				joints1_bounds0.Checked = true;
				joints1_bounds0_c.SubItems.AddRange(new GlacialComponents.Controls.GLSubItem[] {joints1_bounds0});
				joints1_bounds0_c.Text = "Acceleratie";
				o.legenda.Items.AddRange(new GlacialComponents.Controls.GLItem[] {joints1_bounds0_c});

				// Shown modally, so the handler returns only after the chart is closed.
				o.ShowDialog();
			}
		}

		private void xpButton24_Click(object sender, System.EventArgs e) {
			for (int t = 0; t < zile.CheckedItems.Count;t++) {
				// Only checked rows change; the range keeps the MySQL-format strings of h1 and h2
				// from character 11 on, joined by " - ".
				zile.CheckedItems[t].SubItems[1].Text = parinte.DateTimeToStringMySQL(h1.Value).Substring(11) + " - " + parinte.DateTimeToStringMySQL(h2.Value).Substring(11);
				zile.CheckedItems[t].SubItems[2].Text = interval.Text;
			}
		}

		private void listView2_s_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Needs exactly one selected row; subitems 0 to 3 must exist or indexing throws.
			if (listView2_s.SelectedItems.Count == 1) {
				MessageBox.Show(listView2_s.SelectedItems[0].SubItems[0].Text + "\r\n" + listView2_s.SelectedItems[0].SubItems[1].Text + "\r\n\r\nActivitate detaliata\r\n\r\n" + listView2_s.SelectedItems[0].SubItems[2].Text + "\r\n\r\nSinteza activitate\r\n\r\n" + listView2_s.SelectedItems[0].SubItems[3].Text);
			}
		}

		private void listView3_s_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Same as listView2_s but with three columns and no second header line.
			if (listView3_s.SelectedItems.Count == 1) {
				MessageBox.Show(listView3_s.SelectedItems[0].SubItems[0].Text + "\r\n\r\nActivitate detaliata\r\n\r\n" + listView3_s.SelectedItems[0].SubItems[1].Text + "\r\n\r\nSinteza activitate\r\n\r\n" + listView3_s.SelectedItems[0].SubItems[2].Text);
			}
		}
	}
}
