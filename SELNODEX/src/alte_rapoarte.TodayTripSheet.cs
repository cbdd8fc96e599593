/*
 * Builds two HTML reports for the cars checked in points_car2. The first handler takes every pair
 * of checked cars and reads each day's stored stop file. It clips both cars' stops to the From/To
 * window and writes a row wherever their stops overlap by more than 30 seconds within the nucol
 * distance, then shows the page in a Form_ie window. The second handler downloads today's event
 * table for each car from parinte.server and folds movement events into legs between accepted
 * stops. It buffers each car's rows so a stop's duration can be filled in once the next departure
 * is known, then opens the page with the system's default program. Both handlers rely on parinte
 * helpers for time conversion, the distance between two points (dis_2p) and address lookup
 * (getadresa).
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using Joaqs.UI;

namespace SELNODEX
{
    public partial class alte_rapoarte : System.Windows.Forms.Form
    {
        /// <summary>
        /// Needs at least two checked cars and From not after To; otherwise it only shows a
        /// message. The work is nested: car pair, then day, then every stop of one car against
        /// every stop of the other. With n cars and d days, each day file is read n(n-1)/2 times.
        /// </summary>
        private void xpButton51_Click(object sender, System.EventArgs e)
        {
            if (points_car2.CheckedItems.Count < 2)
            {
                MessageBox.Show("Must be at least 2 car checked!");
            }
            else
            {
                if (points_from.Value > points_to.Value)
                {
                    MessageBox.Show("\"From\" must be before \"To\"");
                }
                else
                {
                    //cautam stationari apropiate intre masini

                    string[] sir = null;

                    // firstdate is the day being scanned. seconddate and minseconddate hold a
                    // stop's start and end after clipping to the From/To window.
                    DateTime firstdate = new DateTime();
                    DateTime seconddate = new DateTime();
                    DateTime minseconddate = new DateTime();

                    // diff1 and diff2 are the overlap start and end of two stops, in seconds of
                    // the day. dist1 is the distance between the two stop points.
                    int diff1 = 0;
                    int diff2 = 0;
                    double dist1 = 0;


                    // Starts as a single newline; each pass over a day without a stop file appends
                    // that day's date and a newline.
                    string zilelipsa = "\n";
                    StreamReader objReader = null;
                    string sLine = null;

                    // CreateText replaces any earlier coliziuni.html; the temp folder under the
                    // current directory must already exist, or the call throws.
                    StreamWriter objWriter = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coliziuni.html");
                    try
                    {
                        // Table columns are car 1, car 2, from, to, duration, distance, address
                        // and map link.
                        objWriter.Write(@"<html>
<head>
<title>" + this.setpagelang("Stationari apropiate", index_limbaj) + @"</title>
</head>
<body><center><b>Raport stationari apropiate<br>" + parinte.DateTimeToStringMySQL(points_from.Value) + @" <-> " + parinte.DateTimeToStringMySQL(points_to.Value) + @"</b><br></center><table border='1'><tr><td align='center'>Masina 1</td><td align='center'>Masina 2</td><td align='center'>De la</td><td align='center'>Pana la</td><td align='center'>Durata</td><td align='center'>Distanta(m)</td><td align='center'>Adresa</td><td align='center'>Harta</td></tr>");
                        objWriter.Flush();

                        // i1 starts at i0 + 1, so each unordered pair is compared once and no car
                        // is paired with itself. With cars A, B and C the pairs are A-B, A-C and
                        // B-C.
                        for (int i0 = 0; i0 < points_car2.CheckedItems.Count; i0++)
                        {
                            for (int i1 = i0 + 1; i1 < points_car2.CheckedItems.Count; i1++)
                            {

                                //"from to"
                                firstdate = points_from.Value;
                                // Compares midnight of firstdate with To, so the last day is still
                                // scanned when To falls later in that day. firstdate starts at the
                                // exact From moment and moves on in 24-hour steps; only its date
                                // parts build the file path.
                                while (DateTime.Parse(parinte.DateToStringMySQL(firstdate) + " 00:00:00") <=  points_to.Value)
                                {

                                    // Day files are stored under
                                    // conflicte/zile/year/month/day/temp, with month and day not
                                    // zero-padded.
                                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"conflicte" + Path.DirectorySeparatorChar + @"zile" + Path.DirectorySeparatorChar + firstdate.Year.ToString() + Path.DirectorySeparatorChar + firstdate.Month.ToString() + Path.DirectorySeparatorChar + firstdate.Day.ToString() + Path.DirectorySeparatorChar + @"temp" + Path.DirectorySeparatorChar + @"raport_stationari.txt"))
                                    {
                                        // The two list views are scratch buffers, rebuilt for each
                                        // day and pair: col1 collects stops of car i0 and col2
                                        // stops of car i1.
                                        col1.Items.Clear();
                                        col2.Items.Clear();

                                        // The sort managers are rebuilt with no sort order before
                                        // the lists are filled, and with ascending order on the
                                        // first column afterwards.
                                        rap_sortMgr_col1 = new ListViewSortManager(col1, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);
                                        rap_sortMgr_col2 = new ListViewSortManager(col2, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.None);

                                        objReader = new StreamReader(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + @"conflicte" + Path.DirectorySeparatorChar + @"zile" + Path.DirectorySeparatorChar + firstdate.Year.ToString() + Path.DirectorySeparatorChar + firstdate.Month.ToString() + Path.DirectorySeparatorChar + firstdate.Day.ToString() + Path.DirectorySeparatorChar + @"temp" + Path.DirectorySeparatorChar + @"raport_stationari.txt");

                                        sLine = null;
                                        // Each line is tab-separated. Field 1 is the car name,
                                        // fields 3 and 4 are the start and end time of day, and
                                        // fields 5 and 6 are the two coordinates.
                                        while ((sLine = objReader.ReadLine()) != null)
                                        {
                                            sir = sLine.Split('\t');
                                            // A stop that runs to the end of the day is stored as
                                            // 24:00:00, which is not a valid time of day. It is
                                            // mapped to 23:59:59 so the parse stays on the same
                                            // date.
                                            sir[4] = sir[4].Replace("24:00:00", "23:59:59");

                                            //de la limita de inceput, pana la ceva
                                            seconddate = parinte.maxtime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(firstdate) + " " + sir[3]), points_from.Value);
                                            minseconddate = parinte.mintime(parinte.StringMySQLToDateTime(parinte.DateToStringMySQL(firstdate) + " " + sir[4]), points_to.Value);
                                            // Keeps only stops that still have a positive length
                                            // after clipping. A stop wholly outside the window
                                            // ends up with its start at or after its end.
                                            if (seconddate < minseconddate)
                                            {
                                                // Car names are compared with dashes removed and in
                                                // lower case, so "X-1-Y" matches "x1y". Lines for
                                                // any other car are skipped.
                                                if (sir[1].Replace("-", "").ToLower() == points_car2.CheckedItems[i0].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    col1.Items.Add(new ListViewItem(new string[] { parinte.TimeToStringMySQL(seconddate), parinte.TimeToStringMySQL(minseconddate), sir[5], sir[6] }));
                                                }
                                                else if (sir[1].Replace("-", "").ToLower() == points_car2.CheckedItems[i1].SubItems[0].Text.Replace("-", "").ToLower())
                                                {
                                                    col2.Items.Add(new ListViewItem(new string[] { parinte.TimeToStringMySQL(seconddate), parinte.TimeToStringMySQL(minseconddate), sir[5], sir[6] }));
                                                }
                                            }
                                        }
                                        objReader.Close();
                                        objReader.Dispose();

                                        rap_sortMgr_col1 = new ListViewSortManager(col1, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);
                                        rap_sortMgr_col2 = new ListViewSortManager(col2, new Type[] { typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort), typeof(ListViewTextSort) }, 0, SortOrder.Ascending);

                                        // Every clipped stop of car 1 is compared with every
                                        // clipped stop of car 2 for the same day.
                                        for (int i = 0; i < col1.Items.Count; i++)
                                        {
                                            for (int j = 0; j < col2.Items.Count; j++)
                                            {

                                                // Overlap of the two intervals: the later start and
                                                // (next line) the earlier end. For example,
                                                // 10:00–10:20 (36000–37200) and 10:15–10:40
                                                // (36900–38400) give 36900 and 37200, a 300-second
                                                // overlap.
                                                diff1 = Math.Max(parinte.TimeToSeconds(col1.Items[i].SubItems[0].Text), parinte.TimeToSeconds(col2.Items[j].SubItems[0].Text));
                                                diff2 = Math.Min(parinte.TimeToSeconds(col1.Items[i].SubItems[1].Text), parinte.TimeToSeconds(col2.Items[j].SubItems[1].Text));
                                                // Coordinates are parsed back from the list-view
                                                // text using the current culture.
                                                dist1 = parinte.dis_2p(double.Parse(col1.Items[i].SubItems[2].Text), double.Parse(col1.Items[i].SubItems[3].Text), double.Parse(col2.Items[j].SubItems[2].Text), double.Parse(col2.Items[j].SubItems[3].Text));

                                                // A row is written only when the overlap exceeds 30
                                                // seconds and the points are closer than the nucol
                                                // value. The 300-second example passes. Disjoint
                                                // intervals fail, because diff1 + 30 is then not
                                                // below diff2.
                                                if (diff1 + 30 < diff2 && dist1 < (double)(double)nucol.Value)
                                                {
                                                    // The address is looked up at car 1's point only.
                                                    // sir is reused here to hold the returned address
                                                    // parts 0, 1, 2 and 4.
                                                    sir = parinte.getadresa(double.Parse(col1.Items[i].SubItems[2].Text), "N", double.Parse(col1.Items[i].SubItems[3].Text), "E");

                                                    // The from and to cells are the day plus the overlap
                                                    // bounds, and the duration is diff2 − diff1. The
                                                    // address cell lists non-empty parts 0–2, then part
                                                    // 4, or "-" when parts 0, 1, 2 and 4 are all empty.
                                                    // The map link carries both car names and each
                                                    // coordinate divided by 3600.
                                                    objWriter.Write(@"<tr><td><b>" + WebUtility.HtmlEncode(points_car2.CheckedItems[i0].SubItems[0].Text) + @"</b></td><td><b>" + WebUtility.HtmlEncode(points_car2.CheckedItems[i1].SubItems[0].Text) + "</b></td><td>" + parinte.DateToStringMySQL(firstdate) + " " + parinte.SecondsToTime(diff1) + @"</td><td>" + parinte.DateToStringMySQL(firstdate) + " " + parinte.SecondsToTime(diff2) + @"</td><td align='right'>" + parinte.SecondsToHMS((diff2 - diff1)) + @"</td><td align='right'>" + Math.Round(dist1) + "</td><td align='right'>" + (sir[0].Length > 0 ? WebUtility.HtmlEncode(sir[0]) + "<br>" : "") + (sir[1].Length > 0 ? WebUtility.HtmlEncode(sir[1]) + "<br>" : "") + (sir[2].Length > 0 ? WebUtility.HtmlEncode(sir[2]) + "<br>" : "") + ((sir[0] + sir[1] + sir[2] + sir[4]).Length > 0 ? WebUtility.HtmlEncode(sir[4]) : "-") + "</td><td><a href=\"http://www.fleet-demo.example/demo/putpoz.php?cars=" + WebUtility.HtmlEncode(points_car2.CheckedItems[i0].SubItems[0].Text) + "~~" + (double.Parse(col1.Items[i].SubItems[2].Text) / 3600).ToString() + "~" + (double.Parse(col1.Items[i].SubItems[3].Text) / 3600).ToString() + ";" + WebUtility.HtmlEncode(points_car2.CheckedItems[i1].SubItems[0].Text) + "~~" + (double.Parse(col2.Items[j].SubItems[2].Text) / 3600).ToString() + "~" + (double.Parse(col2.Items[j].SubItems[3].Text) / 3600).ToString() + "\" target=\"_blank\">View on map</a></td></tr>");
                                                    objWriter.Flush();

                                                }
                                            }
                                        }
                                    }
                                    else 
                                    {
                                        // Added once for every pair that meets the missing day, so
                                        // with several pairs the same date can repeat.
                                        zilelipsa = zilelipsa + parinte.DateToString(firstdate) + "\n";
                                    }

                                    // Moves to the next day; the while test ends the scan after
                                    // the day of To.
                                    firstdate = firstdate.AddDays(1);

                                }                                
                            }
                        }

                        objWriter.Write(@"</table><br><br>");
                        objWriter.Flush();
                        // The list starts as one newline, so it is printed only once added dates
                        // push it past ten characters. Newlines become ", ", so "\nD1\nD2\n"
                        // prints as ", D1, D2, ".
                        objWriter.Write((zilelipsa.Length>10?"Zile lipsa:"+zilelipsa.Replace("\n",", "):"")+ @"</body></html>");
                        objWriter.Flush();

                        objWriter.Close();
                        objWriter.Dispose();
                    }
                    finally
                    {
                        // Disposes the writer even when building the report throws; after a normal
                        // run it has already been closed.
                        if (objWriter != null) ((IDisposable)objWriter).Dispose();

                    }

                    //SE AFISEAZA:
                    Form_ie strfi = new Form_ie(parinte, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "coliziuni.html");

                    //se umple obiectul de raport efectiv

                    strfi.pozs.Items.Clear();

                    // The viewer's pozs list gets columns 1, 2 and 8 of each row in points_list.
                    for (int i = 0; i < points_list.Items.Count; i++)
                    {
                        strfi.pozs.Items.Add(new ListViewItem(new string[] { points_list.Items[i].SubItems[1].Text, points_list.Items[i].SubItems[2].Text, points_list.Items[i].SubItems[8].Text }));
                    }


                    // Hides these viewer controls before the report is shown non-modally.
                    strfi.inputTextBox1.Visible = false;
                    strfi.inputTextBox2.Visible = false;
                    strfi.nms.Visible = false;
                    strfi.button1.Visible = false;
                    strfi.xpButton1.Visible = false;
                    strfi.Show();
                }
            }
        }

        /// <summary>
        /// Needs at least one checked car. For each car, today's events are downloaded and turned
        /// into legs between stops. The car's table is written completely before the next car
        /// starts.
        /// </summary>
        private void xpButton52_Click(object sender, System.EventArgs e)
        {
            if (points_car2.CheckedItems.Count < 1)
            {
                MessageBox.Show("Must be at least one car checked!");
            }            
            else
            {

                // ztmp buffers one car's rows so that a row's stop-duration cell can be patched
                // after the row is built. It holds at most 1000 rows per car, and ztmplen counts
                // the slots in use.
                string[] ztmp = new string[1000];
                int ztmplen = 0;

                // adr is the departure address of the leg being built. It is "" before any event,
                // "-" when a non-stop event came before the first stop, and otherwise the last
                // accepted stop's address as HTML.
                string adr = "";
                string harta = "";
                string sir3 = "";
                // dist_ts, timp_deplasare and viteza accumulate the current leg's distance, moving
                // seconds and top speed. dist_gp is the running total over the legs already
                // written.
                double dist_ts = 0;
                double dist_gp = 0;
                string[] sir = null;
                // -1000000 in last_x marks "no stop seen yet". After the first stop, last_x and
                // last_y hold the last accepted stop's coordinates.
                double last_x = -1000000;
                double last_y = -1000000;
                double viteza = 0;

                double timp_oprire = 0;
                double timp_deplasare = 0;

                // sir2 is the end (departure) and sir3 the start (arrival) of the last accepted
                // stop, as MySQL date-time text once a stop has been seen.
                string sir2 = "";

                string[] sir_adr = null;
                // kmx keeps the five address parts of the last accepted stop for the same-place
                // test.
                string[] kmx = new string[5];

                // Set again for each later stop; it stays true only if the stop passes every
                // filter and becomes a new trip point.
                bool cu_tmp_stationare = false;

                WebClient Client = new System.Net.WebClient();


                StreamWriter objWriter = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "fp_ziuacurenta.html");
                try
                {
                    // A mouse-down on a table cell, or on an element inside one, sends "PO;" plus
                    // the cell index and the texts of cells 0, 2, 1 and 3 of that row to the host
                    // through window.external.PopulateWindow.
                    objWriter.Write(@"<html>
<head>
<link rel=""stylesheet"" href=""http://www.fleet-demo.example/demo/Scripts/table.css"" type=""text/css""/>
<title>" + this.setpagelang("Foaie de parcurs", index_limbaj) + @"</title>
<meta http-equiv='Content-Type' content='text/html;charset=iso-8859-2'>
	<script language=""JavaScript"" id=""clientEventHandlersJS"">
		<!--
		function callHostUI(sectionName)
		{
			window.external.PopulateWindow(sectionName);
		}
		-->
	</script>
</head>
<body onmousedown=""event.srcElement.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.children(0).innerText+';'+event.srcElement.parentNode.children(2).innerText+';'+event.srcElement.parentNode.children(1).innerText+';'+event.srcElement.parentNode.children(3).innerText):event.srcElement.parentNode.tagName=='TD'?callHostUI('PO;'+event.srcElement.cellIndex+';'+event.srcElement.parentNode.parentNode.children(0).innerText+';'+event.srcElement.parentNode.parentNode.children(2).innerText+';'+event.srcElement.parentNode.parentNode.children(1).innerText+';'+event.srcElement.parentNode.parentNode.children(3).innerText):{}"">");
                    objWriter.Flush();

                    for (int i0 = 0; i0 < points_car2.CheckedItems.Count; i0++)
                    {

                        ztmp = new string[1000];
                        ztmplen = 0;

                        // Each row has eleven columns. The stop-duration column is first written
                        // as the placeholder SSS and replaced later.
                        objWriter.Write(@"<font color='red' size=4><b>" + WebUtility.HtmlEncode(points_car2.CheckedItems[i0].SubItems[0].Text) + @"</b></font><br><div class=""TF1""><table><tr><td>Moment pornire</td><td>Adresa pornire</td><td>Distanta parcursa</td><td>Durata deplasare</td><td>Viteza medie</td><td>Viteza maxima</td><td>Consum estimat</td><td>Moment sosire</td><td>Adresa sosire</td><td>Durata stationare</td><td>Distanta cumulata</td></tr>");
                        objWriter.Flush();

                        // Leg state is reset for each car. kmx is set again at the car's first
                        // stop before it is read.
                        adr = "";
                        harta = "";
                        dist_gp = 0;
                        dist_ts = 0;
                        timp_deplasare = 0;
                        viteza = 0;

                        last_x = -1000000;
                        last_y = -1000000;

                        // When the car moved before its first stop, the first leg's departure time
                        // is shown as 00:00:00.
                        sir3 = "00:00:00";
                        sir2 = "00:00:00";

                        // Fetches today's events for the car, with its name stripped of dashes and
                        // lower-cased. The rand value (the current millisecond, 0–999) varies the
                        // URL. The result is saved in temp as fp_today_<name>.txt.
                        Client.DownloadFile(@"http://" + parinte.server + @"/gps/getfptoday.php?tabel=" + points_car2.CheckedItems[i0].SubItems[0].Text.Replace("-", "").ToLower() + @"&rand=" + DateTime.Now.Millisecond, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "fp_today_" + points_car2.CheckedItems[i0].SubItems[0].Text.Replace("-", "").ToLower() + ".txt");

                        // The RichTextBox only serves to load the downloaded file as text.
                        kmltext.Text = "";
                        kmltext.LoadFile(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "fp_today_" + points_car2.CheckedItems[i0].SubItems[0].Text.Replace("-", "").ToLower() + ".txt", RichTextBoxStreamType.PlainText);

                        // Turns the HTML table into lines and fields: row breaks become newlines
                        // and cell breaks become tabs. For example,
                        // "<table><tr><td>a</td><td>b</td></tr><tr><td>c</td></tr></table>"
                        // becomes "a\tb\nc".
                        string[] eveniment = kmltext.Text.Replace("</td></tr><tr><td>", "\n").Replace("<tr><td>", "").Replace("</td></tr>", "").Replace("<table>", "").Replace("</table>", "").Replace("</td><td>", "\t").Split('\n');
                        for (int i1 = 0; i1 < eveniment.Length; i1++)
                        {
                            // Field 0 is the event type. For a stop, fields 2 and 3 are the start
                            // and end date-times and fields 4 and 5 the coordinates. For a
                            // movement, field 1 is the duration, field 4 the distance and field 7
                            // the speed. For a halt, field 1 is the duration.
                            sir = eveniment[i1].Split('\t');

                            // Only stop events produce rows; the other event types add to the
                            // current leg.
                            if (sir[0].ToLower() == "stationare")
                            {
                                // This is the day's first stop.
                                if (last_x == -1000000)
                                {
                                    // The address is "-" only if a movement, stop, blind zone or
                                    // no-data event came before this first stop. That partial leg
                                    // before the first stop gets its own row. If the stop was the
                                    // first event, it becomes the trip start with its address and no row.
                                    if (adr == "-")
                                    {
                                        // The arrival address uses part 4 alone when it is
                                        // non-empty. Otherwise area, point of interest and street
                                        // are joined with line breaks.
                                        sir_adr = parinte.getadresa(double.Parse(sir[4]), "N", double.Parse(sir[5]), "E");

                                        harta = "";
                                        if (sir_adr[4].Length > 0)
                                        {
                                            harta = WebUtility.HtmlEncode(sir_adr[4]);
                                        }
                                        else
                                        {
                                            if (sir_adr[0].Length > 0) harta = "Area: " + WebUtility.HtmlEncode(sir_adr[0]);
                                            if (sir_adr[1].Length > 0) harta = harta + (harta.Length > 0 ? "<br>" : "") + "POI: " + WebUtility.HtmlEncode(sir_adr[1]);
                                            if (sir_adr[2].Length > 0) harta = harta + (harta.Length > 0 ? "<br>" : "") + "Street: " + WebUtility.HtmlEncode(sir_adr[2]);
                                        }


                                        // Closes the leg from the start of the day to this first
                                        // stop: departure 00:00:00 from "-", arriving at the
                                        // stop's start time.
                                        dist_gp += dist_ts;

                                        //pornire
                                        ztmp[ztmplen] = "<tr><td>" + WebUtility.HtmlEncode(sir2.Length > 10 ? sir2.Substring(11) : sir2) + @"</td><td>" + adr + @"</td><td align='right'>" + dist_ts + @"</td><td align='right'>" + parinte.SecondsToHMS((int)timp_deplasare) + @"</td><td align='right'>" + (timp_deplasare > 0 ? Math.Round(((dist_ts / timp_deplasare) * 3.6), 1).ToString() : "0") + @"</td><td align='right'>" + viteza + @"</td><td align='right'>-</td><td>" + WebUtility.HtmlEncode(sir[2].Substring(11)) + @"</td><td>" + harta + @"</td><td>SSS</td><td align='right'>" + dist_gp + @"</td></tr>";
                                        //ultimul SSS il scoatem dupa pornire

                                        if (ztmplen > 0)
                                        {
                                            ztmp[ztmplen - 1] = ztmp[ztmplen - 1].Replace("<td>SSS</td>", "<td align='right'>" + parinte.SecondsToHMS((int)parinte.StringMySQLToDateTime(sir2).Subtract(parinte.StringMySQLToDateTime(sir3)).TotalSeconds) + "</td>");
                                        }

                                        ztmplen++;

                                        //statio noua
                                        last_x = double.Parse(sir[4]);
                                        last_y = double.Parse(sir[5]);
                                        // The stop becomes the last accepted one: its start, end,
                                        // position and address begin the next leg, and the leg
                                        // counters restart.
                                        sir3 = sir[2];
                                        sir2 = sir[3];
                                        dist_ts = 0;
                                        timp_deplasare = 0;
                                        timp_oprire = 0;
                                        viteza = 0;

                                        adr = harta;
                                    }
                                    else
                                    {
                                        // The stop was the day's first event, so there is no leg
                                        // before it. It only becomes the starting point, with its
                                        // address.
                                        sir_adr = parinte.getadresa(double.Parse(sir[4]), "N", double.Parse(sir[5]), "E");
                                        adr = "";
                                        if (sir_adr[4].Length > 0)
                                        {
                                            adr = WebUtility.HtmlEncode(sir_adr[4]);
                                        }
                                        else
                                        {
                                            if (sir_adr[0].Length > 0) adr = "Area: " + WebUtility.HtmlEncode(sir_adr[0]);
                                            if (sir_adr[1].Length > 0) adr = adr + (adr.Length > 0 ? "<br>" : "") + "POI: " + WebUtility.HtmlEncode(sir_adr[1]);
                                            if (sir_adr[2].Length > 0) adr = adr + (adr.Length > 0 ? "<br>" : "") + "Street: " + WebUtility.HtmlEncode(sir_adr[2]);
                                        }

                                        last_x = double.Parse(sir[4]);
                                        last_y = double.Parse(sir[5]);
                                        sir3 = sir[2];
                                        sir2 = sir[3];
                                    }

                                    // Both branches store the first stop's address parts for the
                                    // same-place test on later stops.
                                    kmx[0] = sir_adr[0];
                                    kmx[1] = sir_adr[1];
                                    kmx[2] = sir_adr[2];
                                    kmx[3] = sir_adr[3];
                                    kmx[4] = sir_adr[4];

                                }
                                else  // last_x
                                {
                                    // Each later stop goes through the filters below; any filter
                                    // that fails merges this stop into the previous one.
                                    cu_tmp_stationare = true;
                                    // With cb_distp checked, a leg shorter than dist_parcursa is
                                    // not kept.
                                    if (cb_distp.Checked == true && dist_ts < (double)dist_parcursa.Value)
                                    {
                                        cu_tmp_stationare = false;
                                    }

                                    // With cb_depls checked, a leg with less moving time than
                                    // timp_depls is not kept.
                                    if (cu_tmp_stationare == true && cb_depls.Checked == true && timp_deplasare < (double)timp_depls.Value)
                                    {
                                        cu_tmp_stationare = false;
                                    }

                                    // The same checkbox also drops legs whose average speed is
                                    // under vit_med. The speed is distance / seconds × 3.6, as in
                                    // the average-speed column: 1200 over 300 s gives 14.4. The
                                    // timp_deplasare > 0 test avoids dividing by zero.
                                    if (cu_tmp_stationare == true && cb_depls.Checked == true && timp_deplasare > 0 && dist_ts / timp_deplasare * 3.6 < (double)vit_med.Value)
                                    {
                                        cu_tmp_stationare = false;
                                    }

                                    // A stop closer than dist_ld to the last accepted stop's point
                                    // is merged.
                                    if (cu_tmp_stationare == true && parinte.dis_2p(double.Parse(sir[4]), double.Parse(sir[5]), last_x, last_y) < (double)dist_ld.Value)
                                    {
                                        cu_tmp_stationare = false;
                                    }


                                    if (cu_tmp_stationare == true)
                                    {
                                        sir_adr = parinte.getadresa(double.Parse(sir[4]), "N", double.Parse(sir[5]), "E");

                                        // Same-place test on address part 4, applied when both
                                        // this address and the last accepted one contain " la "
                                        // after their first character. The text before the last "
                                        // la " must match, and the number after it, with "m"
                                        // removed, must be at most dist_adresa for both. "Depot la
                                        // 80m" and "Depot la 150m" with a limit of 200 merge. If
                                        // the number fails to parse, the stop stays accepted.
                                        if (sir_adr[4].IndexOf(" la ") > 0 && kmx[4].IndexOf(" la ") > 0)
                                        {
                                            if (kmx[4].Substring(0, kmx[4].LastIndexOf(" la ")) == sir_adr[4].Substring(0, sir_adr[4].LastIndexOf(" la ")))
                                            {
                                                try
                                                {
                                                    if (decimal.Parse(sir_adr[4].Substring(sir_adr[4].LastIndexOf(" la ") + 4).Replace("m", "")) <= dist_adresa.Value && decimal.Parse(kmx[4].Substring(kmx[4].LastIndexOf(" la ") + 4).Replace("m", "")) <= dist_adresa.Value)
                                                    {
                                                        cu_tmp_stationare = false;
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }

                                    if (cu_tmp_stationare == true)
                                    {
                                        // The accepted stop's arrival address is built the same
                                        // way as for the first stop.
                                        sir_adr = parinte.getadresa(double.Parse(sir[4]), "N", double.Parse(sir[5]), "E");

                                        harta = "";
                                        if (sir_adr[4].Length > 0)
                                        {
                                            harta = WebUtility.HtmlEncode(sir_adr[4]);
                                        }
                                        else
                                        {
                                            if (sir_adr[0].Length > 0) harta = "Area: " + WebUtility.HtmlEncode(sir_adr[0]);
                                            if (sir_adr[1].Length > 0) harta = harta + (harta.Length > 0 ? "<br>" : "") + "POI: " + WebUtility.HtmlEncode(sir_adr[1]);
                                            if (sir_adr[2].Length > 0) harta = harta + (harta.Length > 0 ? "<br>" : "") + "Street: " + WebUtility.HtmlEncode(sir_adr[2]);
                                        }


                                        // The cumulative distance counts only legs that end at
                                        // accepted stops.
                                        dist_gp += dist_ts;

                                        //pornire
                                        ztmp[ztmplen] = "<tr><td>" + WebUtility.HtmlEncode(sir2.Length > 10 ? sir2.Substring(11) : sir2) + @"</td><td>" + adr + @"</td><td align='right'>" + dist_ts + @"</td><td align='right'>" + parinte.SecondsToHMS((int)timp_deplasare) + @"</td><td align='right'>" + (timp_deplasare > 0 ? Math.Round(((dist_ts / timp_deplasare) * 3.6), 1).ToString() : "0") + @"</td><td align='right'>" + viteza + @"</td><td align='right'>-</td><td>" + WebUtility.HtmlEncode(sir[2].Substring(11)) + @"</td><td>" + harta + @"</td><td>SSS</td><td align='right'>" + dist_gp + @"</td></tr>";
                                        //ultimul SSS il scoatem dupa pornire

                                        if (ztmplen > 0)
                                        {
                                            // Patches the previous row, whose arrival stop is the
                                            // one still held in sir3 and sir2; its duration is
                                            // sir2 − sir3. A stop from 12:00:00 to 12:45:00 fills
                                            // in 2700 seconds.
                                            ztmp[ztmplen - 1] = ztmp[ztmplen - 1].Replace("<td>SSS</td>", "<td align='right'>" + parinte.SecondsToHMS((int)parinte.StringMySQLToDateTime(sir2).Subtract(parinte.StringMySQLToDateTime(sir3)).TotalSeconds) + "</td>");
                                        }

                                        ztmplen++;

                                        dist_ts = 0;
                                        timp_deplasare = 0;
                                        timp_oprire = 0;
                                        viteza = 0;

                                        // This stop becomes the last accepted stop, and kmx and
                                        // adr move to it.
                                        last_x = double.Parse(sir[4]);
                                        last_y = double.Parse(sir[5]);
                                        sir3 = sir[2];
                                        sir2 = sir[3];


                                        kmx[0] = sir_adr[0];
                                        kmx[1] = sir_adr[1];
                                        kmx[2] = sir_adr[2];
                                        kmx[3] = sir_adr[3];
                                        kmx[4] = sir_adr[4];

                                        adr = harta;
                                    }
                                    else
                                    {
                                        //statia noua e prea apropiata...atunci ne tratam ca si cum oprirea continua si am sters date de prisos...

                                        sir2 = sir[3];
                                        // Merged stop: the last stop's end moves to this stop's
                                        // end, while its start sir3 and its position stay. The
                                        // leg's distance, time and speed are discarded, so they
                                        // appear in neither a row nor the cumulative total.
                                        dist_ts = 0;
                                        timp_deplasare = 0;
                                        timp_oprire = 0;
                                        viteza = 0;
                                    }
                                }
                            }
                            else if (sir[0].ToLower() == "oprire")
                            {
                                // Any such event before the first stop sets the start address to
                                // "-". That later makes the first stop close a leg that starts at
                                // 00:00:00.
                                if (adr == "")
                                {
                                    adr = "-";
                                }
                                // Halt time is summed from the event's duration text.
                                timp_oprire += parinte.HMSToSeconds(sir[1]);
                            }
                            else if (sir[0].ToLower() == "deplasare")
                            {
                                if (adr == "")
                                {
                                    adr = "-";
                                }
                                // Adds the movement's distance and duration to the leg; the leg's
                                // speed column shows the highest reported speed.
                                dist_ts += double.Parse(sir[4]);
                                timp_deplasare += parinte.HMSToSeconds(sir[1]);
                                viteza = Math.Max(viteza, double.Parse(sir[7]));
                            }
                            else if (sir[0].ToLower() == "blind zone")
                            {
                                if (adr == "")
                                {
                                    adr = "-";
                                }
                            }
                            else if (sir[0].ToLower() == "nu sunt date")
                            {
                                if (adr == "")
                                {
                                    adr = "-";
                                }
                            }
                            else
                            {
                            }
                        }


                        // With no stop today, the car gets a single row from 00:00:00 to now with
                        // whatever movement was summed. It is written directly rather than
                        // buffered.
                        if (last_x == -1000000)
                        {
                            //din perspectiva indicatiilor furnizate de cuuriozitate, aceasta masina nu prea a facut nimic azi...

                            objWriter.Write(@"<tr><td>00:00:00</td><td>-</td><td align='right'>" + dist_ts + @"</td><td align='right'>" + parinte.SecondsToHMS((int)timp_deplasare) + @"</td><td align='right'>" + (timp_deplasare > 0 ? Math.Round(((dist_ts / timp_deplasare) * 3.6), 1).ToString() : "0") + @"</td><td align='right'>" + viteza + "</td><td>-</td><td>" + parinte.TimeToStringMySQL(System.DateTime.Now) + "</td><td>-</td><td>-</td><td align='right'>" + dist_ts + @"</td></tr>");
                            objWriter.Flush();
                        }
                        else
                        {
                            // Movement after the last accepted stop adds a closing leg that
                            // arrives at the current time, with "-" for its address and stop
                            // duration. The stop before that leg gets its duration filled in.
                            if (timp_deplasare > 0)
                            { //se inchide stationarea de dinaintea PRESENT-ului

                                dist_gp += dist_ts;

                                //pornire
                                ztmp[ztmplen] = "<tr><td>" + WebUtility.HtmlEncode(sir2.Length > 10 ? sir2.Substring(11) : sir2) + @"</td><td>" + adr + @"</td><td align='right'>" + dist_ts + @"</td><td align='right'>" + parinte.SecondsToHMS((int)timp_deplasare) + @"</td><td align='right'>" + (timp_deplasare > 0 ? Math.Round(((dist_ts / timp_deplasare) * 3.6), 1).ToString() : "0") + @"</td><td align='right'>" + viteza + @"</td><td align='right'>-</td><td>" + parinte.TimeToStringMySQL(System.DateTime.Now) + @"</td><td>-</td><td>-</td><td align='right'>" + dist_gp + @"</td></tr>";
                                //ultimul SSS il scoatem dupa pornire

                                if (ztmplen > 0)
                                {
                                    ztmp[ztmplen - 1] = ztmp[ztmplen - 1].Replace("<td>SSS</td>", "<td align='right'>" + parinte.SecondsToHMS((int)parinte.StringMySQLToDateTime(sir2).Subtract(parinte.StringMySQLToDateTime(sir3)).TotalSeconds) + "</td>");
                                }

                                ztmplen++;

                            //gata...
                        }
                        }

                        // Fills the last row's placeholder with the time from its stop's start
                        // until now, for a car still standing. When a closing leg was just added,
                        // that row has no placeholder and nothing changes.
                        if (ztmplen > 0)
                        {
                            ztmp[ztmplen - 1] = ztmp[ztmplen - 1].Replace("<td>SSS</td>", "<td align='right'>" + parinte.SecondsToHMS((int)System.DateTime.Now.Subtract(parinte.StringMySQLToDateTime(sir3)).TotalSeconds));
                        }

                        // The buffered rows are written in order once all patching is done.
                        for (int i1 = 0; i1 < ztmplen; i1++)
                        {
                            objWriter.Write(ztmp[i1]);
                            objWriter.Flush();
                        }

                        ztmp = null;


                        objWriter.Write("</table></div><br><br>");
                        objWriter.Flush();

                    }

                    objWriter.Write("</body></html>");
                    objWriter.Flush();

                    objWriter.Close();
                    objWriter.Dispose();
                }
                finally
                {
                    if (objWriter != null) ((IDisposable)objWriter).Dispose();

                }

                // Opens the finished page with whatever program the system associates with .html
                // files.
                System.Diagnostics.Process.Start(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "fp_ziuacurenta.html");
                   
            }
        }
    }
}
