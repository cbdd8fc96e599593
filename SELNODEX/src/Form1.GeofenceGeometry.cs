/*
 * Geometry and geofence helpers for the form: a string-based segment intersection test feeds a
 * point-in-polygon test, and raster geofences are checked by reading a parameter line from a .txt
 * file and a pixel mask from a .tif file under the "geofencing" folder of the current directory.
 * ingeof, ingeofd and ingeofcar first gather tab-joined lists of "name/map" entries from
 * geocar.txt or geodisp.txt, then run the same window-and-pixel test for each entry. Map
 * coordinates come from xy_from_latlon, and edge tests come from pesegment. The remaining methods
 * convert angles between arcseconds, radians and text, convert durations to and from text, compute
 * great-circle distance, and rotate and scale points around a centre and back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Joaqs.UI;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using AxSHDocVw;
using Microsoft.Win32;
using System.Web;
using GlacialComponents.Controls;
using System.Runtime.InteropServices.ComTypes;


namespace SELNODEX
{
	public partial class Form1 : System.Windows.Forms.Form,MsHtmHstInterop.IDocHostUIHandler
	{
        //geofence
        public int pvspoligon2(string punct, string poligon)
        {
            try
            {
                // The point must be exactly "x,y"; any other comma count returns -1 before any
                // parsing.
                string[] puncte = punct.Split(',');
                if (puncte.Length != 2) return -1;
                // Vertices are ';'-separated "x,y" pairs, and fewer than three cannot form a
                // polygon, so -1 is returned.
                string[] poligoane = poligon.Split(';');
                if (poligoane.Length < 3) return -1;
                int nr_p_i = 0;
                double distanta_max = 0;
                // i runs from 1 to Length and the end vertex is taken modulo Length, so the last
                // edge closes the polygon back to vertex 0; with 3 vertices the edges are 0-1, 1-2
                // and 2-0.
                for (int i = 1; i <= poligoane.Length; i++)
                {
                    string[] p1 = poligoane[i - 1].Split(',');
                    string[] p2 = poligoane[(i) % poligoane.Length].Split(',');
                    if (p1.Length != 2) return -1;
                    // A point that pesegment reports as lying on an edge returns 0 at once, before
                    // any crossings are counted.
                    if (pesegment(puncte[0], puncte[1], p1[0], p1[1], p2[0], p2[1]) == 1) return 0;
                    // Tracks the vertex farthest from the point by Euclidean distance; because the
                    // test is strictly greater, the first of equally distant vertices is kept.
                    if (Math.Sqrt(Math.Pow(double.Parse(puncte[0]) - double.Parse(p1[0]), 2) + Math.Pow(double.Parse(puncte[1]) - double.Parse(p1[1]), 2)) > distanta_max)
                    {
                        nr_p_i = i - 1;
                        distanta_max = Math.Sqrt(Math.Pow(double.Parse(puncte[0]) - double.Parse(p1[0]), 2) + Math.Pow(double.Parse(puncte[1]) - double.Parse(p1[1]), 2));
                    }
                    
                }
                // Counts how many edges the segment from the point to that farthest vertex meets;
                // the parity of this count decides inside or outside.
                int nr_inter = 0;
                for (int i = 1; i <= poligoane.Length; i++)
                {
                    string[] p1 = poligoane[i - 1].Split(',');
                    string[] p2 = poligoane[(i) % poligoane.Length].Split(',');
                    string[] p3 = poligoane[nr_p_i].Split(',');
                    // The point-to-vertex segment goes first and the edge second, so inte[3] is
                    // the parameter along that segment and inte[4] is the parameter along the
                    // edge.
                    string[] inte = isintersect2(new string[] { puncte[0], puncte[1], p3[0], p3[1], p1[0], p1[1], p2[0], p2[1] });
                    // A proper crossing counts only when both parameters fall in [0,1], that is,
                    // on both segments and not just on their lines; a collinear overlap (code "9")
                    // adds 2, which leaves the parity unchanged.
                    if (inte[0] == "1" && double.Parse(inte[3]) >= 0 && double.Parse(inte[3]) <= 1 && double.Parse(inte[4]) >= 0 && double.Parse(inte[4]) <= 1)
                        nr_inter++;
                    else if (inte[0] == "9")
                        nr_inter += 2;

                }
                // In exact arithmetic the segment ends on the chosen vertex, which is met by both
                // adjacent edges (one at edge parameter 1, the other at 0), so the vertex is
                // counted twice; the decrement leaves it counted once.
                nr_inter--;
                // An odd count returns 1 and an even count returns 2; any parse failure, including
                // an edge end vertex without a comma, reaches the catch and returns -1.
                if (nr_inter % 2 == 1)
                {
                    return 1;
                }
                else
                    return 2;

            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Classifies segments (x1,y1)-(x2,y2) and (x3,y3)-(x4,y4) and returns five strings: [0] is
        /// a code, and [1]..[4] hold coordinates or parameters as text written with the current
        /// culture, which isintersect2's callers read back with double.Parse.
        /// </summary>
        public string[] isintersect1(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            // Code "0" survives only for parallel lines that are not collinear.
            string[] rezult = new string[] { "0", "0", "0", "0", "0" };
            // A zero squared length means the first segment is a single point; the nested branches
            // give "3"/"4" when both are points (same or different), and "7"/"8" when only the
            // first is a point (on or off the second segment).
            if ((Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2)) == 0)
            {
                if ((Math.Pow(x3 - x4, 2) + Math.Pow(y3 - y4, 2)) == 0)
                {
                    if (x1 == x3 && y1 == y3)
                    {
                        rezult[0] = "3";
                        rezult[1] = x1.ToString();
                        rezult[2] = y1.ToString();
                    }
                    else
                    {
                        rezult[0] = "4";
                    }
                }
                else
                {
                    // Vertical and horizontal second segments are tested by direct comparison,
                    // because the ratio test below divides by x3-x4 and y3-y4.
                    if (x3 == x4)
                    {
                        if (x1 == x3 && y1 >= Math.Min(y3, y4) && y1 <= Math.Max(y3, y4))
                        {
                            rezult[0] = "7";
                            rezult[1] = x1.ToString();
                            rezult[2] = y1.ToString();
                        }
                        else
                        {
                            rezult[0] = "8";
                        }
                    }
                    else if (y3 == y4)
                    {
                        if (y1 == y3 && x1 >= Math.Min(x3, x4) && x1 <= Math.Max(x3, x4))
                        {
                            rezult[0] = "7";
                            rezult[1] = x1.ToString();
                            rezult[2] = y1.ToString();
                        }
                        else
                        {
                            rezult[0] = "8";
                        }
                    }
                    else
                    {
                        // The point lies on the segment when both coordinate ratios along it are
                        // equal and lie in [0,1]; exact double equality is used.
                        if ((x1 - x4) / (x3 - x4) == (y1 - y4) / (y3 - y4) && (x1 - x4) / (x3 - x4) >= 0 && (x1 - x4) / (x3 - x4) <= 1)
                        {
                            rezult[0] = "7";
                            rezult[1] = x1.ToString();
                            rezult[2] = y1.ToString();
                        }
                        else
                        {
                            rezult[0] = "8";
                        }
                    }
                }
            }
            else
            {
                // Mirror of the case above with the second segment as a single point: code "5" if
                // it lies on the first segment, "6" otherwise.
                if ((Math.Pow(x3 - x4, 2) + Math.Pow(y3 - y4, 2)) == 0)
                {
                    if (x1 == x2)
                    {
                        if (x3 == x1 && y3 >= Math.Min(y1, y2) && y3 <= Math.Max(y1, y2))
                        {
                            rezult[0] = "5";
                            rezult[1] = x3.ToString();
                            rezult[2] = y3.ToString();
                        }
                        else
                        {
                            rezult[0] = "6";
                        }
                    }
                    else if (y1 == y2)
                    {
                        if (y3 == y1 && x3 >= Math.Min(x1, x2) && x3 <= Math.Max(x1, x2))
                        {
                            rezult[0] = "5";
                            rezult[1] = x3.ToString();
                            rezult[2] = y3.ToString();
                        }
                        else
                        {
                            rezult[0] = "6";
                        }
                    }
                    else
                    {
                        if ((x3 - x2) / (x1 - x2) == (y3 - y2) / (y1 - y2) && (x3 - x2) / (x1 - x2) >= 0 && (x3 - x2) / (x1 - x2) <= 1)
                        {
                            rezult[0] = "5";
                            rezult[1] = x3.ToString();
                            rezult[2] = y3.ToString();
                        }
                        else
                        {
                            rezult[0] = "6";
                        }
                    }
                }
                else
                {
                    // f1 is the cross product of the two direction vectors, and fa1 and fb1 are
                    // the numerators of the intersection parameters along the first and second
                    // segment.
                    double f1 = (y4 - y3) * (x2 - x1) - (x4 - x3) * (y2 - y1);
                    double fa1 = (x4 - x3) * (y1 - y3) - (y4 - y3) * (x1 - x3);
                    double fb1 = (x2 - x1) * (y1 - y3) - (y2 - y1) * (x1 - x3);
                    // A zero f1 means the lines are parallel; both numerators also being zero
                    // means they are collinear.
                    if (f1 == 0)
                    {
                        if (fa1 == 0 && fb1 == 0)
                            if (Math.Max(Math.Min(x1, x2), Math.Min(x3, x4)) <= Math.Min(Math.Max(x1, x2), Math.Max(x3, x4)))
                            {
                                // Collinear segments whose x ranges overlap give "9", with [1],[3]
                                // the overlap's smaller and larger x.
                                rezult[0] = "9";
                                rezult[1] = Math.Max(Math.Min(x1, x2), Math.Min(x3, x4)).ToString();
                                // The nested conditions pick the y of whichever endpoint supplied
                                // the chosen x, for each of the four orientations of the two
                                // segments.
                                rezult[2] = (x1 >= x2 ? (x3 >= x4 ? (x2 <= x4 ? y4 : y2) : (x2 <= x3 ? y3 : y2)) : (x3 >= x4 ? (x1 <= x4 ? y4 : y1) : (x1 <= x3 ? y3 : y1))).ToString();
                                rezult[3] = Math.Min(Math.Max(x1, x2), Math.Max(x3, x4)).ToString();
                                rezult[4] = (x1 >= x2 ? (x3 >= x4 ? (x1 <= x3 ? y1 : y3) : (x4 <= x1 ? y4 : y1)) : (x3 >= x4 ? (x2 <= x3 ? y2 : y3) : (x2 <= x4 ? y2 : y4))).ToString();
                            }
                            else
                            {
                                // Collinear but with disjoint x ranges.
                                rezult[0] = "2";
                            }
                    }
                    else
                    {

                        // Crossing lines: for (0,0)-(2,2) and (0,2)-(2,0), f1=-8 and fa1=fb1=-4,
                        // so t=u=0.5 and the point is (1,1).
                        rezult[0] = "1";
                        rezult[1] = (x1 + (fa1 / f1) * (x2 - x1)).ToString();
                        rezult[2] = (y1 + (fa1 / f1) * (y2 - y1)).ToString();
                        // t and u are not bounded here, so the crossing may lie outside either
                        // segment; callers compare them against [0,1].
                        rezult[3] = (fa1 / f1).ToString();
                        rezult[4] = (fb1 / f1).ToString();
                    }
                }
            }
            return rezult;
        }
        /// <summary>
        /// Parses exactly eight coordinate strings in the order x1,y1,x2,y2,x3,y3,x4,y4 and
        /// forwards them to isintersect1.
        /// </summary>
        public string[] isintersect2(string[] puncte)
        {
            string[] rezult = new string[] { "0", "0", "0", "0", "0" };
            if (puncte.Length == 8)
            {
                try
                {
                    rezult = isintersect1(double.Parse(puncte[0]), double.Parse(puncte[1]), double.Parse(puncte[2]), double.Parse(puncte[3]), double.Parse(puncte[4]), double.Parse(puncte[5]), double.Parse(puncte[6]), double.Parse(puncte[7]));
                }
                catch
                {
                    // A parse failure returns code "10" with the other fields still "0".
                    rezult[0] = "10";
                }
            }
            else
            {
                // The wrong number of strings returns code "11".
                rezult[0] = "11";
            }
            return rezult;
        }


        /// <summary>
        /// Returns true only when the map point of (lati, longi) falls inside the geofence's square
        /// window and the matching pixel of its .tif mask is pure black.
        /// </summary>
        internal bool p_ingeof(double lati, double longi, string harta, string numegeof)
        {
            bool rule = false;
            System.Drawing.Bitmap ingeo=null;
            //deschidem fisierul cu detalii despre numegeof si completam params
            StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".txt");
            string buff = sreader.ReadLine();
            sreader.Close();
            // Only the text after the last ';' of the first line is used; its comma fields are the
            // window centre x, centre y and a scale level.
            string[] para = buff.Substring(buff.LastIndexOf(";") + 1).Split(',');
            // The window is the centre ±300 scaled by 256/2^((level-100)/2); for level 100 and
            // centre x 1000 this gives xmin=179200 and xmax=332800.
            double xmin=(double.Parse(para[0]) -300) * (256 / Math.Pow(2, (double)((decimal)Decimal.Parse(para[2]) - 100) / 2));
            double xmax = (double.Parse(para[0]) + 300) * (256 / Math.Pow(2, (double)((decimal)Decimal.Parse(para[2]) - 100) / 2));
            double ymin = (double.Parse(para[1]) - 300) * (256 / Math.Pow(2, (double)((decimal)Decimal.Parse(para[2]) - 100) / 2));
            double ymax = (double.Parse(para[1]) + 300) * (256 / Math.Pow(2, (double)((decimal)Decimal.Parse(para[2]) - 100) / 2));
            //punctul in harta
            double[] p_c = xy_from_latlon(harta, lati, longi);
            // The bounds are half-open, so a point exactly on xmax or ymax is outside and the
            // pixel index below stays under 1200.
            if (p_c[0] >= xmin && p_c[0] < xmax && p_c[1] >= ymin && p_c[1] < ymax)
            {
                //incarcam in bit map
                ingeo = new System.Drawing.Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harta + Path.DirectorySeparatorChar + numegeof + ".tif");
                // Maps the window onto 1200 pixels per axis by floor((p-min)*1200/(max-min)); in
                // the example each pixel spans 153600/1200=128 units, and black (R=G=B=0) marks
                // the inside.
                if (ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200 / (xmax -xmin)), (int)Math.Floor((p_c[1] - ymin) * 1200 / (ymax -  ymin))).R == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin) * 1200 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin) * 1200 / (ymax - ymin))).G == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin) * 1200 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin) * 1200 / (ymax - ymin))).B == 0)
                {
                    rule = true;
                }
                ingeo.Dispose();
                ingeo = null;
            }
            return rule;
        }

        /// <summary>
        /// Returns a tab-joined list of every "name/map" entry from geocar.txt whose geofence
        /// contains the point, or "" when there are none.
        /// </summary>
        internal string ingeof(double lati, double longi)
        {
            string buff = "";
            string hartiToUse = "";
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt"))
            {
                StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt");
                string geo;
                // Each line is tab-separated, and its second field is a ';'-separated list of
                // "name/map" entries.
                while ((geo = sreader.ReadLine()) != null)
                {
                    string[] specs = geo.Split('\t');
                    string[] geoz = specs[1].Split(';');
                    // The leading tab makes the split always contain an empty string, so empty
                    // entries such as one after a trailing ';' are never added, and duplicates
                    // across lines are kept once.
                    for (int i = 0; i < geoz.Length; i++)
                        if (Array.IndexOf(("\t" + buff).Split('\t'), geoz[i]) < 0)
                        {
                            buff += (buff.Length > 0 ? "\t" : "") + geoz[i];
                        }
                }
                sreader.Close();
            }
            else
            {
                // A missing list file is created empty, and the method then returns "".
                File.Create(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt").Close();
            }
            if (buff.Length > 0)
            {
                string[] hartigeo = buff.Split('\t');
                System.Drawing.Bitmap ingeo=null;
                for (int jj = 0; jj < hartigeo.Length; jj++)
                {
                    // Each entry must contain '/': part [0] names the .txt/.tif pair and part [1]
                    // names the map folder that is also passed to xy_from_latlon.
                    string[] harteGeoName = hartigeo[jj].Split('/');
                    //deschidem fisierul cu detalii despre numegeof si completam params
                    
                    StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".txt");
                    string geo = sreader.ReadLine();
                    sreader.Close();
                    
                    // Uses the same parameter line, window size and pixel test as p_ingeof.
                    string[] para = geo.Substring(geo.LastIndexOf(";") + 1).Split(',');
                    //limitele zonei unde e geofence
                    double xmin = (double.Parse(para[0]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double xmax = (double.Parse(para[0]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymin = (double.Parse(para[1]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymax = (double.Parse(para[1]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    //punctul in harta
                    double[] p_c = xy_from_latlon(harteGeoName[1], lati, longi);
                    
                    if (p_c[0] >= xmin && p_c[0] < xmax && p_c[1] >= ymin && p_c[1]  < ymax)
                    {
                        ingeo = new System.Drawing.Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".tif");
                        if (ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).R == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).G == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).B == 0)
                        {
                            // Matching entries keep their full "name/map" text in the tab-joined
                            // result.
                            hartiToUse += (hartiToUse.Length > 0 ? "\t" : "") + hartigeo[jj];
                        }
                        ingeo.Dispose();
                        ingeo = null;
                    }
                }
            }
            return hartiToUse;
        }

        /// <summary>
        /// Same as ingeof, but the entries are read from geodisp.txt.
        /// </summary>
        internal string ingeofd(double lati, double longi)
        {
            string buff = "";
            string hartiToUse = "";
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geodisp.txt"))
            {
                StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geodisp.txt");
                string geo;
                while ((geo = sreader.ReadLine()) != null)
                {
                    string[] specs = geo.Split('\t');
                    string[] geoz = specs[1].Split(';');
                    for (int i = 0; i < geoz.Length; i++)
                        if (Array.IndexOf(("\t" + buff).Split('\t'), geoz[i]) < 0)
                        {
                            buff += (buff.Length > 0 ? "\t" : "") + geoz[i];
                        }
                }
                sreader.Close();
            }
            else
            {
                File.Create(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geodisp.txt").Close();
            }
            if (buff.Length > 0)
            {
                string[] hartigeo = buff.Split('\t');
                System.Drawing.Bitmap ingeo=null;
                for (int jj = 0; jj < hartigeo.Length; jj++)
                {
                    string[] harteGeoName = hartigeo[jj].Split('/');
                    //deschidem fisierul cu detalii despre numegeof si completam params
                    
                    StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".txt");
                    string geo = sreader.ReadLine();
                    sreader.Close();
                    
                    string[] para = geo.Substring(geo.LastIndexOf(";") + 1).Split(',');
                    //limitele zonei unde e geofence
                    double xmin = (double.Parse(para[0]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double xmax = (double.Parse(para[0]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymin = (double.Parse(para[1]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymax = (double.Parse(para[1]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    //punctul in harta
                    double[] p_c = xy_from_latlon(harteGeoName[1], lati, longi);
                    
                    if (p_c[0] >= xmin && p_c[0] < xmax && p_c[1] >= ymin && p_c[1]  < ymax)
                    {
                        ingeo = new System.Drawing.Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".tif");
                        if (ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).R == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).G == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).B == 0)
                        {
                            hartiToUse += (hartiToUse.Length > 0 ? "\t" : "") + hartigeo[jj];
                        }
                        ingeo.Dispose();
                        ingeo = null;
                    }
                }
            }
            return hartiToUse;
        }

        /// <summary>
        /// Like ingeof, but only lines whose first field names this car are used, and each result
        /// row is "index\tentry" with rows separated by "\n".
        /// </summary>
        internal string ingeofcar(double lati, double longi, string car)
        {
            string buff = "";
            string hartiToUse = "";
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt"))
            {
                //parcurge geocar si verifica daca car e permis
                StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt");
                string geo;
                while ((geo = sreader.ReadLine()) != null)
                {
                    string[] specs = geo.Split('\t');
                    // The car comparison ignores case through ToLower on both sides.
                    if (specs[0].ToLower() == car.ToLower())
                    {
                        string[] geoz = specs[1].Split(';');
                        for (int i = 0; i < geoz.Length; i++)
                            if (Array.IndexOf(("\t" + buff).Split('\t'), geoz[i]) < 0)
                            {
                                buff += (buff.Length > 0 ? "\t" : "") + geoz[i];
                            }
                    }
                }
                sreader.Close();
            }
            else
            {
                File.Create(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt").Close();
            }
            if (buff.Length > 0)
            {
                string[] hartigeo = buff.Split('\t');
                System.Drawing.Bitmap ingeo=null;
                for (int jj = 0; jj < hartigeo.Length; jj++)
                {
                    string[] harteGeoName = hartigeo[jj].Split('/');
                    //deschidem fisierul cu detalii despre numegeof si completam params
                    
                    StreamReader sreader = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".txt");
                    string geo = sreader.ReadLine();
                    sreader.Close();
                    
                    string[] para = geo.Substring(geo.LastIndexOf(";") + 1).Split(',');
                    //limitele zonei unde e geofence
                    double xmin = (double.Parse(para[0]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double xmax = (double.Parse(para[0]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymin = (double.Parse(para[1]) - 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    double ymax = (double.Parse(para[1]) + 300) * (256.0 / Math.Pow(2, (double)((decimal)(decimal.Parse(para[2]) - 100)) / 2.0));
                    //punctul in harta
                    double[] p_c = xy_from_latlon(harteGeoName[1], lati, longi);
                    
                    if (p_c[0] >= xmin && p_c[0] < xmax && p_c[1] >= ymin && p_c[1]  < ymax)
                    {
                        ingeo = new System.Drawing.Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + harteGeoName[1] + Path.DirectorySeparatorChar + harteGeoName[0] + ".tif");
                        if (ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).R == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).G == 0 && ingeo.GetPixel((int)Math.Floor((p_c[0] - xmin)*1200.0 / (xmax - xmin)), (int)Math.Floor((p_c[1] - ymin)*1200.0 / (ymax - ymin))).B == 0)
                        {
                            // jj is the entry's position in the deduplicated list, so it stays
                            // stable for the same geocar.txt content.
                            hartiToUse += (hartiToUse.Length > 0 ? "\n" : "") + jj.ToString() + "\t" + hartigeo[jj];
                        }
                        ingeo.Dispose();
                        ingeo = null;
                    }
                }
            }
            return hartiToUse;
        }
		//transforma leatitidine sau longitudine (im format graddp sau GGPPSS) in secunde
		internal double ll_s(string ll)
		{
			// Splits the absolute value into degrees (the millions) and minutes with four decimal
			// digits: 45302500 gives 45° and 30.25', so 162000+1815=163815 arcseconds, and the
			// sign is reapplied.
			try
			{
				double ss = double.Parse(ll);
				double sr = ss>=0?1:-1;
				ss = Math.Abs(ss);
				double gg = Math.Floor(ss/1000000);
				double pp = (ss - gg*1000000)/10000;
				return sr * (gg * 3600 + pp * 60);
			}
			catch(Exception ex)
			{
				// Unparseable input shows a message box and returns 0, which the caller cannot
				// tell apart from a real zero.
				MessageBox.Show("Eroare "+ ex.ToString()+ "\r\nLa valoarea "+ll);
				return 0;
			}
		}

		//intoarce un secunde intr-un string de timp in d h m s in functie de marimea valorii
		internal string s_to_t(double s)
		{
			// 93784 seconds gives d=1, h=2, m=3, se=4, so "1d 2h 3m 4s"; only leading zero units
			// are dropped, so 86405 gives "1d 0h 0m 5s".
			int d = (int)Math.Floor(s/86400);
			int h = (int)Math.Floor( (s - (d*86400))/3600);
			int m = (int)Math.Floor( (s - (d*86400) - (h*3600))/60);
			// Casting to int drops the fractional seconds.
			int se = (int)s - d*86400 - h*3600 -m*60;
			string to_return = "";
			if(d>0)
				to_return =  d  + "d " + h +"h "+m+"m "+se+"s";
			else
				if(h>0)
					to_return =  h +"h "+m+"m "+se+"s";
				else
					if(m>0)
						to_return = m+"m "+se+"s";
					else
						to_return = se+"s";
			return to_return;
		}
		//returneaza cat secunde face stringul de timp[5d 10h 10m 12s] - lui 5d ii corespunde 86400*5 +3600*10 +10*60+12
		internal double t_to_s(string ts)
		{
			// Strips the spaces, then peels the d, h, m and s parts in that fixed order, each time
			// keeping only the text after the unit letter.
			ts = ts.Replace(" ","");
			double return_double = 0;
			try
			{
				// IndexOf > 0 requires a number before the letter; a missing unit is skipped, so
				// "2h5s" gives 7200+5=7205.
				if(ts.IndexOf("d")>0)
				{
					return_double += 86400*Double.Parse(ts.Substring(0, ts.IndexOf("d")));
					ts = ts.Substring(ts.IndexOf("d")+1);
				}
				if(ts.IndexOf("h")>0)
				{
					return_double += 3600*Double.Parse(ts.Substring(0, ts.IndexOf("h")));
					ts = ts.Substring(ts.IndexOf("h")+1);
				}
				if(ts.IndexOf("m")>0)
				{
					return_double += 60*Double.Parse(ts.Substring(0, ts.IndexOf("m")));
					ts = ts.Substring(ts.IndexOf("m")+1);
				}
				if(ts.IndexOf("s")>0)
				{
					return_double += Double.Parse(ts.Substring(0, ts.IndexOf("s")));
				}
			}
			catch
			{
				// Any unparseable number makes the whole result 0.
				return 0;
			}
			return return_double;
		}

		//calculeaza radianul pentru a calcula distanta intre doua latitudini, longitudini; intra in grade secunde
		internal double sec_rad(double unghi)
		{
			// 648000 is the number of arcseconds in π radians (180×3600), so the input is in
			// arcseconds.
			return unghi*Math.PI/648000;
		}

		//transforma un numar in secnde in forma gradePminuteSsecunde
		internal string s_geo(double unghi)
		{
			double ggr,ppm,sss;
			// 163815 arcseconds gives 45 degrees, 30 minutes and 15 seconds, so "45g30m15s"; the
			// seconds are rounded to two decimals.
			ggr = Math.Floor(unghi/3600);
			ppm = Math.Floor((unghi - ggr*3600)/60);
			sss = Math.Round(unghi - ggr*3600-ppm*60 ,2);
			return ggr.ToString()+"g"+ppm.ToString()+"m"+sss.ToString()+"s";
		}

		//calculeaza distanta ortodromica intre doua puncte;
		internal double dis_2p(double latitudine1, double longitudine1, double latitudine2, double longitudine2)
		{
			// Inputs are in arcseconds; identical points return 0 directly instead of passing the
			// rounded cosine sum to Math.Acos, which returns NaN above 1.
			if(latitudine1 == latitudine2 && longitudine1 == longitudine2)
			{
				return 0;
			}
			else
			{
				// Spherical law of cosines on a sphere of radius 6366000, so the result is in the
				// same length unit as that radius.
				return 6366000*Math.Acos(Math.Cos(sec_rad(latitudine1))*Math.Cos(sec_rad(latitudine2))*Math.Cos(sec_rad(longitudine2) - sec_rad(longitudine1)) + Math.Sin(sec_rad(latitudine1))*Math.Sin(sec_rad(latitudine2)));
			}
		}

		/// <summary>
		/// Shifts (xx,yy) to be relative to centre (CX,CY), scales by px and py, then rotates by
		/// the given degrees, minutes and seconds; inv_rototrans undoes this.
		/// </summary>
		internal double[] rototrans(double xx, double yy, double CX, double CY, double px, double py, double grade, double minute, double secunde,string sens)
		{
			//calculeaza rotatia si transformarea
			double alfa = (grade*3600+minute*60+secunde)*Math.PI/648000  ;
			// "S" keeps the angle; any other value uses 2π-alfa, which rotates the opposite way.
			alfa = sens == "S"?alfa:(2* Math.PI) - alfa;
			double delta_x = (xx - CX)*px;
			// The y difference is taken as CY-yy, which flips the y axis.
			double delta_y = (CY - yy)*py;

			// Rotation matrix [cos sin; -sin cos] applied to (delta_x, delta_y).
			double[] rez = new double[]{delta_x*Math.Cos(alfa)+delta_y*Math.Sin(alfa),delta_y*Math.Cos(alfa) - delta_x*Math.Sin(alfa) };
			return rez;
		}

		/// <summary>
		/// Inverse of rototrans for the same centre, scales, angle and direction.
		/// </summary>
		internal double[] inv_rototrans(double A, double B, double CX, double CY, double px, double py, double grade, double minute, double secunde,string sens)
		{
			//calculeza inv_rototrans, A,B = le de pe ecran
			//calculeaza rotatia si transformarea
			double alfa = (grade*3600+minute*60+secunde)*Math.PI/648000  ;
			alfa = sens == "S"?alfa:(2* Math.PI) - alfa;

			// The transposed rotation restores delta_x and delta_y exactly, since cos²+sin²=1.
			double X = A*Math.Cos(alfa) - B*Math.Sin(alfa);
			double Y = B*Math.Cos(alfa) + A*Math.Sin(alfa);
			// Returns {yy, xx}, with y first and x second, in the reverse order of rototrans's
			// inputs.
			double[] rez = new double[] {CY - Y/py ,CX + X/px };
			return rez;


		}
		/// <summary>
		/// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, whereas Math.Floor would give -3.
		/// </summary>
		internal double TRUN(double x)
		{
			double result;

			if(x >= 0)
			{
				result = Math.Floor(x);
			}
			else
			{
				result = -1 * Math.Floor(-1 * x);
			}
			
			return result;
		}

		internal double rad_sec(double unghi)
		{
			// Inverse of sec_rad: radians to arcseconds.
			return unghi*648000 / Math.PI;
		}
    }
}
