/*
 * Splits one vehicle's day of position readings, over a time window, into intervals inside a drawn
 * zone, outside it, or in a reporting gap, and totals the distance travelled in each. The method
 * looks up the day's track file and the zone's description file. It builds a bounding box from the
 * zone's centre and scale, and tests each reading's map coordinates against that box. A reading
 * inside the box is then checked against the pixel colour of the zone's image. A small state
 * machine turns the sequence of readings into tab-separated lines of start, end, code and rounded
 * distance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MsHtmHstInterop;

namespace SELNODEX
{
    public partial class Form1 : System.Windows.Forms.Form, MsHtmHstInterop.IDocHostUIHandler
    {
        /// <summary>
        /// Returns lines of the form start, end, code, distance, where code 1 means inside the
        /// zone, 0 outside and -1 a gap of more than 300 between readings; the result is an empty
        /// string when either input file is missing.
        /// </summary>
        internal string carsvsgeofozi(string car, string zi, string dela, string panala, string numegeof, string harta)
        {
            string raspuns = "";
            DateTime data = StringMySQLToDate(zi);
            // The track path is date/year/month/day/ plus the car name lowercased with dashes
            // removed, so a car value of AB-12-XYZ reads ab12xyz.txt.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt") && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".txt"))
            {
                Bitmap img = null;

                // Only the first line of the zone file is used, and only the text after its last
                // semicolon; that text holds centre X, centre Y and a scale value, separated by
                // commas.
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".txt");

                string linie = sr.ReadLine();
                sr.Close();
                string asc_linie = linie.Substring(linie.LastIndexOf(';') + 1);
                string[] splits = asc_linie.Split(',');
                // The box spans 300 either side of the centre, scaled by 256 / 2^((s - 100) / 2);
                // s = 100 gives a factor of 256 and s = 102 gives 128, so the box grows or shrinks
                // with the scale value.
                double Xmin = (double.Parse(splits[0]) - 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(splits[2])) - 100) / 2));
                double Xmax = (double.Parse(splits[0]) + 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(splits[2])) - 100) / 2));
                double Ymin = (double.Parse(splits[1]) - 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(splits[2])) - 100) / 2));
                double Ymax = (double.Parse(splits[1]) + 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(splits[2])) - 100) / 2));

                // stat is -1 before any reading in the window, 1 while inside the zone and 0 while
                // outside; startin/startout and lin/lout hold the start time and accumulated
                // distance of the open inside and outside intervals.
                int stat = -1;
                string startin = "";
                string startout = "";
                double lin = 0;
                double lout = 0;
                string pyd = "";
                string pxd = "";

                // prd starts at the window start, so a first reading more than 300 after dela
                // produces a leading -1 gap with distance 0, because pyd is still empty.
                string prd = dela;

                StreamReader sd = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + data.Year.ToString() + Path.DirectorySeparatorChar + data.Month.ToString() + Path.DirectorySeparatorChar + data.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt");
                string l1;

                while ((l1 = sd.ReadLine()) != null)
                {
                    string[] time_lat_lon = l1.Split('\t');
                    // Readings outside [dela, panala] are skipped entirely and do not update the
                    // previous-point state.
                    if (TimeToSeconds(dela) <= TimeToSeconds(time_lat_lon[1]) && TimeToSeconds(time_lat_lon[1]) <= TimeToSeconds(panala))
                    {
                        double[] XY = xy_from_latlon(harta, ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]));
                        // The upper bounds are exclusive, so the pixel index computed below stays
                        // within 0..1199 on each axis.
                        if (XY[0] >= Xmin && XY[0] < Xmax && XY[1] >= Ymin && XY[1] < Ymax)
                        {

                            if (img == null)
                            {
                                // The zone image is loaded only once, when the first reading falls
                                // inside the box; readings that never enter the box never open it.
                                img = new Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".tif");

                            }

                            // Each axis maps the 600-unit box span to 1200 pixels; with a factor
                            // of 256, one pixel covers 128 units and the centre lands at pixel
                            // 600. A pure black pixel counts as inside the zone, and every other
                            // colour counts as outside.
                            if (img.GetPixel((int)Math.Floor((XY[0] - Xmin) * 1200 / (Xmax - Xmin)), (int)Math.Floor((XY[1] - Ymin) * 1200 / (Ymax - Ymin))).R == 0 && img.GetPixel((int)Math.Floor((XY[0] - Xmin) * 1200 / (Xmax - Xmin)), (int)Math.Floor((XY[1] - Ymin) * 1200 / (Ymax - Ymin))).G == 0 && img.GetPixel((int)Math.Floor((XY[0] - Xmin) * 1200 / (Xmax - Xmin)), (int)Math.Floor((XY[1] - Ymin) * 1200 / (Ymax - Ymin))).B == 0)
                            {

                                // The first reading in the window always takes this entering
                                // branch or the matching leaving branch, because stat starts at
                                // -1; so the accumulating branches always have a previous point in
                                // pyd/pxd.
                                if (stat != 1)
                                {
                                    // After a silence longer than 300, the previous interval is
                                    // closed at the last reading and a -1 gap line covers the
                                    // silence. That gap line carries the distance between the two
                                    // readings, and the new interval starts at the current reading
                                    // with zero distance.
                                    if (TimeToSeconds(time_lat_lon[1]) - TimeToSeconds(prd) > 300)
                                    {
                                        if (startout != "")
                                        {
                                            raspuns = raspuns + "\n" + startout + "\t" + prd + "\t0\t" + Math.Round(lout);
                                        }
                                        raspuns = raspuns + "\n" + prd + "\t" + time_lat_lon[1] + "\t-1\t" + (pyd != "" ? Math.Round(dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd))) : 0);
                                        startin = time_lat_lon[1];
                                        lin = 0;
                                    }
                                    else
                                    {
                                        // Without a long gap, the boundary is placed at the
                                        // midpoint time and the step distance is split in half
                                        // between the two intervals. For example, readings at
                                        // TimeToSeconds values 36000 and 36120 give a boundary at
                                        // SecondsToTime(36060).
                                        if (startout != "")
                                        {
                                            startin = SecondsToTime((TimeToSeconds(time_lat_lon[1]) + TimeToSeconds(prd)) / 2);
                                            lin = 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                                            raspuns = raspuns + "\n" + startout + "\t" + startin + "\t0\t" + Math.Round(lout + 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd)));
                                        }
                                        else
                                        {
                                            // Without a previous outside interval, this is the
                                            // first reading, so the inside interval is backdated
                                            // to prd, which is still dela.
                                            lin = 0;
                                            startin = prd;
                                        }
                                    }
                                    stat = 1;

                                }
                                else
                                {
                                    // Staying in the same state adds the full step distance from
                                    // the previous reading, whatever the time gap between them.
                                    lin += dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                                }
                            }
                            else
                            {
                                // Same transition rules as entering the zone, mirrored: the inside
                                // interval is closed and an outside interval is opened.
                                if (stat != 0)
                                {
                                    if (TimeToSeconds(time_lat_lon[1]) - TimeToSeconds(prd) > 300)
                                    {
                                        if (startin != "")
                                        {
                                            raspuns = raspuns + "\n" + startin + "\t" + prd + "\t1\t" + Math.Round(lin);
                                        }
                                        raspuns = raspuns + "\n" + prd + "\t" + time_lat_lon[1] + "\t-1\t" + (pyd != "" ? Math.Round(dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd))) : 0);

                                        startout = time_lat_lon[1];
                                        lout = 0;
                                    }
                                    else
                                    {
                                        if (startin != "")
                                        {
                                            startout = SecondsToTime((TimeToSeconds(time_lat_lon[1]) + TimeToSeconds(prd)) / 2);
                                            lout = 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                                            raspuns = raspuns + "\n" + startin + "\t" + startout + "\t1\t" + Math.Round(lin + 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd)));

                                        }
                                        else
                                        {
                                            lout = 0;
                                            startout = prd;
                                        }
                                    }
                                    stat = 0;
                                }
                                else
                                {
                                    lout += dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                                }
                            }

                        }
                        else
                        {
                            // A reading outside the bounding box skips the pixel test and is
                            // handled exactly like a non-black pixel, as outside.
                            if (stat != 0)
                            {
                                if (TimeToSeconds(time_lat_lon[1]) - TimeToSeconds(prd) > 300)
                                {
                                    if (startin != "")
                                    {
                                        raspuns = raspuns + "\n" + startin + "\t" + prd + "\t1\t" + Math.Round(lin);

                                    }
                                    raspuns = raspuns + "\n" + prd + "\t" + time_lat_lon[1] + "\t-1\t" + (pyd != "" ? Math.Round(dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd))) : 0);
                                    startout = time_lat_lon[1];
                                    lout = 0;
                                }
                                else
                                {
                                    if (startin != "")
                                    {
                                        startout = SecondsToTime((TimeToSeconds(time_lat_lon[1]) + TimeToSeconds(prd)) / 2);
                                        lout = 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                                        raspuns = raspuns + "\n" + startin + "\t" + startout + "\t1\t" + Math.Round(lin + 0.5 * dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd)));

                                    }
                                    else
                                    {
                                        lout = 0;
                                        startout = prd;
                                    }
                                }
                                stat = 0;
                            }
                            else
                                lout += dis_2p(ll_s(time_lat_lon[2]), ll_s(time_lat_lon[3]), ll_s(pyd), ll_s(pxd));
                        }
                        // The previous point is updated only for readings inside the window; these
                        // values feed the next gap test, the midpoint split and the distance
                        // steps.
                        prd = time_lat_lon[1];
                        pyd = time_lat_lon[2];
                        pxd = time_lat_lon[3];
                    }
                }
                sd.Close();
                // A silence longer than 300 before panala closes the open interval at the last
                // reading and adds a trailing -1 gap with zero distance; otherwise the open
                // interval is extended to panala.
                if (TimeToSeconds(panala) - TimeToSeconds(prd) > 300)
                {
                    if (stat == 1)
                    {
                        raspuns = raspuns + "\n" + startin + "\t" + prd + "\t1\t" + Math.Round(lin) + "\n" + prd + "\t" + panala + "\t-1\t0";
                    }
                    else
                        if (stat == 0)
                        {
                            raspuns = raspuns + "\n" + startout + "\t" + prd + "\t0\t" + Math.Round(lout) + "\n" + prd + "\t" + panala + "\t-1\t0";
                        }
                        else
                        {
                            // stat is still -1 only when no reading fell in the window, so the
                            // whole window becomes one -1 line.
                            raspuns += "\n" + dela + "\t" + panala + "\t-1\t0";
                        }

                }
                else
                {
                    // Within 300 of panala, the open interval simply runs to the window end with
                    // its accumulated distance.
                    if (stat == 1)
                    {

                        raspuns = raspuns + "\n" + startin + "\t" + panala + "\t1\t" + Math.Round(lin);
                    }
                    else
                        if (stat == 0)
                        {

                            raspuns = raspuns + "\n" + startout + "\t" + panala + "\t0\t" + Math.Round(lout);

                        }

                        else
                        {
                            raspuns += "\n" + dela + "\t" + panala + "\t-1\t0";
                        }
                }
                img = null;
            }
            // Every line is added with a leading newline, so trimming removes the first one and
            // yields an empty string when nothing was added.
            return raspuns.Trim('\n');

        }
    }
}
