/*
 * Converts between geographic coordinates and map-plane coordinates for a fixed set of named maps,
 * and also formats and parses dates, times and degree-minute-second strings and returns a per-map
 * numeric factor. xy_from_latlon and latlon_from_xy switch over the same map names and pass
 * identical constant sets to rototrans and inv_rototrans, so any change to one map's constants
 * must be made in both switches. Names whose second character is "-" skip the table and use a
 * plain linear scaling around the two values returned by centru_zona. The MySQL-style date writers
 * produce zero-padded year-month-day text, and StringMySQLToDate reads that text back by fixed
 * character positions.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;

namespace SELNODEX
{
    public partial class Form_swf : System.Windows.Forms.Form
    {

        #region PROIECTIE
        /// <summary>
        /// Maps a latitude/longitude pair to a two-element plane coordinate for the map named by
        /// localitate; an unrecognised name yields {0, 0} rather than an exception, unless it is
        /// shorter than two characters.
        /// </summary>
        internal double[] xy_from_latlon(string localitate, double latitudine, double longitudine)
        {
            // These scratch values are used only by the "Europa" branch.
            double a, b, c, d, e, f, g, h, i, j;

            // Matching is exact and case-sensitive, so a name differing only in case reaches the
            // default branch.
            switch (localitate)
            {
                // Each case passes longitude before latitude, then seven map constants and a mode
                // letter that is either "S" or "D"; the identical argument list appears in
                // latlon_from_xy so both directions read one table.
                case "Romania":
                    return rototrans(longitudine, latitudine, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                case "Moldova":
                    return rototrans(longitudine, latitudine, 102600.0, 169200.0, 8.5333333, 12.8, 0, 0, 0, "S");
                case "Austria":
                    return rototrans(longitudine, latitudine, 48600.0, 170400.0, 5.333333333, 8.0, 0, 0, 0, "S");
                // Instead of rototrans, this branch takes three dis_2p values from the input point
                // to three fixed points and builds its output from differences of their squares,
                // so it depends on dis_2p and has no matching case in latlon_from_xy.
                case "Europa":
                    a = 0.030626154;
                    b = dis_2p(latitudine, longitudine, 129652.85, -20180.76);
                    c = dis_2p(latitudine, longitudine, 221413.17, 85580.1);
                    d = dis_2p(latitudine, longitudine, 174326.96, 54412.52);
                    // e and h have the same shape: the squared difference (c² − b² or d² − b²)
                    // scaled by a², plus a fixed offset, halved. Subtracting b² removes the part
                    // shared with the first fixed point.
                    e = ((c * c - b * b) * a * a + 2369160663) / 2;
                    f = (d * d - b * b) * a * a;
                    g = f + 4668675400;
                    h = g / 2;
                    // A fixed 2×2 linear combination of e and h gives the two output coordinates i
                    // and j directly.
                    i = e * 1.8162985E-05 - h * 4.1385113E-05;
                    j = e * 3.19625063E-05 - h * 4.32052854E-05;
                    return new double[] { i, j };
                case "AlbaIulia":
                    return rototrans(longitudine, latitudine, 84877.0, 165885.5, 538.0, 777.0, 64.0, 39.0, 60.0, "D");
                case "Arad":
                    return rototrans(longitudine, latitudine, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                case "Bacau":
                    return rototrans(longitudine, latitudine, 96871.0, 167632.4, 519.0, 755.0, 31.0, 0, 0, "D");
                case "BaiaMare":
                    return rototrans(longitudine, latitudine, 84871.0, 171563.5, 472.0, 700.0, 0, 0, 0, "S");
                case "Botosani":
                    return rototrans(longitudine, latitudine, 95970.0, 171902.4, 569.0, 847.0, 8.0, 0, 0, "D");
                case "Braila":
                    return rototrans(longitudine, latitudine, 100651.0, 162989.0, 376.0, 535.0, 90.0, 22.0, 0, "D");
                case "Brasov":
                    return rototrans(longitudine, latitudine, 92194.26, 164303.62, 430.0, 608.0, 0, 30.0, 0, "S");
                case "Bucharest":
                    return rototrans(longitudine, latitudine, 93975.2, 159980.48, 141.3, 196.0, 0, 0, 0, "S");
                case "Buzau":
                    return rototrans(longitudine, latitudine, 96520.0, 162538.0, 473.0, 670.0, 17.0, 0, 0, "S");
                case "Calarasi":
                    return rototrans(longitudine, latitudine, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
                case "Cluj":
                    return rototrans(longitudine, latitudine, 85013.0, 168348.0, 238.0, 348.0, 2.0, 0, 0, "S");
                case "Constanta":
                    return rototrans(longitudine, latitudine, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
                case "Craiova":
                    return rototrans(longitudine, latitudine, 85672.5, 159550.2, 493.0, 620.0, 3.0, 0, 0, "D");
                case "Deva":
                    return rototrans(longitudine, latitudine, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
                case "DrobetaTurnuSeverin":
                    return rototrans(longitudine, latitudine, 81575.3, 160669.5, 880.0, 1190.0, 0, 30.0, 0, "D");
                case "Focsani":
                    return rototrans(longitudine, latitudine, 97860.5, 164509.5, 710.0, 1017.0, 0, 0, 0, "S");
                case "Galati":
                    return rototrans(longitudine, latitudine, 100968.34, 163572.65, 216.754, 310.894, 0, 30.0, 0, "S");
                case "Iasi":
                    return rototrans(longitudine, latitudine, 99320.0, 169776.0, 352.0, 520.0, 1.0, 0, 0, "S");
                case "Medgidia":
                    return rototrans(longitudine, latitudine, 101812.3, 159288.8, 665.0, 928.0, 1.0, 50.0, 0, "S");
                case "MiercureaCiuc":
                    return rototrans(longitudine, latitudine, 92901.6, 166882.8, 469.0, 680.0, 0, 40.0, 0, "S");
                case "Oradea":
                    return rototrans(longitudine, latitudine, 78980.0, 169438.0, 330.0, 485.0, 1.0, 0, 0, "S");
                case "PiatraNeamt":
                    return rototrans(longitudine, latitudine, 94958.0, 168947.0, 536.0, 785.0, 1.0, 25.0, 0, "S");
                case "Pitesti":
                    return rototrans(longitudine, latitudine, 89591.8, 161424.6, 269.0, 379.0, 0, 0, 0, "S");
                case "Ploiesti":
                    return rototrans(longitudine, latitudine, 93680.2, 161775.0, 478.0, 675.0, 1.0, 0, 0, "S");
                case "Resita":
                    return rototrans(longitudine, latitudine, 78868.5, 163110.89, 376.0, 535.0, 1.0, 50.0, 0, "D");
                case "SatuMare":
                    return rototrans(longitudine, latitudine, 82361.0, 172021.0, 527.0, 785.0, 1.0, 0, 0, "D");
                case "SfantuGheorghe":
                    return rototrans(longitudine, latitudine, 92834.5, 165118.5, 623.0, 895.0, 0, 25.0, 0, "S");
                case "Sibiu":
                    return rototrans(longitudine, latitudine, 86930.6, 164845.2, 516.0, 740.0, 0, 0, 0, "S");
                case "Suceava":
                    return rototrans(longitudine, latitudine, 94560.9, 171601.0, 393.0, 584.0, 2.0, 0, 0, "S");
                case "Targoviste":
                    return rototrans(longitudine, latitudine, 91672.0, 161737.0, 616.0, 870.0, 0, 0, 0, "S");
                case "TarguJiu":
                    return rototrans(longitudine, latitudine, 83782.06, 162144.6, 448.04, 448.0, 0, 0, 0, "S");
                case "TarguMures":
                    return rototrans(longitudine, latitudine, 88403.0, 167559.0, 413.0, 600.0, 1.0, 45.0, 0, "D");
                case "Timisoara":
                    return rototrans(longitudine, latitudine, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                case "Tulcea":
                    return rototrans(longitudine, latitudine, 103678.83, 162640.92, 670.459928, 1300.863419, 2.0, 0, 0, "D");
                case "Vaslui":
                    return rototrans(longitudine, latitudine, 99817.0, 167894.0, 1202.0, 1750.0, 5.0, 0, 0, "D");
                case "Zalau":
                    return rototrans(longitudine, latitudine, 83018.0, 169870.0, 676.0, 995.0, 2.0, 0, 0, "S");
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
                    // Zone-style names such as "X-..." are recognised only by the "-" at index 1;
                    // a null name reaches this line and throws on Substring, and a one-character
                    // name throws because index 1 is out of range.
                    if (localitate.Substring(1, 1) == "-")
                    {
                        double[] cz;
                        double v1, v2;

                        // centru_zona supplies a reference pair; element 0 is compared with
                        // latitude and element 1 with longitude.
                        cz = centru_zona(localitate, 1);
                        v1 = cz[0];
                        v2 = cz[1];
                        // x grows eastward at 256/3 units per degree of longitude and y grows
                        // southward at 128 units per degree of latitude. Example with cz = {46,
                        // 24}, lat 45.5, lon 24.3: x = 0.3·256/3 = 25.6, y = 0.5·128 = 64.
                        return new double[] { (longitudine - v2) * 256 / 3, (v1 - latitudine) * 128 };
                    }
                    // Any other name yields {0, 0}, which callers cannot tell apart from a real
                    // point at the origin.
                    return new double[2];
            }
        }
        /// <summary>
        /// Inverse of xy_from_latlon: takes plane coordinates xx, yy and the map name harta. Note
        /// the argument order differs from the forward method, with the map name last here.
        /// </summary>
        internal double[] latlon_from_xy(double xx, double yy, string harta)
        {
            double[] cz;
            double v1, v2;
            // "Europa" has no case here, so it reaches default and, its second letter not being
            // "-", returns {0, 0}.
            switch (harta)
            {
                // Constants must match the same map's case in xy_from_latlon character for
                // character, otherwise converting a point there and back drifts.
                case "Romania":
                    return inv_rototrans(xx, yy, 90200.06, 165414.52, 4.466, 6.42, 0, 0, 0, "S");
                case "Moldova":
                    return inv_rototrans(xx, yy, 102600.0, 169200.0, 8.5333333, 12.8, 0, 0, 0, "S");
                case "Austria":
                    return inv_rototrans(xx, yy, 48600.0, 170400.0, 5.333333333, 8.0, 0, 0, 0, "S");
                case "AlbaIulia":
                    return inv_rototrans(xx, yy, 84877.0, 165885.5, 538.0, 777.0, 64.0, 39.0, 60.0, "D");
                case "Arad":
                    return inv_rototrans(xx, yy, 76743.70957, 166235.6887, 307.0527077, 439.6496919, 0, 0, 0, "S");
                case "Bacau":
                    return inv_rototrans(xx, yy, 96871.0, 167632.4, 519.0, 755.0, 31.0, 0, 0, "D");
                case "BaiaMare":
                    return inv_rototrans(xx, yy, 84871.0, 171563.5, 472.0, 700.0, 0, 0, 0, "S");
                case "Botosani":
                    return inv_rototrans(xx, yy, 95970.0, 171902.4, 569.0, 847.0, 8.0, 0, 0, "D");
                case "Braila":
                    return inv_rototrans(xx, yy, 100651.0, 162989.0, 376.0, 535.0, 90.0, 22.0, 0, "D");
                case "Brasov":
                    return inv_rototrans(xx, yy, 92194.26, 164303.62, 430.0, 608.0, 0, 30.0, 0, "S");
                case "Bucharest":
                    return inv_rototrans(xx, yy, 93975.2, 159980.48, 141.3, 196.0, 0, 0, 0, "S");
                case "Buzau":
                    return inv_rototrans(xx, yy, 96520.0, 162538.0, 473.0, 670.0, 17.0, 0, 0, "S");
                case "Calarasi":
                    return inv_rototrans(xx, yy, 98391.23, 159120.9, 489.15, 489.15, 0, 0, 0, "S");
                case "Cluj":
                    return inv_rototrans(xx, yy, 85013.0, 168348.0, 238.0, 348.0, 2.0, 0, 0, "S");
                case "Constanta":
                    return inv_rototrans(xx, yy, 103056.76, 159003.3592, 336.1167252, 336.097092, 0, 0, 0, "S");
                case "Craiova":
                    return inv_rototrans(xx, yy, 85672.5, 159550.2, 493.0, 620.0, 3.0, 0, 0, "D");
                case "Deva":
                    return inv_rototrans(xx, yy, 82467.4, 165160.021, 559.02, 557.1, 0, 0, 0, "S");
                case "DrobetaTurnuSeverin":
                    return inv_rototrans(xx, yy, 81575.3, 160669.5, 880.0, 1190.0, 0, 30.0, 0, "D");
                case "Focsani":
                    return inv_rototrans(xx, yy, 97860.5, 164509.5, 710.0, 1017.0, 0, 0, 0, "S");
                case "Galati":
                    return inv_rototrans(xx, yy, 100968.34, 163572.65, 216.754, 310.894, 0, 30.0, 0, "S");
                case "Iasi":
                    return inv_rototrans(xx, yy, 99320.0, 169776.0, 352.0, 520.0, 1.0, 0, 0, "S");
                case "Medgidia":
                    return inv_rototrans(xx, yy, 101812.3, 159288.8, 665.0, 928.0, 1.0, 50.0, 0, "S");
                case "MiercureaCiuc":
                    return inv_rototrans(xx, yy, 92901.6, 166882.8, 469.0, 680.0, 0, 40.0, 0, "S");
                case "Oradea":
                    return inv_rototrans(xx, yy, 78980.0, 169438.0, 330.0, 485.0, 1.0, 0, 0, "S");
                case "PiatraNeamt":
                    return inv_rototrans(xx, yy, 94958.0, 168947.0, 536.0, 785.0, 1.0, 25.0, 0, "S");
                case "Pitesti":
                    return inv_rototrans(xx, yy, 89591.8, 161424.6, 269.0, 379.0, 0, 0, 0, "S");
                case "Ploiesti":
                    return inv_rototrans(xx, yy, 93680.2, 161775.0, 478.0, 675.0, 1.0, 0, 0, "S");
                case "Resita":
                    return inv_rototrans(xx, yy, 78868.5, 163110.89, 376.0, 535.0, 1.0, 50.0, 0, "D");
                case "SatuMare":
                    return inv_rototrans(xx, yy, 82361.0, 172021.0, 527.0, 785.0, 1.0, 0, 0, "D");
                case "SfantuGheorghe":
                    return inv_rototrans(xx, yy, 92834.5, 165118.5, 623.0, 895.0, 0, 25.0, 0, "S");
                case "Sibiu":
                    return inv_rototrans(xx, yy, 86930.6, 164845.2, 516.0, 740.0, 0, 0, 0, "S");
                case "Suceava":
                    return inv_rototrans(xx, yy, 94560.9, 171601.0, 393.0, 584.0, 2.0, 0, 0, "S");
                case "Targoviste":
                    return inv_rototrans(xx, yy, 91672.0, 161737.0, 616.0, 870.0, 0, 0, 0, "S");
                case "TarguJiu":
                    return inv_rototrans(xx, yy, 83782.06, 162144.6, 448.04, 448.0, 0, 0, 0, "S");
                case "TarguMures":
                    return inv_rototrans(xx, yy, 88403.0, 167559.0, 413.0, 600.0, 1.0, 45.0, 0, "D");
                case "Timisoara":
                    return inv_rototrans(xx, yy, 76402.20605, 164694.6711, 302.9206741, 436.7967853, 0, 0, 0, "S");
                case "Tulcea":
                    return inv_rototrans(xx, yy, 103678.83, 162640.92, 670.459928, 1300.863419, 2.0, 0, 0, "D");
                case "Vaslui":
                    return inv_rototrans(xx, yy, 99817.0, 167894.0, 1202.0, 1750.0, 5.0, 0, 0, "D");
                case "Zalau":
                    return inv_rototrans(xx, yy, 83018.0, 169870.0, 676.0, 995.0, 2.0, 0, 0, "S");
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
                    // Same zone test as the forward method, with the same exceptions for null or
                    // one-character names.
                    if (harta.Substring(1, 1) == "-")
                    {
                        cz = centru_zona(harta, 1);
                        v1 = cz[0];
                        v2 = cz[1];
                        return new double[] {v1 - yy / 128, xx * 3/256  + v2};
                    }
                    // Unknown map names give {0, 0}.
                    return new double[2];
            }
        }
        #endregion

        #region DATE
        /// <summary>
        /// Day is written without zero padding and the month comes from luna indexed Month − 1, so
        /// luna must hold at least twelve entries in calendar order; day 5 of month 3 gives "5/" +
        /// luna[2] + "/" + year.
        /// </summary>
        internal string DateToString(System.DateTime date)
        {
            return date.Day.ToString() + "/" + luna[date.Month - 1] + "/" + date.Year.ToString();
        }

        /// <summary>
        /// Produces year-month-day with month and day padded to two digits, e.g. month 7 day 9
        /// gives "-07-09"; the year is not padded, so years below 1000 would break the fixed
        /// positions StringMySQLToDate expects.
        /// </summary>
        internal string DateToStringMySQL(System.DateTime date)
        {
            return date.Year.ToString() + "-" + ((date.Month < 10) ? ("0") : ("")) + date.Month.ToString() + "-" + ((date.Day < 10) ? ("0") : ("")) + date.Day.ToString();
        }
        
        /// <summary>
        /// Extends DateToStringMySQL with a 24-hour " HH:mm:ss" part, each field padded to two
        /// digits, e.g. 8:05:00 becomes "08:05:00".
        /// </summary>
        internal string DateTimeToStringMySQL(System.DateTime date)
        {
            return date.Year.ToString() + "-" + ((date.Month < 10) ? ("0") : ("")) + date.Month.ToString() + "-" + ((date.Day < 10) ? ("0") : ("")) + date.Day.ToString() + " " + ((date.Hour < 10) ? ("0") : ("")) + date.Hour.ToString() + ":" + ((date.Minute < 10) ? ("0") : ("")) + date.Minute.ToString() + ":" + ((date.Second < 10) ? ("0") : ("")) + date.Second.ToString();
        }

        /// <summary>
        /// Expects "h:m:s" text; fewer than three parts throws IndexOutOfRangeException,
        /// non-numeric parts make Int32.Parse throw, and parts after the third are ignored.
        /// </summary>
        internal int TimeToSeconds(string time)
        {
            string[] hms = time.Split(':');
            // Example: "01:02:03" gives 1·3600 + 2·60 + 3 = 3723.
            return Int32.Parse(hms[0]) * 3600 + Int32.Parse(hms[1]) * 60 + Int32.Parse(hms[2]);
        }

        /// <summary>
        /// Reverses TimeToSeconds for non-negative input: 3723 gives ore 1, minute 2, secunde 3,
        /// written as "01:02:03".
        /// </summary>
        internal string SecondsToTime(int seconds)
        {
            // Hours are not wrapped at 24, so 90000 seconds becomes "25:00:00".
            int ore = seconds / 3600;
            int minute = (seconds - ore * 3600) / 60;
            int secunde = seconds - ore * 3600 - minute * 60;
            return (ore < 10 ? "0" + ore.ToString() : ore.ToString()) + ":" + (minute < 10 ? "0" + minute.ToString() : minute.ToString()) + ":" + (secunde < 10 ? "0" + secunde.ToString() : secunde.ToString());
        }

        /// <summary>
        /// Reads fixed positions 0–3, 5–6 and 8–9, so the input must be the zero-padded form from
        /// DateToStringMySQL; anything after index 9, such as the time part of
        /// DateTimeToStringMySQL output, is ignored.
        /// </summary>
        internal System.DateTime StringMySQLToDate(string text)
        {
            // Only the date is kept and the time is midnight; an impossible month or day makes the
            // DateTime constructor throw.
            return new System.DateTime(Int32.Parse(text.Substring(0, 4)), Int32.Parse(text.Substring(5, 2)), Int32.Parse(text.Substring(8, 2)));
            
        }

        /// <summary>
        /// Counts calendar-day boundaries between the two dates, ignoring time of day, and is
        /// negative when to precedes from.
        /// </summary>
        internal int day_interval(System.DateTime from, System.DateTime to)
        {
            // Both values are rebuilt at midnight before subtracting, so 23:00 on one day to 01:00
            // the next gives 1, not 0.
            System.TimeSpan difference = new System.DateTime(to.Year, to.Month, to.Day, 0, 0, 0).Subtract(new System.DateTime(from.Year, from.Month, from.Day, 0, 0, 0));
            return (int)(System.Math.Floor(difference.TotalDays));
        }
        #endregion

        #region GMS
        /// <summary>
        /// Converts "&lt;deg&gt;g&lt;min&gt;m&lt;sec&gt;s" text into total seconds of arc,
        /// returning 0 for any text that does not fit the pattern or fails to parse.
        /// </summary>
        internal double gmstoseconds(string gms)
        {
            // The checks require a "g" after at least one character, an "m" after it, at least one
            // character between "m" and "s", and "s" as the last character. Example "45g30m15s":
            // 45·3600 + 30·60 + 15 = 163815. An empty minutes part passes these checks but fails
            // double.Parse and returns 0 via the catch. double.Parse uses the current culture, so
            // the accepted decimal separator varies with it.
            if (gms.IndexOf("g") > 0 && gms.IndexOf("m") > gms.IndexOf("g") && gms.IndexOf("s") > gms.IndexOf("m") + 1 && gms.Length == gms.IndexOf("s") + 1)
                try { return double.Parse(gms.Substring(0, gms.IndexOf("g"))) * 3600 + double.Parse(gms.Substring(gms.IndexOf("g") + 1, gms.IndexOf("m") - gms.IndexOf("g") - 1)) * 60 + double.Parse(gms.Substring(gms.IndexOf("m") + 1).Replace("s", "")); }
                catch { return 0; }
            else return 0;
        }
        #endregion

        /// <summary>
        /// Returns a fixed per-map multiplier looked up by exact map name, with 1 for any name not
        /// listed, including zone names with "-".
        /// </summary>
        internal double factor(string harta)
        {
            // Unlike the projection switches, this one lists both "Bucuresti" and "Bucharest", and
            // many maps present there fall through to the default of 1.
            switch(harta)
            {
                case "Romania":
                    return 0.22;
                case "Moldova":
                    return 0.22;
                case "Austria":
                    return 0.22;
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
                case "Galati":
                    return 23;
                case "Iasi":
                    return 18;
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
                // The default keeps the caller's value unchanged if it is used as a multiplier.
                default:
                    return 1;
            }
        }
    }
}
