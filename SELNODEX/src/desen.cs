/*
 * Plots data series as line charts on a zoomable, scrollable panel and reports the sample under a
 * mouse click. datedesen, minmax and sursa must be set before the form is shown, plus date_sursa
 * or start_time for the click reports. desen_Shown derives padded x and y ranges, and every
 * repaint, resize, zoom or scroll then runs redeseneaza to redraw from them. The zoom buttons
 * change panel1's width and left offset inside the form, and hScrollBar1 maps to that offset.
 * Control texts are translated at construction from tab-separated files in the config folder, and
 * helpers format and parse date and time strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Joaqs.UI;
using System.Drawing;
using System.IO;
using GlacialComponents.Controls;

namespace SELNODEX
{
	public class desen : System.Windows.Forms.Form
	{
		internal string limbaj = "romana";
		internal int index_limbaj = 0;
		private Panel panel1;
		private HScrollBar hScrollBar1;
		private XpButton xpButton2;
		private XpButton xpButton1;
		internal GlacialList legenda;
		internal ListView date_sursa = null;
		internal string[] luna = null;
		/// <summary>
		/// Rows are variables and columns are samples: row 0 holds x values, which the click lookup
		/// expects in ascending order, and rows 1 onward are the plotted series.
		/// </summary>
		internal double[,] datedesen = null;
		/// <summary>
		/// Row 0 holds each data row's minimum and row 1 its maximum. desen_Shown only folds values
		/// into the existing entries, so it must already be allocated as [2, rows] and seeded.
		/// </summary>
		internal double[,] minmax = null;
		/// <summary>
		/// Smallest nonzero absolute step between consecutive samples of each row; a row that never
		/// changes keeps 1000000.
		/// </summary>
		internal double[] pasi = null;
		/// <summary>
		/// Ends as the smallest step over the series rows only, because row 0 is skipped.
		/// </summary>
		internal double minpasiy = 1000000;
		internal double minx = 1000000;
		internal double maxx = -1000000;
		internal double miny = 1000000;
		internal double maxy = -1000000;
		/// <summary>
		/// Pixels per y unit, recomputed from the panel height on every redraw.
		/// </summary>
		internal double multiplicatory = 100;
		internal string sursa = "";
		internal string start_time = "";
		/// <summary>
		/// A horizontal line in p[10] marks this y value, drawn only when it lies inside the padded
		/// y range.
		/// </summary>
		internal double referential = 1000000;
		internal Graphics g = null;
		/// <summary>
		/// Series j (row j of datedesen) draws with p[j - 1], so at most 12 series fit. p[10] and
		/// p[11] also draw the reference line and the zero axes.
		/// </summary>
		internal Pen[] p = new Pen[]{new Pen(Color.Green), new Pen(Color.Blue), new Pen(Color.OrangeRed),
										new Pen(Color.Red), new Pen(Color.Brown), new Pen(Color.BlueViolet), new Pen(Color.Cyan),
										new Pen(Color.Khaki), new Pen(Color.DarkBlue), new Pen(Color.Magenta), new Pen(Color.Black), new Pen(Color.Gold)
									 };
		private System.ComponentModel.IContainer components = null;
		public desen()
		{
			// Month abbreviations indexed by Month - 1, used by DateToString and DateTimeToString.
			luna = new string[12];
			luna[0] = "Ian"; luna[1] = "Feb"; luna[2] = "Mar"; luna[3] = "Apr"; luna[4] = "Mai"; luna[5] = "Iun";
			luna[6] = "Iul"; luna[7] = "Aug"; luna[8] = "Sep"; luna[9] = "Oct"; luna[10] = "Nov"; luna[11] = "Dec";
			InitializeComponent();
			// Must run after InitializeComponent, because it rewrites the texts of controls that
			// have to exist already.
			setlanguage(0, "", "");
		}
		/// <summary>
		/// Replaces oldt with newt on every control whose Text matches exactly, descending through
		/// the whole child tree. Menu strips and list-view column headers are recognised by their
		/// type name and renamed as well.
		/// </summary>
		public void ProcessControls(Control ctrl, string oldt, string newt)
		{
			if (ctrl.Text == oldt)
				ctrl.Text = newt;

			foreach (Control ctrlChild in ctrl.Controls)
			{
				if (ctrlChild.Text == oldt)
					ctrlChild.Text = newt;
				if (ctrlChild.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
					this.SetToolStripItems((((MenuStrip)ctrlChild).Items), oldt, newt);
				if (ctrlChild.GetType().ToString().ToLower().IndexOf("listview") >= 0)
					foreach (ColumnHeader ch in ((ListView)ctrlChild).Columns)
						if (ch.Text == oldt)
							ch.Text = newt;
				ProcessControls(ctrlChild, oldt, newt);
			}
		}
		/// <summary>
		/// Only ToolStripMenuItem entries are renamed, recursing into their submenus; other item
		/// kinds are passed over. Any exception is shown in a message box instead of propagating.
		/// </summary>
		private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
		{
			try
			{
				foreach (Object obj in dropDownItems)
				{
					ToolStripMenuItem tsmi = obj as ToolStripMenuItem;
					if (tsmi != null)
					{
						if (tsmi.Text == oldt)
							tsmi.Text = newt;
						if (tsmi.HasDropDownItems)
							this.SetToolStripItems(tsmi.DropDownItems, oldt, newt);
					}
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// With tip 0, reads the saved language name from setari_curente.txt and maps meniu.txt
		/// column 3 to column index_limbaj + 3. Otherwise it maps between the columns of oldL and
		/// newL. limbaje.txt pairs a numeric index (column 0) with a language name (column 1), so
		/// index 2 selects meniu.txt column 5.
		/// </summary>
		internal void setlanguage(int tip, string oldL, string newL)
		{
			if (tip == 0)
			{
				if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
				{
					StreamReader fs = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "setari_curente.txt");
					string rd = null;
					while((rd=fs.ReadLine())!=null)
						if (rd.IndexOf("Limbaj:") == 0 && rd.Length > 8)
						{
							limbaj = rd.Substring(7).Trim().Trim('\t');
							if (limbaj != "romana")
							{
								if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "limbaje.txt"))
								{
									StreamReader fslim = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "limbaje.txt");
									string rdlim = null;
									string[] lim = null;
									while ((rdlim = fslim.ReadLine()) != null)
									{
										lim = rdlim.Split('\t');
										if (lim.Length > 1 && lim[1] == limbaj)
										{
											// A non-numeric index column makes int.Parse throw,
											// and this method catches nothing.
											index_limbaj = int.Parse(lim[0]);
											break;
										}
									}
									fslim.Close();
								}
								// An index of 0, or a name not found in limbaje.txt, skips
								// translation entirely.
								if ((index_limbaj > 0) &&
									File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "meniu.txt"))
								{
									StreamReader fsmeniu = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "meniu.txt");
									string rdmeniu = null;
									string[] rrd = null;
									while ((rdmeniu = fsmeniu.ReadLine()) != null)
									{
										rrd = rdmeniu.Split('\t');
										// A line in meniu.txt with fewer columns than index_limbaj
										// + 4 is skipped here.
										if (rrd.Length>index_limbaj+3)
											this.ProcessControls(this, rrd[3], rrd[index_limbaj + 3]);
									}
									fsmeniu.Close();
								}
							}
						}
					fs.Close();
				}
			}
			else
			{
				if (oldL != newL)
				{
					if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "limbaje.txt"))
					{
						StreamReader fslim = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "limbaje.txt");
						string rdlim = null;
						string[] lim = null;
						// -1 marks a language that was not found; both must be found before
						// meniu.txt is read.
						int oldindex = -1;
						int newindex = -1;
						while ((rdlim = fslim.ReadLine()) != null)
						{
							lim = rdlim.Split('\t');
							// Because of else if, one line sets at most one of the two indexes,
							// and for each index the last matching line wins.
							if (lim.Length > 1 && lim[1] == oldL)
							{
								oldindex = int.Parse(lim[0]);
							}
							else if (lim.Length > 1 && lim[1] == newL)
							{
								newindex = int.Parse(lim[0]);
							}
						}
						fslim.Close();
						if (oldindex >= 0 && newindex >= 0 &&
							File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "meniu.txt"))
						{
							StreamReader fsmeniu = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"config" + Path.DirectorySeparatorChar + "meniu.txt");
							string rdmeniu = null;
							string[] rrd = null;
							while ((rdmeniu = fsmeniu.ReadLine()) != null)
							{
								rrd = rdmeniu.Split('\t');
								// Lines too short to hold either column are skipped.
								if (rrd.Length>Math.Max(oldindex,newindex)+3)
									this.ProcessControls(this, rrd[oldindex + 3], rrd[newindex + 3]);
							}
							fsmeniu.Close();
						}
					}

				}
			}
		}
		internal string DateToString(DateTime date)
		{
			// The day is not zero-padded; the month is shown as its abbreviation from luna.
			return date.Day.ToString() + "/" + luna[date.Month - 1] + "/" + date.Year.ToString();
		}
		internal string DateTimeToString(DateTime date)
		{
			return date.Day.ToString() + "/" + luna[date.Month - 1] + "/" + date.Year.ToString() + " " +
							(date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
							(date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
							(date.Second < 10 ? "0" : "") + date.Second.ToString();
		}
		internal string DateToStringMySQL(DateTime date)
		{
			// Zero-pads month and day to give the yyyy-MM-dd layout that StringMySQLToDate reads.
			return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString();
		}
		internal string DateTimeToStringMySQL(DateTime date)
		{
			return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString() + " " +
							(date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
							(date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
							(date.Second < 10 ? "0" : "") + date.Second.ToString();
		}
		internal string TimeToStringMySQL(DateTime date)
		{
			return (date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
							(date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
							(date.Second < 10 ? "0" : "") + date.Second.ToString();
		}
		/// <summary>
		/// Needs at least three colon-separated integers: "01:02:03" gives 3600 + 120 + 3 = 3723.
		/// Fewer fields throw IndexOutOfRangeException.
		/// </summary>
		internal int TimeToSeconds(string time)
		{
			string[] s = time.Split(':');
			return int.Parse(s[0]) * 3600 + int.Parse(s[1]) * 60 + int.Parse(s[2]);
		}
		/// <summary>
		/// Inverse of TimeToSeconds: 3723 gives "01:02:03". Hours do not wrap at 24, so 90000 gives
		/// "25:00:00".
		/// </summary>
		internal string SecondsToTime(int seconds)
		{
			int ore = seconds / 3600;
			int minute = (seconds - ore * 3600) / 60;
			int secunde = seconds - ore * 3600 - minute * 60;
			return (ore < 10 ? "0" + ore.ToString() : ore.ToString()) + ":" +
					(minute < 10 ? "0" + minute.ToString() : minute.ToString()) + ":" +
					(secunde < 10 ? "0" + secunde.ToString() : secunde.ToString());
		}
		internal DateTime StringMySQLToDate(string text)
		{
			// Reads fixed positions, so the text must follow yyyy-MM-dd with one separator
			// character at offsets 4 and 7.
			return new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)));
		}
		internal DateTime StringMySQLToDateTime(string text)
		{
			// The same fixed layout, followed by HH:mm:ss at offsets 11, 14 and 17.
			return new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)),
				int.Parse(text.Substring(11, 2)), int.Parse(text.Substring(14, 2)), int.Parse(text.Substring(17, 2)));
		}
		internal int day_interval(DateTime from, DateTime to)
		{
			// Times of day are dropped before subtracting, so 23:59 on one day to 00:01 on the
			// next counts as 1 day.
			TimeSpan ts_interval = new DateTime(to.Year, to.Month, to.Day, 0, 0, 0).Subtract(new DateTime(from.Year, from.Month, from.Day, 0, 0, 0));
			return (int)Math.Floor(ts_interval.TotalDays);
		}
		internal int seconds_interval(DateTime from, DateTime to)
		{
			// Rebuilding both values from their fields drops milliseconds, so the result is in
			// whole seconds. A from later than to gives a negative number.
			TimeSpan ts_interval = new DateTime(to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second).Subtract
				(new DateTime(from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second));
			return (int)Math.Floor(ts_interval.TotalSeconds);
		}
		/// <summary>
		/// Finds the segment whose screen span contains the click, where point i-1 maps left of e.X
		/// and point i maps at or right of it, then reports point i. The x mapping matches
		/// redeseneaza, so a click left of the first point or right of the last shows nothing.
		/// </summary>
		private void panel1_MouseClick(object sender, MouseEventArgs e)
		{
			if (sursa == "analog")
			{
				// Walks date_sursa's rows and assumes row i matches column i of datedesen. The
				// "normal" branch below differs only in which subitem it shows.
				for (int i = 1; i < date_sursa.Items.Count; i++)
					if ((datedesen[0, i - 1] - minx) * panel1.Width / (maxx - minx) < e.X && (datedesen[0, i] - minx) * panel1.Width / (maxx - minx) >= e.X)
					{
						MessageBox.Show(date_sursa.Items[i].SubItems[0].Text + "=" + date_sursa.Items[i].SubItems[2].Text);
						return;
					}
			}
			else
				if (sursa == "normal")
				{
					for (int i = 1; i < date_sursa.Items.Count; i++)
						if ((datedesen[0, i - 1] - minx) * panel1.Width / (maxx - minx) < e.X && (datedesen[0, i] - minx) * panel1.Width / (maxx - minx) >= e.X)
						{
							MessageBox.Show(date_sursa.Items[i].SubItems[0].Text + "=" + date_sursa.Items[i].SubItems[1].Text);
							return;
						}
				}
				else
					if (sursa == "diagrama")
					{
						for (int i = 1; i < datedesen.GetLength(1); i++)
							if ((datedesen[0, i - 1] - minx) * panel1.Width / (maxx - minx) < e.X && (datedesen[0, i] - minx) * panel1.Width / (maxx - minx) >= e.X)
							{
								// Row 0 is seconds, row 1 is multiplied by 3.6 (m/s to km/h), and
								// row 2 is rounded to 2 decimals.
								MessageBox.Show(this.SecondsToTime((int)datedesen[0, i]) + ": v=" + (datedesen[1, i] * 3.6).ToString()
									+ "Km/h, a=" + Math.Round(datedesen[2, i], 2).ToString() + "m/s2");
								return;
							}
					}
					else
						if (sursa == "rezervor")
						{
							for (int i = 1; i < datedesen.GetLength(1); i++)
								if ((datedesen[0, i - 1] - minx) * panel1.Width / (maxx - minx) < e.X && (datedesen[0, i] - minx) * panel1.Width / (maxx - minx) >= e.X)
								{
									// Row 0 is a seconds offset added to start_time, which must
									// follow the yyyy-MM-dd HH:mm:ss layout.
									MessageBox.Show(this.DateTimeToString(StringMySQLToDateTime(start_time).AddSeconds(datedesen[0, i])) + ": Rezervor=" + datedesen[1, i].ToString() + " litri");
									return;
								}
						}
		}
		/// <summary>
		/// Scans every sample once. It fills the x range, the y range over series rows only, minmax
		/// for every row, and pasi. It then pads the ranges so the lines stay off the panel edges.
		/// </summary>
		private void desen_Shown(object sender, EventArgs e)
		{
			pasi = new double[datedesen.GetLength(0)];
			for (int j = 0; j < pasi.Length; j++) pasi[j] = 1000000;
			for (int i = 0; i < datedesen.GetLength(1); i++)
			{
				minx = Math.Min(minx, datedesen[0, i]);
				maxx = Math.Max(maxx, datedesen[0, i]);
				for (int j = 0; j < datedesen.GetLength(0); j++)
				{
					if (j > 0)
					{
						miny = Math.Min(miny, datedesen[j, i]);
						maxy = Math.Max(maxy, datedesen[j, i]);
					}
					minmax[0, j] = Math.Min(minmax[0, j], datedesen[j, i]);
					minmax[1, j] = Math.Max(minmax[1, j], datedesen[j, i]);
					if (i > 0 && Math.Abs(datedesen[j, i] - datedesen[j, i - 1]) > 0)
					{
						pasi[j] = Math.Min(pasi[j], Math.Abs(datedesen[j, i] - datedesen[j, i - 1]));
					}
				}
			}
			for (int j = 1; j < pasi.Length; j++) minpasiy = Math.Min(minpasiy, pasi[j]);
			// A flat series would make maxy - miny zero and the y scale infinite, so a fixed
			// margin of 100 is used on each side instead.
			if (maxy == miny)
			{
				maxy += 100;
				miny -= 100;
			}
			else
			{
				// maxy is widened first, so miny's margin uses the new span: 0..140 becomes
				// 0..150, then about -10.71..150.
				maxy += (maxy - miny) / 14;
				miny -= (maxy - miny) / 14;
			}
			// The same ordering applies to x: 0..100 becomes -2..100, then -2..102.04.
			minx -= (maxx - minx) / 50;
			maxx += (maxx - minx) / 50;
			// Maximizing resizes the form, which resizes panel1 and so triggers a redraw with the
			// new ranges.
			this.WindowState = FormWindowState.Maximized;
		}
		internal void redeseneaza()
		{
			// Autoscaling can resize the form inside InitializeComponent, before the caller sets the data.
			if (datedesen == null) return;
			// Fits the padded y range into two thirds of the panel height, measured up from the
			// bottom edge. With height 300 and a span of 150, the scale is 600 / 450 ≈ 1.33 px per
			// unit, so miny lands at y 300 and maxy at y 100.
			multiplicatory = panel1.Size.Height * 2 / (3 * (maxy - miny));
			if (g != null) g.Dispose();
			// This drawing is redone on repaint, and also when resizing, zooming or scrolling.
			g = panel1.CreateGraphics();
			g.Clear(Color.White);
			// The vertical zero axis is drawn in p[11] only when x = 0 lies inside the range; the
			// next block does the same for y = 0.
			if (minx <= 0 && maxx >= 0)
			{
				g.DrawLine(p[11], (int)Math.Round((0 - minx) * panel1.Size.Width / (maxx - minx), 0), panel1.Size.Height,
					(int)Math.Round((0 - minx) * panel1.Size.Width / (maxx - minx), 0), 0);
			}
			if (miny <= 0 && maxy >= 0)
			{
				g.DrawLine(p[11], 0, (int)Math.Round(panel1.Size.Height - (0 - miny) * multiplicatory, 0), panel1.Size.Width,
					(int)Math.Round(panel1.Size.Height - (0 - miny) * multiplicatory, 0));
			}
			if (miny <= referential && maxy >= referential)
			{
				g.DrawLine(p[10], 0, (int)Math.Round(panel1.Size.Height - (referential - miny) * multiplicatory, 0), panel1.Size.Width,
					(int)Math.Round(panel1.Size.Height - (referential - miny) * multiplicatory, 0));
			}
			// Draws each series as straight segments between consecutive samples. x spans the full
			// panel width, which after zooming is wider than the visible view.
			for (int i = 1; i < datedesen.GetLength(1); i++)
				for (int j = 1; j < datedesen.GetLength(0); j++)
				{
					g.DrawLine(p[j - 1],
						(int)Math.Round((datedesen[0, i - 1] - minx) * panel1.Size.Width / (maxx - minx), 0),
						(int)Math.Round(panel1.Size.Height - (datedesen[j, i - 1] - miny) * multiplicatory, 0),
						(int)Math.Round((datedesen[0, i] - minx) * panel1.Size.Width / (maxx - minx), 0),
						(int)Math.Round(panel1.Size.Height - (datedesen[j, i] - miny) * multiplicatory, 0));
				}
		}
		private void panel1_Resize(object sender, EventArgs e)
		{
			// Keeps the scrollbar directly under the panel and matches its width to the form's
			// view area.
			hScrollBar1.Location = new Point(0, panel1.Size.Height);
			hScrollBar1.Width = this.Width - 16;
			redeseneaza();
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			redeseneaza();
		}

		private void desen_Resize(object sender, EventArgs e)
		{
			// Setting panel1 back to the view size drops any zoomed width. The resize then raises
			// panel1_Resize, which redraws.
			panel1.Size = new Size(this.Size.Width - 16, this.Size.Height - 58);
		}

		private void xpButton1_Click(object sender, EventArgs e)
		{
			try
			{
				// With W as the view width, the view centre sits at panel coordinate W/2 - X.
				// Doubling the width and moving the left edge to 2X - W/2 puts the doubled
				// coordinate back at the centre.
				panel1.Size = new Size(panel1.Size.Width * 2, panel1.Size.Height);
				panel1.Location = new Point(2 * panel1.Location.X - (this.Size.Width - 16) / 2, 0);
				redeseneaza();
				// Converts the offset back to a scrollbar value with the same factor 91 that
				// hScrollBar1_ValueChanged uses. Setting Value raises that handler, which places
				// the panel and redraws. When the panel is no wider than the view, the divisor is
				// zero and the empty catch leaves the scrollbar as it was.
				hScrollBar1.Value = 91 * panel1.Location.X / (this.Size.Width - 16 - panel1.Size.Width);
			}
			catch
			{
			}
		}

		private void xpButton2_Click(object sender, EventArgs e)
		{

			try
			{
				// Halves the width but never below the view width. The left edge moves to (X +
				// W/2) / 2, capped at 0, which keeps the view centre fixed whenever the width is
				// not capped.
				panel1.Size = new Size(Math.Max(panel1.Width / 2, this.Width - 16), panel1.Height);
				panel1.Location = new Point(Math.Min((panel1.Location.X + (this.Width - 16) / 2) / 2, 0), 0);
				redeseneaza();
				hScrollBar1.Value = 91 * panel1.Location.X / (this.Size.Width - 16 - panel1.Size.Width);
			}
			catch
			{
			}
		}

		private void hScrollBar1_ValueChanged(object sender, EventArgs e)
		{
			// The offset is the negative overflow width (view minus panel) scaled by Value / 91:
			// value 0 puts the left edge at 0, and larger values slide the panel left.
			panel1.Location = new Point((this.Size.Width - 16 - panel1.Size.Width) * hScrollBar1.Value / 91, 0);
			redeseneaza();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			GlacialComponents.Controls.GLColumn gLColumn1 = new GlacialComponents.Controls.GLColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.xpButton2 = new Joaqs.UI.XpButton();
			this.xpButton1 = new Joaqs.UI.XpButton();
			this.legenda = new GlacialComponents.Controls.GlacialList();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(280, 244);
			this.panel1.TabIndex = 0;
			this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
			this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Location = new System.Drawing.Point(0, 242);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(280, 20);
			this.hScrollBar1.TabIndex = 1;
			this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
			// 
			// xpButton2
			// 
			this.xpButton2.Location = new System.Drawing.Point(100, 22);
			this.xpButton2.Name = "xpButton2";
			this.xpButton2.Size = new System.Drawing.Size(20, 20);
			this.xpButton2.TabIndex = 3;
			this.xpButton2.Text = "-";
			this.xpButton2.UseVisualStyleBackColor = true;
			this.xpButton2.Click += new System.EventHandler(this.xpButton2_Click);
			// 
			// xpButton1
			// 
			this.xpButton1.Location = new System.Drawing.Point(100, 3);
			this.xpButton1.Name = "xpButton1";
			this.xpButton1.Size = new System.Drawing.Size(20, 20);
			this.xpButton1.TabIndex = 2;
			this.xpButton1.Text = "+";
			this.xpButton1.UseVisualStyleBackColor = true;
			this.xpButton1.Click += new System.EventHandler(this.xpButton1_Click);
			// 
			// legenda
			// 
			this.legenda.AllowColumnResize = true;
			this.legenda.AllowMultiselect = false;
			this.legenda.AlternateBackground = System.Drawing.Color.DarkGreen;
			this.legenda.AlternatingColors = false;
			this.legenda.AutoHeight = true;
			this.legenda.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.legenda.BackgroundStretchToFit = true;
			gLColumn1.ActivatedEmbeddedType = GlacialComponents.Controls.GLActivatedEmbeddedTypes.None;
			gLColumn1.CheckBoxes = true;
			gLColumn1.ImageIndex = -1;
			gLColumn1.Name = "Column1";
			gLColumn1.NumericSort = false;
			gLColumn1.Text = "Legenda";
			gLColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gLColumn1.Width = 100;
			this.legenda.Columns.AddRange(new GlacialComponents.Controls.GLColumn[] {
            gLColumn1});
			this.legenda.ControlStyle = GlacialComponents.Controls.GLControlStyles.Normal;
			this.legenda.FullRowSelect = true;
			this.legenda.GridColor = System.Drawing.Color.LightGray;
			this.legenda.GridLines = GlacialComponents.Controls.GLGridLines.gridBoth;
			this.legenda.GridLineStyle = GlacialComponents.Controls.GLGridLineStyles.gridSolid;
			this.legenda.GridTypes = GlacialComponents.Controls.GLGridTypes.gridOnExists;
			this.legenda.HeaderHeight = 0;
			this.legenda.HeaderVisible = false;
			this.legenda.HeaderWordWrap = false;
			this.legenda.HotColumnTracking = false;
			this.legenda.HotItemTracking = false;
			this.legenda.HotTrackingColor = System.Drawing.Color.LightGray;
			this.legenda.HoverEvents = false;
			this.legenda.HoverTime = 1;
			this.legenda.ImageList = null;
			this.legenda.ItemHeight = 17;
			this.legenda.ItemWordWrap = false;
			this.legenda.Location = new System.Drawing.Point(0, 0);
			this.legenda.Name = "legenda";
			this.legenda.Selectable = true;
			this.legenda.SelectedTextColor = System.Drawing.Color.White;
			this.legenda.SelectionColor = System.Drawing.Color.DarkBlue;
			this.legenda.ShowBorder = false;
			this.legenda.ShowFocusRect = true;
			this.legenda.Size = new System.Drawing.Size(120, 89);
			this.legenda.SortType = GlacialComponents.Controls.SortTypes.None;
			this.legenda.SuperFlatHeaderColor = System.Drawing.Color.White;
			this.legenda.TabIndex = 4;
			this.legenda.Text = "glacialList1";
			// 
			// desen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.xpButton2);
			this.Controls.Add(this.xpButton1);
			this.Controls.Add(this.legenda);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.panel1);
			this.Name = "desen";
			this.Text = "desen";
			this.Shown += new System.EventHandler(this.desen_Shown);
			this.Resize += new System.EventHandler(this.desen_Resize);
			this.ResumeLayout(false);

		}
	}
}
