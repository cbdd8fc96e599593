/*
 * For one checked vehicle and the day picked in dela, reads that day's tab-separated log file,
 * builds speed and acceleration series from it, writes them into an HTML page that uses Google
 * Charts, and opens the page. Two click handlers share this pipeline. Each first turns every log
 * row into a comma-joined entry and joins the entries with ';'. It then splits them again and
 * writes a thinned set as JavaScript rows into a file under the temp folder. One handler draws two
 * km/h and acceleration charts; the other adds latitude/longitude columns and a map linked to its
 * charts. GetGradients separately turns two colors into evenly spaced "#RRGGBB" strings.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace SELNODEX
{
    public partial class Consum : Form
    {
        /// <summary>
        /// Steps each channel by a fixed integer amount from start toward end and returns steps
        /// strings; alpha is stepped but left out of the text. steps must be at least 2 because
        /// steps-1 is an integer divisor.
        /// </summary>
        public string[] GetGradients(Color start, Color end, int steps)
        {
            // Integer division truncates toward zero, so the last color can fall short of end. For
            // example, R from 0 to 255 over 3 steps gives a step of 127 and values 0, 127, 254;
            // over 4 steps it gives 85 and ends exactly on 255.
            int stepA = (end.A - start.A) / (steps - 1);
            int stepR = (end.R - start.R) / (steps - 1);
            int stepG = (end.G - start.G) / (steps - 1);
            int stepB = (end.B - start.B) / (steps - 1);

            string[] gradients = new string[steps];
            Color color = new Color();

            for (int i = 0; i < steps; i++)
            {
                color = Color.FromArgb(start.A + (stepA * i),
                                       start.R + (stepR * i),
                                       start.G + (stepG * i),
                                       start.B + (stepB * i));
                // Formats each channel as two uppercase hex digits, e.g. R=255, G=0, B=16 becomes
                // "#FF0010".
                gradients[i] =  "#"+color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            }

            return gradients;
        }
        
        /// <summary>
        /// Builds temp/grafva1.html with a speed chart above an acceleration chart for the whole
        /// day of dela. panala appears only in the page title.
        /// </summary>
        private void xpButton13_Click(object sender, EventArgs e)
        {
	        // With several cars checked, the message still shows but the method goes on using only
	        // the first checked item; it returns only when none is checked.
	        if(carlist.CheckedItems.Count!=1)
	        {
		        MessageBox.Show("Nu ati bifat nici o masina in lista din dreapta");
		        if(carlist.CheckedItems.Count==0)
			        return;
	        }
	        // l and v2 hold the time in seconds and the speed of the last parsed row. l = -1 marks
	        // that no row has been taken yet.
	        double DoarViteza_l=-1;
	        double DoarViteza_v2=-1;
	        string DoarViteza_query="";
	 	        
	        StreamReader DoarViteza_streader;
	        string DoarViteza_line;
	        string[] DoarViteza_values;
	        string[] DoarViteza_queryp;

	        // State for the thinning loop below: lp, rp and sp are the timestamp, speed and
	        // acceleration text of the last row written, and y counts rows skipped since then.
	        string DoarViteza_lp;
	        string DoarViteza_rp;
	        string DoarViteza_sp;
	        int DoarViteza_y;
	        DateTime DoarViteza_cTime;
	        StreamWriter DoarViteza_sw;
	        string[] DoarViteza_queryl;
	        string[] DoarViteza_queryln;
	        string DoarViteza_date=parinte.DateToStringMySQL(dela.Value);
	        // The log is expected at date/<year>/<month>/<day>/<car>.txt under the current
	        // directory. The car name has '-' removed and is lowercased. Month and day are
	        // unpadded, e.g. date/2020/3/7/.
	        if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt"))
	        {
		        DoarViteza_streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt");
		        DoarViteza_line=null;
		        while((DoarViteza_line=DoarViteza_streader.ReadLine())!=null)
		        {
			        // Field 1 is read as a time of day and field 4 as a speed; other fields are
			        // not used here.
			        DoarViteza_values=DoarViteza_line.Split('\t');
			        if(DoarViteza_l==-1)
			        {
				        // Any row that fails to parse is skipped silently by the empty catch, both
				        // here and in the else branch.
				        try
				        {
					        DoarViteza_l=parinte.TimeToSeconds(DoarViteza_values[1]);
					        DoarViteza_v2=double.Parse(DoarViteza_values[4]);
					        // First entry: "<date> <time>,<speed*3.6 rounded to whole>,0". The
					        // acceleration is 0 because there is no earlier row.
					        DoarViteza_query=DoarViteza_date+" "+DoarViteza_values[1]+","+Math.Round(double.Parse(DoarViteza_values[4])*3.6)+",0";
				        }
				        catch
				        {}
			        }
			        else
			        {
				        try
				        {
					        // Acceleration is the change in raw field-4 speed over the change in
					        // seconds, rounded to 2 decimals. It is formatted with
					        // InvariantCulture so a ',' decimal separator cannot split the entry.
					        // For example, 10 to 12 over 4 s gives 0.5.
					        DoarViteza_query=DoarViteza_query+";"+DoarViteza_date+" "+DoarViteza_values[1]+","+Math.Round(double.Parse(DoarViteza_values[4])*3.6)+","+Math.Round( (double.Parse(DoarViteza_values[4])-DoarViteza_v2)/(parinte.TimeToSeconds(DoarViteza_values[1])-DoarViteza_l) ,2).ToString(CultureInfo.InvariantCulture);
					        // The baseline moves to this row only after the entry is built, so
					        // each acceleration compares consecutive parsed rows.
					        DoarViteza_l=parinte.TimeToSeconds(DoarViteza_values[1]);
					        DoarViteza_v2=double.Parse(DoarViteza_values[4]);
				        }
				        catch
				        {}
			        }
		        }
		        DoarViteza_streader.Close();
		        // Entries become "date time,speed,accel" strings. If no row parsed, the query is
		        // empty and Split yields a single empty element.
		        DoarViteza_queryp=DoarViteza_query.Split(';');
		        DoarViteza_lp="";
		        DoarViteza_rp="";
		        DoarViteza_sp="";
		        DoarViteza_y=0;
		        DoarViteza_cTime=new DateTime();
		        // File.CreateText overwrites any earlier page but does not create folders, so the
		        // temp folder must already exist.
		        DoarViteza_sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafva1.html");
		        try
		        {
			        DoarViteza_sw.Write("<html><head><title>"+setpagelang("RAPORT V-A", index_limbaj)+" ("+carlist.CheckedItems[0].SubItems[0].Text+": "+parinte.DateTimeToStringMySQL(dela.Value)+"<-->"+parinte.DateTimeToStringMySQL(panala.Value)+")</title>");DoarViteza_sw.Flush();
			        // Loads the Google JS API loader, then the corechart package; drawChart runs
			        // once the package has loaded.
			        DoarViteza_sw.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("<script type=\"text/javascript\">\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("google.load(\"visualization\", \"1\", {packages:[\"corechart\"]});\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("google.setOnLoadCallback(drawChart);\r\n");DoarViteza_sw.Flush();
			        // Column order date, speed, acceleration must match the order of values in
			        // each row written by the loop below.
			        DoarViteza_sw.Write("function drawChart()\r\n{\r\n\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','Viteza (Km/h)');\r\n\tgeoData.addColumn('number','Acceleratie (m/s2)');\r\n\tgeoData.addRows([");DoarViteza_sw.Flush();
			        // Thins the series. Entries whose timestamp equals the last written one are
			        // dropped, and runs with unchanged speed and acceleration are collapsed. The
			        // first and last entries are always considered.
			        for(int DoarViteza_x=0;DoarViteza_x< DoarViteza_queryp.Length;DoarViteza_x++)
			        {
				        DoarViteza_queryl=DoarViteza_queryp[DoarViteza_x].Split(',');
				        // Only entries with a new timestamp, or the first or last entry, reach the
				        // value comparison; same-timestamp entries are not counted in y.
				        if( DoarViteza_x==0 || DoarViteza_lp!=DoarViteza_queryl[0] || DoarViteza_x==(DoarViteza_queryp.Length-1) )
				        {
					        // A row is written when speed or acceleration differs from the last
					        // written row; otherwise it is counted as skipped.
					        if( DoarViteza_x==0 || DoarViteza_x==(DoarViteza_queryp.Length-1) || DoarViteza_rp!=DoarViteza_queryl[1] || DoarViteza_sp!=DoarViteza_queryl[2] )
					        {
						        // lp is empty only before the first write, so the comma goes
						        // between rows and never before the first one.
						        if(DoarViteza_lp.Length>0)
						        {
							        DoarViteza_sw.Write(",");DoarViteza_sw.Flush();
						        }
						        // After a skipped run, the row just before the current one is
						        // written first, so the plateau ends at its true last time.
						        // Example: rows t1..t3 at 50 km/h then t4 at 60 write t1, t3, t4,
						        // giving a flat line to t3 and not a slope from t1.
						        if(DoarViteza_y!=0)
						        {
							        DoarViteza_queryln=DoarViteza_queryp[DoarViteza_x-1].Split(',');
							        DoarViteza_cTime=parinte.StringMySQLToDateTime(DoarViteza_queryln[0]);
							        // JavaScript Date months are zero-based, hence Month-1.
							        DoarViteza_sw.Write("\r\n\t\t[new Date("+DoarViteza_cTime.Year.ToString()+", "+(DoarViteza_cTime.Month-1 ).ToString()+", "+DoarViteza_cTime.Day.ToString()+", "+DoarViteza_cTime.Hour.ToString()+", "+DoarViteza_cTime.Minute.ToString()+", "+DoarViteza_cTime.Second.ToString() +"),"+DoarViteza_queryln[1]+","+DoarViteza_queryln[2]+"],");DoarViteza_sw.Flush();
						        }
						        DoarViteza_cTime=parinte.StringMySQLToDateTime(DoarViteza_queryl[0]);
						        DoarViteza_sw.Write("\r\n\t\t[new Date("+DoarViteza_cTime.Year.ToString()+", "+(DoarViteza_cTime.Month-1 ).ToString()+", "+DoarViteza_cTime.Day.ToString()+", "+DoarViteza_cTime.Hour.ToString()+", "+DoarViteza_cTime.Minute.ToString()+", "+DoarViteza_cTime.Second.ToString() +"),"+DoarViteza_queryl[1]+","+DoarViteza_queryl[2]+"]");DoarViteza_sw.Flush();
						        DoarViteza_lp=DoarViteza_queryl[0];
						        DoarViteza_rp=DoarViteza_queryl[1];
						        DoarViteza_sp=DoarViteza_queryl[2];
						        DoarViteza_y=0;
					        }
					        else
					        {
						        DoarViteza_y=DoarViteza_y+1;
					        }
				        }
			        }
			        DoarViteza_sw.Write("\r\n\t\t]);\r\n\t\t");DoarViteza_sw.Flush();
			        // Formats column 0, the date column, for tooltips.
			        DoarViteza_sw.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 0);\r\n\t\t");DoarViteza_sw.Flush();
			        // Both charts use views over the same DataTable, so a row index means the same
			        // moment in each.
			        DoarViteza_sw.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([0, 1]);\r\n\t\tvar chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\tvar options = {legend: 'none',title: 'Viteza(Km/h)',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart1.draw(dataView1, options);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("var dataView2 = new google.visualization.DataView(geoData);\r\n\t\tdataView2.setColumns([0, 2]);var chart2 = new google.visualization.LineChart(document.getElementById('containerID2'));\r\n\t\toptions = {legend: 'none',title: 'Acceleratie(m/s2)',colors:['red','#004411'],pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart2.draw(dataView2, options);\r\n\t\t");DoarViteza_sw.Flush();
			        // Each chart's selection is copied to the other by row index, relying on the
			        // shared table.
			        DoarViteza_sw.Write("google.visualization.events.addListener(chart1, 'select',\r\n\t\tfunction() {\r\n\t\tchart2.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("google.visualization.events.addListener(chart2, 'select',\r\n\t\tfunction() {\r\n\t\tchart1.setSelection(([{row:chart2.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");DoarViteza_sw.Flush();
			        // Two half-height table rows hold the div ids that drawChart targets.
			        DoarViteza_sw.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 50%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n<tr style=\"height: 50%;width: 100%;\"><td>\r\n<div id=\"containerID2\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");DoarViteza_sw.Flush();
			        DoarViteza_sw.Close();
		        }
		        finally
		        {
			        if(DoarViteza_sw!=null)
				        DoarViteza_sw.Dispose();
		        }
		        // Opens the finished page through Process.Start after the writer is closed, so the
		        // file is complete on disk.
		        Process.Start(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafva1.html");
	        }
	        else
	        {
		        // Reached when the log file for that car and day does not exist.
		        MessageBox.Show("Nu aveti date la masina "+carlist.CheckedItems[0].SubItems[0].Text+" pentru ziua "+parinte.DateToString(dela.Value));
	        }
        }
        
        /// <summary>
        /// Shows only a help text for the G1, G2, G3 buttons: speed-acceleration diagrams for the
        /// whole From day and the first checked car.
        /// </summary>
        private void xpButton16_Click(object sender, EventArgs e)
        {
	        MessageBox.Show("Din butoanele G1, G2, G3 se obtine diagrama viteza-acceleratie pentru intreaga zi aleasa la optiunea `From` pentru prima masina bifata din lista `cars` in trei variante:\r\n\t1. Grafice suprapuse viteza-acceleratie;\r\n\t2. Grafice separate viteza-acceleratie;\r\n\t1. Grafice separate harta pozitii-viteza-acceleratie.");
        }
        
        /// <summary>
        /// Builds temp/grafva.html with a map above speed and acceleration charts. Rows hold Lat,
        /// Lon, moment, speed and acceleration, so the thinning compares indexes 2 to 4 instead of
        /// 0 to 2.
        /// </summary>
        private void xpButton15_Click(object sender, EventArgs e)
        {
	        // As above, only the first checked car is used, and the method returns only when none
	        // is checked.
	        if(carlist.CheckedItems.Count!=1)
	        {
		        MessageBox.Show("Nu ati bifat nici o masina in lista din dreapta");
		        if(carlist.CheckedItems.Count==0)
			        return;
	        }
	        double DoarViteza_l=-1;
	        double DoarViteza_v2=-1;
	        string DoarViteza_query="";
	 	        
	        StreamReader DoarViteza_streader;
	        string DoarViteza_line;
	        string[] DoarViteza_values;
	        string[] DoarViteza_queryp;

	        string DoarViteza_lp;
	        string DoarViteza_rp;
	        string DoarViteza_sp;
	        int DoarViteza_y;
	        DateTime DoarViteza_cTime;
	        StreamWriter DoarViteza_sw;
	        string[] DoarViteza_queryl;
	        string[] DoarViteza_queryln;
	        string DoarViteza_date=parinte.DateToStringMySQL(dela.Value);
	        if(File.Exists(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt"))
	        {
		        DoarViteza_streader=File.OpenText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"date"+Path.DirectorySeparatorChar+dela.Value.Year.ToString()+Path.DirectorySeparatorChar+dela.Value.Month.ToString()+Path.DirectorySeparatorChar+dela.Value.Day.ToString()+Path.DirectorySeparatorChar+carlist.CheckedItems[0].SubItems[0].Text.Replace("-","").ToLower()+".txt");
		        DoarViteza_line=null;
		        while((DoarViteza_line=DoarViteza_streader.ReadLine())!=null)
		        {
			        DoarViteza_values=DoarViteza_line.Split('\t');
			        if(DoarViteza_l==-1)
			        {
				        try
				        {
					        DoarViteza_l=parinte.TimeToSeconds(DoarViteza_values[1]);
					        DoarViteza_v2=double.Parse(DoarViteza_values[4]);
					        // Lat and Lon are the values parinte.ll_s returns for fields 2 and 3,
					        // divided by 3600 and rounded to 5 decimals in invariant format. Speed
					        // is field 4 copied as written, not converted to km/h.
					        DoarViteza_query=Math.Round(parinte.ll_s(DoarViteza_values[2])/3600,5).ToString(CultureInfo.InvariantCulture)+","+Math.Round(parinte.ll_s(DoarViteza_values[3])/3600,5).ToString(CultureInfo.InvariantCulture)+","+DoarViteza_date+" "+DoarViteza_values[1]+","+DoarViteza_values[4]+",0";
				        }
				        catch
				        {}
			        }
			        else
			        {
				        try
				        {
					        // Acceleration is computed exactly as in the other handler. Here it is
					        // the fifth value, after the two coordinates, the moment and the
					        // speed.
					        DoarViteza_query=DoarViteza_query+";"+Math.Round(parinte.ll_s(DoarViteza_values[2])/3600,5).ToString(CultureInfo.InvariantCulture)+","+Math.Round(parinte.ll_s(DoarViteza_values[3])/3600,5).ToString(CultureInfo.InvariantCulture)+","+DoarViteza_date+" "+DoarViteza_values[1]+","+DoarViteza_values[4]+","+Math.Round( (double.Parse(DoarViteza_values[4])-DoarViteza_v2)/(parinte.TimeToSeconds(DoarViteza_values[1])-DoarViteza_l) ,2).ToString(CultureInfo.InvariantCulture);
					        DoarViteza_l=parinte.TimeToSeconds(DoarViteza_values[1]);
					        DoarViteza_v2=double.Parse(DoarViteza_values[4]);
				        }
				        catch
				        {}
			        }
		        }
		        DoarViteza_streader.Close();
		        DoarViteza_queryp=DoarViteza_query.Split(';');
		        DoarViteza_lp="";
		        DoarViteza_rp="";
		        DoarViteza_sp="";
		        DoarViteza_y=0;
		        DoarViteza_cTime=new DateTime();
		        DoarViteza_sw=File.CreateText(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafva.html");
		        try
		        {
			        DoarViteza_sw.Write("<html><head><title>"+setpagelang("RAPORT V-A", index_limbaj)+" ("+carlist.CheckedItems[0].SubItems[0].Text+": "+parinte.DateTimeToStringMySQL(dela.Value)+"<-->"+parinte.DateTimeToStringMySQL(panala.Value)+")</title>");DoarViteza_sw.Flush();
			        // The Maps script tag with parinte.cheie as its key is added only when cheie
			        // is non-empty.
			        if(parinte.cheie.Length>0)
			        {
				        DoarViteza_sw.Write("<script src=\"https://maps.googleapis.com/maps/api/js?key="+parinte.cheie+"&callback=initMap\" type=\"text/javascript\"></script>");DoarViteza_sw.Flush();
			        }
			        DoarViteza_sw.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("<script type=\"text/javascript\">\r\n");DoarViteza_sw.Flush();
			        // Loads both the map and corechart packages, since drawChart builds a Map and
			        // two LineCharts.
			        DoarViteza_sw.Write("google.load(\"visualization\", \"1\", {packages:[\"map\",\"corechart\"]});\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("google.setOnLoadCallback(drawChart);\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("function drawChart()\r\n{\r\n\tvar geoData = new google.visualization.DataTable();\r\n\tgeoData.addColumn('number','Lat');\r\n\tgeoData.addColumn('number','Lon');\r\n\tgeoData.addColumn('date','Moment');\r\n\tgeoData.addColumn('number','Viteza (m/s)');\r\n\tgeoData.addColumn('number','Acceleratie (m/s2)');\r\n\tgeoData.addRows([");DoarViteza_sw.Flush();
			        for(int DoarViteza_x=0;DoarViteza_x< DoarViteza_queryp.Length;DoarViteza_x++)
			        {
				        DoarViteza_queryl=DoarViteza_queryp[DoarViteza_x].Split(',');
				        // Thinning keys on moment, speed and acceleration only. Rows where only
				        // the position changed are dropped from the map as well as the charts.
				        if( DoarViteza_x==0 || DoarViteza_lp!=DoarViteza_queryl[2] || DoarViteza_x==(DoarViteza_queryp.Length-1) )
				        {
					        if( DoarViteza_x==0 || DoarViteza_x==(DoarViteza_queryp.Length-1) || DoarViteza_rp!=DoarViteza_queryl[3] || DoarViteza_sp!=DoarViteza_queryl[4] )
					        {
						        if(DoarViteza_lp.Length>0)
						        {
							        DoarViteza_sw.Write(",");DoarViteza_sw.Flush();
						        }
						        if(DoarViteza_y!=0)
						        {
							        DoarViteza_queryln=DoarViteza_queryp[DoarViteza_x-1].Split(',');
							        DoarViteza_cTime=parinte.StringMySQLToDateTime(DoarViteza_queryln[2]);
							        // Writes the end of a skipped run with its coordinates, same
							        // as the km/h handler, so map points and chart rows stay
							        // aligned.
							        DoarViteza_sw.Write("\r\n\t\t["+DoarViteza_queryln[0]+","+DoarViteza_queryln[1]+",new Date("+DoarViteza_cTime.Year.ToString()+", "+(DoarViteza_cTime.Month-1 ).ToString()+", "+DoarViteza_cTime.Day.ToString()+", "+DoarViteza_cTime.Hour.ToString()+", "+DoarViteza_cTime.Minute.ToString()+", "+DoarViteza_cTime.Second.ToString() +"),"+DoarViteza_queryln[3]+","+DoarViteza_queryln[4]+"],");DoarViteza_sw.Flush();
						        }
						        DoarViteza_cTime=parinte.StringMySQLToDateTime(DoarViteza_queryl[2]);
						        DoarViteza_sw.Write("\r\n\t\t["+DoarViteza_queryl[0]+","+DoarViteza_queryl[1]+",new Date("+DoarViteza_cTime.Year.ToString()+", "+(DoarViteza_cTime.Month-1 ).ToString()+", "+DoarViteza_cTime.Day.ToString()+", "+DoarViteza_cTime.Hour.ToString()+", "+DoarViteza_cTime.Minute.ToString()+", "+DoarViteza_cTime.Second.ToString() +"),"+DoarViteza_queryl[3]+","+DoarViteza_queryl[4]+"]");DoarViteza_sw.Flush();
						        DoarViteza_lp=DoarViteza_queryl[2];
						        DoarViteza_rp=DoarViteza_queryl[3];
						        DoarViteza_sp=DoarViteza_queryl[4];
						        DoarViteza_y=0;
					        }
					        else
					        {
						        DoarViteza_y=DoarViteza_y+1;
					        }
				        }
			        }
			        DoarViteza_sw.Write("\r\n\t\t]);\r\n\t\t");DoarViteza_sw.Flush();
			        // The date column is index 2 here because the coordinates come first.
			        DoarViteza_sw.Write("var formatter3 = new google.visualization.DateFormat({pattern: \"yyyy-MMM-dd, HH:mm:ss\"});\r\n\t\tformatter3.format(geoData, 2);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("var dataView1 = new google.visualization.DataView(geoData);\r\n\t\tdataView1.setColumns([2, 3]);\r\n\t\tvar chart1 = new google.visualization.LineChart(document.getElementById('containerID1'));\r\n\t\tvar options = {legend: 'none',title: 'Viteza(m/s)',pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart1.draw(dataView1, options);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("var dataView2 = new google.visualization.DataView(geoData);\r\n\t\tdataView2.setColumns([2, 4]);var chart2 = new google.visualization.LineChart(document.getElementById('containerID2'));\r\n\t\toptions = {legend: 'none',title: 'Acceleratie(m/s2)',colors:['red','#004411'],pointSize: 2, explorer: { actions: ['dragToZoom', 'rightClickToReset'], maxZoomIn: .01, keepInBounds: true, axis: 'horizontal'}};\r\n\t\tchart2.draw(dataView2, options);\r\n\t\t");DoarViteza_sw.Flush();
			        // The map view takes columns 0 and 1 as latitude and longitude from the same
			        // table, keeping row indexes shared with both charts.
			        DoarViteza_sw.Write("var geoView = new google.visualization.DataView(geoData);\r\n\t\tgeoView.setColumns([0, 1]);\r\n\t\tvar map = new google.visualization.Map(document.getElementById('map_div'));\r\n\t\tmap.draw(geoView, {showTip: true});\r\n\t\t");DoarViteza_sw.Flush();
			        // Selecting a point on either chart highlights the matching map marker; the
			        // charts do not update each other directly.
			        DoarViteza_sw.Write("google.visualization.events.addListener(chart1, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart1.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("google.visualization.events.addListener(chart2, 'select',\r\n\t\tfunction() {\r\n\t\tmap.setSelection(([{row:chart2.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");DoarViteza_sw.Flush();
			        // A map selection updates both charts.
			        DoarViteza_sw.Write("google.visualization.events.addListener(map, 'select', \r\n\t\tfunction() {\r\n\t\tchart1.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\tchart2.setSelection(([{row:map.getSelection()[0].row,column:null}]) );\r\n\t\t}\r\n\t\t);\r\n\t\t");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("}\r\n</script>\r\n</head>\r\n<body>\r\n");DoarViteza_sw.Flush();
			        // The page is split into map 60%, speed chart 20% and acceleration chart 20%,
			        // matching the div ids used by drawChart.
			        DoarViteza_sw.Write("<table style=\"height: 100%;width: 100%;\" border=\"1\">\r\n<tr style=\"height: 60%;width: 100%;\"><td>\r\n<div id=\"map_div\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n");DoarViteza_sw.Flush();
			        DoarViteza_sw.Write("<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID1\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n<tr style=\"height: 20%;width: 100%;\"><td>\r\n<div id=\"containerID2\" style=\"width: 100%; height: 100%;\"></div>\r\n</td></tr>\r\n</table>\r\n</body>\r\n</html>");DoarViteza_sw.Flush();
			        DoarViteza_sw.Close();
		        }
		        finally
		        {
			        if(DoarViteza_sw!=null)
				        DoarViteza_sw.Dispose();
		        }
		        // Opens the map page once the writer is closed.
		        Process.Start(Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"temp"+Path.DirectorySeparatorChar+"grafva.html");
	        }
	        else
	        {
		        // Reached when no log file exists for that car and day.
		        MessageBox.Show("Nu aveti date la masina "+carlist.CheckedItems[0].SubItems[0].Text+" pentru ziua "+parinte.DateToString(dela.Value));
	        }
        }
    }
}
