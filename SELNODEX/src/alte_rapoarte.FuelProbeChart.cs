/*
 * Builds a fuel probe report for one checked vehicle over a date and time range. xpButton48_Click
 * reads per-day tab-separated record files and gets the vehicle's tank formula through
 * get_form_rezervor. It turns each probe reading into a volume with volum and fills listev_sonda
 * with eight cells per row. It then writes an HTML page with a map, a speed chart and a tank
 * chart, and opens it. Double-clicking a row writes a one-marker map page for that row, looking up
 * the address first if the row has none, and shows it in Form_ie. Both pages are written to fixed
 * names in the temp folder under the current directory.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Web;
using System.Net;
using System.Diagnostics;
using Array = System.Array;
using Joaqs.UI;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using DataTable = System.Data.DataTable;






namespace SELNODEX
{
    public partial class alte_rapoarte : Form
    {
        
        
        internal XpComboBox interval;
        
        private XpButton xpButton1;
        /// <summary>
        /// Rebuilt on every report run; its eight column types line up with the eight cells of each
        /// row added to listev_sonda.
        /// </summary>
        private ListViewSortManager rap_sortMgr6;
        internal ListView zile;
        private XpButton button1;
        private InputTextBox inputTextBox1;
        private InputTextBox inputTextBox2;
        private RichTextBox gtext;
        private InputTextBox user;
        /// <summary>
        /// Row cells: 0 car name, 1 timestamp, 2 record field 4, 3 computed volume, 4 address text
        /// or "-", 5 record field 8 (charted as speed), 6 and 7 the position texts given to
        /// parinte.gmstoseconds.
        /// </summary>
        internal ListView listev_sonda;
        /// <summary>
        /// The report needs exactly one checked item; its first cell is both the car id sent with
        /// the formula request and the name matched against field 1 of each record.
        /// </summary>
        internal ListView carlist_sonda;
        /// <summary>
        /// Together with panala_sonda, the inclusive time window of the report; a record must fall
        /// between the two values to be listed.
        /// </summary>
        private XpDateTimePicker dela_sonda;
        private XpDateTimePicker panala_sonda;
        

       

        /// <summary>
        /// Shows the selected row on a map: fills in a missing address, writes a single-marker
        /// page, then opens it in a Form_ie window.
        /// </summary>
        private void listev_sonda_DoubleClick(object sender, EventArgs e)
        {
            if (listev_sonda.SelectedItems.Count > 0)
            {
                // "-" marks rows read from raport_sonda.txt; the looked-up address overwrites it,
                // so the lookup runs at most once per row.
                if (listev_sonda.SelectedItems[0].SubItems[4].Text == "-")
                {
                    string[] rez = parinte.getadresa(parinte.gmstoseconds(listev_sonda.SelectedItems[0].SubItems[6].Text), "N", parinte.gmstoseconds(listev_sonda.SelectedItems[0].SubItems[7].Text), "E");
                    // Empty parts drop their label and the ends are trimmed of newlines, e.g. rez
                    // = {"", "X", ""} gives "\nPDI: X\n", trimmed to "PDI: X".
                    listev_sonda.SelectedItems[0].SubItems[4].Text = (((rez[0].Length > 0) ? ("Zona: " + rez[0]) : "") + "\n" + ((rez[1].Length > 0) ? ("PDI: " + rez[1]) : "") + "\n" + ((rez[2].Length > 0) ? ("Strada: " + rez[2]) : "")).Trim('\n');
                }
                // The file name is fixed, so each double-click overwrites the previous page.
                StreamWriter infc = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozsonda.html");
                try
                {
                    string mesaj = "<B>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[0].Text) + "</B><br>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[1].Text) + "<br>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[2].Text) + "<br>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[3].Text) + "<br>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[4].Text).Replace("\n", "<br>");
                    // The key parameter is added only when parinte.cheie is non-empty; the
                    // coordinates are divided by 3600 and formatted with the invariant culture so
                    // the script always sees '.' as the decimal point.
                    infc.Write("<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"initial-scale=1.0, user-scalable=no\"/><meta http-equiv=\"content-type\" content=\"text/html; charset=UTF-8\"/><title>" + HttpUtility.HtmlEncode(listev_sonda.SelectedItems[0].SubItems[0].Text + " " + setpagelang("la momentul", index_limbaj) + " " + listev_sonda.SelectedItems[0].SubItems[1].Text) + "</title><link href=\"http://code.google.com/apis/maps/documentation/javascript/examples/default.css\" rel=\"stylesheet\" type=\"text/css\" /><script type=\"text/javascript\" src=\"https://maps.googleapis.com/maps/api/js?" + ((parinte.cheie.Length > 0) ? ("key=" + parinte.cheie + "&") : "") + "v=3.9&sensor=false\"></script><script type=\"text/javascript\">function initialize() {var myLatlng = new google.maps.LatLng(" + ((double)parinte.gmstoseconds(listev_sonda.SelectedItems[0].SubItems[6].Text) / 3600.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + ((double)parinte.gmstoseconds(listev_sonda.SelectedItems[0].SubItems[7].Text) / 3600.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + ");var myOptions = {zoom: 16, center: myLatlng, mapTypeId: google.maps.MapTypeId.ROADMAP}; var map = new google.maps.Map(document.getElementById(\"map_canvas\"), myOptions);var marker = new google.maps.Marker({position: myLatlng, map: map, title:\"Super\"});google.maps.event.addListener(marker, 'click', function() {var message=\"<B>" + listev_sonda.SelectedItems[0].SubItems[0].Text + "</B><br>" + listev_sonda.SelectedItems[0].SubItems[1].Text + "<br>" + listev_sonda.SelectedItems[0].SubItems[2].Text + "<br>" + listev_sonda.SelectedItems[0].SubItems[3].Text + "<br>" + listev_sonda.SelectedItems[0].SubItems[4].Text.Replace("\n", "<br>") + "\";var infowindow = new google.maps.InfoWindow({ content: message, size: new google.maps.Size(50,50)}); infowindow.open(map,marker);});}</script></head><body onload=\"initialize()\"> <div id=\"map_canvas\" style=\"height: 100%;\"></div></body></html>");
                    infc.Flush();
                    infc.Close();
                }
                finally
                {
                    // Runs even if Write throws, so the file handle is released on failure as well
                    // as after the normal Close.
                    if (infc != null) ((IDisposable)infc).Dispose();
                }
                // The browser form loads the same path written above.
                Form_ie wb = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozsonda.html");
                wb.button1.Visible = false;
                wb.xpButton1.Visible = false;
                wb.inputTextBox1.Visible = false;
                wb.inputTextBox2.Visible = false;
                wb.nms.Visible = false;
                wb.Show();
            }
        }

        /// <summary>
        /// Turns probe reading h into a volume by the tank shape named in the first comma field of
        /// formrez; negative results are codes, not volumes. Double.Parse uses the current culture,
        /// and a parse failure throws out of this method.
        /// </summary>
        public double volum(string formrez, double h)
        {
            // -11 stays when the shape name is unknown, its field count does not match, or no
            // "intervale" range contains h; -10 means fewer than two fields.
            double res = -11;
            string[] st = formrez.Split(',');
            if (st.Length < 2) res = -10;
            else if ((st[0].ToLower() == "paralelipiped") && (st.Length == 5))
            {
                // Only field 4 is read: volume is h times that factor.
                res = h * Double.Parse(st[4]);
            }
            else if ((st[0].ToLower() == "prisma") && (st.Length == 4))
            {
                // Volume is h times fields 1 and 3; field 2 is not read.
                res = h * Double.Parse(st[1]) * Double.Parse(st[3]);
            }
            else if ((st[0].ToLower() == "cilindru") && (st.Length == 5))
            {
                if (st[1].ToLower() == "orizontal")
                {
                    double hcm, l, r, a;
                    // Field 4 scales the reading and every length is multiplied by 0.01, e.g. h =
                    // 40 with scale 2 gives hcm = 0.8.
                    hcm = h * Double.Parse(st[4]) * 0.01;
                    l = Double.Parse(st[2]) * 0.01;
                    r = Double.Parse(st[3]) * 0.01;
                    // Below the axis, volume grows from the bottom segment formula times length l.
                    if (hcm < r) res = l * (r * r * Math.Acos((r - hcm) / r) - ((r - hcm) * Math.Sqrt(hcm * (2 * r - hcm))) / 2);
                    else if (hcm == r) res = 3.141592653589793 * r * r * l / 2;
                    else if (hcm < 2 * r)
                    {
                        // Above the axis, the empty segment at the top is measured with the
                        // mirrored height 2r - hcm and subtracted from the full cylinder.
                        hcm = 2 * r - hcm;
                        a = l * (r * r * Math.Acos((r - hcm) / r) - ((r - hcm) * Math.Sqrt(hcm * (2 * r - hcm))) / 2);
                        res = 3.141592653589793 * r * r * l - a;
                    }
                    else if (hcm < 2 * r + 30) res = 3.141592653589793 * r * r * l;
                    else res = -2;
                }
                else if (st[1].ToLower() == "vertical")
                {
                    double hcm, r;
                    hcm = h * Double.Parse(st[4]) * 0.01;
                    r = Double.Parse(st[3]) * 0.01;
                    // Upright cylinder: base area times level; field 2 is not read.
                    res = 3.141592653589793 * r * r * hcm;
                }
                else res = -1;
            }
            else if ((st[0].ToLower() == "d") && (st.Length == 5))
            {
                double hcm, l, r, b, a;
                hcm = h * Double.Parse(st[4]) * 0.01;
                l = Double.Parse(st[1]) * 0.01;
                b = Double.Parse(st[2]) * 0.01;
                // Field 3 is halved, so it holds a diameter.
                r = Double.Parse(st[3]) / 2 * 0.01;
                // Profile of a rectangle of width b over the level plus a quarter of the segment
                // expression; at hcm = r it matches the half-full branch below.
                if (hcm < r) res = l * (b * hcm + (r * r * Math.Acos((r - hcm) / r) - ((r - hcm) * Math.Sqrt(hcm * (2 * r - hcm))) / 4));
                else if (hcm == r) res = l * (b * r + 3.141592653589793 * r * r / 4);
                else if (hcm < 2 * r)
                {
                    hcm = 2 * r - hcm;
                    a = l * (b * hcm + (r * r * Math.Acos((r - hcm) / r) - ((r - hcm) * Math.Sqrt(hcm * (2 * r - hcm))) / 4));
                    // Full profile is (2rb + pi r^2 / 2) times length, minus the empty top part
                    // found with the mirrored height.
                    res = (b * 2 * r + 3.141592653589793 * r * r / 2) * l - a;
                }
                else if (hcm < 2 * r + 30) res = (b * 2 * r + 3.141592653589793 * r * r / 2) * l;
                else res = -2;
            }
            else if ((st[0].ToLower() == "trapezjos") && (st.Length == 7))
            {
                double hcm, l, b, s, e, n;
                hcm = h * Double.Parse(st[6]) * 0.01;
                l = Double.Parse(st[5]) * 0.01;
                b = Double.Parse(st[1]) * 0.01;
                s = Double.Parse(st[4]) * 0.01;
                e = Double.Parse(st[2]) * 0.01;
                n = Double.Parse(st[3]) * 0.01;
                // Lower part widens from e at the bottom to b at height n - s, then walls are
                // straight up to n. E.g. b=100, e=60, n=80, s=30, l=200, scale 1, h=25: width term
                // 1.4, result 2*0.25*1.4/2 = 0.35.
                if (hcm <= n - s) res = l * hcm * (e + b - (b - e) * (n - s - hcm) / (n - s)) / 2;
                else
                    if (hcm <= n) res = l * (n - s) * (e + b) / 2 + l * b * (hcm - (n - s));
                    else res = -1;
            }
            else if ((st[0].ToLower() == "trapezsus") && (st.Length == 7))
            {
                double hcm, l, b, s, e, n;
                hcm = h * Double.Parse(st[6]) * 0.01;
                l = Double.Parse(st[5]) * 0.01;
                b = Double.Parse(st[1]) * 0.01;
                s = Double.Parse(st[4]) * 0.01;
                e = Double.Parse(st[2]) * 0.01;
                n = Double.Parse(st[3]) * 0.01;
                // Straight walls of width b up to height s, then a part narrowing from b to e at
                // height n; readings above n return -1.
                if (hcm <= s) res = l * hcm * b;
                else
                    if (hcm <= n) res = l * s * b + l * (hcm - s) * (b + e + (b - e) * (n - hcm) / (n - s)) / 2;
                    else res = -1;
            }
            else if ((st[0].ToLower() == "intervale") && (st.Length > 1))
            {
                string[] s = null;
                // Each field is "from~to~base~slope"; there is no break, so the last range
                // containing h wins, and h is used unscaled here.
                for (int i = 1; i < st.Length; i++)
                {
                    s = st[i].Split('~');
                    if ((s.Length == 4) && (Double.Parse(s[0]) <= h) && (Double.Parse(s[1]) >= h))
                    {
                        // E.g. "intervale,0~50~0~2,50~100~100~3" with h = 60 gives 100 + 10*3 =
                        // 130.
                        res = Double.Parse(s[2]) + (h - Double.Parse(s[0])) * Double.Parse(s[3]);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Downloads the tank formula for car into temp/formula_rezervor.txt, reads it through the
        /// gtext box, and returns the text inside its outer parentheses or an "Eroare:" message.
        /// </summary>
        public string get_form_rezervor(string car)            
        {            
            string rez = "";
            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                client.DownloadFile("http://www.fleettracker.example/demo/formula_rezervor.php?car=" + car, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "formula_rezervor.txt");           
                gtext.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "formula_rezervor.txt", RichTextBoxStreamType.PlainText);
                // Requires at least four characters with '(' first and ')' last, so the returned
                // formula has at least two characters.
                if ((gtext.Text.Length > 3) && (gtext.Text.Substring(0, 1) == "(") && (gtext.Text.Substring(gtext.Text.Length - 1) == ")"))
                {
                    rez = gtext.Text.Substring(1, gtext.Text.Length - 2);
                }
                else
                {
                    // An error text matches no shape name in volum, so every row then gets -10 or
                    // -11 as its volume.
                    rez = "Eroare:" + gtext.Text;
                }                
            }
            catch (Exception ex) 
            {
                rez = "Eroare:" + ex.ToString(); 
            }
            return rez;
        }

        /// <summary>
        /// Runs the probe report: checks the inputs, reads one record file per day, fills
        /// listev_sonda, then writes and opens the map and chart page.
        /// </summary>
        private void xpButton48_Click(object sender, EventArgs e)
        {
            if (carlist_sonda.CheckedItems.Count != 1)
            {
                MessageBox.Show("Alegeti o masina si numai una din lista de masini!");
            }
            else if (dela_sonda.Value > panala_sonda.Value)
            {
                MessageBox.Show("\"From\" must be before \"To\"!");
            }
            else
            {
                listev_sonda.Items.Clear();
                // Built with SortOrder.None before the rows are added.
                rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                DateTime d = new DateTime();
                d = dela_sonda.Value;
                string conf = "\n", rez = "";
                int tip;
                rez = get_form_rezervor(carlist_sonda.CheckedItems[0].SubItems[0].Text);
                //+++++++++++++++++++++++++PRELUCRARE FISIERELE
                StreamReader str = null;
                string l, car;
                string[] val;
                string p, r, s;
                int x;
                DateTime data;

                // Compares midnight of d with the end, so the last day is read even when its end
                // time is earlier in the day than the start time.
                while (DateTime.Parse(parinte.DateToStringMySQL(d) + " 00:00:00") <= panala_sonda.Value)
                {
                    tip = 0;
                    // One folder per day; year, month and day are not zero-padded, e.g. month 3 is
                    // folder "3".
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d.Year.ToString() + Path.DirectorySeparatorChar + d.Month.ToString() + Path.DirectorySeparatorChar + d.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt"))
                    {
                        str = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d.Year.ToString() + Path.DirectorySeparatorChar + d.Month.ToString() + Path.DirectorySeparatorChar + d.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "pozitii_sonda.txt");
                        // pozitii_sonda.txt is preferred; its records carry zone, point and street
                        // in fields 9 to 11.
                        tip = 1;
                    }
                    else if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d.Year.ToString() + Path.DirectorySeparatorChar + d.Month.ToString() + Path.DirectorySeparatorChar + d.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt"))
                    {
                        str = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + d.Year.ToString() + Path.DirectorySeparatorChar + d.Month.ToString() + Path.DirectorySeparatorChar + d.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_sonda.txt");
                        // raport_sonda.txt rows get "-" as address, to be looked up on
                        // double-click.
                        tip = 2;
                    }
                    else
                        conf = conf + parinte.DateToStringMySQL(d) + "\n";
                    // Reset each day, so matching starts fresh in every file.
                    car = "";
                    if (tip > 0)
                    {
                        while ((l = str.ReadLine()) != null)
                        {
                            val = l.Split('\t');
                            // Names match with hyphens removed and case ignored, and the timestamp
                            // is fields 0 and 2 joined; once a match was found, the first
                            // non-matching line ends that day's file, so the car's records must be
                            // contiguous.
                            if (carlist_sonda.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower() == val[1].Replace("-", "").ToLower() && parinte.StringMySQLToDateTime(val[0] + " " + val[2]) >= dela_sonda.Value && parinte.StringMySQLToDateTime(val[0] + " " + val[2]) <= panala_sonda.Value)
                            {
                                // The displayed name comes from the checked item, not from the
                                // record.
                                if (car == "")
                                    car = carlist_sonda.CheckedItems[0].SubItems[0].Text;                                
                                // Volume is field 5 through volum, rounded to two decimals; for
                                // raport_sonda.txt rows the address cell is "-".
                                listev_sonda.Items.Add(new ListViewItem(new string[] { car, val[0] + " " + val[2], val[4], Math.Round(volum(rez, Double.Parse(val[5])), 2).ToString(), (tip != 1) ? "-" : (((val[9].Length > 0) ? ("Zona: " + val[9]) : "") + "\n" + ((val[10].Length > 0) ? ("PDI: " + val[10]) : "") + "\n" + ((val[11].Length > 0) ? ("Strada: " + val[11]) : "")).Trim('\n'), val[8], val[6], val[7] }));
                             }
                            else
                                if (car.Length > 0) break;
                        }
                        str.Close();
                    }
                    d = d.AddDays(1);
                }    
                // Sort is set on the timestamp column, then on the car column; every row carries
                // the same car name.
                rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 1, SortOrder.Ascending);
                rap_sortMgr6 = new ListViewSortManager(this.listev_sonda, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewDoubleSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
                if (listev_sonda.Items.Count > 0)
                {
                    // p, r and s hold the timestamp, speed and volume of the last row written; x
                    // counts rows skipped since then.
                    p = "";
                    r = "";
                    s = "";
                    x = 0;
                    data = new DateTime();
                    StreamWriter infck = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafsonda.html");
                    try
                    {
                        infck.Write("<html><head><title>" + setpagelang("Raport sonda", index_limbaj) + " (" + carlist_sonda.CheckedItems[0].SubItems[0].Text + ": " + parinte.DateTimeToStringMySQL(dela_sonda.Value) + "<-->" + parinte.DateTimeToStringMySQL(panala_sonda.Value) + ")</title>");
                        infck.Flush();
                        // The Maps script with the key is added only when a key is set.
                        if (parinte.cheie.Length > 0)
                        {
                            infck.Write("<script src=\"https://maps.googleapis.com/maps/api/js?key=" + parinte.cheie + "&callback=initMap\" type=\"text/javascript\"></script>");
                            infck.Flush();
                        }
                        infck.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
                        infck.Flush();
                        infck.Write("<script type=\"text/javascript\">\r\n");
                        infck.Flush();
                        infck.Write("google.load(\"visualization\", \"1\", {packages:[\"map\",\"corechart\"]});\r\n");
                        infck.Flush();
                        infck.Write("google.setOnLoadCallback(drawChart);\r\n");
                        infck.Flush();
                        // Columns 0-4 of the script table: position, time, speed from cell 5, tank
                        // from cell 3.
                        infck.Write("function drawChart()\r\n{\r\n\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('number','Lat');\r\n\tgeoData.addColumn('number','Lon');\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','Viteza (m/s)');\r\n\tgeoData.addColumn('number','Rezervor (L)');\r\n\tgeoData.addRows([");
                        infck.Flush();
                        for (int i = 0; i < listev_sonda.Items.Count; i++)
                        {
                            // Rows with the same timestamp as the last written row are dropped
                            // entirely, unless it is the last row.
                            if (i == 0 || p != listev_sonda.Items[i].SubItems[1].Text || i == listev_sonda.Items.Count - 1)
                            {
                                // Writes the first row, the last row and rows whose speed or
                                // volume changed, so flat stretches shrink to their ends. E.g.
                                // (0,50),(0,50),(0,50),(10,49) writes rows 0, 2 and 3.
                                if (i == 0 || i == listev_sonda.Items.Count - 1 || r != listev_sonda.Items[i].SubItems[5].Text || s != listev_sonda.Items[i].SubItems[3].Text)
                                {
                                    // p is empty only before the first write, so this puts commas
                                    // between entries.
                                    if (p.Length > 0)
                                    {
                                        infck.Write(",");
                                        infck.Flush();
                                    }
                                    // After a skipped run, the run's last row is written first so
                                    // the chart stays flat up to the change instead of sloping.
                                    if (x > 0)
                                    {
                                        data = parinte.StringMySQLToDateTime(listev_sonda.Items[i - 1].SubItems[1].Text);
                                        // JavaScript months start at 0, hence Month - 1; the
                                        // volume's ',' becomes '.' for cultures that write
                                        // decimals with a comma.
                                        infck.Write("\r\n\t\t[" + Math.Round((double)parinte.gmstoseconds(listev_sonda.Items[i - 1].SubItems[6].Text) / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round((double)parinte.gmstoseconds(listev_sonda.Items[i - 1].SubItems[7].Text) / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",new Date(" + data.Year.ToString() + ", " + (data.Month - 1).ToString() + ", " + data.Day.ToString() + ", " + data.Hour.ToString() + ", " + data.Minute.ToString() + ", " + data.Second.ToString() + ")," + listev_sonda.Items[i - 1].SubItems[5].Text + "," + listev_sonda.Items[i - 1].SubItems[3].Text.Replace(',', '.') + "],");
                                        infck.Flush();
                                    }
                                    data = parinte.StringMySQLToDateTime(listev_sonda.Items[i].SubItems[1].Text);
                                    infck.Write("\r\n\t\t[" + Math.Round((double)parinte.gmstoseconds(listev_sonda.Items[i].SubItems[6].Text) / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Math.Round((double)parinte.gmstoseconds(listev_sonda.Items[i].SubItems[7].Text) / 3600.0, 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",new Date(" + data.Year.ToString() + ", " + (data.Month - 1).ToString() + ", " + data.Day.ToString() + ", " + data.Hour.ToString() + ", " + data.Minute.ToString() + ", " + data.Second.ToString() + ")," + listev_sonda.Items[i].SubItems[5].Text + "," + listev_sonda.Items[i].SubItems[3].Text.Replace(',', '.') + "]");
                                    infck.Flush();
                                    p = listev_sonda.Items[i].SubItems[1].Text;
                                    r = listev_sonda.Items[i].SubItems[5].Text;
                                    s = listev_sonda.Items[i].SubItems[3].Text;
                                    // Cleared so the next skipped run counts from this row.
                                    x = 0;
                                }
                                else
                                    x++;
                            }
                        }
                        // Closes the row array begun after addRows.
                        infck.Write("\r\n\t\t]);\r\n\t\t");
                        infck.Flush();
                        infck.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 2);\r\n\t\t");
                        infck.Flush();
                        // Both charts and the map use views of the same table, so a row index
                        // means the same record in all three.
                        infck.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([2, 3]);\r\n\t\tvar chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\tvar options = {legend: 'none',title: 'Viteza(Km/h)',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart1.draw(dataView1, options);\r\n\t\t");
                        infck.Flush();
                        infck.Write("var dataView2 = new google.visualization.DataView(geoData);\r\n\t\tdataView2.setColumns([2, 4]);var chart2 = new google.visualization.LineChart(document.getElementById('containerID2'));\r\n\t\toptions = {legend: 'none',title: 'Rezervor(Litri)',colors:['red','#004411'],pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart2.draw(dataView2, options);\r\n\t\t");
                        infck.Flush();
                        infck.Write("var geoView = new google.visualization.DataView(geoData);\r\n\t\tgeoView.setColumns([0, 1]);\r\n\t\tvar map = new google.visualization.Map(document.getElementById('map_div'));\r\n\t\tmap.draw(geoView, {showTip: true});\r\n\t\t");
                        infck.Flush();
                        // Selecting a point on either chart selects the same row on the map, and
                        // the map's listener below does the reverse for both charts.
                        infck.Write("google.visualization.events.addListener(chart1, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t);\r\n\t\t");
                        infck.Flush();
                        infck.Write("google.visualization.events.addListener(chart2, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart2.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
                        infck.Flush();
                        infck.Write("google.visualization.events.addListener(map, 'select', \r\n\t\tfunction() {\r\n\t\tchart1.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\tchart2.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");
                        infck.Flush();
                        infck.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");
                        infck.Flush();
                        // Map takes the top 60% of the page, each chart 20%.
                        infck.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 60%;width: 100%;\"><td>\r\n<div id=\"map_div\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n");
                        infck.Flush();
                        infck.Write("<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID2\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");
                        infck.Flush();
                        infck.Close();
                    }
                    finally
                    {
                        if (infck != null) ((IDisposable)infck).Dispose();
                    }
                     // Opens the page through Process.Start with the file path.
                     Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafsonda.html");
                }
                else MessageBox.Show("Nu exista valori trimise de sonda de pe aceasta masina, pe acest interval.");
            }
        }
    }
}
