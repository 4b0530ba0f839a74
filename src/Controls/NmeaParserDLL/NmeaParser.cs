/*
 * Converts an NMEA text log into the cache format read by LocationsFile, one record per valid GGA
 * sentence. Convert streams the log line by line and checks each sentence's checksum. It turns GGA
 * time and position into a day number, seconds and degrees, and uses the first RMC or ZDA date to
 * fix the base date of the first record. Progress counters and a stop flag are shared with another
 * thread through Interlocked and volatile fields. On any failure or stop, the partial cache is
 * deleted and the message is kept for GetLastErrorMessage.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace FenneVan.Controls.NmeaParserDLL
{
    /// <summary>
    /// NMEAログを読み、GGAごとに1件の測位結果をキャッシュファイル（LocationsFile の形式）に書き出す。
    /// 日付はRMCまたはZDAから取る。チェックサムの合わない行は読み飛ばす。
    /// </summary>
    public class NmeaParser : IDisposable
    {
        /// <summary>
        /// キャッシュファイル形式の版数
        /// </summary>
        public const ushort Version = 1;

        private long TotalBytes;
        private long ReadBytes;
        private volatile bool StopRequested;
        private string LastErrorMessage = "";

        public static ushort GetDllVersion()
        {
            return Version;
        }

        /// <summary>
        /// Progress is read with Interlocked so a 64-bit value written by the converting thread is
        /// never seen half-updated.
        /// </summary>
        public long GetTotalBytes() { return Interlocked.Read(ref TotalBytes); }
        public long GetReadBytes() { return Interlocked.Read(ref ReadBytes); }
        public string GetLastErrorMessage() { return LastErrorMessage; }

        /// <summary>
        /// 別スレッドで実行中の Convert を止める
        /// </summary>
        public void RequestToStop()
        {
            // Takes effect at the next line Convert reads, which throws and so ends in the usual
            // failure path.
            StopRequested = true;
        }

        /// <summary>
        /// NMEAファイルをキャッシュファイルに変換する。失敗または中止の時は false を返し、キャッシュファイルは残さない。
        /// </summary>
        public bool Convert(string NmeaPath, string CachePath)
        {
            try
            {
                var info = new FileInfo(NmeaPath);
                // The NMEA file's modified time is cut to whole seconds by subtracting the tick
                // remainder, for example 10:00:05.7 becomes 10:00:05.
                var header = new LocationsFile.HeaderData
                {
                    Version = Version,
                    NmeaFileSize = info.Length,
                    NmeaFileLastModifiedDate = new DateTime(info.LastWriteTime.Ticks - info.LastWriteTime.Ticks % TimeSpan.TicksPerSecond, info.LastWriteTime.Kind),
                    NmeaFileName = NmeaPath,
                };
                Interlocked.Exchange(ref TotalBytes, info.Length);
                int sentences = 0;
                int day = 0;
                double lastGgaSeconds = double.NaN;
                // The log is opened with ReadWrite sharing so a log still being written can be
                // read. The cache is created fresh, replacing any old one.
                using (var input = new FileStream(NmeaPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(input, Encoding.ASCII))
                using (var output = new BinaryWriter(new FileStream(CachePath, FileMode.Create, FileAccess.Write)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (StopRequested)
                        {
                            throw new OperationCanceledException("NMEAファイルの読み込みを中止しました。");
                        }
                        // The stream position runs ahead of the current line because StreamReader
                        // reads in blocks, so this progress is approximate.
                        Interlocked.Exchange(ref ReadBytes, input.Position);
                        string[] fields = Fields(line.Trim());
                        if (fields == null)
                        {
                            continue;
                        }
                        sentences++;
                        // A five-character address drops its two-letter talker, so GPGGA and GNGGA
                        // both become GGA. Any other length gives an empty type.
                        string type = fields[0].Length == 5 ? fields[0].Substring(2) : "";
                        // Ten fields are needed because altitude is field 9. The quality must be
                        // plain digits, so an empty quality field skips the sentence.
                        if (type == "GGA" && fields.Length >= 10 && TryTime(fields[1], out double seconds, out float hhmmss)
                            && int.TryParse(fields[6], NumberStyles.None, CultureInfo.InvariantCulture, out int quality))
                        {
                            // 時刻が半日以上戻れば日付が変わったとみなす
                            if (!double.IsNaN(lastGgaSeconds) && seconds < lastGgaSeconds - 43200)
                            {
                                // For example, after 86399.0 s a time of 0.5 s is below 86399 −
                                // 43200 = 43199, so the day count rises. Smaller backward steps
                                // stay on the same day.
                                day++;
                            }
                            lastGgaSeconds = seconds;
                            var location = new LocationsFile.LocationData
                            {
                                Quality = (char)quality,
                                Latitude = Degrees(fields[2], fields[3] == "S"),
                                Longitude = Degrees(fields[4], fields[5] == "W"),
                                Altitude = ParseDouble(fields[9]),
                            };
                            LocationsFile.WriteRecord(output, location, day, seconds);
                            if (header.DataCount == 0)
                            {
                                header.StartTime = hhmmss;
                            }
                            header.EndTime = hhmmss;
                            header.Days = day;
                            header.DataCount++;
                            // Qualities of 10 or more are still written as records but are not
                            // counted.
                            if (quality < header.CountOfQualities.Length)
                            {
                                header.CountOfQualities[quality]++;
                            }
                        }
                        else if (header.BaseDate == DateTime.MinValue && TryDate(type, fields, out DateTime date, out double dateSeconds))
                        {
                            // 最初に分かった日付から、1件目の測位の日付を決める
                            int dateDay = !double.IsNaN(lastGgaSeconds) && dateSeconds < lastGgaSeconds - 43200 ? day + 1 : day;
                            // If the last fix was at 86399 s on day 0 and a date sentence arrives
                            // stamped 0 s, that date belongs to day 1, so the base date is set one
                            // day earlier. A date seen before any GGA is taken as day 0. After
                            // BaseDate is set, later date sentences are ignored.
                            header.BaseDate = date.AddDays(-dateDay);
                        }
                    }
                    // sentences counts every checksum-valid NMEA line of any type, so a log with
                    // valid sentences but no GGA still produces a cache with zero records.
                    if (sentences == 0)
                    {
                        throw new InvalidDataException("NMEAのデータがありません: " + NmeaPath);
                    }
                    Interlocked.Exchange(ref ReadBytes, input.Length);
                    // The header goes after all records and ends with its own offset, as
                    // LocationsFile expects.
                    header.Write(output);
                }
                return true;
            }
            catch (Exception ex)
            {
                LastErrorMessage = ex.Message;
                // By now the using blocks have closed the cache file, so it can be deleted. A
                // failed delete is ignored so that the original error is the one reported.
                try { File.Delete(CachePath); } catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// "$...*hh" の行を項目に分ける。NMEAでない行、チェックサムの合わない行は null。
        /// </summary>
        private static string[] Fields(string line)
        {
            // Seven characters is the shortest line accepted, and anything not starting with '$'
            // is not a sentence.
            if (line.Length < 7 || line[0] != '$')
            {
                return null;
            }
            int star = line.LastIndexOf('*');
            // The body lies between '$' and '*'. A line with no '*' is accepted without a checksum
            // test.
            string body = star < 0 ? line.Substring(1) : line.Substring(1, star - 1);
            if (star >= 0)
            {
                int sum = 0;
                // The checksum is the XOR of every body character and must match the hex digits
                // after '*'. For example, body AB gives 0x41 ^ 0x42 = 0x03.
                foreach (char c in body) { sum ^= c; }
                if (!int.TryParse(line.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int expected) || expected != sum)
                {
                    return null;
                }
            }
            return body.Split(',');
        }

        /// <summary>
        /// hhmmss.ss を 0時からの秒と、その数値に変換する
        /// </summary>
        private static bool TryTime(string text, out double seconds, out float hhmmss)
        {
            seconds = 0;
            hhmmss = 0;
            if (text.Length < 6 || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                return false;
            }
            int h = (int)(value / 10000), m = (int)(value / 100) % 100;
            // For example, 123519.50 gives h = 12, m = 35, and 12 × 3600 + 35 × 60 + 19.5 =
            // 45319.5 seconds.
            seconds = h * 3600 + m * 60 + (value - h * 10000 - m * 100);
            hhmmss = (float)value;
            // Hours and minutes are range-checked; the seconds part is not.
            return h < 24 && m < 60;
        }

        /// <summary>
        /// RMC (ddmmyy) か ZDA (dd,mm,yyyy) の日付と、その時刻
        /// </summary>
        private static bool TryDate(string type, string[] fields, out DateTime date, out double seconds)
        {
            date = DateTime.MinValue;
            seconds = 0;
            string[] formats = { "ddMMyy", "d,M,yyyy" };
            // RMC carries ddmmyy in field 9. ZDA's day, month and year in fields 2–4 are joined
            // with commas to fit the second format. Both need a valid time in field 1, and the
            // resulting date is marked UTC.
            string text = type == "RMC" && fields.Length >= 10 ? fields[9]
                : type == "ZDA" && fields.Length >= 5 ? fields[2] + "," + fields[3] + "," + fields[4] : null;
            return text != null && TryTime(fields[1], out seconds, out float unused)
                && DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date);
        }

        /// <summary>
        /// (d)ddmm.mmmm を度に変換する。南緯・西経は負。
        /// </summary>
        private static double Degrees(string text, bool negative)
        {
            double value = ParseDouble(text);
            double degrees = Math.Floor(value / 100);
            // For example, 4807.038 gives 48 degrees plus 7.038 / 60, which is 48.1173.
            degrees += (value - degrees * 100) / 60;
            return negative ? -degrees : degrees;
        }

        private static double ParseDouble(string text)
        {
            // Empty or malformed text reads as 0.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
        }

        public void Dispose()
        {
        }
    }
}
