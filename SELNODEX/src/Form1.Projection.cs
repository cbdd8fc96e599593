/*
 * Converts points given in arc-seconds of latitude and longitude into map-sheet names and per-map
 * plane coordinates and back, and also converts dates, times and day names to and from text.
 * zona_gauss names the sheet holding a point, and centru_zona turns such a name back into the
 * sheet's centre. xy_from_latlon and latlon_from_xy either pass a named map's fixed parameter list
 * to rototrans or inv_rototrans, or, for a sheet name, scale offsets from that centre, and
 * zonaxy_from_latlon chains sheet naming with that scaling. The MySQL-style date writers emit
 * fixed-width text that the StringMySQLTo readers parse back by character position. getoras picks
 * a polygon file from the zone string of zonag2 and returns the fields of the first polygon that
 * pvspoligon accepts for the point.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Web;
using MsHtmHstInterop;
using System.IO;
using Microsoft.Win32;

namespace SELNODEX
{
    public partial class Form1 : System.Windows.Forms.Form, IDocHostUIHandler
    {

        #region functii

        /// <summary>
        /// Builds a sheet name "letter-zone-cell" from a point in arc-seconds, and centru_zona
        /// reverses it, so the two must keep the same 4-degree bands, 6-degree zones and 12 by 12
        /// cell grid.
        /// </summary>
        internal string zona_gauss(double lat, double lon)
        {
            // Dividing by 3600 turns arc-seconds into degrees, which the band (/4) and zone (/6)
            // arithmetic below expects.
            double _lat = lat / 3600, _lon = lon / 3600;

            // The letter is 65 plus TRUN of degrees/4, so 0 gives 'A'; the zone is 31 plus TRUN of
            // degrees/6; the cell is 12*(11-row)+col+1, where row comes from lat%4*3 and col from
            // lon%6*2, both below 12. With whole values 0..11 the cells run 1..144, numbered from
            // the northern row. For 45 and 26 degrees with the fractions dropped: 45/4 gives 11,
            // so 'L'; 26/6 gives 4, so 35; 45%4*3 = 3 and 26%6*2 = 4, so 12*8+4+1 = 101, giving
            // "L-35-101".
            return ((char)(TRUN(_lat / (4)) + 65)).ToString() + "-"
                + Math.Round(31 + TRUN(_lon / (6))).ToString() + "-"
                + Math.Round((12 * (11 - TRUN(_lat % (4) * 3))
                + TRUN(_lon % (6) * 2) + 1)).ToString();
        }

        /// <summary>
        /// Returns -1 when the sheet is absent and otherwise the position of its match.
        /// </summary>
        int exista_zona(string zona)
        {
            // Wrapping the name in ';' keeps one name from matching inside a longer one, such as
            // "L-35-1" inside "L-35-101", so every entry in zonele_desenate must be fenced by ';'
            // on both sides.
            return zonele_desenate.IndexOf(";" + zona + ";");
        }

        /// <summary>
        /// For example adzero(5, 3, 0) returns "005" and adzero(5, 3, 1) returns "500"; text
        /// already at or beyond "cate" characters is returned unchanged.
        /// </summary>
        string adzero(double cui, int cate, int unde)
        {
            // adauga zerouri pentru completare la lungimea "cate"
            // unde = 0 - zerourile sint adaugate in stanga
            //      <> 0 - zerourile sint adaugate in dreapta
            string aux = cui.ToString();
            // cui.ToString() follows the current culture, so a fractional value can contain a
            // comma or a dot, and that character counts toward the length.
            while (aux.Length < cate)
                if (unde == 0)
                    aux = "0" + aux;
                else
                    aux = aux + "0";
            return aux;
        }

        /// <summary>
        /// The result has no separator between its parts: the degrees, then the minutes times 10000
        /// padded to six digits.
        /// </summary>
        string s_ll(double ss)
        {
            // transforma secunde in grade si minute + secunde + sutimi
            double grade = Math.Floor(ss / 3600);
            // The minutes keep four decimals by scaling before rounding; 162600 seconds gives 45
            // degrees, 600 seconds left, 10 minutes, 100000.
            double minute = Math.Round((ss - grade * 3600) / 60 * 10000);

            // Continuing the example, the result is "45" + "100000" = "45100000".
            return grade.ToString() + adzero(minute, 6, 0);
        }

        /// <summary>
        /// Returns {latitude, longitude} of the sheet centre in arc-seconds, undoing zona_gauss for
        /// a name in the "L-35-101" form.
        /// </summary>
        double[] centru_zona(string zona, int det)
        {
            // transforma nr. tabla in coord x si y (sau lat/lon)
            string[] prel;

            // The name must have at least three '-' separated parts; the first must start with the
            // band letter and the other two must parse as numbers, or this throws.
            prel = zona.Split(new char[] { '-' });
            double[] aux = new double[2];
            // 14400 seconds is one 4-degree band, so (letter index + 1) * 14400 is the band's
            // north edge; each row of cells is 1200 seconds high, counted down by ceil(cell/12),
            // and 600 moves back up to the row's middle. For "L-35-101": 12*14400 = 172800,
            // ceil(101/12) = 9 rows = 10800, plus 600 gives 162600 (45 degrees 10 minutes).
            aux[0] = 14400 * (((byte)prel[0].ToCharArray()[0]) - 65 + 1)
                    - Math.Ceiling(double.Parse( prel[2] ) / 12) * 1200 + 600;
            // 21600 seconds is one 6-degree zone and 648000 seconds is 180 degrees, matching the
            // "31 +" in zona_gauss; each column is 1800 seconds wide and 900 centres it. For
            // "L-35-101": 34*21600 - 648000 = 86400, (100 % 12) * 1800 = 7200, plus 900 gives
            // 94500 (26 degrees 15 minutes).
            aux[1] = 21600 * (double.Parse(prel[1]) - 1) - 648000 + (int.Parse(prel[2]) - 1) % 12 * 1800 + 900;

            return aux;

        }

        /// <summary>
        /// Returns {sheet name, x, y} as text for a point in arc-seconds.
        /// </summary>
        string[] zonaxy_from_latlon(double latitudine, double longitudine)
        {
            // zona_gauss output always has its single letter followed by '-', so xy_from_latlon
            // below always takes its sheet-name branch for this key.
            string Zona = zona_gauss(latitudine, longitudine);
            // The x and y are relative to the sheet's centre, in the units of the default branch
            // of xy_from_latlon.
            double[] XY = xy_from_latlon(Zona, latitudine, longitudine);

            string[] aux = new string[3];
            aux[0] = Zona;
            // Math.Round rounds midpoints to the nearest even number, so 2.5 becomes "2" and 3.5
            // becomes "4".
            aux[1] = Math.Round(XY[0]).ToString();
            aux[2] = Math.Round(XY[1]).ToString();

            return aux;
        }
        /// <summary>
        /// Returns {x, y} for a point given in arc-seconds on the map or sheet named by localitate;
        /// latlon_from_xy is the inverse and takes the same keys.
        /// </summary>
        internal double[] xy_from_latlon(string localitate, double latitudine, double longitudine)
        {
            // Matching is exact and case-sensitive; a null name reaches default and throws at
            // Substring.
            switch (localitate)
            {
                case "Romania":
                    // rototrans receives longitude before latitude. A map's parameter list here is
                    // repeated in latlon_from_xy, and changing one copy without the other makes
                    // the two conversions disagree.
                    return rototrans(longitudine, latitudine, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                case "Moldova":
                    return rototrans(longitudine, latitudine, 102600, 169200, 8.5333333, 12.8, 0, 0, 0, "S");
                case "Austria":
                    return rototrans(longitudine, latitudine, 48600, 170400, 5.333333333, 8, 0, 0, 0, "S");
                // Europa is handled by its own formula with no rototrans parameters, and
                // latlon_from_xy has no matching case for it.
                case "Europa":
                    double d;
                    d = 0.030626154;
                    double d1, d2, d3, x, y;
                    // dis_2p takes latitude before longitude, the reverse of the rototrans calls;
                    // d1, d2 and d3 are the point's distances to three fixed reference points.
                    d1 = dis_2p(latitudine, longitudine, 129652.85, -20180.76);
                    d2 = dis_2p(latitudine, longitudine, 221413.17, 85580.1);
                    d3 = dis_2p(latitudine, longitudine, 174326.96, 54412.52);
                    // x and y are each built from a difference of squared distances to two
                    // reference points, scaled by d squared, offset by a constant and halved.
                    x = (((d2*d2) - (d1*d1))*d*d+2369160663)*.5;
                    y = (((d3*d3) - (d1*d1))*d*d+4668675400)*.5;
                    // The final x and y are each a fixed linear mix of the two intermediate values
                    // above.
                    return new double[]{x*.000018162985 - y*.000041385113, x*.0000319625063 - y*.0000432052854};
                case "AlbaIulia":
                    return rototrans(longitudine, latitudine, 84877, 165885.5, 538, 777, 64, 39, 60, "D");
                case "Arad":
                    return rototrans(longitudine, latitudine, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                case "Bacau":
                    return rototrans(longitudine, latitudine, 96871, 167632.4, 519, 755, 31, 0, 0, "D");
                case "BaiaMare":
                    return rototrans(longitudine, latitudine, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
                case "Botosani":
                    return rototrans(longitudine, latitudine, 95970, 171902.4, 569, 847, 8, 0, 0, "D");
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
                    return rototrans(longitudine, latitudine, 85672.5, 159550.2, 493, 620, 3, 0, 0, "D");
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
                    return rototrans(longitudine, latitudine, 89591.8, 161424.6, 269,379, 0, 0, 0, "S");
                case "Ploiesti":
                    return rototrans(longitudine, latitudine, 93680.2, 161775, 478,675, 1, 0, 0, "S");
                case "Resita":
                    return rototrans(longitudine, latitudine, 78868.5, 163110.89, 376,535,1,50,0,"D");
                case "SatuMare":
                    return rototrans(longitudine, latitudine, 82361,172021,527,785,1,0,0,"D");
                case "SfantuGheorghe":
                    return rototrans(longitudine, latitudine, 92834.5,165118.5,623,895,0,25,0,"S");
                case "Sibiu":
                    return rototrans(longitudine, latitudine, 86930.6,164845.2,516,740,0,0,0,"S");
                case "Suceava":
                    return rototrans(longitudine, latitudine, 94560.9,171601,393,584,2,0,0,"S");
                case "Targoviste":
                    return rototrans(longitudine, latitudine, 91672,161737,616,870,0,0,0,"S");
                case "TarguJiu":
                    return rototrans(longitudine, latitudine, 83782.06,162144.6,448.04,448,0,0,0,"S");
                case "TarguMures":
                    return rototrans(longitudine, latitudine, 88403,167559,413,600,1,45,0,"D");
                case "Timisoara":
                    return rototrans(longitudine, latitudine, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                case "Tulcea":
                    return rototrans(longitudine, latitudine, 103678.83, 162640.92, 670.459928, 1300.863419, 2, 0, 0, "D");
                case "Vaslui":
                    return rototrans(longitudine, latitudine, 99817, 167894, 1202, 1750, 5, 0, 0, "D");
                case "Zalau":
                    return rototrans(longitudine, latitudine, 83018, 169870, 676, 995, 2, 0, 0, "S");
                case "Giurgiu":
                    return rototrans(longitudine, latitudine, 93460.88398, 158052.5464, 557.8120, 557.5, 0, 0, 0, "S");
                case "Campina":
                    return rototrans(longitudine, latitudine, 92622.39377, 162466.2310, 672.2834375, 671.6417910, 0, 0, 0, "S");
                case "Mangalia":
                    return rototrans(longitudine, latitudine, 102874.06740, 157745.88020, 675.8846820, 671.3985279, 0, 0, 0, "S");
                case "RamnicuValcea":
                    return rototrans(longitudine, latitudine, 87787.42140, 162340.67510, 448.1321839, 447.8096021, 0, 0, 0, "S");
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
                    // A name shorter than two characters makes Substring throw; any other unknown
                    // name whose second character is not '-' returns {0, 0}.
                    if (localitate.Substring(1, 1) == "-")
                    {
                        double[] zona = centru_zona(localitate, 1);
                        // x grows eastward and y grows southward from the sheet centre. A sheet is
                        // 1800 seconds wide and 1200 high, so its edges fall at 900*256/3 = 76800
                        // and 600*128 = 76800, giving both axes the same span of -76800 to 76800.
                        return new double[] { (longitudine - zona[1]) * 256 / 3, (zona[0] - latitudine) * 128 };
                    }
                    else
                        return new double[2];
            }
        }
        /// <summary>
        /// Returns {latitude, longitude} in arc-seconds, the reverse of the {x, y} order that
        /// xy_from_latlon returns.
        /// </summary>
        internal double[] latlon_from_xy(double xx, double yy, string harta)
        {
            // As in xy_from_latlon, Europa has no case here, so it reaches default and, its second
            // character being 'u', yields {0, 0}.
            switch (harta)
            {
                case "Romania":
                    // inv_rototrans receives x before y, and each argument list must stay equal to
                    // its twin in xy_from_latlon.
                    return inv_rototrans(xx, yy, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                case "Moldova":
                    return inv_rototrans(xx, yy, 102600, 169200, 8.5333333, 12.8, 0, 0, 0, "S");
                case "Austria":
                    return inv_rototrans(xx, yy, 48600, 170400, 5.333333333, 8, 0, 0, 0, "S");
                case "AlbaIulia":
                    return inv_rototrans(xx, yy, 84877, 165885.5, 538, 777, 64, 39, 60, "D");
                case "Arad":
                    return inv_rototrans(xx, yy, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                case "Bacau":
                    return inv_rototrans(xx, yy, 96871, 167632.4, 519, 755, 31, 0, 0, "D");
                case "BaiaMare":
                    return inv_rototrans(xx, yy, 84871, 171563.5, 472, 700, 0, 0, 0, "S");
                case "Botosani":
                    return inv_rototrans(xx, yy, 95970, 171902.4, 569, 847, 8, 0, 0, "D");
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
                    return inv_rototrans(xx, yy, 85013, 168348, 238, 348, 2, 0, 0, "S");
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
                    return inv_rototrans(xx, yy, 93460.88398, 158052.5464, 557.8120, 557.5, 0, 0, 0, "S");
                case "Campina":
                    return inv_rototrans(xx, yy, 92622.39377, 162466.2310, 672.2834375, 671.6417910, 0, 0, 0, "S");
                case "Mangalia":
                    return inv_rototrans(xx, yy, 102874.06740, 157745.88020, 675.8846820, 671.3985279, 0, 0, 0, "S");
                case "RamnicuValcea":
                    return inv_rototrans(xx, yy, 87787.42140, 162340.67510, 448.1321839, 447.8096021, 0, 0, 0, "S");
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
                    // Sheet names are recognised only by a '-' in the second character; other
                    // unknown names give {0, 0}, and names shorter than two characters make
                    // Substring throw.
                    if (harta.Substring(1, 1) == "-")
                    {
                        double[] zona = centru_zona(harta, 1);
                        // Exact inverse of the sheet-name branch of xy_from_latlon: x = 76800
                        // gives the centre longitude plus 900 seconds, the sheet's east edge, and
                        // y = 76800 gives the centre latitude minus 600, its south edge.
                        return new double[] { zona[0] - yy / 128, xx * 3 / 256 + zona[1] };
                    }
                    else
                        return new double[2];
            }
        }
        /// <summary>
        /// Intervals that only touch or do not meet give 0; [0,5] and [3,10] give min(5,10) -
        /// max(0,3) = 2.
        /// </summary>
        double intersect(double a1, double b1, double a2, double b2)
        {
            // lungimea intersectiei intervalelor [a1,b1] si [a2,b2]
            if (Math.Min(b1, b2) > Math.Max(a1, a2))
                return Math.Min(b1, b2) - Math.Max(a1, a2);
            else
                return 0;
        }

        /// <summary>
        /// The day is not zero-padded, and the month text comes from the luna array indexed 0 to
        /// 11, so luna must hold at least twelve entries.
        /// </summary>
        internal string DateToString(DateTime date)
        {
            return date.Day.ToString() + "/" +
                luna[date.Month - 1] + "/" + date.Year.ToString();
        }

        /// <summary>
        /// Produces "yyyy-MM-dd"; the year is not padded, so StringMySQLToDate reads the text back
        /// correctly only for four-digit years.
        /// </summary>
        internal string DateToStringMySQL(DateTime date)
        {
            return date.Year.ToString() + "-" +
                (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" +
                (date.Day < 10 ? "0" : "") + date.Day.ToString();
        }

        /// <summary>
        /// Produces "yyyy-MM-dd HH:mm:ss" with hour, minute and second at positions 11, 14 and 17,
        /// which are the positions StringMySQLToDateTime reads.
        /// </summary>
        internal string DateTimeToStringMySQL(DateTime date)
        {
            return date.Year.ToString() + "-" +
                (date.Month < 10 ? "0" : "") + date.Month.ToString() + "-" +
                (date.Day < 10 ? "0" : "") + date.Day.ToString() + " " +
                (date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
                (date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
                (date.Second < 10 ? "0" : "") + date.Second.ToString();
        }

        /// <summary>
        /// Same day and month-name format as DateToString, followed by a zero-padded 24-hour time.
        /// </summary>
        string DateTimeToString(DateTime date)
        {
            return date.Day.ToString() + "/" +
                luna[date.Month - 1] + "/" + date.Year.ToString() + " " +
                (date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
                (date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
                (date.Second < 10 ? "0" : "") + date.Second.ToString();
        }

        /// <summary>
        /// Produces "HH:mm:ss", the form TimeToSeconds splits apart.
        /// </summary>
        internal string TimeToStringMySQL(DateTime date)
        {
            return
                 (date.Hour < 10 ? "0" : "") + date.Hour.ToString() + ":" +
                (date.Minute < 10 ? "0" : "") + date.Minute.ToString() + ":" +
                (date.Second < 10 ? "0" : "") + date.Second.ToString();
        }

        /// <summary>
        /// "01:02:03" gives 3600 + 120 + 3 = 3723; fewer than three ':' parts, or a part that is
        /// not an integer, makes this throw rather than return a value.
        /// </summary>
        internal int TimeToSeconds(string time)
        {
            string[] split = time.Split(':');
            return int.Parse(split[0]) * 3600 + int.Parse(split[1]) * 60 + int.Parse(split[2]);
        }

        /// <summary>
        /// Hours are not wrapped at 24, so 90000 seconds gives "25:00:00"; 3723 gives "01:02:03".
        /// </summary>
        internal string SecondsToTime(int seconds)
        {
            int hours = seconds / 3600;
            int minutes = (seconds - hours * 3600) / 60;
            int sec = seconds - hours * 3600 - minutes * 60;
            return (hours < 10 ? "0" + hours.ToString() : hours.ToString()) + ":" +
                (minutes < 10 ? "0" + minutes.ToString() : minutes.ToString()) + ":" +
                (sec < 10 ? "0" + sec.ToString() : sec.ToString());
        }

        /// <summary>
        /// 3723 gives "1h 2m 3s", which HMSToSeconds reads back after it strips the spaces.
        /// </summary>
        internal string SecondsToHMS(int seconds)
        {
            int hours = seconds / 3600;
            int minutes = (seconds - hours * 3600) / 60;
            int sec = seconds - hours * 3600 - minutes * 60;
            return hours.ToString() + "h " + minutes.ToString() + "m " + sec.ToString() + "s";
        }

        /// <summary>
        /// Accepts "XhYmZs", "YmZs" or "Zs" in that order with the 's' last; any other shape, or a
        /// number that fails to parse, returns 0, the same value as a real zero.
        /// </summary>
        internal double HMSToSeconds(string hms)
        {
            // Removing spaces lets the "1h 2m 3s" form of SecondsToHMS match the index checks
            // below.
            hms = hms.Replace(" ", "");
            // IndexOf finds the first occurrence of each letter. The checks require at least one
            // character before 'h', between 'h' and 'm' and between 'm' and 's', and nothing after
            // 's'.
            if (hms.IndexOf("h") > 0 && hms.IndexOf("m") > hms.IndexOf("h") + 1 && hms.IndexOf("s") > hms.IndexOf("m") + 1
                && hms.Length == hms.IndexOf("s") + 1)
            {
                try
                {
                    // For "1h2m3s": 1*3600, plus "2" (between 'h' and 'm') * 60, plus "3s" with
                    // the 's' removed, gives 3723. double.Parse uses the current culture, so a
                    // fractional second needs that culture's decimal separator.
                    return double.Parse(hms.Substring(0, hms.IndexOf("h"))) * 3600
                         + double.Parse(hms.Substring(hms.IndexOf("h") + 1, hms.IndexOf("m") - hms.IndexOf("h") - 1)) * 60
                         + double.Parse(hms.Substring(hms.IndexOf("m") + 1).Replace("s", ""));
                }
                catch { return 0; }
            }
            else
                if (hms.IndexOf("m") > 0 && hms.IndexOf("s") > hms.IndexOf("m") + 1
                    && hms.Length == hms.IndexOf("s") + 1)
                {
                    // A string with 'h' but no 'm', such as "1h3s", also ends up in the last
                    // branch, where "1h3" fails to parse and 0 is returned.
                    try
                    {
                        return double.Parse(hms.Substring(0, hms.IndexOf("m"))) * 60
                             + double.Parse(hms.Substring(hms.IndexOf("m") + 1).Replace("s", ""));
                    }
                    catch { return 0; }
                }
                else
                    if (hms.IndexOf("s") > 0
                        && hms.Length == hms.IndexOf("s") + 1)
                    {
                        // Only plain seconds, such as "45s" giving 45, reach this parse
                        // successfully.
                        try
                        {
                            return double.Parse(hms.Replace("s", ""));
                        }
                        catch { return 0; }
                    }
            // Reached when none of the three shapes matches, for example an empty string or text
            // without an 's' at the end.
            return 0;
        }

        /// <summary>
        /// Reads the fixed positions of "yyyy-MM-dd"; shorter text makes Substring throw, and an
        /// impossible day or month makes the DateTime constructor throw.
        /// </summary>
        DateTime StringMySQLToDate(string text)
        {
            return new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)));
        }

        /// <summary>
        /// Needs at least 19 characters in the layout written by DateTimeToStringMySQL; the
        /// separators themselves are not checked.
        /// </summary>
        internal DateTime StringMySQLToDateTime(string text)
        {
            return new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)),
                int.Parse(text.Substring(11, 2)), int.Parse(text.Substring(14, 2)), int.Parse(text.Substring(17, 2)));
        }

        /// <summary>
        /// Both ends are rebuilt at midnight, so only the calendar dates count: 23:59 on one day to
        /// 00:01 on the next gives 1, and an earlier "to" gives a negative count.
        /// </summary>
        int day_interval(DateTime from, DateTime to)
        {
            return (int)Math.Floor(
               (
                    (new DateTime(to.Year, to.Month, to.Day, 0, 0, 0)).Subtract(new DateTime(from.Year, from.Month, from.Day, 0, 0, 0))
               ).TotalDays);
        }

        /// <summary>
        /// Rebuilding both values from their whole fields drops milliseconds before subtracting, so
        /// the result counts whole-second steps.
        /// </summary>
        int seconds_interval(DateTime from, DateTime to)
        {
            return (int)Math.Floor(
             (
                  (new DateTime(to.Year, to.Month, to.Day, to.Hour, to.Minute, to.Second)).Subtract(new DateTime(from.Year, from.Month, from.Day, from.Hour, from.Minute, from.Second))
             ).TotalSeconds);
        }

        /// <summary>
        /// Returns arc-seconds, the unit that zona_gauss and xy_from_latlon take; "45g10m30s" gives
        /// 45*3600 + 10*60 + 30 = 162630.
        /// </summary>
        internal double gmstoseconds(string gms)
        {
            // din de grade minute & secunde -> secunde
            if (gms.IndexOf("g") > 0 && gms.IndexOf("m") > gms.IndexOf("g")
                && gms.IndexOf("s") > gms.IndexOf("m") + 1
                && gms.Length == gms.IndexOf("s") + 1)
            {
                try
                {
                    // The check lets 'm' come directly after 'g', as in "45gm30s", but then the
                    // minutes text is empty, double.Parse throws and the catch returns 0.
                    return double.Parse(gms.Substring(0, gms.IndexOf("g"))) * 3600
                         + double.Parse(gms.Substring(gms.IndexOf("g") + 1, gms.IndexOf("m") - gms.IndexOf("g") - 1)) * 60
                         + double.Parse(gms.Substring(gms.IndexOf("m") + 1).Replace("s", ""));
                }
                catch { return 0; }
            }
            // Any text not in the "XgYmZs" shape gives 0, the same as a real zero angle.
            return 0;
        }

        /// <summary>
        /// Case-sensitive; unknown or English input returns "". zi_romana maps the same pairs in
        /// the other direction.
        /// </summary>
        string zi_engleza(string zi)
        {
            switch (zi)
            {
                case "Luni":
                    return "Monday";
                case "Marti":
                    return "Tuesday";
                case "Miercuri":
                    return "Wednesday";
                case "Joi":
                    return "Thursday";
                case "Vineri":
                    return "Friday";
                case "Sambata":
                    return "Saturday";
                case "Duminica":
                    return "Sunday";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Numbers the week from Monday = "1" to Sunday = "7" and returns text; .NET's DayOfWeek
        /// numbers Sunday as 0, so the two cannot be swapped.
        /// </summary>
        string zi_int(string zi)
        {
            switch (zi)
            {
                case "Luni":
                    return "1";
                case "Marti":
                    return "2";
                case "Miercuri":
                    return "3";
                case "Joi":
                    return "4";
                case "Vineri":
                    return "5";
                case "Sambata":
                    return "6";
                case "Duminica":
                    return "7";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The English names match DayOfWeek.ToString(), so a DateTime's DayOfWeek text can be
        /// passed in directly.
        /// </summary>
        string zi_romana(string zi)
        {
            switch (zi)
            {
                case "Monday":
                    return "Luni";
                case "Tuesday":
                    return "Marti";
                case "Wednesday":
                    return "Miercuri";
                case "Thursday":
                    return "Joi";
                case "Friday":
                    return "Vineri";
                case "Saturday":
                    return "Sambata";
                case "Sunday":
                    return "Duminica";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns a per-map number for the given map name; any name not listed, including the
        /// sheet names used by xy_from_latlon, gets 1.
        /// </summary>
        double factor(string harta)
        {
            // The keys here are not the same set as in xy_from_latlon: "Bucuresti" appears only
            // here, beside "Bucharest" with the same value, and many towns that have a projection
            // have no entry here.
            switch (harta)
            {
                case "Romania":
                    return .22;
                case "Moldova":
                    return .22;
                case "Austria":
                    return .22;
                case "Bucuresti":
                    return 5;
                case "Bucharest":
                    return 5;
                case "Constanta":
                    return 16;
                case "Brasov":
                    return 21;
                case "Suceava":
                    return 19;
                case "Cluj":
                    return 11;
                case "Craiova":
                    return 23;
                case "Deva":
                    return 23;
                case "Galati":
                    return 23;
                case "Iasi":
                    return 18;
                case "Mangalia":
                    return 28;
                case "Oradea":
                    return 16;
                case "Ploiesti":
                    return 23;
                case "RamnicuValcea":
                    return 22;
                case "Botosani":
                    return 28;
                case "Buzau":
                    return 23;
                case "AlbaIulia":
                    return 26;
                case "Bacau":
                    return 25.5;
                case "BaiaMare":
                    return 23.5;
                case "Calarasi":
                    return 67;
                case "MiercureaCiuc":
                    return 23;
                case "Pitesti":
                    return 13;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Returns {field 0, field 2} of the first polygon line that pvspoligon accepts for the
        /// point, or {"", ""} when the file is missing or no line matches.
        /// </summary>
        internal string[] getoras(double lat, string NS, double lon, string EW)
        {
            // zonag2 must return a zona[1] with at least five '-' separated parts, because parts 0
            // to 4 build the directory path "structura/zone/NS/p0-p1-p2/p3/p4/O.txt" below the
            // process's current directory, and fewer parts make the indexing throw.
            string[] retstr = { "", "" };

            // calculeaza zona
            string[] zona = zonag2(lat, NS, lon, EW, 3);

            // verifica daca pct. e in localitate
            if (File.Exists(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                "structura" + Path.DirectorySeparatorChar +
                "zone" + Path.DirectorySeparatorChar +
                NS + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[0] + "-" +
                zona[1].Split(new char[] { '-' })[1] + "-" +
                zona[1].Split(new char[] { '-' })[2] + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[3] + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[4] + Path.DirectorySeparatorChar +
                "O.txt"))
            {

                // The path is built a second time and must stay character for character equal to
                // the one checked by File.Exists, or the file opened may not be the one checked.
                StreamReader s_date = File.OpenText(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar +
                "structura" + Path.DirectorySeparatorChar +
                "zone" + Path.DirectorySeparatorChar +
                NS + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[0] + "-" +
                zona[1].Split(new char[] { '-' })[1] + "-" +
                zona[1].Split(new char[] { '-' })[2] + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[3] + Path.DirectorySeparatorChar +
                zona[1].Split(new char[] { '-' })[4] + Path.DirectorySeparatorChar +
                "O.txt");
                String linie_s_date;
                String[] splitter;

                // rel holds pvspoligon's result for the current line; only the values 0 and 1
                // count as a hit.
                int rel = 0;
                while ((linie_s_date = s_date.ReadLine()) != null)
                {
                    splitter = linie_s_date.Split(new char[] { '\t' });
                    // Lines without exactly five tab-separated fields are skipped without error;
                    // field 4 holds the polygon text given to pvspoligon.
                    if (splitter.Length == 5)
                    {
                        // lat and lon are joined with a comma and written with the invariant
                        // culture, so their decimal separator is always a dot.
                        rel = pvspoligon(lat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + lon.ToString(System.Globalization.CultureInfo.InvariantCulture), splitter[4]);
                        // The first accepting line wins and break ends the scan, so the order of
                        // lines in O.txt decides the result when polygons overlap.
                        if (rel == 0 || rel == 1)
                        {
                            retstr[0] = splitter[0];
                            retstr[1] = splitter[2];
                            break;
                        }
                    }
                }
                // The reader is closed here after the loop, whether it ended by a match or at the
                // end of the file.
                s_date.Close();
            }

            // Both strings stay "" unless a matching line set them, so callers can test for
            // emptiness to detect "no locality".
            return retstr;
        }
        #endregion
    }

}
