/*
 * Converts points between a rotated local grid and WGS84 geodetic coordinates. Krassovsky_to_WGS84
 * takes a Krassovsky 1942 latitude and longitude in arc-seconds, passes them through geocentric X,
 * Y, Z with a fixed shift, and returns WGS84 latitude and longitude in arc-seconds plus a height
 * in metres. inv_rotozone un-rotates and scales a local point, passes it to gauss_Krassovsky, then
 * feeds that result into Krassovsky_to_WGS84 with zero height.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;

namespace SELNODEX
{
    public partial class geofpunctecentrale : System.Windows.Forms.Form
    {
        internal double[] Krassovsky_to_WGS84(double lat1, double lon1, double h1)
        {
            //Krassovsky 1942 ellipsoid
            double
            dx = 28,
            dy = -121,
            dz = -77,
            geoida = 0,
            a = (double)6378245.0,
            c = (double)6356863.0190,
            e = (double)6378137.0,
            f = (double)6356752.3142;

            h1 = 0;

            // Multiplying by pi and dividing by 648000 turns arc-seconds into radians, so 3600
            // seconds, one degree, becomes pi/180.
            lon1 = lon1 * Math.PI / 648000; //conversia in radiani si grade zecimale 
            lat1 = lat1 * Math.PI / 648000; //conversia in radiani si grade zecimale
            // Each squared eccentricity comes from the flattening as f(2 - f), and ee is the
            // target's second eccentricity squared. With geoida at zero the datum step is a pure
            // shift, and the auxiliary angle fi2 gives the WGS84 latitude in one closed-form step
            // with no iteration.
            double
            alfa1 = (double)((a - c) / a),
            alfa2 = (double)((e - f) / e),
            e2 = (double)(alfa1 * (2 - alfa1)),
            e22 = (double)(alfa2 * (2 - alfa2)),
            ee = (double)((e * e - f * f) / (f * f)),
            N1 = (double)(a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(lat1), 2))),


                    //conversie geocentrica:
                    X1 = (N1 + h1) * Math.Cos(lat1) * Math.Cos(lon1),
                    Y1 = (N1 + h1) * Math.Cos(lat1) * Math.Sin(lon1),
                    Z1 = (N1 * (1 - e2) + h1) * Math.Sin(lat1),


            //aplicarea parametrilor de transformare ea coordonatelor geocentrice:


                    X2 = dx + (1 + geoida) * X1,
            Y2 = dy + (1 + geoida) * Y1,
            Z2 = dz + (1 + geoida) * Z1,

            p = Math.Sqrt(Math.Pow(X2, 2) + Math.Pow(Y2, 2)),
            fi2 = Math.Atan2(Z2 * e, p * f),
            fi = Math.Atan2(Z2 + ee * f * Math.Pow(Math.Sin(fi2), 3), p - e22 * e * Math.Pow(Math.Cos(fi2), 3)),
            lam = Math.Atan2(Y2, X2),
            N = (double)(e / Math.Sqrt(1 - e22 * Math.Pow(Math.Sin(fi), 2))),
            h2 = p / Math.Cos(fi) - N;

            //fara exprimare in radiani si fara reducerea la elipsoidul obtinut prin transformare
            fi = fi * 648000 / Math.PI;
            lam = lam * 648000 / Math.PI;

            double[] p2;
            p2 = new double[3];

            // fara reducera;
            p2[0] = fi;
            p2[1] = lam;
            p2[2] = h2;

            return p2;

        }
        internal double[] inv_rotozone(double A,double B, double CX, double CY, double px, double py, double grade = 0,
             double minute = 0, double secunde = 0, string sens = "D")
        {

            double[] inv;
            inv = new double[2];

            // The degree, minute and second inputs become radians, so 90 degrees gives 324000
            // seconds, which is pi/2.
            double gamma = (3600 * grade + 60 * minute + secunde) * Math.PI / 648000;
            if (sens == "S")
            {
                gamma = gamma;
            }
            else
            {
                // Any sens other than "S" turns the angle the other way, so 90 degrees becomes
                // 3pi/2, a rotation of minus 90 degrees.
                gamma = 2 * Math.PI - gamma;

            }

            double A1 = A * Math.Cos(gamma) - B * Math.Sin(gamma);
            double B1 = B * Math.Cos(gamma) + A * Math.Sin(gamma);

            // The rotated offsets are divided by px and py before the centre is added, and B1 is
            // subtracted so that it runs opposite to y.
            double x = CX + A1 / px;
            double y = CY - B1 / py;

            double[] gK = new double[2];
            double[] gW = new double[2];

            gK = gauss_Krassovsky(x, y);
            // Only the latitude and longitude are kept, and the height in gW[2] is dropped.
            gW = Krassovsky_to_WGS84(gK[0], gK[1], 0);
            inv[0] = gW[0];
            inv[1] = gW[1];
            return inv;

        }


    }

}
