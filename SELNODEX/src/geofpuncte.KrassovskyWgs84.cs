/*
 * Converts a point from arc seconds on the Krassovsky ellipsoid to WGS84 latitude, longitude (arc
 * seconds) and height, and turns a rotated, scaled plane offset into WGS84 coordinates.
 * inv_rotozone rotates and scales the offset, passes it through gauss_Krassovsky, then
 * Krassovsky_to_WGS84, keeping latitude and longitude only.
 */
using System;
using System.Windows.Forms;

namespace SELNODEX
{
    public partial class geofpuncte : System.Windows.Forms.Form
    {
        //====================================== Krassovksy to WGS84 conversion =======================================================
        internal double[] Krassovsky_to_WGS84(double lat1, double lon1, double h1)
        {
            double dX;
            double dY;
            double dZ;
            double a = 0, x0;
            // The input height is overwritten, so every point is treated as lying on the source
            // ellipsoid surface.
            h1 = 0;
            double b = 6378245d, zero = 6356863.019d;

            // Krassovsky
            double a1 = 6378137d, zero1 = 6356752.3142d;
            // WGS84
            // The difference between the source and the destination 3D coordinate systems
            dX = 28; dY = -121; dZ = -77;
            // arc seconds to radians conversion
            lon1 *= Math.PI / 648000d; lat1 *= Math.PI / 648000d;

            // Flattening of each ellipsoid, f = (a − b) / a.
            double e = (b - zero) / b, ee = (a1 - zero1) / a1;
            // First eccentricity squared, e² = f(2 − f).
            double ee2 = e * (2 - e), eee2 = ee * (2 - ee);
            // Second eccentricity squared of the target ellipsoid, used by the latitude formula
            // below.
            double d = (a1 * a1 - zero1 * zero1) / (zero1 * zero1);
            double rho = b / Math.Sqrt(1 - ee2 * Math.Pow(Math.Sin(lat1), 2));
            x0 = (rho + h1) * Math.Cos(lat1) * Math.Cos(lon1);
            double x1 = (rho + h1) * Math.Cos(lat1) * Math.Sin(lon1);
            double x2 = (rho * (1 - ee2) + h1) * Math.Sin(lat1);
            // a is zero, so the scale factor is 1 and only the dX, dY, dZ shift applies.
            double xt0 = dX + (1d + a) * x0;
            double yt0 = dY + (1d + a) * x1;
            double zt0 = dZ + (1d + a) * x2;

            double rootXYSq = Math.Sqrt(xt0 * xt0 + yt0 * yt0);
            // Starting parametric latitude for a single-step closed-form latitude estimate on the
            // target ellipsoid.
            double lat0 = Math.Atan2(zt0 * a1, rootXYSq * zero1);
            double newLat = Math.Atan2(zt0 + d * zero1 * Math.Pow(Math.Sin(lat0), 3), rootXYSq - eee2 * a1 * Math.Pow(Math.Cos(lat0), 3));
            double newLon = Math.Atan2(yt0, xt0);
            double v = a1 / Math.Sqrt(1.0 - eee2 * Math.Pow(Math.Sin(newLat), 2));
            double finalH = rootXYSq / Math.Cos(newLat) - v;

            // Put us back into arc seconds
            newLat = newLat * 648000 / Math.PI; newLon = newLon * 648000 / Math.PI;
            double[] res = { newLat, newLon, finalH };
            return res;
        }

        internal double[] inv_rotozone(double A, double B, double CX, double CY, double px, double py, double grade, double minute, double secunde, string sens)
        {
            // Example: 1°0′0″ gives 3600 arc seconds, which is π/180 radians.
            double teta = (3600 * grade + 60 * minute + secunde) * Math.PI / 648000;
            // Any sens other than "S" uses 2π − θ, the same rotation in the opposite direction.
            teta = (sens == "S" ? teta : 2 * Math.PI - teta);
            double u1 = A * Math.Cos(teta) - B * Math.Sin(teta);
            double v1 = B * Math.Cos(teta) + A * Math.Sin(teta);
            // y is subtracted, so positive v moves toward smaller y.
            double x = CX + u1 / px,
                   y = CY - v1 / py;
            double[] kkkk = gauss_Krassovsky(x, y);
            double[] kkk = Krassovsky_to_WGS84(kkkk[0], kkkk[1], 0);
            double[] kk = { kkk[0], kkk[1] };
            return kk;
        }
    }
}
