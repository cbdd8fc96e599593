/*
 * Builds two HTML reports of Google Charts column charts for every car checked in carlist over the
 * dela to panala range: one shows time spent in speed bands, the other time spent in acceleration
 * bands. Each report is opened once it is written. Both handlers follow the same steps: validate
 * the selection, create a file under the temp folder, stream one drawChart function holding a data
 * table per car, buffer the body rows in a string, then write those rows after the script closes.
 * The speed report reads raw per-day sample files itself, while the acceleration report takes
 * pre-binned rows from regim_acceleratie. The regvit and regac list views act as scratch tables
 * that are cleared for every car, so afterwards they hold only the last car's figures.
 */
namespace SELNODEX
{
    using Joaqs.UI;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public partial class Consum : Form
    {
        /// <summary>
        /// Speed report: for each checked car it walks the sample files day by day and turns every
        /// pair of consecutive valid samples into an interval. The interval is credited to a 10
        /// km/h band of the pair's average speed; the bands are then sorted and drawn as one column
        /// chart per car in temp/grafvit.html.
        /// </summary>
        private void xpButton17_Click(object sender, EventArgs e)
        {
            StreamReader reader;
            double stationarySeconds = 0.0;
            string reportHeader;
            string tableRows;
            StreamWriter writer;
            int carIndex;
            string carName;
            string carId;
            DateTime localDateTime;
            string missingDays;
            string previousSpeed;
            string previousTime;
            bool isNewInterval;
            double elapsedSeconds;
            string[] colors;
            string swapInterval;
            string line;
            int sortIndex;
            int compareIndex;
            string[] fields;
            int row;
            string valueText;
            reportHeader = "<html><body><center><B>" + this.setpagelang("Raport viteza", this.index_limbaj) + "</B><br>" + this.parinte.DateTimeToStringMySQL(this.dela.Value) + "<-->" + this.parinte.DateTimeToStringMySQL(this.panala.Value) + "</center>";
            // Both checks run before any file is created, so an invalid selection leaves an
            // earlier report on disk untouched.
            if (this.carlist.CheckedItems.Count < 1)
            {
                MessageBox.Show("There is no car checked!");
            }
            else if (this.dela.Value > this.panala.Value)
            {
                MessageBox.Show("\"From\" must be before \"To\"");
            }
            else
            {
                // Body rows are collected here while the chart script streams out, because the
                // body can only be written after the script and head are closed.
                tableRows = "<tr style=\"width: 100%;\"><td>\r\n" + this.setpagelang("Distributie viteza masini", this.index_limbaj) + "\r\n</td><td></td></tr>\r\n";
                // CreateText overwrites any earlier grafvit.html and throws if the temp folder
                // under the working directory does not exist.
                writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafvit.html");
                try
                {
                    writer.Write("<html><head><title>" + this.setpagelang("REGIM VITEZA", this.index_limbaj) + " (" + this.parinte.DateTimeToStringMySQL(this.dela.Value) + "<-->" + this.parinte.DateTimeToStringMySQL(this.panala.Value) + ")</title>");
                    writer.Flush();
                    writer.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
                    writer.Flush();
                    writer.Write("<script type=\"text/javascript\">\r\n");
                    writer.Flush();
                    // The loader calls drawChart once the corechart package is ready, and every
                    // car's chart code is written inside that single function.
                    writer.Write("google.load(\"visualization\", \"1\", {packages:[\"corechart\"]});\r\n");
                    writer.Flush();
                    writer.Write("google.setOnLoadCallback(drawChart);\r\n");
                    writer.Flush();
                    writer.Write("function drawChart()\r\n{");
                    writer.Flush();
                    for (carIndex = 0; carIndex < this.carlist.CheckedItems.Count; carIndex++)
                    {
                        // Scan state and the regvit rows are reset per car so each chart holds
                        // only that car's samples.
                        stationarySeconds = 0.0;
                        this.regvit.Items.Clear();
                        carName = this.carlist.CheckedItems[carIndex].SubItems[0].Text;
                        // The hyphen-free lowercase name picks the day file and also suffixes the
                        // JavaScript variables and the div id, which ties each data table to its
                        // chart container.
                        carId = carName.Replace("-", "").ToLower();
                        localDateTime = new DateTime();
                        localDateTime = this.dela.Value;
                        missingDays = "\n";
                        // previousSpeed and previousTime together hold the last accepted sample,
                        // and "-1" means there is none yet. They are not reset between days, so an
                        // interval can span midnight.
                        previousSpeed = "-1";
                        previousTime = "";
                        isNewInterval = true;
                        elapsedSeconds = 0.0;
                        // Comparing the day's midnight rather than localDateTime itself makes the
                        // last day inclusive. With dela at 10:00 on one day and panala at 08:00
                        // two days later, the third day's midnight is still at or before 08:00, so
                        // that day is read.
                        while (DateTime.Parse(this.parinte.DateToStringMySQL(localDateTime) + " 00:00:00") <= this.panala.Value)
                        {
                            // Month and day are not zero-padded in the path, so month 3 and day 7
                            // appear as folders 3 and 7.
                            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + localDateTime.Year.ToString() + Path.DirectorySeparatorChar + localDateTime.Month.ToString() + Path.DirectorySeparatorChar + localDateTime.Day.ToString() + Path.DirectorySeparatorChar + carName.Replace("-", "").ToLower() + ".txt"))
                            {
                                reader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + localDateTime.Year.ToString() + Path.DirectorySeparatorChar + localDateTime.Month.ToString() + Path.DirectorySeparatorChar + localDateTime.Day.ToString() + Path.DirectorySeparatorChar + carName.Replace("-", "").ToLower() + ".txt");
                                string readLine = null;
                                while ((readLine = reader.ReadLine()) != null)
                                {
                                    line = readLine;
                                    char[] separator = new char[] { '\t' };
                                    // fields[1] is the time of day, which is joined to the date of
                                    // the file being read, and fields[4] is the speed.
                                    fields = line.Split(separator);
                                    // This inclusive bound trims samples before dela on the first
                                    // day and after panala on the last day.
                                    if ((this.parinte.StringMySQLToDateTime(this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1]) >= this.dela.Value) && (this.parinte.StringMySQLToDateTime(this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1]) <= this.panala.Value))
                                    {
                                        // With no anchor, the first sample whose speed is
                                        // non-negative becomes the anchor, while negative or
                                        // unparsable speeds are skipped without a message.
                                        if (previousSpeed == "-1")
                                        {
                                            try
                                            {
                                                if (double.Parse(fields[4]) >= 0.0)
                                                {
                                                    previousSpeed = fields[4];
                                                    previousTime = this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1];
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                if (double.Parse(fields[4]) >= 0.0)
                                                {
                                                    // Seconds between the anchor and this sample; this
                                                    // is the duration credited to one band.
                                                    elapsedSeconds = this.parinte.StringMySQLToDateTime(this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1]).Subtract(this.parinte.StringMySQLToDateTime(previousTime)).TotalSeconds;
                                                    // Gaps of one second or less are not credited, yet
                                                    // the anchor still moves to this sample in the else
                                                    // branch, so their time is dropped.
                                                    if (elapsedSeconds > 1.0)
                                                    {
                                                        // When both ends of the interval are zero the time
                                                        // counts as standing still and stays out of the
                                                        // histogram.
                                                        if ((double.Parse(fields[4]) == 0.0) && (double.Parse(previousSpeed) == 0.0))
                                                        {
                                                            stationarySeconds += elapsedSeconds;
                                                        }
                                                        else
                                                        {
                                                            // Band is floor(((v + p) / 2) × 3.6 / 10), the
                                                            // average of both speeds times 3.6 in 10 km/h steps.
                                                            // Speeds 5 and 7 give 12 × 3.6 / 20 = 2.16, so band
                                                            // 2, later labelled 20<>30.
                                                            double speedInterval = Math.Floor((double)(((double.Parse(fields[4]) + double.Parse(previousSpeed)) * 3.6) / 20.0));
                                                            isNewInterval = true;
                                                            // Linear search for a row of the same band, adding
                                                            // the interval to its total. If none is found a new
                                                            // row is appended, so rows arrive unordered and are
                                                            // sorted afterwards.
                                                            for (int j = 0; j < this.regvit.Items.Count; j++)
                                                            {
                                                                if (this.regvit.Items[j].SubItems[0].Text == speedInterval.ToString())
                                                                {
                                                                    this.regvit.Items[j].SubItems[1].Text = (((double)int.Parse(this.regvit.Items[j].SubItems[1].Text)) + elapsedSeconds).ToString();
                                                                    isNewInterval = false;
                                                                    break;
                                                                }
                                                            }
                                                            if (isNewInterval)
                                                            {
                                                                this.regvit.Items.Add(new ListViewItem(new string[] { speedInterval.ToString(), elapsedSeconds.ToString() }));
                                                            }
                                                        }
                                                        // After crediting, this sample becomes the anchor,
                                                        // so the next interval starts here.
                                                        previousSpeed = fields[4];
                                                        previousTime = this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1];
                                                    }
                                                    else
                                                    {
                                                        previousSpeed = fields[4];
                                                        previousTime = this.parinte.DateToStringMySQL(localDateTime) + " " + fields[1];
                                                    }
                                                }
                                                else
                                                {
                                                    // A negative speed drops the anchor, so the gap up
                                                    // to the next valid sample is not counted.
                                                    previousSpeed = "-1";
                                                    previousTime = "";
                                                }
                                            }
                                            catch
                                            {
                                                // An unparsable speed also drops the anchor, with
                                                // the same effect as a negative one.
                                                previousSpeed = "-1";
                                                previousTime = "";
                                            }
                                        }
                                    }
                                }
                                reader.Close();
                            }
                            else
                            {
                                missingDays = missingDays + this.parinte.DateToStringMySQL(localDateTime) + "\n";
                            }
                            localDateTime = localDateTime.AddDays(1.0);
                        }
                        swapInterval = "";
                        valueText = "";
                        // Exchange sort ascending by band number, swapping both column texts.
                        // Bands 3, 0, 2 become 0, 3, 2 on the first pass and 0, 2, 3 on the
                        // second.
                        for (sortIndex = 0; sortIndex < (this.regvit.Items.Count - 1); sortIndex++)
                        {
                            compareIndex = sortIndex + 1;
                            while (compareIndex < this.regvit.Items.Count)
                            {
                                if (double.Parse(this.regvit.Items[sortIndex].SubItems[0].Text) > double.Parse(this.regvit.Items[compareIndex].SubItems[0].Text))
                                {
                                    swapInterval = this.regvit.Items[sortIndex].SubItems[0].Text;
                                    valueText = this.regvit.Items[sortIndex].SubItems[1].Text;
                                    this.regvit.Items[sortIndex].SubItems[0].Text = this.regvit.Items[compareIndex].SubItems[0].Text;
                                    this.regvit.Items[sortIndex].SubItems[1].Text = this.regvit.Items[compareIndex].SubItems[1].Text;
                                    this.regvit.Items[compareIndex].SubItems[0].Text = swapInterval;
                                    this.regvit.Items[compareIndex].SubItems[1].Text = valueText;
                                }
                                compareIndex++;
                            }
                        }
                        // A car with no credited band gets a text row instead of a chart and
                        // writes no JavaScript variable.
                        if (this.regvit.Items.Count > 0)
                        {
                            // Four columns: the band label, the duration, a style role carrying
                            // the bar color and an annotation role carrying the text shown on the
                            // bar.
                            writer.Write("\r\n\tvar car_" + carId + " = google.visualization.arrayToDataTable([\r\n['Interval viteza(Km/h)', 'Durata(s)', { role: 'style' }, { role: 'annotation' } ],");
                            writer.Flush();
                            // One color per bar, applied in ascending band order, so the first
                            // color goes to the slowest band.
                            colors = this.GetGradients(Color.Green, Color.Red, this.regvit.Items.Count);
                            for (row = 0; row < this.regvit.Items.Count; row++)
                            {
                                // Bands are whole numbers produced by Math.Floor, so int.Parse
                                // reads them back. Band 2 becomes the label "20<>30".
                                valueText = (int.Parse(this.regvit.Items[row].SubItems[0].Text) * 10) + "<>" + ((int.Parse(this.regvit.Items[row].SubItems[0].Text) * 10) + 10);
                                // Each row ends with a comma, including the last one; the
                                // annotation is the duration in seconds formatted by
                                // parinte.s_to_t.
                                writer.Write("['" + valueText + "', " + this.regvit.Items[row].SubItems[1].Text + ", '" + colors[row] + "', '" + this.parinte.s_to_t(double.Parse(this.regvit.Items[row].SubItems[1].Text)) + "' ],");
                            }
                            writer.Write("\r\n\t]);\r\n\t");
                            writer.Flush();
                            // options is redeclared with var for every car, which JavaScript
                            // allows, and each draw call runs before the next car reassigns it.
                            writer.Write("var options = {\r\n\t\ttitle: '" + carName + "',\r\n\t\thAxis: {title: 'Intervale viteza(Km/h)', titleTextStyle: {color: 'red'}},\r\n\t\tvAxis: {title: 'Durata(s)', titleTextStyle: {color: 'green'}}\r\n\t};\r\n\tvar chart_" + carId + " = new google.visualization.ColumnChart(document.getElementById('chart_div_" + carId + "'));\r\n\tchart_" + carId + ".draw(car_" + carId + ", options);");
                            writer.Flush();
                            // This div id is the one the getElementById call above looks up.
                            tableRows = tableRows + "<tr style=\"width: 100%;\"><td>\r\n<div id=\"chart_div_" + carId + "\" style=\"width: 100%; height: 500px;\"></div>\r\n</td><td></td></tr>\r\n";
                        }
                        else
                        {
                            tableRows = tableRows + "<tr style=\"width: 100%;\"><td>\r\n" + this.setpagelang("Masina", this.index_limbaj) + " " + carName + " " + this.setpagelang("nu are date pe intervalul ales", this.index_limbaj) + "\r\n</td><td></td></tr>\r\n";
                        }
                    }
                    // Closes drawChart, the script and the head before the buffered body rows are
                    // written.
                    writer.Write("\r\n}\r\n</script>\r\n</head>\r\n<body>\r\n");
                    writer.Flush();
                    writer.Write("<table border=\"1\" style=\"width: 100%;\">\r\n");
                    writer.Flush();
                    writer.Write(tableRows);
                    writer.Flush();
                    writer.Write("</table>\r\n</body>\r\n</html>");
                    writer.Flush();
                    writer.Close();
                }
                finally
                {
                    // The finally releases the file even if a car's processing throws; in that
                    // case the page stays incomplete and is not opened.
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
                // Process.Start is given the finished file path so the report opens right away.
                Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "grafvit.html");
            }
        }
        
        /// <summary>
        /// Acceleration report: for each checked car it takes value and duration rows from
        /// regim_acceleratie and regroups them into bars one third of a unit wide, with one bar
        /// centred on zero. The bars are drawn as one column chart per car in temp/regacc2.html.
        /// </summary>
        private void xpButton18_Click(object sender, EventArgs e)
        {
            // Both checks return before any file is created.
            if (this.carlist.CheckedItems.Count < 1)
            {
                MessageBox.Show("There is no car checked!");
                return;
            }
            if (this.dela.Value > this.panala.Value)
            {
                MessageBox.Show("\"From\" must be before \"To\"");
                return;
            }
            string[] result = null;
            string[] rows = null;
            string tableRows = "<tr style=\"width: 100%;\"><td>\r\n" + this.setpagelang("Distributie acceleratie masini", this.index_limbaj) + "\r\n</td><td></td></tr>\r\n";
            StreamWriter writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "regacc2.html");
            string carId = "";
            string valuestr = "";
            try
            {
                writer.Write("<html><head><title>" + this.setpagelang("REGIM ACCELERATIE", this.index_limbaj) + " (" + this.parinte.DateTimeToStringMySQL(this.dela.Value) + "<-->" + this.parinte.DateTimeToStringMySQL(this.panala.Value) + ")</title>");
                writer.Flush();
                writer.Write("<script type=\"text/javascript\" src=\"https://www.google.com/jsapi\"></script>\r\n");
                writer.Flush();
                writer.Write("<script type=\"text/javascript\">\r\n");
                writer.Flush();
                writer.Write("google.load(\"visualization\", \"1\", {packages:[\"corechart\"]});\r\n");
                writer.Flush();
                writer.Write("google.setOnLoadCallback(drawChart);\r\n");
                writer.Flush();
                writer.Write("function drawChart()\r\n{");
                writer.Flush();
                for (int i = 0; i < this.carlist.CheckedItems.Count; i++)
                {
                    regac.Items.Clear();
                    carId = this.carlist.CheckedItems[i].SubItems[0].Text.Replace("-", "").ToLower();
                    valuestr = this.carlist.CheckedItems[i].SubItems[0].Text;
                    // Only result[0] is used; it is read as newline-separated rows of a
                    // tab-separated value and duration.
                    result = this.regim_acceleratie(this.carlist.CheckedItems[i].SubItems[0].Text, this.parinte.DateTimeToStringMySQL(this.dela.Value), this.parinte.DateTimeToStringMySQL(this.panala.Value));
                    // A first string of four characters or fewer counts as no data for this car.
                    if ((result.Length > 0) && (result[0].Length > 4))
                    {
                        // Trimming newlines at both ends keeps an empty first or last entry out of
                        // rows.
                        rows = result[0].Trim(new char[] { '\n' }).Split(new char[] { '\n' });
                        if (rows.Length > 0)
                        {
                            writer.Write("\r\n\tvar car_" + carId + " = google.visualization.arrayToDataTable([\r\n['Interval acceleratie', 'Durata', { role: 'style' }, { role: 'annotation' } ],");
                            writer.Flush();
                            // Ten colors are fetched whatever the bar count; a bar's color is
                            // picked below by its distance from zero.
                            string[] colors = this.GetGradients(Color.Green, Color.Red, 10);
                            // The first and last rows are taken as the smallest and largest value,
                            // so rows must come sorted ascending by value.
                            string[] firstRow = rows[0].Split(new char[] { '\t' });
                            string[] lastRow = rows[rows.Length - 1].Split(new char[] { '\t' });
                            // Values are measured in sixths, and minBin is forced odd so bar edges
                            // fall on odd sixths. A first value of 0.4 gives floor(2.4) = 2, which
                            // is even, so it becomes 1.
                            double minBin = Math.Floor((double)(double.Parse(firstRow[0]) * 6.0));
                            if (Math.Floor((double)(minBin / 2.0)) * 2.0 == minBin)
                            {
                                minBin--;
                            }
                            // Example: a last value of 0.4 gives floor(2.4) + 1 = 3, already odd. With
                            // minBin -3 that makes (3 - (-3)) / 2 = 3 bars.
                            double maxBin = Math.Floor((double)(double.Parse(lastRow[0]) * 6.0)) + 1.0;
                            // The ceiling test detects even numbers, negative ones included; an
                            // odd -3 gives ceil(-1.5) × 2 = -2, which does not match.
                            if (Math.Ceiling((double)(maxBin / 2.0)) * 2.0 == maxBin)
                            {
                                maxBin++;
                            }
                            this.regac.Items.Clear();
                            // Both bounds are odd, so (maxBin - minBin) / 2 is a whole bar count;
                            // each row starts at zero and SubItems[0] holds its running duration.
                            for (int j = 0; j < ((maxBin - minBin) / 2.0); j++)
                            {
                                this.regac.Items.Add(new ListViewItem(new string[] { "0", "0" }));
                            }
                            for (int k = 0; k < rows.Length; k++)
                            {
                                string[] fields = rows[k].Split(new char[] { '\t' });
                                // With minBin -3, a value of 0.1 gives bin 0 and index floor(1.5)
                                // = 1, the bar [-1/6, 1/6). A value of -0.2 gives bin -2 and index
                                // 0.
                                double bin = Math.Floor((double)(double.Parse(fields[0]) * 6.0));
                                // Several source rows can fall into the same bar, so durations are
                                // added to the existing total.
                                this.regac.Items[(int)Math.Floor((double)((bin - minBin) / 2.0))].SubItems[0].Text = (double.Parse(fields[1]) + double.Parse(this.regac.Items[(int)Math.Floor((double)((bin - minBin) / 2.0))].SubItems[0].Text)).ToString();
                            }
                            for (int m = 0; m < this.regac.Items.Count; m++)
                            {
                                string color = "";
                                // The bar's lower edge in sixths picks the color symmetrically
                                // around zero. Edges -3 and 3 both give index 2, and edges at or
                                // beyond ±19 sixths use the last color.
                                if (((minBin + (2 * m)) <= -19.0) || ((minBin + (2 * m)) >= 19.0))
                                {
                                    color = colors[9];
                                }
                                else if ((minBin + (2 * m)) < 0.0)
                                {
                                    color = colors[(int)((((-1.0 * (minBin + (2 * m))) + 1.0) / 2.0))];
                                }
                                else
                                {
                                    color = colors[(int)(((minBin + (2 * m)) + 1.0) / 2.0)];
                                }
                                // Labels show the bar as a half-open range rounded to two
                                // decimals; minBin -3 with m 0 gives "[-0.5<>-0.17)".
                                writer.Write("['[" + Math.Round((double)((minBin + (2 * m)) / 6.0), 2).ToString() + "<>" + Math.Round((double)(((minBin + (2 * m)) + 2.0) / 6.0), 2).ToString() + ")', " + this.regac.Items[m].SubItems[0].Text + ", '" + color + "', '" + this.parinte.s_to_t(double.Parse(this.regac.Items[m].SubItems[0].Text)) + "' ],");
                            }
                            writer.Write("\r\n\t]);\r\n\t");
                            writer.Flush();
                            // The chart title uses the car name as listed, hyphens kept.
                            writer.Write("var options = {\r\n\t\ttitle: '" + valuestr + "',\r\n\t\thAxis: {title: 'Intervale acceleratie(m/s2)', titleTextStyle: {color: 'red'}},\r\n\t\tvAxis: {title: 'Durata(s)', titleTextStyle: {color: 'green'}}\r\n\t};\r\n\tvar chart_" + carId + " = new google.visualization.ColumnChart(document.getElementById('chart_div_" + carId + "'));\r\n\tchart_" + carId + ".draw(car_" + carId + ", options);");
                            writer.Flush();
                            tableRows = tableRows + "<tr style=\"width: 100%;\"><td>\r\n<div id=\"chart_div_" + carId + "\" style=\"width: 100%; height: 500px;\"></div>\r\n</td><td></td></tr>\r\n";
                        }
                        else
                        {
                            // This branch also writes a no-data row instead of a chart.
                            tableRows = tableRows + "<tr style=\"width: 100%;\"><td>\r\n" + this.setpagelang("Masina", this.index_limbaj) + " " + valuestr + " " + this.setpagelang("nu are date pe intervalul ales", this.index_limbaj) + "\r\n</td><td></td></tr>\r\n";
                        }
                    }
                    else
                    {
                        // Cars whose result is empty or too short get a no-data row instead of a
                        // chart.
                        tableRows = tableRows + "<tr style=\"width: 100%;\"><td>\r\n" + this.setpagelang("Masina", this.index_limbaj) + " " + valuestr + " " + this.setpagelang("nu are date pe intervalul ales", this.index_limbaj) + "\r\n</td><td></td></tr>\r\n";
                    }
                }
                // Closes drawChart, the script and the head, then writes the buffered body rows.
                writer.Write("\r\n}\r\n</script>\r\n</head>\r\n<body>\r\n");
                writer.Flush();
                writer.Write("<table border=\"1\" style=\"width: 100%;\">\r\n");
                writer.Flush();
                writer.Write(tableRows);
                writer.Flush();
                writer.Write("</table>\r\n</body>\r\n</html>");
                writer.Flush();
                writer.Close();
            }
            finally
            {
                // The finally releases the file even when a car's processing throws, in which case
                // the page is left incomplete and is not opened.
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
            // Process.Start is given the finished report path so it opens once all cars are
            // written.
            Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "regacc2.html");
        }

    }
}
