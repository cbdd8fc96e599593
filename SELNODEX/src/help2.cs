/*
 * Hosts a web browser control that fills the form and opens a given address, and carries several
 * helpers. The helpers translate control captions from tab-separated files under config, format
 * dates, measure spherical distance between points given in arc-seconds, compute a grid-cell code
 * for a coordinate, find the nearest address in per-cell files, and parse durations. The
 * constructor translates the form through setlanguage and then navigates. The hidden xpButton45
 * handler ties the helpers together: for each checked vehicle in points_car it reads stop rows
 * from points_list and sums the distance travelled between consecutive stops from per-day files.
 * It then writes an HTML table to temp/raportare.html and opens it in a new instance of this form.
 * All file paths are relative to the current directory.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using AxSHDocVw;  

namespace SELNODEX
{
	/// <summary>
	/// Summary description for help2.
	/// </summary>
	public class help2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Docked to fill the whole client area; the other controls sit hidden on top of it.
		/// </summary>
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
    /// <summary>
    /// Hidden "Advanced" button whose Click handler builds the stop report, so it only works once
    /// points_list and points_car are assigned.
    /// </summary>
    internal Joaqs.UI.XpButton xpButton45;
    internal RichTextBox container;
    internal Joaqs.UI.InputTextBox textmin;
    internal Joaqs.UI.InputTextBox textsec;
    /// <summary>
    /// Minimum stop duration in seconds for the report: it ranges from 120 to 18000 and starts at
    /// 120, and a stop is listed only if its parsed duration is strictly greater.
    /// </summary>
    internal NumericUpDown nms;
    /// <summary>
    /// Language name read from setari_curente.txt; "romana" means no translation is applied at
    /// startup.
    /// </summary>
    internal string limbaj = "romana";
    /// <summary>
    /// Column index of the current language in limbaje.txt; 0 makes setpagelang return its input
    /// unchanged and skips the meniu.txt step.
    /// </summary>
    internal int index_limbaj = 0;
    /// <summary>
    /// Stop rows read by xpButton45_Click; null until the owner sets it, so a click before that
    /// throws.
    /// </summary>
    internal ListView points_list = null;
    /// <summary>
    /// Vehicle rows; the checked items choose which vehicles get a report section, matched on
    /// column 0.
    /// </summary>
    internal ListView points_car = null;
    /// <summary>
    /// Month abbreviations indexed 0–11, read by DateToString.
    /// </summary>
    internal string[] luna = null;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Fills luna, builds the controls, translates their captions and then navigates to
		/// address. setlanguage must follow InitializeComponent because it walks the controls that
		/// call creates. The optional COM arguments of Navigate are passed by ref as null.
		/// </summary>
		public help2(string address)
		{
			luna = new string[12];
      luna[0] = "Ian";
      luna[1] = "Feb";
      luna[2] = "Mar";
      luna[3] = "Apr";
      luna[4] = "Mai";
      luna[5] = "Iun";
      luna[6] = "Iul";
      luna[7] = "Aug";
      luna[8] = "Sep";
      luna[9] = "Oct";
      luna[10] = "Nov";
      luna[11] = "Dec";

			InitializeComponent();
      setlanguage(0, "", "");

			object oNull=null;
            this.axWebBrowser1.Navigate(address, ref oNull, ref oNull, ref oNull, ref oNull);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		             
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the contents of this method with the code editor.


		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(help2));
      this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.xpButton45 = new Joaqs.UI.XpButton();
            this.container = new System.Windows.Forms.RichTextBox();
            this.textmin = new Joaqs.UI.InputTextBox();
            this.textsec = new Joaqs.UI.InputTextBox();
            this.nms = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nms)).BeginInit();
            this.SuspendLayout();
            // 
            // axWebBrowser1
            // 
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
            this.axWebBrowser1.Size = new System.Drawing.Size(792, 573);
            this.axWebBrowser1.TabIndex = 0;
            // 
            // xpButton45
            // 
            this.xpButton45.Location = new System.Drawing.Point(0, 0);
            this.xpButton45.Name = "xpButton45";
            this.xpButton45.Size = new System.Drawing.Size(138, 22);
            this.xpButton45.TabIndex = 8;
            this.xpButton45.Text = "Advanced";
            this.xpButton45.Visible = false;
            this.xpButton45.Click += new System.EventHandler(this.xpButton45_Click);
            // 
            // container
            // 
            this.container.Location = new System.Drawing.Point(688, 8);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(80, 48);
            this.container.TabIndex = 9;
            this.container.Text = "";
            this.container.Visible = false;
            // 
            // textmin
            // 
            this.textmin.Location = new System.Drawing.Point(138, 2);
            this.textmin.Name = "textmin";
            this.textmin.Size = new System.Drawing.Size(24, 20);
            this.textmin.TabIndex = 11;
            this.textmin.Text = "min";
            this.textmin.Visible = false;
            // 
            // textsec
            // 
            this.textsec.Location = new System.Drawing.Point(232, 2);
            this.textsec.Name = "textsec";
            this.textsec.Size = new System.Drawing.Size(24, 20);
            this.textsec.TabIndex = 12;
            this.textsec.Text = "sec";
            this.textsec.Visible = false;
            // 
            // nms
            // 
            this.nms.Location = new System.Drawing.Point(162, 2);
            this.nms.Maximum = new decimal(new int[] {
            18000,
            0,
            0,
            0});
            this.nms.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nms.Name = "nms";
            this.nms.Size = new System.Drawing.Size(72, 20);
            this.nms.TabIndex = 10;
            this.nms.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.nms.Visible = false;
            // 
            // help2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.textmin);
            this.Controls.Add(this.textsec);
            this.Controls.Add(this.nms);
            this.Controls.Add(this.container);
            this.Controls.Add(this.xpButton45);
            this.Controls.Add(this.axWebBrowser1);
            this.Name = "help2";
            this.Text = "help";
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nms)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

      

		}
		#endregion
    /// <summary>
    /// Replaces every caption exactly equal to oldt with newt on ctrl and all its descendants,
    /// including nested items of MenuStrip controls and ListView column headers. Matching is
    /// case-sensitive and whole-string, so a partial match is left alone. Each child is checked
    /// inside the loop and again as ctrl in the recursive call; after the first replacement it no
    /// longer equals oldt unless oldt equals newt.
    /// </summary>
    public void ProcessControls(Control ctrl, string oldt, string newt)
    {
      if (ctrl.Text == oldt)
      {
        ctrl.Text = newt;
      }
      foreach (Control c in ctrl.Controls)
      {
        if (c.Text == oldt)
        {
          c.Text = newt;
        }
        // The type is detected by its full name containing "menustrip" in lower case, then cast to
        // MenuStrip.
        if (c.GetType().ToString().ToLower().IndexOf("menustrip") >= 0)
        {
          SetToolStripItems(((MenuStrip)c).Items, oldt, newt);
          
        }
        if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
        {
          foreach (ColumnHeader header in ((ListView)c).Columns)
          {
            if (header.Text == oldt)
            {
              header.Text = newt;
            }
          }
        }
        // Recursion reaches controls nested inside containers, to any depth.
        this.ProcessControls(c, oldt, newt);
      }
     }
    /// <summary>
    /// Walks a menu item tree depth-first. Entries that are not ToolStripMenuItem, such as
    /// separators, are skipped. Any exception is shown in a message box and ends the walk of that
    /// collection.
    /// </summary>
    private void SetToolStripItems(ToolStripItemCollection dropDownItems, string oldt, string newt)
    {
      try
      {
        foreach (object cur in dropDownItems)
        {
          ToolStripMenuItem subitem = cur as ToolStripMenuItem;
          if (subitem != null)
          {
            if (subitem.Text == oldt)
            {
              subitem.Text = newt;
            }
            if (subitem.HasDropDownItems)
            {
              this.SetToolStripItems(subitem.DropDownItems, oldt, newt);
            }
            
          }
        }
      }
      catch (Exception exc)
      {
        MessageBox.Show(exc.Message, "SetToolStripItems", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Translates one string through config/webmen.txt, where each tab-separated line holds the key
    /// in column 0 and translations in later columns; indlim picks the column. Key matching ignores
    /// case and stops at the first matching line. With indlim 0, a missing file or no matching
    /// line, textul comes back unchanged. For example, with indlim 2 and the line "Punct\tX\tY",
    /// "punct" returns "Y".
    /// </summary>
    internal string setpagelang(string textul, int indlim)
    {
      string result = textul;
      if (indlim > 0)
      {
        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt"))
        {
          StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt");
          string input = null;
          string[] items = null;
          while ((input = sr.ReadLine()) != null)
          {
            items = input.Split('\t');
            if (textul.ToLower() == items[0].ToLower())
            {
              result = items[indlim];
              break;
            }
          }
          sr.Close();
        }
      }
      return result;
    }

    /// <summary>
    /// With tip 0 it reads the stored language from config/setari_curente.txt and changes captions
    /// from the column-3 base text of config/meniu.txt to the column for that language. With any
    /// other tip it switches captions from language oldL to newL, looking up both column indexes in
    /// config/limbaje.txt, whose lines are "index\tname". Both paths go through ProcessControls, so
    /// only captions exactly equal to the current text change.
    /// </summary>
    internal void setlanguage(int tip, string oldL, string newL)
    {
      if (tip == 0)
      {
        if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
        {
          StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
          string input = null;
          while ((input = sr.ReadLine()) != null)
          {
            if (input.IndexOf("Limbaj:") == 0)
            {
              // "Limbaj:" is 7 characters, so at least two more must follow before the remainder,
              // trimmed of spaces and tabs, becomes the language name.
              if (input.Length > 8)
              {
                this.limbaj = input.Substring(7).Trim().Trim('\t');
                if (limbaj != "romana")
                {
                  if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                  {
                    StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                    string input2 = null;
                    string[] items2 = null;
                    while ((input2 = sr2.ReadLine()) != null)
                    {
                      items2 = input2.Split('\t');
                      if (items2.Length > 1)
                      {
                        if (items2[1] == limbaj)
                        {
                          // index_limbaj stays 0 if the name is not listed, which blocks the
                          // meniu.txt step below.
                          this.index_limbaj = int.Parse(items2[0]);
                          break;
                        }
                      }
                    }
                    sr2.Close();
                  }
                  if ((this.index_limbaj > 0) && (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt")))
                  {
                    StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                    string input2 = null;
                    string[] items2 = null;
                    while ((input2 = sr2.ReadLine()) != null)
                    {
                      items2 = input2.Split('\t');
                      // Language index n maps to meniu.txt column n+3; for example, index 2 reads
                      // column 5, and lines too short for it are skipped.
                      if (items2.Length>index_limbaj+3)
                          this.ProcessControls(this, items2[3], items2[index_limbaj + 3]);
                    }
                    sr2.Close();
                  }
                }
              }
            }
          }
          sr.Close();
        }
      }
      else
      {
        // Equal names mean nothing changes, so no file is read.
        if (oldL != newL)
        {
          if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
          {
            StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
            string input2 = null;
            string[] items2 = null;
            int cur_put_1 = -1;
            int cur_put_2 = -1;
            while ((input2 = sr2.ReadLine()) != null)
            {
              items2 = input2.Split('\t');
              if (items2.Length > 1)
              {
                // Because of the else, a line matching oldL is never also taken for newL; if a
                // name appears on several lines, the last one wins.
                if (items2[1] == oldL)
                {
                  cur_put_1 = int.Parse(items2[0]);
                }
                else
                {
                  if (items2[1] == newL)
                  {
                    cur_put_2 = int.Parse(items2[0]);
                  }
                }
              }
            }
            sr2.Close();
            // Both languages must be found (index >= 0) before any caption changes; lines lacking
            // the higher of the two columns are skipped.
            if (cur_put_1 >= 0 && cur_put_2 >= 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
            {
              StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
              string input = null;
              string[] items = null;
              while ((input = sr.ReadLine()) != null)
              {
                items = input.Split('\t');
                if (items.Length>Math.Max(cur_put_1,cur_put_2)+3)
                    this.ProcessControls(this, items[cur_put_1 + 3], items[cur_put_2 + 3]);
              }
              sr.Close();
            }
          }
        }
      }
    }
    /// <summary>
    /// Formats the date as year-month-day with month and day padded to two digits (month 3 becomes
    /// "03"); xpButton45_Click appends a time to this and passes it to DateTime.Parse.
    /// </summary>
    internal string DateToStringMySQL(DateTime date)
    {
        return date.Year.ToString() + "-" + (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" + (date.Day < 10 ? "0" : "") + date.Day.ToString();
    }
    /// <summary>
    /// Slash-separated day, luna abbreviation and year, with day and year unpadded; used for the
    /// missing-days list.
    /// </summary>
    internal string DateToString(DateTime date)
    {
        return date.Day.ToString() + "/" + luna[date.Month - 1] + "/" + date.Year.ToString();
    }
    /// <summary>
    /// Converts arc-seconds to radians: 648000 arc-seconds make 180 degrees, that is π radians.
    /// </summary>
    internal double sec_rad(double unghi)
    {
      return unghi * Math.PI / 648000;
    }
    /// <summary>
    /// Great-circle distance by the spherical law of cosines, with coordinates in arc-seconds and a
    /// sphere radius of 6366000 (getadresa2 labels the result in metres). Identical points return 0
    /// directly instead of going through Acos, where rounding can push the argument just above 1.
    /// </summary>
    internal double dis_2p(double latitudine1, double longitudine1, double latitudine2, double longitudine2)
    {
      if (latitudine1 == latitudine2 && longitudine1 == longitudine2)
      {
        return 0;
      }
      else
      {
        return 6366000.0 * Math.Acos(Math.Cos(sec_rad(latitudine1)) * Math.Cos(sec_rad(latitudine2)) * Math.Cos(sec_rad(longitudine2) - sec_rad(longitudine1)) +
                    Math.Sin(sec_rad(latitudine1)) * Math.Sin(sec_rad(latitudine2)));
      }
    }

    /// <summary>
    /// Maps a coordinate in arc-seconds to a hierarchical grid code and the bounds of that cell.
    /// Latitude bands are 14400" (4°) tall and lettered A–V by |lat|; longitude columns are 21600"
    /// (6°) wide and numbered floor(lon/21600)+31. Each band-column block splits into 12×12 cells
    /// of 1200"×1800", numbered 1–144 row by row from the north edge, then into quarters A–D of
    /// 600"×900", then into sub-quarters a–d of 300"×450". detaliu 1 stops at the cell, 2 adds the
    /// quarter, and any other value adds the sub-quarter. The result holds N/S, the code, the
    /// centre latitude and longitude, the south and north latitude bounds, and the west and east
    /// longitude bounds.
    /// </summary>
    internal static string[] zonag1(double lat, double lon, int detaliu)
    {
      string[] result = { "N", "", "", "", "", "", "", "" };
      string[] tabel = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V" };
      if (lat < 0)
      {
        result[0] = "S";
      }
      // Example: for lat 163800" (45.5°), floor(163800/14400)=11 gives "L", and the band runs from
      // 158400 to 172800.
      string Literater = tabel[(int)Math.Floor(Math.Abs(lat) / 14400.0)];
      int LiterInd = (int)Math.Floor(Math.Abs(lat) / 14400.0);
      double Literc1 = Math.Floor(lat / 14400.0) * 14400.0;
      // For lon 93960" (26.1°), the column starts at 86400 and its number is 4+31=35.
      double Namec1 = Math.Floor(lon / 21600.0) * 21600.0;
      double Literc2 = Literc1 + 14400.0;
      double Namec2 = Namec1 + 21600.0;
      string zongraf_raw = ((int)(Math.Floor(lon / 21600.0)) + 31).ToString();
      double latinit = Literc2 - lat;
      double lninit = lon - Namec1;
      double dblat = (Literc1 + Literc2) / 2;
      double dblon = (Namec1 + Namec2) / 2;
      // Rows count down from the band's north edge. In the example, latinit 172800−163800=9000
      // gives row 7 and lninit 93960−86400=7560 gives column 4, so the cell is 7*12+4+1=89. Min
      // caps the row at 11 for a point lying exactly on the band's south edge.
      string qrad_raw = (Math.Min(11.0, Math.Floor(latinit / 1200.0)) * 12 + Math.Floor(lninit / 1800.0) + 1).ToString();
      double q1 = Math.Min(11.0, Math.Floor(latinit / 1200.0));
      double q2 = Math.Floor(lninit / 1800.0);
      // For row 7 the cell spans 163200–164400 in latitude (draw2 to draw1) and 93600–95400 in
      // longitude.
      double draw1 = Literc2 - q1 * 1200.0;
      double draw2 = draw1 - 1200.0;
      double qrwlon = Namec1 + q2 * 1800.0;
      double qradwlon = qrwlon + 1800.0;
      double dregslat = (draw2 + draw1) / 2;
      double dregslon = (qrwlon + qradwlon) / 2;
      // These offsets from the cell's north-west corner, 600 and 360 in the example, choose the
      // quarters below.
      double quadinitlat = draw1 - lat;
      double quadinitlon = lon - qrwlon;
      if (detaliu == 1)
      {
        result[1] = Literater + "-" + zongraf_raw + "-" + qrad_raw;
        result[2] = dregslat.ToString();
        result[3] = dregslon.ToString();
        result[4] = draw2.ToString();
        result[5] = draw1.ToString();
        result[6] = qrwlon.ToString();
        result[7] = qradwlon.ToString();
      }
      else
      {
        double q1lat = quadinitlat;
        double q1lon = quadinitlon;
        double draw2dp = draw2;
        double qradwlonmic = qrwlon;
        double draw1mic = draw1;
        double qradwlonmic2 = qradwlon;
        double drveriigrid = (draw2dp + draw1mic) / 2;
        double qurweswld = (qradwlonmic + qradwlonmic2) / 2;
        string Zona1 = "";
        // Quarters are A north-west, B north-east, C south-west and D south-east, split 900" east
        // and 600" south of the corner. In the example, 360 < 900 and 600 is not < 600, giving "C"
        // with latitude 163200–163800.
        if (quadinitlon < 900.0)
        {
          if (quadinitlat < 600.0)
          {
            q1lat = quadinitlat;
            q1lon = quadinitlon;
            Zona1 = "A";
            draw2dp = draw1 - 600;
            qradwlonmic2 = qrwlon + 900.0;
            drveriigrid = (draw2dp + draw1mic) / 2;
            qurweswld = (qradwlonmic + qradwlonmic2) / 2;
          }
          else
          {
            q1lat = quadinitlat - 600.0;
            q1lon = quadinitlon;
            Zona1 = "C";
            draw1mic = draw1 - 600;
            qradwlonmic2 = qrwlon + 900.0;
            drveriigrid = (draw2dp + draw1mic) / 2;
            qurweswld = (qradwlonmic + qradwlonmic2) / 2;
          }
        }
        else
        {
          if (quadinitlat < 600.0)
          {
            q1lat = quadinitlat;
            q1lon = quadinitlon - 900.0;
            Zona1 = "B";
            draw2dp = draw1 - 600;
            qradwlonmic = qrwlon + 900.0;
            drveriigrid = (draw2dp + draw1mic) / 2;
            qurweswld = (qradwlonmic + qradwlonmic2) / 2;
          }
          else
          {
            q1lat = quadinitlat - 600.0;
            q1lon = quadinitlon - 900.0;
            Zona1 = "D";
            draw1mic = draw1 - 600;
            qradwlonmic = qrwlon + 900.0;
            drveriigrid = (draw2dp + draw1mic) / 2;
            qurweswld = (qradwlonmic + qradwlonmic2) / 2;
          }
        }
        if (detaliu == 2)
        {
          result[1] = Literater + "-" + zongraf_raw + "-" + qrad_raw + "-" + Zona1;
          result[2] = drveriigrid.ToString();
          result[3] = qurweswld.ToString();
          result[4] = draw2dp.ToString();
          result[5] = draw1mic.ToString();
          result[6] = qradwlonmic.ToString();
          result[7] = qradwlonmic2.ToString();
        }
        else
        {
          double q2lat = q1lat;
          double q2lon = q1lon;
          double draw2dp2 = draw2dp;
          double qradwlonmic3 = qradwlonmic;
          double draw1mic2 = draw1mic;
          double qradwlonmic4 = qradwlonmic2;
          double drveriigrid2 = (draw2dp2 + draw1mic2) / 2;
          double qurweswld2 = (qradwlonmic3 + qradwlonmic4) / 2;
          string Zona2 = "";
          // The same split applies inside the quarter with half sizes 450" and 300": a/b are
          // north, c/d south. The example's remaining offsets 0 and 360 give "a", so the code is
          // "L-35-89-C-a" with latitude 163500–163800 and longitude 93600–94050.
          if (q1lon < 450.0)
          {
            if (q1lat < 300.0)
            {
              q2lat = q1lat;
              q2lon = q1lon;
              Zona2 = "a";
              draw2dp2 = draw1mic - 300;
              qradwlonmic4 = qradwlonmic + 450.0;
              drveriigrid2 = (draw2dp2 + draw1mic2) / 2;
              qurweswld2 = (qradwlonmic3 + qradwlonmic4) / 2;
            }
            else
            {
              q2lat = q1lat - 300.0;
              q2lon = q1lon;
              Zona2 = "c";
              draw1mic2 = draw1mic - 300;
              qradwlonmic4 = qradwlonmic + 450.0;
              drveriigrid2 = (draw2dp2 + draw1mic2) / 2;
              qurweswld2 = (qradwlonmic3 + qradwlonmic4) / 2;
            }
          }
          else
          {
            if (q1lat < 300.0)
            {
              q2lat = q1lat;
              q2lon = q1lon - 450.0;
              Zona2 = "b";
              draw2dp2 = draw1mic - 300;
              qradwlonmic3 = qradwlonmic + 450.0;
              drveriigrid2 = (draw2dp2 + draw1mic2) / 2;
              qurweswld2 = (qradwlonmic3 + qradwlonmic4) / 2;
            }
            else
            {
              q2lat = quadinitlat - 300.0;
              q2lon = quadinitlon - 450.0;
              Zona2 = "d";
              draw1mic2 = draw1mic - 300;
              qradwlonmic3 = qradwlonmic + 450.0;
              drveriigrid2 = (draw2dp2 + draw1mic2) / 2;
              qurweswld2 = (qradwlonmic3 + qradwlonmic4) / 2;
            }
          }
          result[1] = Literater + "-" + zongraf_raw + "-" + qrad_raw + "-" + Zona1 + "-" + Zona2;
          result[2] = drveriigrid2.ToString();
          result[3] = qurweswld2.ToString();
          result[4] = draw2dp2.ToString();
          result[5] = draw1mic2.ToString();
          result[6] = qradwlonmic3.ToString();
          result[7] = qradwlonmic4.ToString();
        }
      }

      return result;
    }

    /// <summary>
    /// Turns hemisphere letters into signs before delegating to zonag1: "S" negates latitude, "W"
    /// negates longitude, and any other string leaves the value as given.
    /// </summary>
    internal static string[] zonag2(double lat, string NS, double lon, string EW, int detaliu)
    {
      if (NS == "S")
      {
        if (EW == "W")
        {
          return zonag1(-1.0 * lat, -1.0 * lon, detaliu);
        }
        else
        {
          return zonag1(-1.0 * lat, lon, detaliu);
        }
      }
      else
      {
        if (EW == "W")
        {
          return zonag1(lat, -1.0 * lon, detaliu);
        }
        else
        {
          return zonag1(lat, lon, detaliu);
        }
      }
    }


    /// <summary>
    /// Finds the nearest listed address to a point given in arc-seconds. A detail-3 code such as
    /// "L-35-89-C-a" selects structura/zone/&lt;NS&gt;/L-35-89/C/a/A.txt. Its '#'-separated lines
    /// with exactly six fields end in latitude and longitude in degrees, which ×3600 converts to
    /// arc-seconds; other lines are skipped. The result is the first four fields joined with labels
    /// plus " la &lt;distance&gt;m", or "-" when there is no file or no point nearer than the
    /// starting limit of 1000000.
    /// </summary>
    internal string getadresa2(double lat, string NS, double lon, string EW)
    {
      string[] info = zonag2(lat, NS, lon, EW, 3);
      string[] adsb = info[1].Split('-');
      string result = "";
      double mindis = 1000000;
      if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + adsb[0] + "-" + adsb[1] + "-" + adsb[2] + Path.DirectorySeparatorChar + adsb[3] + Path.DirectorySeparatorChar + adsb[4] + Path.DirectorySeparatorChar + "A.txt"))
      {
        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "structura" + Path.DirectorySeparatorChar + "zone" + Path.DirectorySeparatorChar + NS + Path.DirectorySeparatorChar + adsb[0] + "-" + adsb[1] + "-" + adsb[2] + Path.DirectorySeparatorChar + adsb[3] + Path.DirectorySeparatorChar + adsb[4] + Path.DirectorySeparatorChar + "A.txt");
        string input = null;
        string[] items = null;
        double distanta = 0;
        while ((input = sr.ReadLine()) != null)
        {
          items = input.Split('#');
          if (items.Length == 6)
          {
            // lat and lon go in unsigned here, so the distance agrees with zonag2's sign handling
            // only for "N" and "E".
            distanta = dis_2p(lat, lon, 3600 * double.Parse(items[4]), 3600 * double.Parse(items[5]));
            if (distanta < mindis)
            {
              // mindis stores the rounded distance, so later lines are compared against the
              // rounded value.
              mindis = Math.Round(distanta, 0);
              result = items[0] + " nr. " + items[1] + ", jud. " + items[2] + ", loc. " + items[3];
            }
          }
        }
        sr.Close();
      }
      return ((result.Length > 0) ? (result + " la " + mindis.ToString() + "m") : "-");
      
    }
    /// <summary>
    /// Parses durations of the forms "XhYmZs", "YmZs" or "Zs" into seconds after removing spaces;
    /// for example, "1h2m3s" gives 3600+120+3=3723. Any other shape, or a number that fails to
    /// parse, gives 0. For example, "1h30s" reaches the seconds branch, fails to parse "1h30" and
    /// returns 0.
    /// </summary>
    internal double HMSToSeconds(string hms)
    {
      hms = hms.Replace(" ", "");
      // "h" can't come first, "m" must follow "h" with at least one character between them, "s"
      // must likewise follow "m", and "s" must be the last character.
      if (hms.IndexOf("h") > 0 && hms.IndexOf("m") > hms.IndexOf("h") + 1 && hms.IndexOf("s") > hms.IndexOf("m") + 1 && hms.Length == hms.IndexOf("s") + 1)
      {
        try
        {
          return double.Parse(hms.Substring(0, hms.IndexOf("h"))) * 3600 + double.Parse(hms.Substring(hms.IndexOf("h") + 1, hms.IndexOf("m") - hms.IndexOf("h") - 1)) * 60 + double.Parse(hms.Substring(hms.IndexOf("m") + 1).Replace("s", ""));
        }
        catch
        {
          return 0;
        }
      }
      else
      {
        if (hms.IndexOf("m") > 0 && hms.IndexOf("s") > hms.IndexOf("m") + 1 && hms.Length == hms.IndexOf("s") + 1)
        {
          try
          {
            return double.Parse(hms.Substring(0, hms.IndexOf("m"))) * 60 + double.Parse(hms.Substring(hms.IndexOf("m") + 1).Replace("s", ""));
          }
          catch
          {
            return 0;
          }
        }
        else
        {
          if (hms.IndexOf("s") > 0 && hms.Length == hms.IndexOf("s") + 1)
          {
            try
            {
              return double.Parse(hms.Replace("s", ""));
            }
            catch
            {
              return 0;
            }
          }
          else
          {
            return 0;
          }
        }
      }
    }

    /// <summary>
    /// Builds the stop report. For each checked vehicle it scans points_list rows whose column 4
    /// text holds the vehicle id before ":", a duration between "=" and "{", coordinates "lat,lon"
    /// in braces, and, after "[", a start and an end time separated by "...". Stops longer than nms
    /// seconds become table rows. The distance between consecutive stops is summed from daily
    /// travel files over the window between the previous stop's end and this stop's start.
    /// </summary>
    private void xpButton45_Click(object sender, EventArgs e)
    {
      string result = "";
      double cur_km = 0;
      double cur_km2 = 0;
      string end_line = "\n";
      string html_report = "<html><body>";

      DateTime put_sarc = default(DateTime);
      DateTime put_plecc;
      DateTime _cur_date_6;
      int ij = 0;
      // result resets for each vehicle and becomes non-empty at its first qualifying stop, which
      // opens that vehicle's table.
      for (ij = 0; ij < points_car.CheckedItems.Count; ij++)
      {
        result = "";
        cur_km = 0;
        for (int i = 0; i < points_list.Items.Count; i++)
        {
          string sc = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("=") + 1);
          sc = sc.Substring(0, sc.IndexOf("{"));
          if (HMSToSeconds(sc) > (double)nms.Value)
          {
            // Vehicle ids are compared ignoring case and dashes.
            if (points_list.Items[i].SubItems[4].Text.Substring(0, points_list.Items[i].SubItems[4].Text.IndexOf(":")).Replace("-", "").ToLower() == points_car.Items[points_car.CheckedIndices[ij]].SubItems[0].Text.Replace("-", "").ToLower())
            {
              // The 41 characters after "[" are split on "..."; part 0 is the stop start and part
              // 1 its end.
              string time_init = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[") + 1).Substring(0, 41).Replace("...", "\t").Split('\t')[0];
              string sc0 = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("{") + 1);
              string[] coords = sc0.Substring(0, sc0.IndexOf("}")).Split(',');
              string adsb = "-";
              try
              {
                // Coordinates are treated as north/east; any parse or lookup failure leaves the
                // address as "-".
                adsb = getadresa2(double.Parse(coords[0]), "N", double.Parse(coords[1]), "E");
              }
              catch
              {
 
              }
              if (result == "")
              {
                // For the first stop it writes the header row with translated titles and a row
                // with zero distances, and that stop's end time opens the next travel window.
                result = points_list.Items[i].SubItems[0].Text + "\t0\n";
                html_report += "<b><font color='ff0000'>" + points_car.Items[points_car.CheckedIndices[ij]].SubItems[0].Text + "</font></b><br><table border='1'><tr><th>" + setpagelang("Punct", index_limbaj) + "</th><th>" + setpagelang("Adresa", index_limbaj) + "</th><th>" + setpagelang("Inceput stationare", index_limbaj) + "</th><th>" + setpagelang("Durata stationare", index_limbaj) + "</th><th>" + setpagelang("Distanta fata de punctul anterior", index_limbaj) + "</th><th>" + setpagelang("Distanta cumulata", index_limbaj) + "</th><th>" + setpagelang("Observatii", index_limbaj) + "</th></tr><tr><td>" + points_list.Items[i].SubItems[0].Text + "</td><td>" + adsb + "</td><td>" + time_init + "</td><td>" + sc + "</td><td>0</td><td>0</td><td>-</td></tr>";

                string time_text = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[") + 1).Substring(0, 41).Replace("...", "\t").Split('\t')[1];
                put_sarc = DateTime.Parse(time_text);
              }
              else
              {
                // put_plecc is this stop's start and closes the travel window that began at
                // put_sarc, the previous stop's end.
                string time_text = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[") + 1).Substring(0, 41).Replace("...", "\t").Split('\t')[0];
                put_plecc = DateTime.Parse(time_text);
                _cur_date_6 = put_sarc;
                cur_km2 = 0;
                end_line = "\n";
                // Walks days from the previous stop's day through put_plecc's day; the last day is
                // included because its midnight is never later than put_plecc. For example, a
                // window from 18:00 one day to 08:00 the next reads both days' files.
                while (DateTime.Parse(DateToStringMySQL(_cur_date_6) + " 00:00:00") <= put_plecc)
                {
                  // Day folders use unpadded year, month and day numbers.
                  if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + _cur_date_6.Year.ToString() + Path.DirectorySeparatorChar + _cur_date_6.Month.ToString() + Path.DirectorySeparatorChar + _cur_date_6.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt"))
                  {
                    StreamReader _sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + _cur_date_6.Year.ToString() + Path.DirectorySeparatorChar + _cur_date_6.Month.ToString() + Path.DirectorySeparatorChar + _cur_date_6.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_deplasare.txt");
                    string _input = null;
                    string[] _items = null;
                    while ((_input = _sr.ReadLine()) != null)
                    {
                      _items = _input.Split('\t');
                      // A row adds its column 6 value only if column 2 is "deplasare", column 1 is
                      // the same vehicle, and the row lies fully inside the window: column 4 start
                      // not before put_sarc and column 5 end not after put_plecc.
                      if (_items[2].ToLower() == "deplasare")
                      {
                        if (_items[1].Replace("-", "").ToLower() == points_car.Items[points_car.CheckedIndices[ij]].SubItems[0].Text.Replace("-", "").ToLower())
                        {
                          if (DateTime.Parse(DateToStringMySQL(_cur_date_6) + " " + _items[4]) >= put_sarc)
                          {
                            if (DateTime.Parse(DateToStringMySQL(_cur_date_6) + " " + _items[5]) <= put_plecc)
                            {
                              cur_km2 += double.Parse(_items[6]);
                            }
                          }
                        }
                      }
                    }
                    _sr.Close();
                  }
                  else
                  {
                    // Days with no file are collected for the observations cell.
                    end_line += DateToString(_cur_date_6) + "\n";
                  }
                  _cur_date_6 = _cur_date_6.AddDays(1);
                }
                string time_text_end = points_list.Items[i].SubItems[4].Text.Substring(points_list.Items[i].SubItems[4].Text.IndexOf("[") + 1).Substring(0, 41).Replace("...", "\t").Split('\t')[1];
                put_sarc = DateTime.Parse(time_text_end);
                // The column 6 sum is divided by 1000 for the Km cells, and cur_km accumulates it
                // across this vehicle's stops.
                cur_km2 = cur_km2 / 1000;
                cur_km += cur_km2;
                // Decimal points are shown as commas. The observations cell lists the missing
                // days, each prefixed by ":", whenever end_line holds at least one; every
                // DateToString entry is longer than 6 characters.
                html_report += "<tr><td>" + points_list.Items[i].SubItems[0].Text + "</td><td>" + adsb + "</td><td>" + time_init + "</td><td>" + sc + "</td><td>" + (cur_km2.ToString().Replace(".", ",")) + " Km</td><td>" + (cur_km.ToString().Replace(".", ",")) + " Km</td><td>" + (end_line.Trim('\n').Length > 6 ? setpagelang("Zile lipsa", index_limbaj) + ":" + end_line.Replace("\n", ":") : "-") + "</td></tr>";

              }
            }
          }
        }
        // A table is closed only for vehicles that had at least one qualifying stop.
        if (result.Length > 2) html_report += "</table><br><br>";
      }
      html_report += "</body></html>";
      // File.CreateText replaces any earlier report, and the finally block disposes the writer
      // even if writing fails.
      StreamWriter _file2 = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html");
      try
      {
        _file2.Write(html_report);
        _file2.Flush();
      }
      finally
      {
        if (_file2 != null) ((IDisposable)_file2).Dispose();
        
      }
      string url_win = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html";
      // The report opens in a new instance of this form, which runs the startup translation again.
      help2 window_info = new help2(url_win);
      window_info.Show();

    }


	}
}
