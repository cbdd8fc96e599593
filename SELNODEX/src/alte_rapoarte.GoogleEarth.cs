/*
 * Handles a button click that turns logged position readings for the checked vehicles into a KML
 * route file and opens it in Google Earth. For each checked vehicle it walks day by day from the
 * From date to the To date. Each day it reads a tab-separated text file under date/year/month/day
 * and keeps only readings inside the time window and the coordinate bounds. A three-state machine
 * holds an old, a middle and a new point. It drops readings that continue a near-straight run and
 * records how long the vehicle stood still, so placemarks mark bends and stops. Each placemark is
 * written when the old point is released, and points still held at the end are written after the
 * day loop. The finished goog/traseu.kml is then passed to Google Earth, tried at three fixed
 * install paths in turn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace SELNODEX
{
public partial class alte_rapoarte : System.Windows.Forms.Form
{
        /// <summary>
        /// Rebuilds one KML file on every click: an outer Folder named after parinte.firma, holding
        /// one Folder per checked vehicle with placemarks numbered P1, P2 and so on. Settings come
        /// from parinte: abatere_limita is the largest deviation a point may have from the current
        /// line, and stationare_limita separates long stops from short ones.
        /// </summary>
        private void xpButton32_Click(object sender, System.EventArgs e)
        {
            // Nothing is written unless at least one vehicle is checked and From is not after To;
            // each failed check only shows a message box.
            if (points_car2.CheckedItems.Count < 1)
            {
                MessageBox.Show("There is no car checked!");
            }
            else
            {
                // Equal From and To passes this check, but diff is then 0, which turns off stop
                // merging and line simplification below.
                if (points_from.Value > points_to.Value)
                {
                    MessageBox.Show("\"From\" must be before \"To\"");
                }
                else
                {
                    // In the filter below, minlng/maxlng bound the parsed integer in pts[2] and
                    // minlat/maxlat bound pts[3], so the accepted ranges are ±90E6 and ±180E6.
                    // Readings outside them are skipped without notice.
                    double minlng = -90E6, maxlng = 90E6, minlat = -180E6, maxlat = 180E6;
                    // Reading times become seconds since this fixed epoch. Only differences of
                    // these values are used, so the choice of epoch does not change any result.
                    DateTime st_from = Convert.ToDateTime(points_from.Value), st_to = Convert.ToDateTime(points_to.Value), epoch = new DateTime(2004, 1, 1, 0, 0, 0);
                    // lat and lng hold the formatted coordinates of the placemark being written.
                    // kk numbers the placemarks and is reset for each vehicle.
                    String lat = "", lng = ""; int kk=0;

                    // File.CreateText replaces any existing traseu.kml and throws if the goog
                    // folder under the current directory is missing. The using block closes the
                    // writer before Google Earth is started, so the viewer opens a complete file.
                    using (StreamWriter outfile = File.CreateText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "traseu.kml"))
                    {
                        outfile.Write("<Folder><name>Firma: " + parinte.firma + "</name>\n<open>1</open>\n");
                        outfile.Flush();

                        // All point state is declared inside this loop, so each vehicle's route is
                        // simplified independently of the others.
                        for (int i = 0; i < points_car2.CheckedItems.Count; i++)
                        {
                            // The first subitem text is both the folder caption and, with hyphens
                            // removed and lowercased, the data file name; for example AB-12-XYZ
                            // reads ab12xyz.txt.
                            outfile.Write("<Folder>\n<name>" + points_car2.CheckedItems[i].SubItems[0].Text + "</name>\n<open>1</open>\n");
                            outfile.Flush();

                            DateTime t;
                            t = st_from;

                            TimeSpan tss;
                            // diff is the length of the whole selected range in seconds. The diff
                            // > 900 checks below allow stop recording and point merging only when
                            // the range exceeds 15 minutes. For a shorter range every filtered
                            // reading becomes its own placemark.
                            tss = st_to.Subtract(st_from);
                            double diff = tss.TotalSeconds;
                            TimeSpan ss;
                            ss = st_from.Subtract(epoch);
                            double epoch_from = ss.TotalSeconds;
                            ss = st_to.Subtract(epoch);
                            double epoch_to = ss.TotalSeconds;

                            // status 0 means no point is held yet, 1 means only the old point is
                            // held, and 2 means old and middle points are held and each new
                            // reading is tested against the line through them.
                            int status = 0;
                            // The old point is the last route vertex, held until the next
                            // placemark is written. The -1 values are only placeholders until the
                            // first reading fills them.
                            double lat_old = -1, lng_old = -1;
                            string dataold = "", oraold = "";
                            // For each point, it* holds seconds since the epoch, vit* the speed
                            // from pts[4], ovit* the parsed pts[5] value, and oprit* the stop
                            // duration in seconds.
                            double itold = 0, vitold = 0, ovitold = 0, opritold = 0;
                            // The middle point is the tentative next vertex. A further reading on
                            // the same line replaces it, and a bend promotes it to old.
                            double lat_mid = -1, lng_mid = -1;
                            string datamid = "", oramid = "";
                            double itmid = 0, opritmid = 0, vitmid = 0, ovitmid = 0;
                            double lat_new, lng_new, itnew, vitnew, ovitnew;
                            string datanew, oranew;

                            // Placemark numbering restarts at P1 for every vehicle.
                            kk = 0;
                            // Steps one calendar day at a time and compares midnight of t's day
                            // with st_to, so the day that contains st_to is always visited. For
                            // example, From day 1 10:30 to day 3 08:00 visits days 1, 2 and 3.
                            // Exact times are filtered per reading.
                            while (DateTime.Parse(parinte.DateToStringMySQL(t) + " 00:00:00") <= st_to)
                            {
                                // A day with no folder, or with no file for this vehicle, is
                                // skipped. The held points stay as they are, so the route
                                // continues across the gap.
                                if (Directory.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + t.Year.ToString() + Path.DirectorySeparatorChar + t.Month.ToString() + Path.DirectorySeparatorChar + t.Day.ToString()))
                                {
                                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + t.Year.ToString() + Path.DirectorySeparatorChar + t.Month.ToString() + Path.DirectorySeparatorChar + t.Day.ToString() + Path.DirectorySeparatorChar + points_car2.CheckedItems[i].SubItems[0].Text.Replace("-", "").ToLower() + ".txt"))
                                    {
                                        StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + t.Year.ToString() + Path.DirectorySeparatorChar + t.Month.ToString() + Path.DirectorySeparatorChar + t.Day.ToString() + Path.DirectorySeparatorChar + points_car2.CheckedItems[i].SubItems[0].Text.Replace("-", "").ToLower() + ".txt");
                                        string sa;
                                        // Readings are handled in file order. Stop durations are
                                        // differences from the held points' times, so they depend
                                        // on that order.
                                        while ((sa = sr.ReadLine()) != null)
                                        {

                                            string[] pts;
                                            // Fields used: [1] time of day, [2] and [3] integer
                                            // coordinates, [4] speed, [5] a number that may be
                                            // followed by ~ and more text.
                                            pts = sa.Split('\t');

                                            // A reading is kept only when its date and time fall
                                            // within st_from to st_to inclusive and both
                                            // coordinates pass the bounds. int.Parse throws on a
                                            // non-integer coordinate, and that ends the whole
                                            // export.
                                            if ((DateTime.Parse(parinte.DateToStringMySQL(t) + " " + pts[1]) >= st_from) && (DateTime.Parse(parinte.DateToStringMySQL(t) + " " + pts[1]) <= st_to) && (minlng <= int.Parse(pts[2])) && (maxlng >= int.Parse(pts[2])) && (minlat <= int.Parse(pts[3])) && (maxlat >= int.Parse(pts[3])))
                                            {
                                                TimeSpan tss2;
                                                switch (status)
                                                {
                                                    //reset point
                                                    case 0:
                                                        {
                                                            // The first kept reading becomes the old point.
                                                            // parinte.ll_s converts both coordinate fields, and
                                                            // the stop time starts at zero.
                                                            lat_old = parinte.ll_s(pts[2]); lng_old = parinte.ll_s(pts[3]);
                                                            dataold = parinte.DateToStringMySQL(t); oraold = pts[1];
                                                            tss2 = DateTime.Parse(parinte.DateToStringMySQL(t) + " " + pts[1]).Subtract(epoch);
                                                            // Only the text before the first ~ is parsed, so
                                                            // 12.5~3 gives 12.5. A ~ at position 0 is not
                                                            // stripped, because IndexOf must be greater than 0.
                                                            itold = tss2.TotalSeconds; vitold = double.Parse(pts[4]); ovitold = pts[5].IndexOf("~") > 0 ? double.Parse(pts[5].Substring(0, pts[5].IndexOf("~"))) : double.Parse(pts[5]);
                                                            opritold = 0;

                                                            status = 1; break;
                                                        }
                                                    //first point
                                                    case 1:
                                                        {
                                                            // Parses the reading the same way as state 0. The
                                                            // result decides whether the vehicle is standing at
                                                            // the old point or the line has started.
                                                            lat_new = parinte.ll_s(pts[2]); lng_new = parinte.ll_s(pts[3]);
                                                            datanew = parinte.DateToStringMySQL(t); oranew = pts[1];
                                                            tss2 = DateTime.Parse(parinte.DateToStringMySQL(t) + " " + pts[1]).Subtract(epoch);
                                                            itnew = tss2.TotalSeconds; vitnew = double.Parse(pts[4]); ovitnew = pts[5].IndexOf("~") > 0 ? double.Parse(pts[5].Substring(0, pts[5].IndexOf("~"))) : double.Parse(pts[5]);

                                                            //oprire
                                                            if (vitnew == 0 && diff > 900)
                                                            {
                                                                // A zero-speed reading does not move the route. The
                                                                // old point stays, and opritold is reset to the time
                                                                // from the old point to this reading, so later
                                                                // stationary readings raise it, for example from 120
                                                                // s to 300 s.
                                                                opritold = tss2.TotalSeconds - itold;
                                                            }
                                                            else
                                                            {
                                                                // A moving reading, or any reading when diff is 900
                                                                // or less, becomes the middle point and, with the
                                                                // old point, defines the line.
                                                                lat_mid = lat_new; lng_mid = lng_new;
                                                                datamid = datanew; oramid = oranew;
                                                                itmid = itnew; vitmid = vitnew; ovitmid = ovitnew;
                                                                status = 2;
                                                            }
                                                            break;
                                                        }
                                                    case 2:
                                                        {
                                                            // In state 2 each reading is first parsed into the
                                                            // new point. It then either extends a stop at the
                                                            // middle point, extends the straight run, or causes
                                                            // the old point to be written.
                                                            lat_new = parinte.ll_s(pts[2]); lng_new = parinte.ll_s(pts[3]);
                                                            datanew = parinte.DateToStringMySQL(t); oranew = pts[1];
                                                            tss2 = DateTime.Parse(parinte.DateToStringMySQL(t) + " " + pts[1]).Subtract(epoch);
                                                            itnew = tss2.TotalSeconds; vitnew = double.Parse(pts[4]); ovitnew = pts[5].IndexOf("~") > 0 ? double.Parse(pts[5].Substring(0, pts[5].IndexOf("~"))) : double.Parse(pts[5]);

                                                            //oprire
                                                            if (vitnew == 0 && diff > 900)
                                                            {
                                                                // Works like the state 1 stop handling, but measured
                                                                // from the middle point's time and stored in
                                                                // opritmid.
                                                                opritmid = tss2.TotalSeconds - itmid;
                                                            }
                                                            else
                                                            {
                                                                //writing new point
                                                                double a = lng_mid - lng_old;
                                                                // a, b and c are the coefficients of the line a*x +
                                                                // b*y + c = 0 through the old and middle points,
                                                                // with x the lat value and y the lng value. (a, b)
                                                                // is normal to the segment, and sqrt(a*a + b*b)
                                                                // equals the old-to-middle length. If the two points
                                                                // coincide, a and b are 0, the deviation becomes
                                                                // NaN, the test below fails and the point is
                                                                // written.
                                                                double b = -(lat_mid - lat_old);
                                                                double c = lng_old * (lat_mid - lat_old) - lat_old * (lng_mid - lng_old);

                                                                //distanta abatere de la punctul x,y pana la ecuatia dreptei = d(x,y,DP) = |a*x + b*y + c|/sqrt(a^2 + b^2)
                                                                double abatere = Math.Abs(a * lat_new + b * lng_new + c) / Math.Sqrt(a * a + b * b);

                                                                //distanta de la punctul la punctul anterior 1
                                                                double dist = Math.Sqrt((lat_new - lat_old) * (lat_new - lat_old) + (lng_new - lng_old) * (lng_new - lng_old));
                                                                // By Pythagoras, dist2 is the distance from old to
                                                                // the new point's projection on the line. Example:
                                                                // old (0,0), middle (10,0) and new (20,1) give a =
                                                                // 0, b = -10, c = 0, deviation 1, dist = sqrt(401)
                                                                // and dist2 = 20.
                                                                double dist2 = Math.Sqrt(dist * dist - abatere * abatere);

                                                                // The middle point is replaced by the new one only
                                                                // when all four hold: deviation within
                                                                // abatere_limita, middle not stopped longer than
                                                                // stationare_limita, the new point projecting beyond
                                                                // the middle (10 < 20 in the example), and a range
                                                                // over 900 s. A reading that veers or falls back
                                                                // closes the segment.
                                                                if ((abatere <= parinte.abatere_limita) && (opritmid <= parinte.stationare_limita) && (Math.Sqrt(a * a + b * b) < dist2) && (diff > 900))
                                                                {
                                                                    // Extends the straight run. Old stays fixed, so
                                                                    // later readings are still tested against a line
                                                                    // starting at the same old point, and any stop time
                                                                    // on the replaced middle is cleared.
                                                                    lat_mid = lat_new; lng_mid = lng_new;
                                                                    datamid = datanew; oramid = oranew;
                                                                    itmid = itnew; vitmid = vitnew; ovitmid = ovitnew;
                                                                    opritmid = 0;
                                                                }
                                                                else
                                                                {
                                                                    //scrie la parcurs
                                                                    lat = Math.Round(lat_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                                                    // Coordinates are divided by 3600 and rounded to 12
                                                                    // decimals. The invariant culture keeps a dot as the
                                                                    // decimal separator whatever the system locale. The
                                                                    // KML coordinates element takes longitude first.
                                                                    lng = Math.Round(lng_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                                                    kk++;
                                                                    // Icon for the released old point: a stop longer
                                                                    // than stationare_limita gets verde.gif and the
                                                                    // Stationare label, a shorter stop gets
                                                                    // albastru.gif, and both show the duration from
                                                                    // parinte.s_to_t.
                                                                    if (opritold > 0)
                                                                    {
                                                                        // Icon hrefs are absolute paths under the current
                                                                        // directory with backslashes turned into forward
                                                                        // slashes, so the GIFs must be present in goog for
                                                                        // the icons to show.
                                                                        if (opritold > parinte.stationare_limita)
                                                                            outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Stationare",index_limbaj) + ": " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>"+ Directory.GetCurrentDirectory().Replace("\\","/") + "/goog/verde.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                                                        else
                                                                            outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>Oprire: " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/albastru.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                                                    }
                                                                    else
                                                                    {
                                                                        // A moving point gets galben.gif below speed 15 and
                                                                        // rosu.gif from 15 up. The label multiplies the
                                                                        // speed by 3.6, the metres-per-second to Km/h
                                                                        // factor, so 15 shows as 54 Km/h.
                                                                        if (vitold < 15)
                                                                            outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/galben.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                                                        else
                                                                            outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/rosu.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                                                    }
                                                                    outfile.Flush();
                                                                    // After writing, the window slides: the middle point
                                                                    // becomes old and keeps its stop time, and the new
                                                                    // reading becomes the middle point with no stop
                                                                    // time. Each written vertex therefore starts a new
                                                                    // line test.
                                                                    lat_old = lat_mid; lng_old = lng_mid;
                                                                    dataold = datamid; oraold = oramid;
                                                                    itold = itmid; opritold = opritmid; vitold = vitmid; ovitold = ovitmid;
                                                                    lat_mid = lat_new; lng_mid = lng_new;
                                                                    datamid = datanew; oramid = oranew;
                                                                    itmid = itnew; vitmid = vitnew; ovitmid = ovitnew;
                                                                    opritmid = 0;
                                                                }
                                                            }
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                        sr.Close();
                                    }
                                }
                                // Moves to the next day. The held points carry over, so a straight
                                // run can span midnight.
                                t = t.AddDays(1);
                            }

                            // Writes points still held when the readings run out. With status 0 no
                            // reading matched, and the vehicle's folder stays empty. With status 1
                            // only the old point exists and is written with the usual icon rules.
                            if (status == 1)
                            {
                                lat = Math.Round(lat_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                lng = Math.Round(lng_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                kk++;
                                if (opritold > 0)
                                {
                                    if (opritold > parinte.stationare_limita)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Stationare", index_limbaj) + ": " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/verde.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>Oprire: " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/albastru.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                                else
                                {
                                    if (vitold < 15)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/galben.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/rosu.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                                outfile.Flush();
                            }
                            // With status 2 the old point is written first and then the middle
                            // point, so the route ends at the last vertex held.
                            if (status == 2)
                            {
                                lat = Math.Round(lat_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                lng = Math.Round(lng_old / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                kk++;
                                if (opritold > 0)
                                {
                                    if (opritold > parinte.stationare_limita)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Stationare", index_limbaj) + ": " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/verde.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Oprire", index_limbaj) + ": " + parinte.s_to_t(opritold) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/albastru.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                                else
                                {
                                    if (vitold < 15)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/galben.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + dataold + " " + oraold + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitold * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/rosu.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                                outfile.Flush();

                                // The middle point is written with its own date, time, stop
                                // duration and speed, under the same thresholds.
                                lat = Math.Round(lat_mid / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                lng = Math.Round(lng_mid / 3600, 12).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                kk++;
                                if (opritmid > 0)
                                {
                                    if (opritmid > parinte.stationare_limita)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + datamid + " " + oramid + "<br>" + setpagelang("Stationare", index_limbaj) + ": " + parinte.s_to_t(opritmid) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/verde.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + datamid + " " + oramid + "<br>Oprire: " + parinte.s_to_t(opritmid) + "]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/albastru.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                                else
                                {
                                    if (vitmid < 15)
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + datamid + " " + oramid + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitmid * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/galben.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                    else
                                        outfile.Write("<Placemark>\n<name>P" + kk + "</name>\n<description><![CDATA[" + datamid + " " + oramid + "<br>" + setpagelang("Deplasare", index_limbaj) + ": " + (vitmid * 3.6) + " Km/h]]></description>\n<LookAt>\n<longitude>" + lng + "</longitude>\n<latitude>" + lat + "</latitude>\n<range>1000</range>\n<tilt>12.99787999810844</tilt>\n<heading>0</heading>\n</LookAt>\n<Style><IconStyle><Icon><href>" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/goog/rosu.gif</href></Icon></IconStyle></Style><Point><coordinates>" + lng + "," + lat + ",0</coordinates>\n</Point>\n</Placemark>\n");
                                }
                            }
                            // Closes this vehicle's folder before the next checked vehicle is
                            // processed.
                            outfile.Flush();
                            outfile.Write("</Folder>\n");
                            outfile.Flush();
                        }
                        // Closes the outer company folder after all vehicles.
                        outfile.Write("</Folder>\n");
                        outfile.Flush();

                        outfile.Close();
                    }
                
                    // Process.Start throws when the executable is missing, and the catch moves on
                    // to the next install path. The KML path is quoted so a current directory with
                    // spaces arrives as a single argument.
                    Process xls = new System.Diagnostics.Process();

                    try
                    {
                        xls.StartInfo.FileName = @"C:\Program Files\Google\Google Earth\client\googleearth.exe";
                        xls.StartInfo.Arguments = "\"" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "traseu.kml" + "\"";
                        xls.Start();
                    }
                    catch
                    {
                        try
                        {
                            // Second candidate location, tried only after the first Start call
                            // threw.
                            xls.StartInfo.FileName = @"C:\Program Files\Google\Google Earth\GoogleEarth.exe";
                            xls.StartInfo.Arguments = "\"" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "traseu.kml" + "\"";
                            xls.Start();
                        }
                        catch
                        {
                            try
                            {
                                // Third candidate, under the 32-bit Program Files folder.
                                xls.StartInfo.FileName = @"C:\Program Files (x86)\Google\Google Earth\client\googleearth.exe";
                                xls.StartInfo.Arguments = "\"" + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "traseu.kml" + "\"";
                                xls.Start();
                            }
                            catch
                            {
                                // When all three attempts fail, the message gives the path of the
                                // generated file so it can be opened by hand. The file itself is
                                // already complete.
                                MessageBox.Show("Nu aveti instalat programul GoogleEarth sau nu ati facut instalarea standard a acestuia. Traseul a fost generat in fisierul: " + Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "traseu.kml");
                            }
                        }
                    }
                }
            }
        }
}
}
