/*
 * Checks the latitude/longitude-to-metre conversion and the static accuracy map. The map's parser
 * hook takes GGA fixes, turns each into an offset from the chosen centre, adds it to the shared
 * point list and updates the mean, deviation and RMS figures. The tests also pin which sentences
 * are accepted, the log file, culture-independent numbers and that a disposed map stops listening.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenneVan.StaticAccuracy;
using Xunit;

namespace FenneVan.Tests
{
    public class LatLon2XYTests
    {
        const double Lat0 = 35.68, Lon0 = 139.76;

        static (double x, double y) Offset(double lat, double lon)
        {
            // Longitude comes first. x is the east offset and y the north offset, both in metres
            // from the origin.
            LatLon2XY.LonLat2XY(lon, lat, Lon0, Lat0, out double x, out double y);
            return (x, y);
        }

        [Fact]
        public void OffsetsMatchGeodesicDistancesToTheMillimetre()
        {
            // expected distances from Vincenty's inverse formula on GRS80
            var north = Offset(Lat0 + 0.01, Lon0);
            // The third argument is a count of decimal places, so these checks hold to the
            // millimetre.
            Assert.Equal(0, north.x, 6);
            Assert.Equal(1109.5317, north.y, 3);
            var south = Offset(Lat0 - 0.001, Lon0);
            Assert.Equal(-110.9531, south.y, 3);
            var east = Offset(Lat0, Lon0 + 0.01);
            Assert.Equal(905.2653, Math.Sqrt(east.x * east.x + east.y * east.y), 3);
            // A point due east may have a small positive y, so the test checks the straight-line
            // length instead.
            Assert.True(east.x > 905 && east.y > 0 && east.y < 0.1);
            var both = Offset(Lat0 + 0.003, Lon0 + 0.004);
            Assert.Equal(491.8448, Math.Sqrt(both.x * both.x + both.y * both.y), 3);
            var origin = Offset(Lat0, Lon0);
            Assert.Equal(0, origin.x, 9);
            Assert.Equal(0, origin.y, 9);
        }
    }

    public class DistributionMapTests : IDisposable
    {
        readonly MainForm Form;
        readonly DistributionMap Map;

        // Four fixes a few metres apart: origin, 3.698 m north, 4.527 m east, 1.509 m west and
        // 1.849 m south (offsets from the meridian arc and the parallel's radius on GRS80).
        static readonly string[] Fixes =
        {
            Gga("031500.00", "3540.0000000", "13946.0000000", "40.000"),
            Gga("031501.00", "3540.0020000", "13946.0000000", "40.500"),
            Gga("031502.00", "3540.0000000", "13946.0030000", "39.500"),
            Gga("031503.00", "3539.9990000", "13945.9990000", "40.000"),
        };

        static string Gga(string time, string lat, string lon, string alt)
        {
            // Only time, position and altitude vary between fixes. Fix quality, satellite count
            // and geoid separation stay fixed.
            return $"$GNGGA,{time},{lat},N,{lon},E,4,12,0.80,{alt},M,36.700,M,1.0,0000*00\r\n";
        }

        public DistributionMapTests()
        {
            Form = TestApp.NewMainForm();
            Map = TestApp.Find<DistributionMap>(Form).Single();
            // The map sits in a panel on a tab page. Selecting that tab and pumping events lays it
            // out before any data is fed.
            Form.Tabs.SelectedTab = (TabPage)Map.Parent.Parent;
            Form.Show();
            Application.DoEvents();
            // The point list is static and shared by every map, so it is cleared for each test.
            Map.ClearData();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        void Feed(params string[] sentences)
        {
            foreach (string s in sentences) { Map.Parser_OnNmeaMessageForFile(s); }
        }

        [Fact]
        public void FirstFixCentreGivesOffsetsMeansDeviationsAndRms()
        {
            Map.CenterType = DistributionMap.CenterTypes.First;
            Feed(Fixes);
            // Points are in millimetres, with y growing southward: 3.698 m north becomes (0,
            // -3698). AverageX is (0 + 0 + 4527 - 1509) / 4 = 754.5. The mean distance is (0 +
            // 3698 + 4527 + 2386.6) / 4 = 2652.9.
            Assert.Equal(new[] { new System.Drawing.Point(0, 0), new System.Drawing.Point(0, -3698), new System.Drawing.Point(4527, 0), new System.Drawing.Point(-1509, 1849) },
                StaticAccuracyGraphBase.vPoints);
            Assert.Equal(4, Map.Count);
            Assert.Equal(2652.901175, Map.Average, 3);
            Assert.Equal(754.5, Map.AverageX, 6);
            Assert.Equal(-462.25, Map.AverageY, 6);
            Assert.Equal(40000, Map.AverageZ, 6);
            Assert.Equal(1711.233211, Map.StdDeviation, 3);
            // Deviations divide by the count. The x deviations -754.5, -754.5, 3772.5 and -2263.5
            // give sqrt(20493729 / 4) = 2263.5.
            Assert.Equal(2263.5, Map.StdDeviationX, 6);
            Assert.Equal(2014.901037, Map.StdDeviationY, 3);
            Assert.Equal(353.553391, Map.StdDeviationZ, 3);
            // This is the largest distance minus the mean: 4527 - 2652.901175.
            Assert.Equal(1874.098825, Map.MaxDeviation, 3);
            Assert.Equal(3772.5, Map.MaxDeviationX, 6);
            Assert.Equal(Map.StdDeviation, Map.Rms);
            Assert.Equal(35.66667083, Map.AverageLat, 8);
            Assert.Equal(139.766675, Map.AverageLng, 8);
            // Altitude plus geoid separation, in millimetres: 40000 + 36700.
            Assert.Equal(76700, Map.AverageGoidZ, 6);
        }

        [Fact]
        public void TruthCentreTakesRmsAboutTheGivenPoint()
        {
            Map.CenterType = DistributionMap.CenterTypes.Truth;
            // The truth point equals the first fix, so the offsets are unchanged and only their
            // order follows the feed order.
            Map.CenterLat = 35 + 40.0 / 60;
            Map.CenterLng = 139 + 46.0 / 60;
            Feed(Fixes.Skip(1).ToArray());
            Feed(Fixes[0]);
            Assert.Equal(new[] { new System.Drawing.Point(0, -3698), new System.Drawing.Point(4527, 0), new System.Drawing.Point(-1509, 1849), new System.Drawing.Point(0, 0) },
                StaticAccuracyGraphBase.vPoints);
            Assert.Equal(3156.929481, Map.Rms, 3);
            // RMS is taken about the centre, not the mean: sqrt((4527² + 1509²) / 4) = 2385.94.
            Assert.Equal(2385.938495, Map.RmsX, 3);
            Assert.Equal(2067.244845, Map.RmsY, 3);
            Assert.Equal(40001.562469, Map.RmsZ, 3);
            Assert.Equal(1711.233211, Map.StdDeviation, 3);
        }

        [Fact]
        public void OnlyGgaWithAnHhmmssssTimeIsTakenAndClearEmptiesStatisticsAndLog()
        {
            // The five-digit time, the one-decimal time and the RMC sentence are all dropped,
            // which leaves two fixes.
            Feed(Fixes[0],
                Gga("31501.00", "3540.0020000", "13946.0000000", "40.5"),
                Gga("031501.0", "3540.0020000", "13946.0000000", "40.5"),
                "$GNRMC,031502.00,A,3540.0020000,N,13946.0000000,E,0.010,,141226,,,R,V*00\r\n",
                Fixes[1]);
            Assert.Equal(2, Map.Count);
            string log = Path.Combine(Program.AppDataDirectory, "accuracy.log");
            string saved = Path.Combine(TestPaths.NewTempDirectory(), "saved.log");
            Map.SaveLogFile(saved);
            var lines = File.ReadAllLines(saved);
            Assert.Equal(2, lines.Length);
            // Each line holds one fix: time with milliseconds, latitude, longitude, altitude and
            // geoid separation in millimetres, then the x and y offsets.
            Assert.StartsWith("03:15:01.000,35.66670000,139.76666667,40500.0,36700.0,0.00000000,-3698.00000000", lines[1]);

            Map.ClearData();
            Assert.Equal(0, Map.Count);
            Assert.Empty(StaticAccuracyGraphBase.vPoints);
            // After ClearData, the running log in the application data folder is empty.
            Assert.Equal(0, new FileInfo(log).Length);
        }

        [Fact]
        public void FixesAreReadAndLoggedWithDecimalPointsUnderACommaCulture()
        {
            Map.CenterType = DistributionMap.CenterTypes.First;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a decimal comma, yet parsing and the saved log must still use
            // points.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Feed(Fixes[0], Fixes[1]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(new[] { new System.Drawing.Point(0, 0), new System.Drawing.Point(0, -3698) }, StaticAccuracyGraphBase.vPoints);
            Assert.Equal(40250, Map.AverageZ, 6);
            string saved = Path.Combine(TestPaths.NewTempDirectory(), "saved.log");
            Map.SaveLogFile(saved);
            Assert.StartsWith("03:15:01.000,35.66670000,139.76666667,40500.0,36700.0,0.00000000,-3698.00000000", File.ReadAllLines(saved)[1]);
        }

        [Fact]
        public void DisposedMapTakesNoMoreFixesFromTheReceiver()
        {
            Map.EnablePlot = true;
            // Raw bytes go through the receiver's parser, so the fix reaches the map only through
            // its subscription.
            Form.UBlox.Parser.Parse(Encoding.ASCII.GetBytes(Fixes[0]));
            Assert.Single(StaticAccuracyGraphBase.vPoints);
            Map.Dispose();
            Form.UBlox.Parser.Parse(Encoding.ASCII.GetBytes(Fixes[1]));
            Assert.Single(StaticAccuracyGraphBase.vPoints);
        }
    }
}
