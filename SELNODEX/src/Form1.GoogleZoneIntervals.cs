/*
 * Splits a vehicle's logged positions over a date range into consecutive inside, outside and
 * no-data intervals against one stored geofence, and sums the vehicle's stationary durations
 * inside and outside it. The geofence is loaded once into closed coordinate rings, then each day's
 * position file and each day's stationary report are scanned in date order. A small state machine
 * carries the current interval, its running distance and the previous sample across samples and
 * across day boundaries, so rows stay continuous over midnight.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Web;
using Microsoft.Win32;
using MsHtmHstInterop;

#endregion

namespace SELNODEX
{
    public partial class Form1 : Form, IDocHostUIHandler
    {
        /// <summary>
        /// Returns three strings: newline-separated rows "start\tend\tcode\tdistance" (code 1
        /// inside, 0 outside, -1 a gap with no data), then the inside and outside stationary totals
        /// formatted by s_to_t. tip "Area" selects a polygon test on a .txt file; any other value
        /// selects a line test on a .lnl file. If the geofence file is absent, the result is an
        /// empty row string and s_to_t(0) twice.
        /// </summary>
        internal string[] carsvsgeofgoog(string car, string dela, string panala, string numegeof, string tip)
        {
            string rezultat = "";
            // Running sums of column 7 of the stationary reports, split by whether the stop
            // position falls in the geofence.
            double d_c = 0, d_nc = 0;
            DateTime data = default(DateTime);
            data = StringMySQLToDateTime(dela);
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + numegeof + "." + (tip == "Area" ? "txt" : "lnl")))
            {
                StreamReader f = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "goog" + Path.DirectorySeparatorChar + "geof" + Path.DirectorySeparatorChar + numegeof + "." + (tip == "Area" ? "txt" : "lnl"));
                string coord_str = f.ReadLine();
                f.Close();
                // Only the first line of the geofence file is used: points separated by '#', each
                // as longitude~latitude, both scaled by 3600.
                string[] coord_total = coord_str.Split('#');
                // One extra slot holds a copy of the first point, so the ring is closed for the
                // point tests below.
                double[] coordlngpctsec = new double[coord_total.Length + 1];
                double[] coordlatpctsec = new double[coord_total.Length + 1];
                for (int j = 0; j < coord_total.Length; j++)
                {
                    string[] coord_unit = coord_total[j].Split('~');
                    coordlngpctsec[j] = double.Parse(coord_unit[0]) * 3600;
                    coordlatpctsec[j] = double.Parse(coord_unit[1]) * 3600;
                    if (j == 0)
                    {
                        coordlngpctsec[coord_total.Length] = double.Parse(coord_unit[0]) * 3600;
                        coordlatpctsec[coord_total.Length] = double.Parse(coord_unit[1]) * 3600;
                    }
                }

                // stare is -1 before any sample is classified, 1 while inside and 0 while outside.
                // timp_iesire_din_poly becomes non-empty the first time stare turns 0 and is never
                // cleared, so later checks on it mean "an outside interval has existed".
                int stare = -1;
                string timp_intrare_in_poly = "";
                string timp_iesire_din_poly = "";
                double dist_intrare_in_poly = 0;
                double dist_iesire_din_poly = 0;
                // Despite their names, these two hold the coordinates of the previous accepted
                // sample, set after every sample; hop distances are measured from them.
                string coord_intrare_in_poly_lat = "";
                string coord_intrare_in_poly_lng = "";
                // Starts at dela so a first sample arriving more than 300 seconds after the range
                // start produces a leading gap row.
                string ultim_timp = dela;
                // Visits each calendar day whose midnight is not after panala, starting at the day
                // of dela.
                while (StringMySQLToDateTime(DateToStringMySQL(data) + " 00:00:00") <= StringMySQLToDateTime(panala))
                {
                    // Per-day position file; the car id is lowercased with dashes removed. Missing
                    // days are skipped silently, so the gap check below turns them into -1 rows.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt"))
                    {
                        StreamReader fo = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt");
                        string unitate;
                        while ((unitate = fo.ReadLine()) != null)
                        {
                            string[] n = unitate.Split('\t');
                            // Keeps only samples whose time, column 1 on this day, lies within
                            // [dela, panala] inclusive; column 2 and column 3 are the sample
                            // coordinates.
                            if (unixtimestamp(dela) <= unixtimestamp(DateToStringMySQL(data) + " " + n[1]) && unixtimestamp(DateToStringMySQL(data) + " " + n[1]) <= unixtimestamp(panala))
                            {
                                int rez = 2;
                                if (tip == "Area")
                                    rez = pvspoligon_simplificat(new double[] { ll_s(n[2]), ll_s(n[3]) }, coordlngpctsec, coordlatpctsec);
                                else
                                    rez = pvsliniefranta(new double[] { ll_s(n[2]), ll_s(n[3]) }, coordlngpctsec, coordlatpctsec, 50);
                                // Results 0 and 1 both count as inside; any other value counts as
                                // outside.
                                if (rez == 0 || rez == 1)
                                {
                                    // Entering the geofence from outside or from the unknown start
                                    // state; the same pattern mirrored applies to leaving it
                                    // below.
                                    if (stare != 1)
                                    {
                                        // A hop longer than 300 seconds is not attributed to
                                        // either state. Example: outside at 10:00, inside at 10:10
                                        // gives an outside row ending 10:00, a -1 row 10:00–10:10
                                        // carrying the hop distance, and a new inside interval
                                        // starting at 10:10 with zero distance.
                                        if (unixtimestamp(DateToStringMySQL(data) + " " + n[1]) - unixtimestamp(ultim_timp) > 300)
                                        {
                                            if (timp_iesire_din_poly != "")
                                            {
                                                rezultat = rezultat + "\n" + timp_iesire_din_poly + "\t" + ultim_timp + "\t" + "0" + "\t" + Math.Round(dist_iesire_din_poly);
                                            }
                                            // The gap row's distance is the straight hop from the
                                            // previous sample, or 0 when there is no previous
                                            // sample.
                                            rezultat = rezultat + "\n" + ultim_timp + "\t" + DateToStringMySQL(data) + " " + n[1] + "\t" + "-1" + "\t" + (coord_intrare_in_poly_lng != "" ? Math.Round(dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat))).ToString() : "0");
                                            timp_intrare_in_poly = DateToStringMySQL(data) + " " + n[1];
                                            dist_intrare_in_poly = 0;
                                        }
                                        else
                                        {
                                            // For a short hop the crossing is placed at the
                                            // midpoint. Example: outside at 10:00, inside at 10:02
                                            // closes the outside interval at 10:01 with half the
                                            // hop distance added and opens the inside interval at
                                            // 10:01 carrying the other half.
                                            if (timp_iesire_din_poly != "")
                                            {
                                                timp_intrare_in_poly = DateTimeToStringMySQL(StringMySQLToDateTime(ultim_timp).AddSeconds((unixtimestamp(DateToStringMySQL(data) + " " + n[1]) - unixtimestamp(ultim_timp)) / 2));
                                                dist_intrare_in_poly = 0.5 * dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat));
                                                rezultat = rezultat + "\n" + timp_iesire_din_poly + "\t" + timp_intrare_in_poly + "\t" + "0" + "\t" + Math.Round(dist_iesire_din_poly + 0.5 * dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat)));
                                            }
                                            else
                                            {
                                                // Reached only when the first sample is within 300
                                                // seconds of dela, so the first interval is
                                                // backdated to start at dela.
                                                dist_intrare_in_poly = 0;
                                                timp_intrare_in_poly = ultim_timp;
                                            }
                                        }
                                        stare = 1;
                                    }
                                    else
                                        dist_intrare_in_poly = dist_intrare_in_poly + dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat));
                                }
                                else
                                {
                                    // Mirror of the entering branch: the finished interval is the
                                    // inside one, and the new interval is outside.
                                    if (stare != 0)
                                    {
                                        if (unixtimestamp(DateToStringMySQL(data) + " " + n[1]) - unixtimestamp(ultim_timp) > 300)
                                        {
                                            if (timp_intrare_in_poly != "")
                                            {
                                                rezultat = rezultat + "\n" + timp_intrare_in_poly + "\t" + ultim_timp + "\t" + "1" + "\t" + Math.Round(dist_intrare_in_poly);
                                            }
                                            rezultat = rezultat + "\n" + ultim_timp + "\t" + DateToStringMySQL(data) + " " + n[1] + "\t" + "-1" + "\t" + (coord_intrare_in_poly_lng != "" ? Math.Round(dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat))).ToString() : "0");
                                            timp_iesire_din_poly = DateToStringMySQL(data) + " " + n[1];
                                            dist_iesire_din_poly = 0;
                                        }
                                        else
                                        {
                                            if (timp_intrare_in_poly != "")
                                            {
                                                timp_iesire_din_poly = DateTimeToStringMySQL(StringMySQLToDateTime(ultim_timp).AddSeconds((unixtimestamp(DateToStringMySQL(data) + " " + n[1]) - unixtimestamp(ultim_timp)) / 2));
                                                dist_iesire_din_poly = 0.5 * dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat));
                                                rezultat = rezultat + "\n" + timp_intrare_in_poly + "\t" + timp_iesire_din_poly + "\t" + "1" + "\t" + Math.Round(dist_intrare_in_poly + 0.5 * dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat)));
                                            }
                                            else
                                            {
                                                dist_iesire_din_poly = 0;
                                                timp_iesire_din_poly = ultim_timp;
                                            }
                                        }
                                        stare = 0;
                                    }
                                    else
                                    {
                                        // Staying outside: accumulate the hop from the previous
                                        // sample.
                                        dist_iesire_din_poly = dist_iesire_din_poly + dis_2p(ll_s(n[2]), ll_s(n[3]), ll_s(coord_intrare_in_poly_lng), ll_s(coord_intrare_in_poly_lat));

                                    }
                                }
                                // Updated for every in-range sample, inside or outside, so both
                                // the gap check and the hop distances always refer to the
                                // immediately preceding sample.
                                ultim_timp = DateToStringMySQL(data) + " " + n[1];
                                coord_intrare_in_poly_lng = n[2];
                                coord_intrare_in_poly_lat = n[3];
                            }
                        }
                        fo.Close();
                    }
                    // Per-day stationary report shared by all vehicles; rows are filtered by the
                    // car id in column 1.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
                    {
                        StreamReader fo = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
                        string unitate;
                        while ((unitate = fo.ReadLine()) != null)
                        {
                            string[] n = unitate.Split('\t');
                            // Accepts a stop whose interval [column 3, column 4] overlaps [dela,
                            // panala]; the stop's full duration in column 7 is counted, not just
                            // the overlapping part.
                            if (car.Replace("-", "").ToLower() == n[1] && unixtimestamp(dela) <= unixtimestamp(DateToStringMySQL(data) + " " + n[4]) && unixtimestamp(DateToStringMySQL(data) + " " + n[3]) <= unixtimestamp(panala))
                            {
                                int rez = 2;
                                if (tip == "Area")
                                    rez = pvspoligon_simplificat(new double[] { double.Parse(n[5]), double.Parse(n[6]) }, coordlngpctsec, coordlatpctsec);
                                else
                                    rez = pvsliniefranta(new double[] { double.Parse(n[5]), double.Parse(n[6]) }, coordlngpctsec, coordlatpctsec, 50);
                                // Stop coordinates in columns 5 and 6 are parsed directly with
                                // double.Parse rather than through ll_s as the position samples
                                // are.
                                if (rez == 1 || rez == 0)
                                    d_c = d_c + double.Parse(n[7]);
                                else
                                    d_nc = d_nc + double.Parse(n[7]);
                            }
                        }
                        fo.Close();
                    }
                    // Advances to the next day while keeping the state, so intervals continue
                    // across midnight.
                    data = data.AddDays(1);
                }
                // Closes the last interval at the final sample and adds a trailing -1 row up to
                // panala when the last sample is more than 300 seconds before the range end. With
                // no samples at all, stare is still -1 and the whole range becomes a single -1
                // row.
                if (unixtimestamp(panala) - unixtimestamp(ultim_timp) > 300)
                {
                    if (stare == 1)
                        rezultat = rezultat + "\n" + timp_intrare_in_poly + "\t" + ultim_timp + "\t" + "1" + "\t" + Math.Round(dist_intrare_in_poly) + "\n" + ultim_timp + "\t" + panala + "\t-1\t0";
                    else if (stare == 0)
                        rezultat = rezultat + "\n" + timp_iesire_din_poly + "\t" + ultim_timp + "\t" + "0" + "\t" + Math.Round(dist_iesire_din_poly) + "\n" + ultim_timp + "\t" + panala + "\t-1\t0";
                    else
                        rezultat = rezultat + "\n" + dela + "\t" + panala + "\t-1\t0";
                }
                else
                {
                    // Otherwise the open interval is stretched to end exactly at panala.
                    if (stare == 1)
                        rezultat = rezultat + "\n" + timp_intrare_in_poly + "\t" + panala + "\t" + "1" + "\t" + Math.Round(dist_intrare_in_poly);
                    else if (stare == 0)
                        rezultat = rezultat + "\n" + timp_iesire_din_poly + "\t" + panala + "\t" + "0" + "\t" + Math.Round(dist_iesire_din_poly);
                    else
                        rezultat = rezultat + "\n" + dela + "\t" + panala + "\t-1\t0";
                }
            }
            // Each row was prepended with '\n', so trimming removes the leading separator.
            return new string[3] { rezultat.Trim('\n'), s_to_t(d_c), s_to_t(d_nc) }; 

        }
    }
}
