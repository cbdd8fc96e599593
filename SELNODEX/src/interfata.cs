/*
 * Splits a vehicle's recorded track over a time range into inside, outside and gap segments
 * relative to a geofence, and sums a numeric column from per-day conflicte rows according to
 * whether each row's position lies inside that geofence. The geofence is a text file giving a
 * center and scale, plus a TIFF mask with the same name under geofencing/<harta>. Each position is
 * projected with xy_from_latlon, checked against a square window around the center, and then
 * checked against the mask's black pixels. Day files under date/ are read in calendar order and
 * drive a three-state machine whose open segment, boundary times and running distances carry
 * across days. The segment text and the two totals are returned together.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Web.Security;

using System.Runtime.CompilerServices;
using MsHtmHstInterop;
using mshtml;
using AxShockwaveFlashObjects;
using AxSHDocVw;
using Joaqs.UI;

namespace SELNODEX
{
    public partial class Form1 : System.Windows.Forms.Form, IDocHostUIHandler
    {
        /// <summary>
        /// Returns three strings. The first holds newline-separated rows
        /// "from\tto\tstate\tdistance", where state 1 is inside the mask, 0 is outside, and -1 is a
        /// gap of more than 300 seconds without a report. The other two are s_to_t of the column-7
        /// totals for matching conflicte rows inside and outside the mask. car is compared with
        /// hyphens removed and lowercased. If the geofence .txt is missing, all work is skipped and
        /// the result is an empty string with both totals at zero.
        /// </summary>
        internal string[] carsvsgeof(string car, string dela, string panala, string numegeof, string harta)
        {
            string a = "";
            // conflict3 collects column 7 of rows whose position hits a black mask pixel;
            // conflict4 collects every other matching row, including those outside the window.
            double conflict3 = 0, conflict4 = 0;
            DateTime b = new DateTime();
            b = StringMySQLToDateTime(dela);
            // The mask bitmap is opened lazily, only when the first point falls inside the window,
            // and is then reused by both the track loop and the conflicte loop.
            Bitmap c = null;
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".txt"))
            {
                c = null;
                StreamReader g = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".txt");
                string m = g.ReadLine(); g.Close();
                // Only the first line of the geofence file is read. The text after its last
                // semicolon must hold at least three comma-separated numbers: a center x, a center
                // y and a value that sets the scale.
                string[] n = m.Substring(m.LastIndexOf(";") + 1).Split(',');
                // Window bounds are the center ±300 scaled by 256 / 2^((n[2] - 100) / 2). For n[2]
                // = 100 the factor is 256, so a center x of 1000 gives t1 = 179200 and t2 =
                // 332800; each step of 2 in n[2] halves the factor. t1/t2 bound x and t3/t4 bound
                // y, with the lower bound inclusive and the upper exclusive.
                double t1 = (double.Parse(n[0]) - 300) * (256 / Math.Pow(2, ((double)((decimal)decimal.Parse(n[2]) - new decimal(100))) / 2));
                double t2 = (double.Parse(n[0]) + 300) * (256 / Math.Pow(2, ((double)((decimal)decimal.Parse(n[2]) - new decimal(100))) / 2));
                double t3 = (double.Parse(n[1]) - 300) * (256 / Math.Pow(2, ((double)((decimal)decimal.Parse(n[2]) - new decimal(100))) / 2));
                double t4 = (double.Parse(n[1]) + 300) * (256 / Math.Pow(2, ((double)((decimal)decimal.Parse(n[2]) - new decimal(100))) / 2));
                // intrat is the state of the last point: -1 before any point in range, 1 inside
                // the mask, 0 outside. Both a non-black pixel and a point beyond the window count
                // as outside.
                int intrat = -1;
                // start and geof are the begin time and accumulated distance of the open inside
                // segment; stop and pasg are the same for the open outside segment. lastt, lastlp
                // and lastdp hold the previous point's time and raw coordinate strings. lastt
                // starts at dela, so the first point's gap is measured from the range start.
                string start = "", stop = ""; double geof = 0;
                double pasg = 0;
                string lastt = dela, lastlp = "", lastdp = "";
                // Walks one calendar day per pass from dela's date until that day's midnight
                // passes panala, so a range ending at 00:00:00 still reads the last day's files.
                while (StringMySQLToDateTime(DateToStringMySQL(b) + " 00:00:00") <= StringMySQLToDateTime(panala))
                {
                    // Track files are keyed by unpadded year/month/day and by the normalized car
                    // name. A missing day is skipped, but lastt keeps the last seen point, so the
                    // gap rule below spans the missing day.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + b.Year.ToString() + Path.DirectorySeparatorChar + b.Month.ToString() + Path.DirectorySeparatorChar + b.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt"))
                    {
                        StreamReader s1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "date" + Path.DirectorySeparatorChar + b.Year.ToString() + Path.DirectorySeparatorChar + b.Month.ToString() + Path.DirectorySeparatorChar + b.Day.ToString() + Path.DirectorySeparatorChar + car.Replace("-", "").ToLower() + ".txt");
                        string curent = null;
                        while (((curent = s1.ReadLine()) != null))
                        {
                            // Column 1 is a time of day joined to the file's date; columns 2 and 3
                            // are coordinates passed through ll_s. Lines outside [dela, panala]
                            // are ignored and do not update the previous-point state.
                            string[] curvals = curent.Split('\t');
                            if (unixtimestamp(dela) <= unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) && unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) <= unixtimestamp(panala))
                            {
                                double[] valcrt = xy_from_latlon(harta, ll_s(curvals[2]), ll_s(curvals[3]));
                                if (valcrt[0] >= t1 && valcrt[0] < t2 && valcrt[1] >= t3 && valcrt[1] < t4)
                                {
                                    if (c == null) c = new Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".tif");
                                    // The window maps onto a 1200 by 1200 pixel mask, so a point
                                    // halfway across the window reads pixel 600. A pixel with R, G
                                    // and B all zero marks inside; any other colour is outside.
                                    if (c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).R == 0 && c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).G == 0 && c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).B == 0)
                                    {
                                        // Entering from outside, or from the initial state, closes
                                        // the open outside segment; staying inside only adds the
                                        // step distance.
                                        if (intrat != 1)
                                        {
                                            // A jump of more than 300 seconds since the previous
                                            // point closes the outside segment at lastt. It then
                                            // emits a -1 gap row from lastt to now, carrying the
                                            // straight distance between the two points (0 when
                                            // there is no previous point), and starts the inside
                                            // segment at the current time.
                                            if (unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt) > 300)
                                            {
                                                if (stop != "")
                                                {
                                                    a = a + "\n" + stop + "\t" + lastt + "\t0\t" + Math.Round(pasg);
                                                }
                                                a = a + "\n" + lastt + "\t" + DateToStringMySQL(b) + " " + curvals[1] + "\t-1\t" + (lastlp == "" ? "0" : Math.Round(dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp))).ToString());
                                                start = DateToStringMySQL(b) + " " + curvals[1];
                                                geof = 0;
                                            }
                                            else
                                            {
                                                if (stop != "")
                                                {
                                                    // For a short step the crossing time is the midpoint
                                                    // between the two reports: 10:00:00 and 10:02:00
                                                    // give 10:01:00. The step distance is split in half
                                                    // between the closing outside row and the new inside
                                                    // segment.
                                                    start = DateTimeToStringMySQL(StringMySQLToDateTime(lastt).AddSeconds((unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt)) / 2));
                                                    geof = 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                                    a = a + "\n" + stop + "\t" + start + "\t0\t" + Math.Round(pasg + 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp)));
                                                }
                                                else
                                                {
                                                    // With no outside segment open (the first point in
                                                    // range), the inside segment starts at lastt, which
                                                    // is dela here, so the span from the range start is
                                                    // counted as inside.
                                                    geof = 0;
                                                    start = lastt;
                                                }
                                            }
                                            intrat = 1;
                                        }
                                        else
                                        {
                                            geof = geof + dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                        }
                                    }
                                    else
                                    {
                                        // Mirrors the entering logic: leaving the mask closes the
                                        // inside segment under the same 300-second gap and
                                        // midpoint rules, and an unbroken run outside only grows
                                        // pasg.
                                        if (intrat != 0)
                                        {
                                            if (unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt) > 300)
                                            {
                                                if (start != "")
                                                {
                                                    a = a + "\n" + start + "\t" + lastt + "\t1\t" + Math.Round(geof);
                                                }
                                                a = a + "\n" + lastt + "\t" + DateToStringMySQL(b) + " " + curvals[1] + "\t-1\t" + (lastlp == "" ? "0" : Math.Round(dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp))).ToString());
                                                stop = DateToStringMySQL(b) + " " + curvals[1];
                                                pasg = 0;
                                            }
                                            else
                                            {
                                                if (start != "")
                                                {
                                                    stop = DateTimeToStringMySQL(StringMySQLToDateTime(lastt).AddSeconds((unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt)) / 2));
                                                    pasg = 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                                    a = a + "\n" + start + "\t" + stop + "\t1\t" + Math.Round(geof + 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp)));
                                                }
                                                else
                                                {
                                                    pasg = 0;
                                                    stop = lastt;
                                                }
                                            }
                                            intrat = 0;
                                        }
                                        else
                                        {
                                            pasg = pasg + dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                        }
                                    }
                                }
                                else
                                {
                                    // A point beyond the window is handled exactly like a
                                    // non-black mask pixel, through a copy of the same branch, and
                                    // never needs the bitmap.
                                    if (intrat != 0)
                                    {
                                        if (unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt) > 300)
                                        {
                                            if (start != "")
                                            {
                                                a = a + "\n" + start + "\t" + lastt + "\t1\t" + Math.Round(geof);
                                            }
                                            a = a + "\n" + lastt + "\t" + DateToStringMySQL(b) + " " + curvals[1] + "\t-1\t" + (lastlp == "" ? "0" : Math.Round(dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp))).ToString());
                                            stop = DateToStringMySQL(b) + " " + curvals[1];
                                            pasg = 0;
                                        }
                                        else
                                        {
                                            if (start != "")
                                            {
                                                stop = DateTimeToStringMySQL(StringMySQLToDateTime(lastt).AddSeconds((unixtimestamp(DateToStringMySQL(b) + " " + curvals[1]) - unixtimestamp(lastt)) / 2));
                                                pasg = 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                                a = a + "\n" + start + "\t" + stop + "\t1\t" + Math.Round(geof + 0.5 * dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp)));
                                            }
                                            else
                                            {
                                                pasg = 0;
                                                stop = lastt;
                                            }
                                        }
                                        intrat = 0;
                                    }
                                    else
                                    {
                                        pasg = pasg + dis_2p(ll_s(curvals[2]), ll_s(curvals[3]), ll_s(lastlp), ll_s(lastdp));
                                    }
                                }
                                // Previous-point state is updated after every in-range point,
                                // whichever branch ran, so the next step's distance and gap are
                                // measured from it.
                                lastt = DateToStringMySQL(b) + " " + curvals[1];
                                lastlp = curvals[2];
                                lastdp = curvals[3];
                            }
                        }
                        s1.Close();
                    }
                    // Rows in these per-day files are read as: column 1 the car, columns 3 and 4
                    // the start and end time of day, columns 5 and 6 coordinates parsed with
                    // double.Parse, and column 7 the value summed. A row counts when its interval
                    // overlaps [dela, panala], not only when it lies fully inside.
                    if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + b.Year.ToString() + Path.DirectorySeparatorChar + b.Month.ToString() + Path.DirectorySeparatorChar + b.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt"))
                    {
                        StreamReader s1 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "conflicte" + Path.DirectorySeparatorChar + "zile" + Path.DirectorySeparatorChar + b.Year.ToString() + Path.DirectorySeparatorChar + b.Month.ToString() + Path.DirectorySeparatorChar + b.Day.ToString() + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "raport_stationari.txt");
                        string curent = null;
                        while (((curent = s1.ReadLine()) != null))
                        {
                            string[] curvals = curent.Split('\t');
                            if (car.Replace("-", "").ToLower() == curvals[1] && unixtimestamp(dela) <= unixtimestamp(DateToStringMySQL(b) + " " + curvals[4]) && unixtimestamp(DateToStringMySQL(b) + " " + curvals[3]) <= unixtimestamp(panala))
                            {
                                double[] valcrt = xy_from_latlon(harta, double.Parse(curvals[5]), double.Parse(curvals[6]));
                                // Rows use the same window and mask as the track points, and rows
                                // outside the window go to conflict4.
                                if (valcrt[0] >= t1 && valcrt[0] < t2 && valcrt[1] >= t3 && valcrt[1] < t4)
                                {
                                    if (c == null) c = new Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".tif");
                                    if (c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).R == 0 && c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).G == 0 && c.GetPixel((int)Math.Floor((valcrt[0] - t1) * 1200 / (t2 - t1)), (int)Math.Floor((valcrt[1] - t3) * 1200 / (t4 - t3))).B == 0)
                                    {
                                        conflict3 = conflict3 + double.Parse(curvals[7]);
                                    }
                                    else
                                    {
                                        conflict4 = conflict4 + double.Parse(curvals[7]);
                                    }
                                }
                                else
                                {
                                    conflict4 = conflict4 + double.Parse(curvals[7]);
                                }
                            }
                        }
                        s1.Close();
                    }
                    // Only b's date is used by the loop condition and the file paths, so the time
                    // of day inherited from dela has no effect after the first pass.
                    b = b.AddDays(1);
                }

                // After the last day the open segment is closed. If more than 300 seconds pass
                // between the last point and panala, the segment ends at lastt and a trailing -1
                // row with distance 0 covers the rest; otherwise the segment is stretched to
                // panala.
                if (unixtimestamp(panala) - unixtimestamp(lastt) > 300)
                {
                    if (intrat == 1)
                    {
                        a = a + "\n" + start + "\t" + lastt + "\t1\t" + Math.Round(geof) + "\n" + lastt + "\t" + panala + "\t-1\t0";
                    }
                    else if (intrat == 0)
                    {
                        a = a + "\n" + stop + "\t" + lastt + "\t0\t" + Math.Round(pasg) + "\n" + lastt + "\t" + panala + "\t-1\t0";
                    }
                    else
                    {
                        // With no point in range at all, the whole span becomes one gap row.
                        a = a + "\n" + dela + "\t" + panala + "\t-1\t0";
                    }
                }
                else
                {
                    if (intrat == 1)
                    {
                        a = a + "\n" + start + "\t" + panala + "\t1\t" + Math.Round(geof);
                    }
                    else if (intrat == 0)
                    {
                        a = a + "\n" + stop + "\t" + panala + "\t0\t" + Math.Round(pasg);
                    }
                    else
                    {
                        a = a + "\n" + dela + "\t" + panala + "\t-1\t0";
                    }
                }
                c = null;
            }
            // Each row was prefixed with a newline, so trimming removes the leading one; the
            // totals are formatted by s_to_t.
            return new string[] { a.Trim('\n'), s_to_t(conflict3), s_to_t(conflict4) };
        }
    }
}
