/*
 * These tests check the NMEA-to-KML path. PreloadNmea parses a log into a locations cache file,
 * and ConvertTask turns that cache into a KML document. The log is built so that it crosses
 * midnight, mixes fix qualities, puts one fix in the southern and western hemispheres, and holds a
 * GGA with a wrong checksum and a line that is not NMEA. The checks cover the cache header and
 * records, reuse of the cache until the log changes, how the parser rejects or stops, and the KML
 * written under a culture that uses decimal commas.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FenneVan.Controls;
using System.Xml.Linq;
using FenneVan.Controls.NmeaParserDLL;
using FenneVan.NmeaToKml.Tasks;
using Xunit;

namespace FenneVan.Tests
{
    public class NmeaToKmlTests
    {
        static string Sentence(string body)
        {
            int sum = body.Aggregate(0, (c, ch) => c ^ ch);
            return $"${body}*{sum:X2}\r\n";
        }

        /// <summary>
        /// Six fixes across midnight (qualities 1,1,4,4,0,5), an RMC after each GGA, a GGA with a bad
        /// checksum and a line that is not NMEA.
        /// </summary>
        static string WriteLog()
        {
            var text = new StringBuilder("not nmea\r\n");
            string[] times = { "235957.00", "235958.00", "235959.00", "000000.00", "000001.00", "000002.00" };
            int[] qualities = { 1, 1, 4, 4, 0, 5 };
            for (int i = 0; i < times.Length; i++)
            {
                // Only fix 1 is given S and W, so its decoded latitude and longitude come out
                // negative.
                string position = i == 1 ? $"3540.0{i}00,S,13946.0{i}00,W" : $"3540.0{i}00,N,13946.0{i}00,E";
                // The quality 0 fix has no position, so it is counted in the header but no point
                // is drawn for it.
                if (qualities[i] == 0) { position = ",,,"; }
                // Altitude is 4{i}.000, so fix 1 has altitude 41.
                text.Append(Sentence($"GNGGA,{times[i]},{position},{qualities[i]},12,0.80,4{i}.000,M,36.700,M,,"));
                // This line carries *00, which is not its checksum, so the parser drops it;
                // otherwise the cache would hold 7 fixes.
                if (i == 2) { text.Append("$GNGGA,235959.50,3540.0900,N,13946.0900,E,2,12,0.80,40.000,M,36.700,M,,*00\r\n"); }
                // Fixes 0 to 2 carry one date and fixes 3 to 5 carry the next day's date, so the
                // log spans two calendar days.
                text.Append(Sentence($"GNRMC,{times[i]},A,3540.0{i}00,N,13946.0{i}00,E,0.0,,{(i < 3 ? "141226" : "151226")},,,A,V"));
            }
            string path = Path.Combine(TestPaths.NewTempDirectory(), "two-days.nmea");
            File.WriteAllText(path, text.ToString());
            return path;
        }

        static string Preload(string log)
        {
            var task = new PreloadNmea(log);
            task.DoWork();
            // The result path belongs to the cache, which is checked to stay the same while the
            // log is unchanged.
            return task.ResultFilePath;
        }

        [Fact]
        public void PreloadCountsQualitiesAcrossMidnightAndReusesItsCache()
        {
            string log = WriteLog();
            string cache = Preload(log);
            using (var file = new LocationsFile(cache))
            {
                var header = file.Header;
                Assert.Equal(6, file.GetDataCount());
                // Qualities 1,1,4,4,0,5 give the counts index 0:1, 1:2, 4:2, 5:1 and zero
                // elsewhere.
                Assert.Equal(new long[] { 1, 2, 0, 0, 2, 1, 0 }, header.CountOfQualities.Take(7));
                Assert.Equal(1, header.Days);
                Assert.Equal(235957f, header.StartTime);
                // Start and end times are hhmmss values stored as floats, so 000002.00 becomes 2.
                Assert.Equal(2f, header.EndTime);
                Assert.Equal(new DateTime(2026, 12, 14, 23, 59, 57, DateTimeKind.Utc), header.StartDateTime);
                Assert.Equal(new DateTime(2026, 12, 15, 0, 0, 2, DateTimeKind.Utc), header.EndDateTime);
                Assert.Equal(log, header.NmeaFileName);
                // The second read gives fix 1, the southern and western one.
                file.ReadOne();
                file.ReadOne();
                Assert.Equal((char)1, file.Location.Quality);
                Assert.Equal(-(35 + 40.01 / 60), file.Location.Latitude, 9);
                Assert.Equal(-(139 + 46.01 / 60), file.Location.Longitude, 9);
                Assert.Equal(41.0, file.Location.Altitude);
                Assert.Equal(new DateTime(2026, 12, 14, 23, 59, 58, DateTimeKind.Utc), file.Location.DateTime);
            }

            // With the log untouched, the preload returns the same cache path. Appending a seventh
            // fix gives a new cache with 7 records.
            Assert.Equal(cache, Preload(log));
            File.AppendAllText(log, Sentence("GNGGA,000003.00,3540.0600,N,13946.0600,E,1,12,0.80,40.000,M,36.700,M,,"));
            string changed = Preload(log);
            Assert.NotEqual(cache, changed);
            using (var file = new LocationsFile(changed)) { Assert.Equal(7, file.GetDataCount()); }
        }

        [Fact]
        public void ParserRejectsFilesWithoutNmeaAndStopsWithoutOutput()
        {
            string dir = TestPaths.NewTempDirectory();
            string text = Path.Combine(dir, "notes.txt");
            File.WriteAllText(text, "hello\r\n");
            var parser = new NmeaParser();
            Assert.False(parser.Convert(text, Path.Combine(dir, "a.cache")));
            Assert.Contains("NMEA", parser.GetLastErrorMessage());
            // A rejected input leaves no cache file behind.
            Assert.False(File.Exists(Path.Combine(dir, "a.cache")));

            parser = new NmeaParser();
            // A stop requested before Convert makes it return false without writing output.
            parser.RequestToStop();
            Assert.False(parser.Convert(WriteLog(), Path.Combine(dir, "b.cache")));
            Assert.False(File.Exists(Path.Combine(dir, "b.cache")));
        }

        [Fact]
        public void ConvertWritesTrackAndJoinedQualitySegmentsWithConfiguredStylesWithinThePeriod()
        {
            // a machine whose culture writes decimal commas
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the current culture formats numbers with commas, so the checks below
            // show that coordinates and sizes are still written with dots.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ConvertUnderTheCurrentCulture();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        static void ConvertUnderTheCurrentCulture()
        {
            // A fresh ConfigManager keeps line styles set by other tests out of this run.
            Program.Config = new ConfigManager();
            Program.Config.LineColors[1] = "#FF0000";
            Program.Config.LineWidths[4] = 5;
            Program.Config.LineVisibilities[5] = false;
            string cache = Preload(WriteLog());
            string kmlPath = Path.Combine(TestPaths.NewTempDirectory(), "out.kml");
            new ConvertTask(cache, kmlPath).DoWork();

            XNamespace kml = "http://www.opengis.net/kml/2.2", gx = "http://www.google.com/kml/ext/2.2";
            var doc = XDocument.Load(kmlPath);
            // The track has 5 timestamps, the six fixes less the quality 0 fix, which has no
            // position.
            Assert.Equal(5, doc.Descendants(gx + "Track").Single().Elements(kml + "when").Count());
            var folders = doc.Descendants(kml + "Folder").ToDictionary(f => (string)f.Attribute("id"));
            // A folder name is "quality:label(count)", so quality 0 shows the one unpositioned fix
            // and quality 4 shows its two fixes.
            Assert.Equal("0:未測位(1)", (string)folders["folder_0"].Element(kml + "name"));
            Assert.Equal("4:RTK fixed(2)", (string)folders["folder_4"].Element(kml + "name"));
            Assert.Equal("0", (string)folders["folder_5"].Element(kml + "visibility"));
            Assert.Empty(folders["folder_0"].Descendants(kml + "LineString"));
            string[] Coordinates(string folder) => ((string)folders[folder].Descendants(kml + "coordinates").Single()).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var q1 = Coordinates("folder_1");
            var q4 = Coordinates("folder_4");
            var q5 = Coordinates("folder_5");
            Assert.Equal(2, q1.Length);
            // The segments are joined. Quality 4 starts at the last quality 1 point and then adds
            // fixes 2 and 3. Quality 5 starts at fix 3 because fix 4 has no position.
            Assert.Equal(new[] { q1[1] }, q4.Take(1));
            Assert.Equal(3, q4.Length);
            Assert.Equal(new[] { q4[2] }, q5.Take(1));
            // A coordinate tuple is longitude,latitude,altitude, parsed with the invariant
            // culture.
            double[] tuple = q1[1].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(3, tuple.Length);
            Assert.Equal(-(139 + 46.01 / 60), tuple[0], 9);
            Assert.Equal(-(35 + 40.01 / 60), tuple[1], 9);
            // gx:coord values are separated by spaces and use dots even under de-DE.
            Assert.Matches(@"^[0-9.]+ [0-9.]+ [0-9.]+$", (string)doc.Descendants(gx + "coord").First());
            Assert.Contains(doc.Descendants(kml + "scale"), scale => (string)scale == "1.2");
            var styles = doc.Descendants(kml + "Style").ToDictionary(s => (string)s.Attribute("id"));
            // KML colours are aabbggrr, so #FF0000 becomes alpha FF, blue 00, green 00, red FF,
            // which is FF0000FF.
            Assert.Equal("FF0000FF", (string)styles["line_style1"].Descendants(kml + "color").Single());
            Assert.Equal("5", (string)styles["line_style4"].Descendants(kml + "width").Single());

            new ConvertTask(cache, kmlPath)
            {
                PeriodStart = new DateTime(2026, 12, 14, 23, 59, 58, DateTimeKind.Utc),
                PeriodEnd = new DateTime(2026, 12, 15, 0, 0, 0, DateTimeKind.Utc),
            }.DoWork();
            var whens = XDocument.Load(kmlPath).Descendants(gx + "Track").Single().Elements(kml + "when").Select(w => (string)w);
            // The fix at the period's start is kept and the one at its end is not. The dropped
            // 235959.50 GGA adds no timestamp, so only two remain.
            Assert.Equal(new[] { "2026-12-14T23:59:58Z", "2026-12-14T23:59:59Z" }, whens);

            var point = new KmlRoot.Placemark() { Point = new KmlRoot.Placemark.PointInfo(), LookAt = new KmlRoot.Placemark.LookAtInfo() { range = 1.5 } };
            point.Point.coords = new KmlRoot.KmlCoord() { Longitude = 139.5, Latitude = 35.25, Altitude = 10 };
            var root = new KmlRoot();
            root.Placemarks.Add(point);
            // A hand-built placemark checks that KmlRoot writes a point as
            // longitude,latitude,altitude and the range with a dot.
            root.Write(kmlPath);
            doc = XDocument.Load(kmlPath);
            Assert.Equal("139.5,35.25,10", (string)doc.Descendants(kml + "coordinates").Single());
            Assert.Equal("1.5", (string)doc.Descendants(kml + "range").Single());
        }
    }
}
