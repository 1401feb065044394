using System;

namespace Navigator.Brivetia.Library.Calculator
{
    /// <summary>
    /// A point in degrees: longitude, then latitude.
    /// </summary>
    public class AngularPoint
    {
        public decimal Longitude;
        public decimal Latitude;

        public AngularPoint(decimal longitude, decimal latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }
    }

    /// <summary>
    /// A point of the Gauss-Kruger plane in metres: X northing, Y easting with the zone number.
    /// </summary>
    public class PlainPoint
    {
        public decimal X;
        public decimal Y;
    }

    public class CoordinateProcessor
    {
        /// <summary>
        /// Gauss-Kruger projection of GOST R 51794-2001 (Krasovsky ellipsoid, 6-degree zones).
        /// Y carries the zone number times 1 000 000 plus 500 000 m.
        /// </summary>
        public PlainPoint AngularToPlainGOST(AngularPoint thePoint)
        {
            double L = (double)thePoint.Longitude;
            double B = (double)thePoint.Latitude * Math.PI / 180.0;
            int n = (int)Math.Floor((6.0 + L) / 6.0);
            double l = (L - (3.0 + 6.0 * (n - 1))) * Math.PI / 180.0;
            double l2 = l * l;
            double s2 = Math.Pow(Math.Sin(B), 2);
            double s4 = s2 * s2;
            double s6 = s4 * s2;

            double x = 6367558.4968 * B - Math.Sin(2 * B) * (16002.8900 + 66.9607 * s2 + 0.3515 * s4
                - l2 * (1594561.25 + 5336.535 * s2 + 26.790 * s4 + 0.149 * s6
                + l2 * (672483.4 - 811219.9 * s2 + 5420.0 * s4 - 10.6 * s6
                + l2 * (278194 - 830174 * s2 + 572434 * s4 - 16010 * s6
                + l2 * (109500 - 574700 * s2 + 863700 * s4 - 398600 * s6)))));

            double y = (5 + 10 * n) * 100000.0 + l * Math.Cos(B) * (6378245 + 21346.1415 * s2 + 107.1590 * s4 + 0.5977 * s6
                + l2 * (1070204.16 - 2136826.66 * s2 + 17.98 * s4 - 11.99 * s6
                + l2 * (270806 - 1523417 * s2 + 1327645 * s4 - 21701 * s6
                + l2 * (79690 - 866190 * s2 + 1730360 * s4 - 945460 * s6))));

            return new PlainPoint { X = (decimal)x, Y = (decimal)y };
        }
    }
}
