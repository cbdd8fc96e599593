/*
 * Two click handlers fill points_list and report on visits by the checked cars to the points of
 * the selected group, from points_from to points_to. The first reads per-day raport_stationari.txt
 * files and turns each stop near a group point into a row. It then attaches raport_io.txt events
 * for the checked sensors to those rows, writes one HTML table per car to temp/raportare.html, and
 * opens that file in a help window. The second scans each car's per-day position files, records
 * when the car enters and leaves each point's radius, adds the points no car listed, and warns
 * about days with no data file. In both handlers, points_list is both the display and the working
 * store between passes, and rap_sortMgr1 is set up with SortOrder.None before filling and with
 * SortOrder.Ascending afterwards.
 */
using System;
using System.Windows.Forms;
using MySQLDriverCS;
using System.IO;
using System.Drawing.Printing;


namespace SELNODEX
{
	public partial class point_groups_centrale : System.Windows.Forms.Form
	{
        /// <summary>
        /// Checks the group, the cars, the sensors and the range in turn, and shows a message for
        /// the first failure without changing the list. On success it makes three passes that share
        /// points_list: stops matched to points become rows, sensor events are appended to column 3
        /// of those rows, and the rows are rendered per car into HTML.
        /// </summary>
        private void xpButton46_Click(object sender, System.EventArgs e)
        {
            if (points_group.Text.Length < 1)
            {
                MessageBox.Show("There is no group of points selected!");
            }
            else
            {
                if (points_car.CheckedItems.Count < 1)
                {
                    MessageBox.Show("There is no car checked!");
                }
                else
                {
                    if (senzori.CheckedItems.Count < 1)
                    {
                        MessageBox.Show("There is no sensors checked!");
                    }
                    else
                    {
                        if (points_from.Value > points_to.Value)
                        {
                            MessageBox.Show("\"From\" must be before \"To\"");
                        }
                        else
                        {
                            Int32 carIndex;
                            points_list.Items.Clear();
                            // The list is cleared and given a sort manager with SortOrder.None
                            // while rows are added. The raport_io pass and the HTML pass both walk
                            // points_list by index.
                            rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                            string sensorList;
                            Int32 itemIndex;
                            string pointLine;
                            string reportLine;
                            StreamReader dayReader;
                            StreamReader pointsReader;
                            StreamWriter writer;
                            Double[] pointLatLon;
                            // sensorList starts and ends with a tab, so every checked name has a
                            // tab on both sides. The membership test later searches for "\t" +
                            // name + "\t". With Door1 and Door2 checked, the text is
                            // "\tDoor1\tDoor2\t", and a sensor named Door is not found in it.
                            sensorList = "\t";
                            itemIndex = 0;
                            while (itemIndex < senzori.Items.Count)
                            {
                                if (senzori.Items[itemIndex].Checked)
                                {
                                    // The sensor name is taken from the second column
                                    // (SubItems[1]) of each checked item, in list order. This
                                    // order also fixes the order of the HTML sensor columns.
                                    sensorList = sensorList + senzori.Items[itemIndex].SubItems[1].Text + "\t";
                                }
                                itemIndex++;
                            }
                            DateTime day;
                            day = points_from.Value;
                            // The loop compares midnight of the current day with points_to, while
                            // day keeps the time of day of points_from. For a range from 14:30 on
                            // day one to 09:00 on day two, day one and day two are processed.
                            // Midnight of day three is later than points_to, so the loop stops
                            // there.
                            while (System.DateTime.Parse(parinte.DateToStringMySQL(day) + " 00:00:00") <= points_to.Value)
                            {
                                // The folder path uses Year, Month and Day as plain integers
                                // without padding, so month 3 gives folder "3" and not "03". A day
                                // without the file is skipped without notice.
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
                                {
                                    dayReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
                                    while ((reportLine = dayReader.ReadLine()) != null)
                                    {
                                        string[] stopFields;
                                        stopFields = reportLine.Split('\t');
                                        // Each tab-separated stop line uses field 1 for the car,
                                        // fields 3 and 4 for the start and end times, fields 5 and
                                        // 6 for the position, and field 7 for a number compared
                                        // with point field 6. Fields 0 and 2 are only copied. The
                                        // times are joined to the current day's date, and a stop
                                        // is kept only when it lies wholly inside
                                        // points_from..points_to.
                                        if (System.DateTime.Parse(parinte.DateToStringMySQL(day) + " " + stopFields[3]) >= points_from.Value && System.DateTime.Parse(parinte.DateToStringMySQL(day) + " " + stopFields[4]) <= points_to.Value)
                                        {
                                            carIndex = 0;
                                            bool searching;
                                            searching = true;
                                            // searching becomes false on the first matching car,
                                            // so each stop is attributed to at most one checked
                                            // car.
                                            while ((carIndex < points_car.CheckedItems.Count) && searching)
                                            {
                                                // Car names are compared without hyphens and case,
                                                // so "AB-12-XYZ" matches "ab12xyz".
                                                if (stopFields[1].Replace("-", "").ToLower() == points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    Double minDistance;
                                                    string nearestPoint;
                                                    Boolean noPointMatched;
                                                    // The large start value lets the first point read
                                                    // become the nearest one. Its distance and id are
                                                    // kept only to label a stop that matches no point.
                                                    minDistance = 10000000;
                                                    nearestPoint = "";
                                                    searching = false;
                                                    noPointMatched = true;
                                                    // The group file is reopened and read in full for
                                                    // each matching stop.
                                                    pointsReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "central_points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
                                                    while ((pointLine = pointsReader.ReadLine()) != null)
                                                    {
                                                        string[] pointFields;
                                                        Double distance;
                                                        pointFields = pointLine.Split('\t');
                                                        // Point fields 3 and 4 and field 1 go to
                                                        // parinte.latlon_from_xy. The two-element result is
                                                        // then measured against stop fields 5 and 6 with
                                                        // parinte.dis_2p.
                                                        pointLatLon = parinte.latlon_from_xy(Double.Parse(pointFields[3]), Double.Parse(pointFields[4]), pointFields[1]);
                                                        distance = parinte.dis_2p(pointLatLon[0], pointLatLon[1], Double.Parse(stopFields[5]), Double.Parse(stopFields[6]));
                                                        if (distance < minDistance)
                                                        {
                                                            minDistance = distance;
                                                            nearestPoint = pointFields[0];
                                                        }
                                                        // A point matches when the distance is within its
                                                        // radius (point field 5) and its field 6 is not
                                                        // greater than stop field 7, both parsed as
                                                        // integers. One stop can match several points and
                                                        // then produces one row per point.
                                                        if ((distance <= Int32.Parse(pointFields[5])) && (Int32.Parse(pointFields[6]) <= Int32.Parse(stopFields[7])))
                                                        {
                                                            noPointMatched = false;
                                                            // Column 3 starts as the placeholder "1", which is
                                                            // shorter than three characters; the event pass and
                                                            // the HTML pass read that length as "no events yet".
                                                            // Column 4 packs car;stop0;stop2;start;end;stop7,
                                                            // and later passes split it on ';' and use indexes 0
                                                            // to 4.
                                                            points_list.Items.Add(new ListViewItem(new string[]{pointFields[0], pointFields[1], pointFields[2], "1", points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text + ";" + stopFields[0] + ";" + stopFields[2] + ";" + stopFields[3] + ";" + stopFields[4] + ";" + stopFields[7]}));
                                                        }
                                                    }
                                                    pointsReader.Close();
                                                    if (noPointMatched)
                                                    {
                                                        // A stop that matches no point still gets a row.
                                                        // Column 0 holds the rounded distance to the nearest
                                                        // point and that point's id, for example 1234.6 and
                                                        // P7 give "1235(P7)". Rounding a decimal gives ties
                                                        // to even, so 1234.5 gives 1234. Column 1 is "-", so
                                                        // the HTML pass leaves this row out.
                                                        points_list.Items.Add(new ListViewItem(new string[]{Math.Round((decimal) minDistance, 0).ToString() + "(" + nearestPoint + ")", "-", "-", "-", points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text + ";" + stopFields[0] + ";" + stopFields[2] + ";" + stopFields[3] + ";" + stopFields[4] + ";" + stopFields[7]}));
                                                    }
                                                }
                                                carIndex++;
                                            }
                                        }
                                    }
                                    dayReader.Close();
                                }
                                // The raport_io.txt pass runs after the stop pass for the same
                                // day, so events can only attach to rows that already exist,
                                // including rows from earlier days.
                                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt"))
                                {
                                    dayReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_io.txt");
                                    while ((reportLine = dayReader.ReadLine()) != null)
                                    {
                                        string[] ioFields;
                                        // Each io line uses field 0 for the stop key (compared
                                        // with packed field 1), field 1 for the car, field 2 for
                                        // the event time, field 3 for the sensor name, and field 4
                                        // for the state.
                                        ioFields = reportLine.Split('\t');
                                        // itemIndex is reused here as the row index. notFound
                                        // stops the scan at the first row that matches, so an
                                        // event is attached to one row at most.
                                        itemIndex = 0;
                                        bool notFound;
                                        notFound = true;
                                        while ((itemIndex < points_list.Items.Count) && notFound)
                                        {
                                            string[] visitFields;
                                            visitFields = points_list.Items[itemIndex].SubItems[4].Text.Split(';');
                                            // An event matches a row when the stop key is the
                                            // same, the car is the same apart from hyphens and
                                            // case, the event time in seconds lies inclusively
                                            // between the visit start and end, and the sensor is
                                            // among the checked ones.
                                            if ((ioFields[0] == visitFields[1]) && (ioFields[1].Replace("-", "").ToLower() == visitFields[0].Replace("-", "").ToLower()) && (parinte.TimeToSeconds(ioFields[2]) >= parinte.TimeToSeconds(visitFields[3])) && (parinte.TimeToSeconds(ioFields[2]) <= parinte.TimeToSeconds(visitFields[4])) && (sensorList.IndexOf("\t" + ioFields[3] + "\t") >= 0))
                                            {
                                                notFound = false;
                                                // A length under three means column 3 still holds
                                                // the "1" or "-" placeholder, so the first event
                                                // replaces it. Later events are appended after ';'
                                                // as time,sensor,state in file order, for example
                                                // "08:10:00,Door1,deschis;08:40:00,Door1,x".
                                                if (points_list.Items[itemIndex].SubItems[3].Text.Length < 3)
                                                {
                                                    points_list.Items[itemIndex].SubItems[3].Text = ioFields[2] + "," + ioFields[3] + "," + ioFields[4];
                                                }
                                                else
                                                {
                                                    points_list.Items[itemIndex].SubItems[3].Text = points_list.Items[itemIndex].SubItems[3].Text + ";" + ioFields[2] + "," + ioFields[3] + "," + ioFields[4];
                                                }
                                            }
                                            itemIndex++;
                                        }
                                    }
                                    dayReader.Close();
                                }
                                day = day.AddDays(1);
                            }
                            // File.CreateText creates or overwrites temp/raportare.html under the
                            // current directory. The writer is flushed after every write.
                            writer = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html");
                            try
                            {
                                writer.Write("<html><head><title>" + setpagelang("Raport senzori", index_limbaj) + "</title></head><body>");
                                writer.Flush();
                                Int32 carNumber;
                                string[] sensorNames;
                                carNumber = 0;
                                string[] sensorEvents;
                                // Trimming the outer tabs and splitting turns "\tDoor1\tDoor2\t"
                                // into ["Door1","Door2"]. This gives one column per checked
                                // sensor, used for both the header cells and the body cells.
                                sensorNames = sensorList.Trim('\t').Split('\t');
                                // Each checked car gets its own heading and table. Each table
                                // repeats the same range and sensor columns.
                                while (carNumber < points_car.CheckedItems.Count)
                                {
                                    string[] header;
                                    header = new string[]{"<br><br><center>", points_car.CheckedItems[carNumber].SubItems[0].Text, "<br>", points_from.Value.ToShortDateString(), " ", points_from.Value.ToShortTimeString(), "<->", points_to.Value.ToShortDateString(), " ", points_to.Value.ToShortTimeString(), "</center><br><br>"
                                                               , "<table alingn='center' border='1'><tr><td>",
                                                               setpagelang("Obiectiv", index_limbaj) , "</td><td>",
                                                               setpagelang("Adresa", index_limbaj) , "</td><td>" ,
                                                               setpagelang("Interval vizita", index_limbaj), "<br>" ,
                                                               setpagelang("Durata", index_limbaj), "</td>" };
                                    writer.Write(string.Concat(header));
                                    writer.Flush();
                                    Int32 columnIndex;
                                    columnIndex = 0;
                                    while (columnIndex < sensorNames.Length)
                                    {
                                        writer.Write("<td>" + sensorNames[columnIndex] + "</td>");
                                        writer.Flush();
                                        columnIndex++;
                                    }
                                    writer.Write("</tr>");
                                    writer.Flush();
                                    itemIndex = 0;
                                    while (itemIndex < points_list.Items.Count)
                                    {
                                        string[] visitFields;
                                        visitFields = points_list.Items[itemIndex].SubItems[4].Text.Split(';');
                                        // Only rows of this car, compared without hyphens and
                                        // case, are written. Rows whose column 1 is "-" (stops
                                        // that matched no point) are left out.
                                        if ((visitFields[0].Replace("-", "").ToLower() == points_car.CheckedItems[carNumber].SubItems[0].Text.Replace("-", "").ToLower()) && (points_list.Items[itemIndex].SubItems[1].Text != "-"))
                                        {
                                            string[] row;
                                            // The row shows the point id, point fields 1 and 2 on
                                            // two lines, the visit start<->end, and packed stop
                                            // field 2 below it.
                                            row = new string[]{"<tr><td>", points_list.Items[itemIndex].SubItems[0].Text, "</td><td>"
                                                                     , points_list.Items[itemIndex].SubItems[1].Text, 
                                                                     "<br>", points_list.Items[itemIndex].SubItems[2].Text, 
                                                                     "</td><td>", visitFields[3], "<->", visitFields[4], "<br>"
                                                                     , visitFields[2], "</td>"};
                                            writer.Write(string.Concat(row));
                                            writer.Flush();
                                            // A length over two means at least one event replaced
                                            // the placeholder. Otherwise every sensor cell gets a
                                            // dash.
                                            if (points_list.Items[itemIndex].SubItems[3].Text.Length > 2)
                                            {
                                                string[] events;
                                                events = points_list.Items[itemIndex].SubItems[3].Text.Split(';');
                                                Int32 sensorIndex;
                                                sensorIndex = 0;
                                                while (sensorIndex < sensorNames.Length)
                                                {
                                                    string sensorEventsText;
                                                    sensorEventsText = "";
                                                    Int32 eventIndex;
                                                    eventIndex = 0;
                                                    // The events for the current sensor are gathered in
                                                    // the order they were attached, as "time,state"
                                                    // entries separated by tabs.
                                                    while (eventIndex < events.Length)
                                                    {
                                                        string[] eventFields;
                                                        eventFields = events[eventIndex].Split(',');
                                                        if (eventFields[1] == sensorNames[sensorIndex])
                                                        {
                                                            sensorEventsText = sensorEventsText + eventFields[0] + "," + eventFields[2] + "\t";
                                                        }
                                                        eventIndex++;
                                                    }
                                                    if (sensorEventsText.Length > 0)
                                                    {
                                                        // This step splits the visit into closed and open
                                                        // seconds for one sensor. Before the first event,
                                                        // the sensor counts as being in the opposite state
                                                        // of that event. Each gap between events counts for
                                                        // the state of the earlier event, and the time after
                                                        // the last event up to the visit end counts for the
                                                        // last state. The state is compared with "deschis"
                                                        // regardless of case.
                                                        sensorEvents = sensorEventsText.Trim('\t').Split('\t');
                                                        Int32 closedSeconds;
                                                        Int32 openSeconds;
                                                        Int32 lastTime;
                                                        closedSeconds = 0;
                                                        openSeconds = 0;
                                                        string[] stateFields;
                                                        stateFields = sensorEvents[0].Split(',');
                                                        lastTime = parinte.TimeToSeconds(stateFields[0]);
                                                        string lastState;
                                                        lastState = stateFields[1];
                                                        // Worked example: visit 08:00–09:00, with events at
                                                        // 08:10 deschis and 08:40 in another state. Closed
                                                        // gets 600 s (08:00–08:10), open gets 1800 s
                                                        // (08:10–08:40), and closed gets another 1200 s
                                                        // (08:40–09:00), so each total is 1800 s. Because
                                                        // attached events lie inside the visit, the two
                                                        // totals add up to the visit length.
                                                        if (lastState.ToLower() == "deschis")
                                                        {
                                                            closedSeconds = lastTime - parinte.TimeToSeconds(visitFields[3]);
                                                        }
                                                        else
                                                        {
                                                            openSeconds = lastTime - parinte.TimeToSeconds(visitFields[3]);
                                                        }
                                                        eventIndex = 1;
                                                        while (eventIndex < sensorEvents.Length)
                                                        {
                                                            stateFields = sensorEvents[eventIndex].Split(',');
                                                            if (lastState.ToLower() == "deschis")
                                                            {
                                                                openSeconds += parinte.TimeToSeconds(stateFields[0]) - lastTime;
                                                            }
                                                            else
                                                            {
                                                                closedSeconds += parinte.TimeToSeconds(stateFields[0]) - lastTime;
                                                            }
                                                            lastTime = parinte.TimeToSeconds(stateFields[0]);
                                                            lastState = stateFields[1];
                                                            eventIndex++;
                                                        }
                                                        if (lastState.ToLower() == "deschis")
                                                        {
                                                            openSeconds += parinte.TimeToSeconds(visitFields[4]) - lastTime;
                                                        }
                                                        else
                                                        {
                                                            closedSeconds += parinte.TimeToSeconds(visitFields[4]) - lastTime;
                                                        }
                                                        // The cell lists the sensor's events one per line,
                                                        // with the comma shown as " - ". It then adds both
                                                        // totals formatted by parinte.SecondsToTime under
                                                        // labels from setpagelang.
                                                        writer.Write("<td>" + sensorEventsText.Replace("\t", "<br>").Replace(",", " - ") + setpagelang("Inchis", index_limbaj) + ": " + parinte.SecondsToTime(closedSeconds) + "<br>" + setpagelang("Deschis", index_limbaj) + ": " + parinte.SecondsToTime(openSeconds) + "</td>");
                                                        writer.Flush();
                                                    }
                                                    else
                                                    {
                                                        // A sensor without events on this row gets a dash,
                                                        // so the cells stay aligned with the header columns.
                                                        writer.Write("<td>-</td>");
                                                        writer.Flush();
                                                    }
                                                    sensorIndex++;
                                                }
                                            }
                                            else
                                            {
                                                // A row without any events gets one dash per sensor
                                                // column, for the same alignment.
                                                columnIndex = 0;
                                                while (columnIndex < sensorNames.Length)
                                                {
                                                    writer.Write("<td>-</td>");
                                                    writer.Flush();
                                                    columnIndex++;
                                                }
                                            }
                                            writer.Write("</tr>");
                                            writer.Flush();
                                        }
                                        itemIndex++;
                                    }
                                    writer.Write("</table>");
                                    writer.Flush();
                                    carNumber++;
                                }
                                writer.Write("</body></html>");
                                writer.Flush();
                            }
                            finally
                            {
                                // The finally block disposes the writer even when a write throws,
                                // so the file handle is released before the report is opened.
                                if (writer != null)
                                    ((IDisposable)writer).Dispose();
                            }
                            // After filling, a new sort manager with SortOrder.Ascending is
                            // attached to the list.
                            rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
                            
                            string reportPath;
                            reportPath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raportare.html";
                            help reportWindow;
                            // The generated file is shown in a help window, with its xpButton1 and
                            // xpButton2 hidden.
                            reportWindow = new help(reportPath, null, null);
                            reportWindow.xpButton1.Visible = false;
                            reportWindow.xpButton2.Visible = false;
                            reportWindow.Show();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the sensor report, this handler does not require any checked sensor. It loops
        /// over each checked car, then each point of the group, then each day, and keeps the
        /// inside/outside state for the point across day boundaries.
        /// </summary>
        private void points_print_Click(object sender, System.EventArgs e)
        {
            if (points_group.Text.Length < 1)
            {
                MessageBox.Show("There is no group of points selected!");
            }
            else
            {
                if (points_car.CheckedItems.Count < 1)
                {
                    MessageBox.Show("There is no car checked!");
                }
                else
                {
                    if (points_from.Value > points_to.Value)
                    {
                        MessageBox.Show("\"From\" must be before \"To\"");
                    }
                    else
                    {
                        points_list.Items.Clear();
                        rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                        int carIndex;
                        Double minDistance;
                        Boolean outside;
                        string arrivalTime, nearestTime;
                        Boolean neverInside;
                        string visits;
                        string missingBackups;
                        DateTime day;
                        StreamReader pointsReader;
                        string pointLine;
                        string[] pointFields;
                        Int32 radius;
                        Double[] pointLatLon;
                        StreamReader dataReader;
                        string dataLine;
                        string[] dataFields;
                        Double distance;
                        StreamReader groupReader;
                        string groupLine;
                        bool notListed;
                        int itemIndex;
                        carIndex = 0;
                        minDistance = 1000000;
                        outside = true;
                        arrivalTime = "";
                        nearestTime = "";
                        neverInside = true;
                        visits = "";
                        // missingBackups collects a "car<TAB>date" line for each day that has no
                        // data file. The warning at the end appears only when the text, with outer
                        // newlines trimmed, is longer than six characters.
                        missingBackups = "\n";
                        while (carIndex < points_car.CheckedItems.Count)
                        {
                            // The group file is reopened for each car. The state for one point is
                            // reset at the start of each point line, but not between days, so a
                            // visit can start on one day and end on the next.
                            pointsReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "central_points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
                            while ((pointLine = pointsReader.ReadLine()) != null)
                            {
                                minDistance = 1000000;
                                outside = true;
                                arrivalTime = "";
                                neverInside = true;
                                pointFields = pointLine.Split('\t');
                                // The radius is point field 5. It serves as the inside test, and
                                // twice its value is the limit for recording a near miss.
                                radius = int.Parse(pointFields[5]);
                                pointLatLon = parinte.latlon_from_xy(Double.Parse(pointFields[3]), Double.Parse(pointFields[4]), pointFields[1]);
                                visits = "";
                                day = points_from.Value;
                                while (DateTime.Parse(parinte.DateToStringMySQL(day) + " 00:00:00") <= points_to.Value)
                                {
                                    // The data file name is the car name without hyphens, in lower
                                    // case: "AB-12-XYZ" gives "ab12xyz.txt" in the day's
                                    // date/Year/Month/Day folder.
                                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text.Replace("-", "").ToLower() + ".txt"))
                                    {
                                        dataReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + day.Year.ToString() + Path.DirectorySeparatorChar + day.Month.ToString() + Path.DirectorySeparatorChar + day.Day.ToString() + Path.DirectorySeparatorChar + points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text.Replace("-", "").ToLower() + ".txt");
                                        while ((dataLine = dataReader.ReadLine()) != null)
                                        {
                                            dataFields = dataLine.Split('\t');
                                            // Data field 1 is the time of day and is joined to the
                                            // current date. Fields 2 and 3 are converted with
                                            // parinte.ll_s and measured against the point. Samples
                                            // outside points_from..points_to are ignored.
                                            if (DateTime.Parse(parinte.DateToStringMySQL(day) + " " + dataFields[1]) >= points_from.Value && DateTime.Parse(parinte.DateToStringMySQL(day) + " " + dataFields[1]) <= points_to.Value)
                                            {
                                                distance = parinte.dis_2p(pointLatLon[0], pointLatLon[1], parinte.ll_s(dataFields[2]), parinte.ll_s(dataFields[3]));
                                                // Moving from outside to inside records arrivalTime
                                                // and marks the point as entered. Further samples
                                                // inside change nothing.
                                                if (distance <= radius)
                                                {
                                                    if (outside)
                                                    {
                                                        arrivalTime = parinte.DateToStringMySQL(day) + " " + dataFields[1];
                                                        neverInside = false;
                                                        outside = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // Until the car has been inside once, samples within
                                                    // twice the radius update the closest approach and
                                                    // its time. With a radius of 100, a sample at 150
                                                    // counts and a sample at 250 does not.
                                                    if (neverInside && distance < (2 * radius) && distance < minDistance)
                                                    {
                                                        minDistance = Math.Min(minDistance, distance);
                                                        nearestTime = parinte.DateToStringMySQL(day) + " " + dataFields[1];
                                                    }
                                                    // Moving from inside to outside closes a visit at
                                                    // the first sample outside. The visit is appended as
                                                    // "arrival<->departure", with "~" between visits.
                                                    // Samples inside at 10:00 and 10:05 and outside at
                                                    // 10:20 give "...10:00<->...10:20".
                                                    if (!outside)
                                                    {
                                                        visits = visits + ((visits.Length > 0) ? "~" : "") + arrivalTime + "<->" + parinte.DateToStringMySQL(day) + " " + dataFields[1];
                                                        outside = true;
                                                    }
                                                }
                                            }
                                        }
                                        dataReader.Close();
                                    }
                                    else
                                    {
                                        // Because this runs inside the point loop, a missing day
                                        // is added once for each point of the group.
                                        missingBackups = missingBackups + points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text + "\t" + parinte.DateToString(day) + "\n";
                                    }
                                    day = day.AddDays(1);
                                }
                                // A point never entered is listed only if a near miss was
                                // recorded. For example, 147.6 with a radius of 100 gives
                                // "148m(100)/" followed by the time of that sample. A point that
                                // was never within twice the radius gets no row here.
                                if (neverInside)
                                {
                                    if (minDistance < 1000000)
                                    {
                                        points_list.Items.Add(new ListViewItem(new string[] { pointFields[0], pointFields[1], pointFields[2], points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text, Math.Round(minDistance).ToString() + "m(" + radius.ToString() + ")/" + nearestTime }));
                                    }
                                }
                                else
                                {
                                    if (!outside)
                                    {
                                        // A visit still open after the last sample is closed with
                                        // the text that parinte.DateToStringMySQL returns for
                                        // points_to, with no time of day joined to it.
                                        visits = visits + ((visits.Length > 0) ? "~" : "") + arrivalTime + "<->" + parinte.DateToStringMySQL(points_to.Value);
                                    }
                                    points_list.Items.Add(new ListViewItem(new string[] { pointFields[0], pointFields[1], pointFields[2], points_car.Items[points_car.CheckedIndices[carIndex]].SubItems[0].Text, visits }));
                                }
                            }
                            pointsReader.Close();
                            carIndex = carIndex + 1;
                        }

                        // A second read of the group file adds a NEVIZITAT row for every point
                        // whose id is in no row's column 0. A point listed for any car counts as
                        // visited for this check.
                        groupReader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "points" + Path.DirectorySeparatorChar + "central_points" + Path.DirectorySeparatorChar + points_group.Text + ".txt");
                        while ((groupLine = groupReader.ReadLine()) != null)
                        {
                            pointFields = groupLine.Split('\t');
                            notListed = true;
                            itemIndex = 0;
                            while (itemIndex < points_list.Items.Count)
                            {
                                if (points_list.Items[itemIndex].SubItems[0].Text == pointFields[0])
                                {
                                    notListed = false;
                                    break;
                                }
                                itemIndex = itemIndex + 1;
                            }
                            if (notListed)
                            {
                                points_list.Items.Add(new ListViewItem(new string[] { pointFields[0], pointFields[1], pointFields[2], "NEVIZITAT", "-" }));
                            }
                        }
                        groupReader.Close();
                        // The sort manager is replaced with one set to SortOrder.Ascending after
                        // all rows, including the NEVIZITAT ones, have been added.
                        rap_sortMgr1 = new ListViewSortManager(points_list, new System.Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
                        if (missingBackups.Trim('\n').Length > 6)
                        {
                            MessageBox.Show("Nu aveti back-up-ul facut pentru:\n" + missingBackups);
                        }
                    }
                }
            }
        }
    }
}
