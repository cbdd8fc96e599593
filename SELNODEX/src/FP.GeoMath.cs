/*
 * Converts positions held in arc seconds into planar coordinates of a named map, and back, using
 * fixed per-map tables of origin, scale and rotation or the centre of a Gauss zone sheet.
 * ingeofcar uses that conversion to test a position against the geofence zones listed for a car
 * key, reading the zones from text files and black/non-black bitmaps under the geofencing folder.
 * zonaxy_from_latlon chains zona_gauss, xy_from_latlon and centru_zona, and latlon_from_xy
 * reverses xy_from_latlon through inv_rototrans. The remaining helpers format and parse durations,
 * angles and MySQL date/time strings, and translate control texts from tab-separated files under
 * config, which setlanguage applies through ProcessControls. Shared form state is read or written
 * here through luna, zonele_desenate, limbaj and index_limbaj, and every file path is built from
 * the current working directory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.IO;

using MySQLDriverCS;

using Joaqs;
using Microsoft.Win32;    
using mshtml;

using Internet;


using System.Xml.Serialization;
using System.Xml.XPath;

namespace SELNODEX
{
    public partial class FP : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns one line per geofence zone whose bitmap is black at the given position, as
        /// "index&lt;TAB&gt;entry", joined with "\n"; the result is empty when the car has no zones
        /// or none is hit. The position is in arc seconds, like every other coordinate in this
        /// class.
        /// </summary>
        internal string ingeofcar(double lati, double longi, string car)
        {
            string zonediez="";
            string geo = "";
            // geocar.txt holds one car per line: the key in the first tab column and a
            // ';'-separated list of zone entries in the second. The key is compared
            // case-insensitively, and every matching line adds its zones.
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt"))
            {     
                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt");
                    string s;
                    while ((s=r.ReadLine())!= null)
                    {
                        string[] lista=s.Split('\t');
                        // A line with no tab yields a one-element array, so lista[1] throws when
                        // such a line's key matches.
                        if(lista[0].ToLower()==car.ToLower())
                        { 
                            string[] l=lista[1].Split(';');
                            // A zone is skipped if it is already a whole entry of geo.
                            for (int com = 0; com < l.Length; com++) if(l[com].Length > 0 && ("\t" + geo + "\t").IndexOf("\t" + l[com] + "\t")<0){ 
                                    geo += (geo.Length > 0 ? "\t" : "") + l[com]; }
                        }

                    }   
                    r.Close();
            }
            else 
            {
                // A missing list is created empty, so the next call finds the file. File.Create
                // throws if the geofencing folder itself does not exist.
                File.Create(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "geofencing" + Path.DirectorySeparatorChar + "geocar.txt").Close();
            }

            if (geo.Length > 0)      
            {

                // The index i of an entry in this deduplicated list is the number written at the
                // start of each output line.
                string[] lista = geo.Split('\t');

                            Bitmap bm = null;
                            for (int i = 0; i < lista.Length; i++)
                            {
                                // Each entry reads "name/map": info[0] is the base name of the
                                // .txt and .tif files, and info[1] is both their subfolder and the
                                // map name passed to xy_from_latlon.
                                string[] info = lista[i].Split('/');

                                        StreamReader p; string s;
                                        p = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar+"geofencing" + Path.DirectorySeparatorChar + info[1] + Path.DirectorySeparatorChar + info[0] + ".txt");
                                        s = p.ReadLine();
                                        p.Close();
                                        // Only the first line of the zone's .txt is read. Its text
                                        // after the last ';' must hold at least three
                                        // comma-separated numbers; a missing third value makes the
                                        // indexing throw.
                                        string[] det = s.Substring(s.LastIndexOf(";") + 1).Split(',');
                                        // The box spans det[0] and det[1] plus or minus 300, times
                                        // 256 / 2^((det[2] - 100) / 2). For example, det[2] = 104
                                        // gives a factor of 64, so det[0] = 1000 gives bounds
                                        // 44800 to 83200.
                                        double mlat = (double.Parse(det[0]) - 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(det[2]) - 100)) / 2));
                                        double ulat = (double.Parse(det[0]) + 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(det[2]) - 100)) / 2));
                                        double mlon = (double.Parse(det[1]) - 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(det[2]) - 100)) / 2));
                                        double ulon = (double.Parse(det[1]) + 300) * (256 / Math.Pow(2, ((double)(decimal.Parse(det[2]) - 100)) / 2));

                                        // Returns {0, 0} for a map name that neither matches a
                                        // table entry nor has '-' as its second character, so such
                                        // a zone is tested at the origin.
                                        double[] coord = xy_from_latlon( info[1], lati, longi);

                                        // The box is half-open, so each scaled pixel index
                                        // computed below falls between 0 and 1199.
                                        if (coord[0] >= mlat && coord[0] < ulat && coord[1] >= mlon && coord[1] < ulon)
                                        {
                                            bm = new System.Drawing.Bitmap(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar+"geofencing" + Path.DirectorySeparatorChar + info[1] + Path.DirectorySeparatorChar + info[0] + ".tif");
                                            // Pixel indices map the box onto 1200 steps: with the
                                            // bounds above, coord[0] = 64000 gives floor(19200 *
                                            // 1200 / 38400) = 600. The .tif must be at least 1200
                                            // pixels on each side.
                                            Color clr = bm.GetPixel(((int)Math.Floor((coord[0] - mlat) * 1200 / (ulat - mlat))), ((int)Math.Floor((coord[1] - mlon) * 1200 / (ulon - mlon))));

                                            // Only pure black counts as inside; alpha is ignored.
                                            if (clr.R == 0 && clr.G == 0 && clr.B == 0)
                                            {
                                                // The output keeps the entry text as written in
                                                // geocar.txt, prefixed by its list index and a tab.
                                                zonediez += (zonediez.Length>0?"\n":"")+i+"\t"+lista[i];
                                            }
                                            bm.Dispose();
                                            bm = null;
                                        }
                                 }
                                 
                            }
                // The result is empty when geo is empty, because the bitmap loop is skipped.
                return zonediez;
            }
        /// <summary>
        /// Formats a number of seconds as days, hours, minutes and seconds, dropping only the
        /// leading zero units. For example, 90061 gives "1d 1h 1m 1s", 3605 gives "1h 0m 5s", and
        /// 42 gives "42s".
        /// </summary>
        internal string s_to_t(double s)
        {
            int z = (int)Math.Floor(s / 86400);
            int h = (int)Math.Floor((s - z * 86400) / 3600);
            int m = (int)Math.Floor((s - z * 86400 - h * 3600) / 60);
            // The (int) cast truncates any fraction, so 59.9 gives "59s".
            int s1 = (int)s - z * 86400 - h * 3600 - m * 60;
            string t = "";
            // Once a larger unit is non-zero, every smaller unit is printed, even when it is 0.
            if (z > 0)
            {
                t = z + "d " + h + "h " + m + "m " + s1 + "s";
            }
            else
            {
                if (h > 0)
                {
                    t = h + "h " + m + "m " + s1 + "s";
                }
                else
                {
                    if (m > 0)
                    {
                        t = m + "m " + s1 + "s";
                    }
                    else
                    {
                        t = s1 + "s";
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Parses the format written by s_to_t after removing spaces, taking d, h, m and s in that
        /// order; "1d 1h 1m 1s" gives 90061. Any part that fails to parse makes the whole result
        /// 0.0.
        /// </summary>
        internal double t_to_s(string ts)
        {
            ts = ts.Replace(" ", "");
            double s = 0.0;
            // double.Parse follows the current culture, so a decimal separator the culture does
            // not expect falls into the catch and returns 0.0.
            try
            {
                // IndexOf must be above 0, so a unit letter with no digits before it is ignored.
                // Each matched part is cut off so that the next letter is searched only in the
                // remainder.
                if(ts.IndexOf("d")>0)
                {
                    s += 86400 * double.Parse(ts.Substring(0, ts.IndexOf("d")));
                    ts = ts.Substring(ts.IndexOf("d") + 1);
                }
                if (ts.IndexOf("h") > 0)
                {
                    s += 3600 * double.Parse(ts.Substring(0, ts.IndexOf("h")));
                    ts = ts.Substring(ts.IndexOf("h") + 1);
                }
                if (ts.IndexOf("m") > 0)
                {
                    s += 60 * double.Parse(ts.Substring(0, ts.IndexOf("m")));
                    ts = ts.Substring(ts.IndexOf("m") + 1);
                }
                if (ts.IndexOf("s") > 0)
                {
                    s += double.Parse(ts.Substring(0, ts.IndexOf("s")));
                }
            }
            catch { return 0.0; }
            return s;
        }

        internal double sec_rad(double unghi) //transforma secundele de grad in radiani
        {
            return unghi * Math.PI / (60 * 60 * 180);
        }
        
        /// <summary>
        /// Splits arc seconds into whole degrees, whole minutes and seconds rounded to two
        /// decimals: 163845.5 gives "45g30m45.5s".
        /// </summary>
        internal string s_geo(double unghi)
        {
            double g = Math.Floor(unghi / 3600);
            double m = Math.Floor((unghi - g * 3600) / 60);
            double s = Math.Round((unghi - g * 3600 - m * 60), 2);
            return g + "g" + m + "m" + s + "s";
        }
        
        /// <summary>
        /// Applies the spherical law of cosines to coordinates in arc seconds, converting each
        /// coordinate with sec_rad and scaling the central angle by the constant 6366000.
        /// </summary>
        internal double dis_2p(double latitudine1, double longitudine1, double latitudine2, double longitudine2) // distanta de la un punct geografic la un altul in metri
        {
            // Exactly equal points return 0 without calling Acos, where rounding could push the
            // cosine sum just above 1 and make Math.Acos return NaN.
            if (latitudine1 == latitudine2 && longitudine1 == longitudine2)
            {
                return 0;
            }   
            else 
            { 
             return 6366000 * Math.Acos(Math.Cos(sec_rad(latitudine1)) * Math.Cos(sec_rad(latitudine2)) * Math.Cos(sec_rad(longitudine2) - sec_rad(longitudine1)) + Math.Sin(sec_rad(latitudine1)) * Math.Sin(sec_rad(latitudine2)));
            }
        }

        /// <summary>
        /// Shifts a point by the map origin (CX, CY), scales it by px and py, and rotates it by the
        /// angle given in degrees, minutes and seconds. inv_rototrans undoes this for the same
        /// parameters.
        /// </summary>
        internal double[] rototrans(double xx, double yy, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
        {
            // xx,yy coordonatele in sistemul propriu de coordonate planara

            double t = (((3600 * grade) + (60 * minute) + secunde) * Math.PI / (180 * 3600)); // unghiul in radiani
            t = sens == "S" ? t : (2 * Math.PI - t); //daca sensul e S inseamna sens trigonometric 
            // b is taken as CY - yy, so the second axis grows as yy falls below the origin. For
            // Bucharest, a point 100 s east and 50 s south of the origin gives a = 14130 and b =
            // 9800.
            double a = (xx - CX) * px; // in metri
            double b = (CY - yy) * py; // in metri
            double[] t_uv = new double[2];
            // A rotation by t; with t = 0 the result is simply {a, b}.
            t_uv[0] = a * Math.Cos(t) + b * Math.Sin(t);
            t_uv[1] = b * Math.Cos(t) - a * Math.Sin(t);
            return t_uv;
        }

        /// <summary>
        /// Inverse of rototrans. It rotates by -t with the same t and then removes the scale and
        /// origin. It returns {yy, xx}, so with the coordinate order used by the map tables the
        /// result is {latitude, longitude}.
        /// </summary>
        internal double[] inv_rototrans(double A, double B, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
        {

            double t = (((3600 * grade) + (60 * minute) + secunde) * Math.PI / (180 * 3600)); // unghiul in radiani
            t = sens == "S" ? t : (2 * Math.PI - t);
            // Opposite sine signs to rototrans. Continuing the Bucharest example, C = 14130 and D
            // = 9800, which give back latitude 159930.48 and longitude 94075.2.
            double C = A * Math.Cos(t) - B * Math.Sin(t);
            double D = B * Math.Cos(t) + A * Math.Sin(t);
            double[] t_xy = new double[2];

            t_xy[0] = CY - (D / py);
            t_xy[1] = CX + (C / px);

            return t_xy;
        }

        /// <summary>
        /// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, unlike Math.Floor, which would
        /// give -3.
        /// </summary>
        internal double TRUN(double x) //functie trunchiere
        {
            return x >= 0 ? Math.Floor(x) : -1 * Math.Floor(-1 * x); // trunchierea valorii x

        }

        /// <summary>
        /// 648000 is the 60*60*180 divisor used by sec_rad, so rad_sec(sec_rad(x)) returns x up to
        /// rounding.
        /// </summary>
        internal double rad_sec(double unghi) //transforma radianii in secunde
        {
            return unghi * 648000 / Math.PI;
        }


        /// <summary>
        /// Builds "letter-column-sheet" from 4-degree latitude bands lettered from 'A', 6-degree
        /// longitude columns numbered from 31, and a 12x12 grid of sheets inside each cell,
        /// numbered from the top-left corner.
        /// </summary>
        internal string zona_gauss(double lat, double lon) // lat, lon in secunde; //in scrierea sistemului lat lon dd,mm,ss; functie care intoarce numele tablei in format zona gauss
        {
            double lati = lat / 3600;
            double longi = lon / 3600;
            // Example: lat 163800 s (45.5 degrees) and lon 94500 s (26.25 degrees) give 'L' (11 +
            // 65), then 31 + 4 = 35, then 12 * (11 - 4) + 4 + 1 = 89, so "L-35-89".
            return (((char)(TRUN(lati / 4) + 65)).ToString() + "-" + (Math.Round(31 + TRUN(longi / 6), 0)) + "-" + Math.Round((12 * (11 - TRUN(lati % 4 * 3)) + TRUN(longi % 6 * 2) + 1), 0));

        }

        /// <summary>
        /// Returns the position of ";zona;" in zonele_desenate, or -1 when it is absent. A match is
        /// found only if every entry in that string is enclosed in ';' on both sides.
        /// </summary>
        internal int exista_zona(string zona)
        {
            return (zonele_desenate.IndexOf(";" + zona + ";"));
        }
        
        /// <summary>
        /// Pads the number's text with '0' until it has at least cate characters: adzero(5, 3, 0)
        /// gives "005" and adzero(5, 3, 1) gives "500". Text that is already long enough is
        /// returned unchanged.
        /// </summary>
        internal string adzero(double cui, int cate, int unde) //adaoga zero dupa sau in fata, daca unde=0 adauga in fata
        {
            string a = cui.ToString();
            while (a.Length < cate)
            {
                if (unde == 0) a = "0" + a;
                else a += "0";
            }
            return a;
        }  
        /// <summary>
        /// Writes whole degrees followed by minutes times 10000, padded to six digits. For example,
        /// 163845.5 gives 45 and 30.7583 minutes, so "45307583". ll_s reads this format back.
        /// </summary>
        internal string s_ll(double ss)
        {
            double gr = Math.Floor(ss / 3600);
            double minrot = Math.Round((ss - gr * 3600) / 60 * 10000);

            return gr.ToString() + adzero(minrot, 6, 0);
        }

        /// <summary>
        /// Returns the centre of a zona_gauss sheet as {latitude, longitude} in arc seconds. Each
        /// sheet spans 1200 s of latitude and 1800 s of longitude.
        /// </summary>
        internal double[] centru_zona(string zona, int det)
        {
            string[] det2 = zona.Split('-');
            double[] rez = new double[2];
            // For "L-35-89": 14400 * 12 = 172800 is the top of band L, and ceiling(89 / 12) = 8
            // rows of 1200 are subtracted before adding half a row, giving 163800.
            rez[0] = 14400 * (((byte)det2[0].ToCharArray()[0]) - 65 + 1) - Math.Ceiling(double.Parse(det2[2]) / 12) * 1200.0 + 600.0;
            // For "L-35-89": 21600 * 34 - 648000 = 86400, plus column (89 - 1) % 12 = 4 times
            // 1800, plus half a column, gives 94500.
            rez[1] = 21600.0 * (double.Parse(det2[1]) - 1) - 648000 + ((int.Parse(det2[2]) - 1) % 12) * 1800 + 900.0;
            return rez;
        }

        /// <summary>
        /// Returns {zone name, x, y}, where x and y are measured from that sheet's centre through
        /// the '-' branch of xy_from_latlon.
        /// </summary>
        internal string[] zonaxy_from_latlon(double latitudine, double longitudine)
        {
            string zona = zona_gauss(latitudine, longitudine);
            double[] xy = xy_from_latlon(zona, latitudine, longitudine);
            string[] zxy = new string[3];
            // Math.Round rounds halves to even, so 2.5 becomes "2". Lat 163860 s and lon 94530 s
            // give {"L-35-89", "2560", "-7680"}.
            zxy[0] = zona; zxy[1] = Math.Round(xy[0]).ToString(); zxy[2] = Math.Round(xy[1]).ToString();
            return zxy;
        }
        
         /// <summary>
         /// Named maps go through rototrans with longitude as xx and latitude as yy. Zone names
         /// from zona_gauss are measured from their sheet centre. The constants in this switch must
         /// stay identical to those in latlon_from_xy, or the round trip breaks.
         /// </summary>
         internal double[] xy_from_latlon(string localitate, double latitudine, double longitudine)
        {
            double[] xyzona=new double[2];
                switch(localitate)
                {
                    case "Romania":
                        return rototrans(longitudine, latitudine, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                    case "Moldova":
                        return rototrans(longitudine, latitudine, 102600, 169200, 8.5333333, 12.8, 0, 0, 0, "S");
                    case "Austria":
                        return rototrans(longitudine, latitudine, 48600, 170400, 5.333333333, 8.0000000, 0, 0, 0, "S");
                    case "Europa":
                        // This map is not a rotation: it takes the distances from the position to
                        // three fixed points, and then combines them linearly.
                        double cmax=0.030626154;
                        double d1=dis_2p(latitudine,longitudine,129652.85,-20180.760);
                        double d2le=dis_2p(latitudine,longitudine,221413.17,85580.10);
                        double d2ky=dis_2p(latitudine,longitudine,174326.96,54412.52);
                        // dlek and dkym come from differences of squared distances, scaled by cmax
                        // squared, plus a fixed constant, then halved.
                        double dlek=(((d2le*d2le)-(d1*d1))*cmax*cmax+2369160663.0)/2;
                        double dkym=(((d2ky*d2ky)-(d1*d1))*cmax*cmax+4668675400.0)/2;

                        double[] rr_europa=new double[2];
                              // The two results are fixed linear combinations of dlek and dkym.
                              // latlon_from_xy has no matching inverse case for this map.
                              rr_europa[0]=dlek*0.000018162985-dkym*0.000041385113;
                              rr_europa[1]=dlek*0.0000319625063-dkym*0.0000432052854;
                        return rr_europa;
                    case "AlbaIulia":
                        return rototrans(longitudine, latitudine, 84877, 165885.5, 538, 777, 64, 39, 60, "D");
                    case "Arad":
                        return rototrans(longitudine, latitudine, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                    case "Bacau":
                        return rototrans(longitudine, latitudine, 96871, 167632.4, 519, 755, 31, 00, 0, "D");
                    case "BaiaMare":
                        return rototrans(longitudine, latitudine, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
                    case "Botosani":
                        return rototrans(longitudine, latitudine, 95970, 171902.4, 569, 847, 08, 0, 0, "D");
                    case "Braila":
                        return rototrans(longitudine, latitudine, 100651, 162989, 376, 535, 90, 22, 0, "D");
                    case "Brasov":
                        return rototrans(longitudine, latitudine, 92194.26, 164303.62, 430, 608, 0, 30, 0, "S");
                    case "Bucharest":
                        return rototrans(longitudine, latitudine, 93975.2, 159980.48, 141.3, 196, 0, 0, 0, "S");
                    case "Buzau":
                        return rototrans(longitudine, latitudine, 96520, 162538, 473, 670, 17, 0, 0, "S");
                    case "Calarasi":
                        return rototrans(longitudine, latitudine, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
                    case "Cluj":
                        return rototrans(longitudine, latitudine, 85013, 168348, 238, 348, 2, 0, 0, "S");
                    case "Constanta":
                        return rototrans(longitudine, latitudine, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
                    case "Craiova":
                        return rototrans(longitudine, latitudine, 85672.5, 159550.2, 493, 620, 03, 0, 0, "D");
                    case "Deva":
                        return rototrans(longitudine, latitudine, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
                    case "DrobetaTurnuSeverin":
                        return rototrans(longitudine, latitudine, 81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
                    case "Focsani":
                        return rototrans(longitudine, latitudine, 97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
                    case "Galati":
                        return rototrans(longitudine, latitudine, 100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
                    case "Iasi":
                        return rototrans(longitudine, latitudine, 99320, 169776, 352, 520, 1, 0, 0, "S");
                    case "Medgidia":
                        return rototrans(longitudine, latitudine, 101812.3, 159288.8, 665, 928, 1, 50, 0, "S");
                    case "MiercureaCiuc":
                        return rototrans(longitudine, latitudine, 92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
                    case "Oradea":
                        return rototrans(longitudine, latitudine, 78980, 169438, 330, 485, 1, 0, 0, "S");
                    case "PiatraNeamt":
                        return rototrans(longitudine, latitudine, 94958, 168947, 536, 785, 1, 25, 0, "S");
                    case "Pitesti":
                        return rototrans(longitudine, latitudine, 89591.8, 161424.6, 269, 379, 0, 0, 0, "S");
                    case "Ploiesti":
                        return rototrans(longitudine, latitudine, 93680.2, 161775, 478, 675, 1, 0, 0, "S");
                    case "Resita":
                        return rototrans(longitudine, latitudine, 78868.5, 163110.89, 376, 535, 1, 50, 0, "D");
                    case "SatuMare":
                        return rototrans(longitudine, latitudine, 82361, 172021, 527, 785, 1, 0, 0, "D");
                    case "SfantuGheorghe":
                        return rototrans(longitudine, latitudine, 92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
                    case "Sibiu":
                        return rototrans(longitudine, latitudine, 86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
                    case "Suceava":
                        return rototrans(longitudine, latitudine, 94560.9, 171601, 393, 584, 2, 0, 0, "S");
                    case "Targoviste":
                        return rototrans(longitudine, latitudine, 91672, 161737, 616, 870, 0, 0, 0, "S");
                    case "TarguJiu":
                        return rototrans(longitudine, latitudine, 83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
                    case "TarguMures":
                        return rototrans(longitudine, latitudine, 88403, 167559, 413, 600, 1, 45, 0, "D");
                    case "Timisoara":
                        return rototrans(longitudine, latitudine, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                    case "Tulcea":
                        return rototrans(longitudine, latitudine, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D");
                    case "Vaslui":
                        return rototrans(longitudine, latitudine, 99817, 167894, 1202, 1750, 5, 0, 0, "D");
                    case "Zalau":
                        return rototrans(longitudine, latitudine, 83018, 169870, 676, 995, 2, 0, 0, "S");
                    case "Giurgiu":
                        return rototrans(longitudine, latitudine, 93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
                    case "Campina":
                        return rototrans(longitudine, latitudine, 92622.39377, 162466.231, 672.2834375, 671.641791, 0, 0, 0, "S");
                    case "Mangalia":
                        return rototrans(longitudine, latitudine, 102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
                    case "RamnicuValcea":
                        return rototrans(longitudine, latitudine, 87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
                    case "Alexandria":
                        return rototrans(longitudine, latitudine, 91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
                    case "Cernavoda":
                        return rototrans(longitudine, latitudine, 100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
                    case "EforieNord":
                        return rototrans(longitudine, latitudine, 103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
                    case "EforieSud":
                        return rototrans(longitudine, latitudine, 103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
                    case "Navodari":
                        return rototrans(longitudine, latitudine, 102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
                    case "Bistrita":
                        return rototrans(longitudine, latitudine, 88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
                    case "Babadag":
                        return rototrans(longitudine, latitudine, 103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
                    default:
                        // Substring(1, 1) throws ArgumentOutOfRangeException for a name shorter
                        // than two characters. Any other name without '-' in second place leaves
                        // the switch and returns {0, 0}.
                        if(localitate.Substring(1, 1) == "-")
                        {
                            double[] det_zona = centru_zona(localitate, 1);
                            // x grows eastward at 256/3 units per arc second, and y grows
                            // southward at 128 units per arc second. For example, 30 s east and 60
                            // s north of the centre give {2560, -7680}.
                            xyzona[0] = (longitudine - det_zona[1])*256.0/3.0;
                            xyzona[1] = (det_zona[0] - latitudine)*256.0/2.0;
                            return xyzona;
                        }
                        break;
                }
          return xyzona;
        }

        /// <summary>
        /// Inverse of xy_from_latlon for the rotation maps and zone sheets, returning {latitude,
        /// longitude} in arc seconds. An unknown name yields {0, 0}.
        /// </summary>
        internal double[] latlon_from_xy(double xx, double yy, string harta)
        {
           
                double []latlon=new double[2];
                switch(harta)
                {
                    case "Romania":
                        return inv_rototrans(xx, yy, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                    case "Moldova":
                        return inv_rototrans(xx, yy, 102600, 169200, 8.5333333, 12.8, 0, 0, 0, "S");
                    case "Austria":
                        return inv_rototrans(xx, yy, 48600, 170400, 5.333333333, 8.0000000, 0, 0, 0, "S");
                    case "AlbaIulia":
                        return inv_rototrans(xx, yy, 84877, 165885.5, 538, 777, 64, 39, 60, "D"); 
                    case "Arad":
                        return inv_rototrans(xx, yy, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                    case "Bacau":
                        return inv_rototrans(xx, yy, 96871, 167632.4, 519, 755, 31, 00, 0, "D");
                    case "BaiaMare":
                        return inv_rototrans(xx, yy, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
                    case "Botosani":
                        return inv_rototrans(xx, yy, 95970, 171902.4, 569, 847, 08, 0, 0, "D");
                    case "Braila":
                        return inv_rototrans(xx, yy, 100651, 162989, 376, 535, 90, 22, 0, "D");
                    case "Brasov":
                        return inv_rototrans(xx, yy, 92194.26, 164303.62, 430, 608, 0, 30, 0, "S");
                    case "Bucharest":
                        return inv_rototrans(xx, yy, 93975.2, 159980.48, 141.3, 196, 0, 0, 0, "S");
                    case "Buzau":
                        return inv_rototrans(xx, yy, 96520, 162538, 473, 670, 17, 0, 0, "S");
                    case "Calarasi":
                        return inv_rototrans(xx, yy, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
                    case "Cluj":
                        return inv_rototrans(xx, yy, 85013, 168348, 238, 348, 02, 0, 0, "S");
                    case "Constanta":
                        return inv_rototrans(xx, yy, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
                    case "Craiova":
                        return inv_rototrans(xx, yy, 85672.5, 159550.2, 493, 620, 3, 0, 0, "D");
                    case "Deva":
                        return inv_rototrans(xx, yy, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
                    case "DrobetaTurnuSeverin":
                        return inv_rototrans(xx, yy, 81575.3, 160669.5, 880, 1190, 0, 30, 0, "D");
                    case "Focsani":
                        return inv_rototrans(xx, yy, 97860.5, 164509.5, 710, 1017, 0, 0, 0, "S");
                    case "Galati":
                        return inv_rototrans(xx, yy, 100968.34, 163572.65, 216.754, 310.894, 0, 30, 0, "S");
                    case "Iasi":
                        return inv_rototrans(xx, yy, 99320, 169776, 352, 520, 1, 0, 0, "S");
                    case "Medgidia":
                        return inv_rototrans(xx, yy, 101812.3, 159288.8, 665, 928, 1, 50, 0, "S");
                    case "MiercureaCiuc":
                        return inv_rototrans(xx, yy, 92901.6, 166882.8, 469, 680, 0, 40, 0, "S");
                    case "Oradea":
                        return inv_rototrans(xx, yy, 78980, 169438, 330, 485, 1, 0, 0, "S");
                    case "PiatraNeamt":
                        return inv_rototrans(xx, yy, 94958, 168947, 536, 785, 1, 25, 0, "S");
                    case "Pitesti":
                        return inv_rototrans(xx, yy, 89591.8, 161424.6, 269, 379, 0, 0, 0, "S");
                    case "Ploiesti":
                        return inv_rototrans(xx, yy, 93680.2, 161775, 478, 675, 1, 0, 0, "S");
                    case "Resita":
                        return inv_rototrans(xx, yy, 78868.5, 163110.89, 376, 535, 1, 50, 0, "D");
                    case "SatuMare":
                        return inv_rototrans(xx, yy, 82361, 172021, 527, 785, 1, 0, 0, "D");
                    case "SfantuGheorghe":
                        return inv_rototrans(xx, yy, 92834.5, 165118.5, 623, 895, 0, 25, 0, "S");
                    case "Sibiu":
                        return inv_rototrans(xx, yy, 86930.6, 164845.2, 516, 740, 0, 0, 0, "S");
                    case "Suceava":
                        return inv_rototrans(xx, yy, 94560.9, 171601, 393, 584, 2, 0, 0, "S");
                    case "Targoviste":
                        return inv_rototrans(xx, yy, 91672, 161737, 616, 870, 0, 0, 0, "S");
                    case "TarguJiu":
                        return inv_rototrans(xx, yy, 83782.06, 162144.6, 448.04, 448, 0, 0, 0, "S");
                    case "TarguMures":
                        return inv_rototrans(xx, yy, 88403, 167559, 413, 600, 1, 45, 0, "D");
                    case "Timisoara":
                        return inv_rototrans(xx, yy, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                    case "Tulcea":
                        return inv_rototrans(xx, yy, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D");
                    case "Vaslui":
                        return inv_rototrans(xx, yy, 99817, 167894, 1202, 1750, 5, 0, 0, "D");
                    case "Zalau":
                        return inv_rototrans(xx, yy, 83018, 169870, 676, 995, 2, 0, 0, "S");
                    case "Giurgiu":
                        return inv_rototrans(xx, yy, 93460.88398, 158052.5464, 557.812, 557.5, 0, 0, 0, "S");
                    case "Campina":
                        return inv_rototrans(xx, yy, 92622.39377, 162466.231, 672.2834375, 671.641791, 0, 0, 0, "S");
                    case "Mangalia":
                        return inv_rototrans(xx, yy, 102874.0674, 157745.8802, 675.884682, 671.3985279, 0, 0, 0, "S");
                    case "RamnicuValcea":
                        return inv_rototrans(xx, yy, 87787.4214, 162340.6751, 448.1321839, 447.8096021, 0, 0, 0, "S");
                    case "Alexandria":
                        return inv_rototrans(xx, yy, 91183.14, 158310.54, 767.71, 768.16, 0, 0, 0, "S");
                    case "Cernavoda":
                        return inv_rototrans(xx, yy, 100896.83, 159620.39, 669.49, 672.38, 0, 0, 0, "S");
                    case "EforieNord":
                        return inv_rototrans(xx, yy, 103091.17, 158603.33, 1119.88, 1119.18, 0, 0, 0, "S");
                    case "EforieSud":
                        return inv_rototrans(xx, yy, 103125.68, 158500.43, 1138.07, 1122.11, 0, 0, 0, "S");
                    case "Navodari":
                        return inv_rototrans(xx, yy, 102976.86, 159562.71, 661.05, 672.68, 0, 0, 0, "S");
                    case "Bistrita":
                        return inv_rototrans(xx, yy, 88186.21, 169692.49, 447.87, 447.86, 0, 0, 0, "S");
                    case "Babadag":
                        return inv_rototrans(xx, yy, 103388.28, 161632.08, 672.05, 671.84, 0, 0, 0, "S");
                    default:
                        // Reverses the zone scaling: x = 2560 gives 2560 * 3 / 256 = 30 s east of
                        // the centre, and y = -7680 gives 60 s north.
                        if(harta.Substring(1, 1) == "-")
                        {
                            double[] det_zona = centru_zona(harta, 1);
                            latlon[0] = det_zona[0]-yy*(2.0/256);
                            latlon[1] = xx*(3.0/256.0)+det_zona[1];
                            return latlon;
                        }
                        break;
              }
          return latlon;
        }
        
        /// <summary>
        /// The day is not zero-padded, and the month name comes from the luna field, which must
        /// hold at least twelve entries.
        /// </summary>
        internal string DateToString(DateTime date)
        {
            return date.Day + "/" + luna[date.Month - 1] + "/" + date.Year;
        }

        /// <summary>
        /// Pads month and day to two digits for MySQL's YYYY-MM-DD form: month 3 becomes "03". The
        /// year is not padded.
        /// </summary>
        internal string DateToStringMySQL(DateTime date)
        {
            return date.Year + "-" + (date.Month < 10 ? "0" : "") + date.Month + "-" + (date.Day < 10 ? "0" : "") + date.Day;
        }

        /// <summary>
        /// Same date form as DateToStringMySQL, followed by a space and HH:MM:SS, each part padded
        /// to two digits.
        /// </summary>
        internal string DateTimeToStringMySQL(DateTime date)
        {
            return date.Year + "-" + (date.Month < 10 ? "0" : "") + date.Month + "-" + (date.Day < 10 ? "0" : "") + date.Day + " " + (date.Hour < 10 ? "0" : "") + date.Hour + ":" + (date.Minute < 10 ? "0" : "") + date.Minute + ":" + (date.Second < 10 ? "0" : "") + date.Second;
        }

        internal string TimeToStringMySQL(DateTime date)
        {
            return (date.Hour < 10 ? "0" : "") + date.Hour + ":" + (date.Minute < 10 ? "0" : "") + date.Minute + ":" + (date.Second < 10 ? "0" : "") + date.Second;
        }
        
        /// <summary>
        /// Expects "H:M:S" with at least three ':'-separated integers: "01:02:03" gives 3723. Fewer
        /// parts throw IndexOutOfRangeException, and non-numeric parts throw FormatException.
        /// </summary>
        internal int TimeToSeconds(string time)
        {
            string[] l = time.Split(':');
            return int.Parse(l[0]) * 3600 + int.Parse(l[1]) * 60 + int.Parse(l[2]);
        }
        
        /// <summary>
        /// Inverse of TimeToSeconds for non-negative input: 3723 gives "01:02:03". Hours do not
        /// wrap at 24, so 90000 gives "25:00:00".
        /// </summary>
        internal string SecondsToTime(int seconds)
        {
            int h = (seconds / 3600);
            int m = ((seconds - h * 3600) / 60);// minutes
            int s = (seconds - h * 3600 - m * 60);
            return (h<10?"0"+h:h.ToString()) + ":" + (m < 10 ? "0" + m : m.ToString()) + ":" + (s < 10 ? "0" + s : s.ToString());
        }

        //transforma leatitidine sau longitudine (im format graddp sau GGPPSS) in secunde
        internal double ll_s(string ll)
        {
            // The digits above the millions are degrees, and the lower six are minutes times
            // 10000: "45307583" gives 45 * 3600 + 30.7583 * 60 = 163845.498. The sign is applied
            // to the whole result.
            try
            {
                double ss = double.Parse(ll);
                double sr = ss >= 0 ? 1 : -1;
                ss = Math.Abs(ss);
                double gg = Math.Floor(ss / 1000000);
                double pp = (ss - gg * 1000000) / 10000;
                return sr * (gg * 3600 + pp * 60);
            }
            catch (Exception ex)
            {
                // A parse failure is reported in a message box and returns 0, so callers cannot
                // tell it apart from a real zero.
                MessageBox.Show("Eroare " + ex.ToString() + "\r\nLa valoarea " + ll);
                return 0;
            }
        }

        // lungimea intersectiei intervalelor [a1,b1] si [a2,b2]
        internal int intersect(int a1, int b1, int a2, int b2)
        {
            // Touching intervals share no length: [1,3] and [3,5] give 0. [1,5] and [3,8] give 2.
            // An interval with b below a usually gives 0 as well.
            if (Math.Min(b1, b2) > Math.Max(a1, a2))
                return Math.Min(b1, b2) - Math.Max(a1, a2);
            else
                return 0;
        }

        /// <summary>
        /// Returns column indlim of the first webmen.txt row whose first tab column equals textul,
        /// ignoring case. With indlim 0 or below, no file or no match, textul is returned
        /// unchanged. A matching row with too few columns throws IndexOutOfRangeException.
        /// </summary>
        internal string setpagelang(string textul, int indlim)
        {
            string returnare = textul;
            if (indlim > 0)
            {
                if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt"))
                {
                    StreamReader r = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "webmen.txt");
                    string ls;
                    string[] fraze = null;
                    while ((ls = r.ReadLine()) != null)
                    {
                        fraze = ls.Split('\t');
                        if (textul.ToLower() == fraze[0].ToLower())
                        {
                            returnare = fraze[indlim];
                            break;
                        }
                    }
                    r.Close();
                }
            }
            return returnare;
        }

        /// <summary>
        /// Walks the control tree depth-first, replacing every Text that equals oldt exactly, case
        /// included.
        /// </summary>
        public void ProcessControls(Control ctrl, string oldt, string newt)
        {
            if (ctrl.Text == oldt) { ctrl.Text = newt; }
            foreach (Control c in ctrl.Controls)
            {
                // ListView column headers are not child controls, so their texts are replaced
                // here, through the parent, before the recursion.
                if (c.GetType().ToString().ToLower().IndexOf("listview") >= 0)
                {
                    foreach (ColumnHeader l in ((ListView)c).Columns) { if (l.Text == oldt) { l.Text = newt; } }
                }
                ProcessControls(c, oldt, newt);
            }
        }

        /// <summary>
        /// Acts only when tip is 0. It reads the language name from setari_curente.txt and, unless
        /// that name is "romana", retranslates the whole form from meniu.txt.
        /// </summary>
        internal void setlanguage(int tip, string oldL, string newL)
        {
            if (tip == 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt"))
            {
                StreamReader sr = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "setari_curente.txt");
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    // Requires at least two characters after "Limbaj:". Every such line is
                    // processed, so a later line overrides an earlier one.
                    if (line.IndexOf("Limbaj:") == 0 && line.Length > 8)
                    {
                        limbaj = line.Substring(7).Trim().Trim('\t');
                        if (limbaj != "romana")
                        {
                            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt"))
                            {
                                StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "limbaje.txt");
                                string line2 = null;
                                string[] parts = null;
                                while ((line2 = sr2.ReadLine()) != null)
                                {
                                    parts = line2.Split('\t');
                                    // index_limbaj is a field, so if no row of limbaje.txt names
                                    // the language, the value set by an earlier call stays in
                                    // effect.
                                    if (parts.Length > 1 && parts[1] == limbaj) { index_limbaj = int.Parse(parts[0]); break; }
                                }
                                sr2.Close();
                            }
                            // In meniu.txt, column 3 holds the text to find and column
                            // index_limbaj + 3 holds its translation: index 2 reads column 5.
                            if (index_limbaj > 0 && File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt"))
                            {
                                StreamReader sr2 = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "config" + Path.DirectorySeparatorChar + "meniu.txt");
                                string line2 = null;
                                string[] parts = null;
                                while ((line2 = sr2.ReadLine()) != null)
                                {
                                    parts = line2.Split('\t');
                                    // A row with fewer than index_limbaj + 4 columns is skipped.
                                    if (parts.Length > index_limbaj + 3)
                                        ProcessControls(this, parts[3], parts[index_limbaj + 3]);
                                }
                                sr2.Close();
                            }
                        }
                    }
                }
                sr.Close();
            }
        }
    }   
}
