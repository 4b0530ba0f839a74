/*
 * Projects a latitude and longitude into east and north offsets in metres from an origin, using a
 * transverse Mercator series on the GRS80 ellipsoid. MeridianArc gives the distance along the
 * meridian. LonLat2XY adds series terms in the scaled longitude difference to it.
 */
using System;

namespace FenneVan.StaticAccuracy
{
    /// <summary>
    /// 緯度経度を原点からの平面上のずれ（メートル）に変換する。
    /// GRS80 楕円体で原点の経線を中央子午線とする横メルカトル図法（縮尺係数 1）を使う。
    /// </summary>
    public static class LatLon2XY
    {
        // GRS80
        private const double A = 6378137.0;
        private const double F = 1.0 / 298.257222101;
        /// <summary>
        /// First eccentricity squared, derived from the flattening; Ep2 is the second eccentricity
        /// squared.
        /// </summary>
        private static readonly double E2 = F * (2.0 - F);
        private static readonly double Ep2 = E2 / (1.0 - E2);

        /// <summary>
        /// 赤道から緯度 phi（ラジアン）までの子午線弧長
        /// </summary>
        private static double MeridianArc(double phi)
        {
            double e4 = E2 * E2, e6 = e4 * E2;
            return A * ((1.0 - E2 / 4.0 - 3.0 * e4 / 64.0 - 5.0 * e6 / 256.0) * phi
                - (3.0 * E2 / 8.0 + 3.0 * e4 / 32.0 + 45.0 * e6 / 1024.0) * Math.Sin(2.0 * phi)
                + (15.0 * e4 / 256.0 + 45.0 * e6 / 1024.0) * Math.Sin(4.0 * phi)
                - (35.0 * e6 / 3072.0) * Math.Sin(6.0 * phi));
        }

        /// <summary>
        /// (lat, lon) の原点 (originLat, originLon) からのずれ。x は東向き、y は北向き（メートル）。
        /// </summary>
        public static void LonLat2XY(double lon, double lat, double originLon, double originLat, out double x, out double y)
        {
            // The arguments take longitude before latitude. At the origin a is 0, so x and y are
            // both 0. A point 0.001 degrees due north gives x 0 and y equal to the arc difference,
            // about 111 m.
            double phi = lat * Math.PI / 180.0;
            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double n = A / Math.Sqrt(1.0 - E2 * sin * sin);
            double t = tan * tan;
            double c = Ep2 * cos * cos;
            double a = (lon - originLon) * Math.PI / 180.0 * cos;
            double a2 = a * a;

            x = n * (a + (1.0 - t + c) * a2 * a / 6.0
                + (5.0 - 18.0 * t + t * t + 72.0 * c - 58.0 * Ep2) * a2 * a2 * a / 120.0);
            y = MeridianArc(phi) - MeridianArc(originLat * Math.PI / 180.0)
                + n * tan * (a2 / 2.0 + (5.0 - t + 9.0 * c + 4.0 * c * c) * a2 * a2 / 24.0
                + (61.0 - 58.0 * t + t * t + 600.0 * c - 330.0 * Ep2) * a2 * a2 * a2 / 720.0);
        }
    }
}
