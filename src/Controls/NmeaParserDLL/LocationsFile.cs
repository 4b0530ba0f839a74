/*
 * Reads the cache file written by NmeaParser: fixed-size location records from the start, then a
 * header, then 8 bytes giving the header's offset. The constructor reads that offset from the end
 * and loads the header. It works out the first and last fix times when a date is known, then
 * rewinds so ReadOne can walk the records in order. HeaderData and WriteRecord are also used by
 * the writer, so their byte layouts must match the readers here exactly.
 */
using System;
using System.IO;

namespace FenneVan.Controls.NmeaParserDLL
{
    /// <summary>
    /// NmeaParser が書くキャッシュファイルを読む。
    /// 形式: 測位結果のレコードが並び、その後にヘッダ、最後にヘッダの位置（8バイト）。
    /// </summary>
    public class LocationsFile : IDisposable
    {
        /// <summary>
        /// Each record is 37 bytes: a quality byte, latitude, longitude and altitude as doubles,
        /// the day number as an int, and the seconds of day as a double.
        /// </summary>
        private const int RecordSize = 1 + 8 + 8 + 8 + 4 + 8;

        /// <summary>
        /// ファイルのヘッダ
        /// </summary>
        public class HeaderData
        {
            public ushort Version;
            public long NmeaFileSize;
            /// <summary>NMEAファイルの更新日時（秒まで）</summary>
            public DateTime NmeaFileLastModifiedDate;
            public string NmeaFileName = "";
            /// <summary>1件目の測位の日付（UTC）。日付が無いログは DateTime.MinValue。</summary>
            public DateTime BaseDate = DateTime.MinValue;
            /// <summary>最初と最後の測位時刻 hhmmss.ss</summary>
            public float StartTime;
            public float EndTime;
            /// <summary>日付の変わった回数</summary>
            public int Days;
            public long DataCount;
            /// <summary>GGAの品質 0～9 ごとの件数</summary>
            public long[] CountOfQualities = new long[10];
            /// <summary>最初と最後の測位日時（UTC）。日付が無いログは DateTime.MinValue。</summary>
            public DateTime StartDateTime = DateTime.MinValue;
            public DateTime EndDateTime = DateTime.MinValue;

            internal void Write(BinaryWriter writer)
            {
                // The header's own start offset is written after it, forming the trailing 8 bytes
                // that the constructor seeks to.
                long position = writer.BaseStream.Position;
                writer.Write(Version);
                writer.Write(NmeaFileSize);
                // The modified date keeps its DateTimeKind through ToBinary, whereas BaseDate
                // stores only ticks and is read back as UTC.
                writer.Write(NmeaFileLastModifiedDate.ToBinary());
                // The file name is written length-prefixed by BinaryWriter, so the header has no
                // fixed size.
                writer.Write(NmeaFileName);
                writer.Write(BaseDate.Ticks);
                writer.Write(StartTime);
                writer.Write(EndTime);
                writer.Write(Days);
                writer.Write(DataCount);
                foreach (long count in CountOfQualities) { writer.Write(count); }
                writer.Write(position);
            }

            /// <summary>
            /// Fields are read in exactly the order Write puts them. The trailing offset is not
            /// read here, and StartDateTime and EndDateTime are not stored at all.
            /// </summary>
            internal static HeaderData Read(BinaryReader reader)
            {
                var header = new HeaderData
                {
                    Version = reader.ReadUInt16(),
                    NmeaFileSize = reader.ReadInt64(),
                    NmeaFileLastModifiedDate = DateTime.FromBinary(reader.ReadInt64()),
                    NmeaFileName = reader.ReadString(),
                    BaseDate = new DateTime(reader.ReadInt64(), DateTimeKind.Utc),
                    StartTime = reader.ReadSingle(),
                    EndTime = reader.ReadSingle(),
                    Days = reader.ReadInt32(),
                    DataCount = reader.ReadInt64(),
                };
                for (int i = 0; i < header.CountOfQualities.Length; i++) { header.CountOfQualities[i] = reader.ReadInt64(); }
                return header;
            }
        }

        /// <summary>
        /// 1件の測位結果
        /// </summary>
        public class LocationData
        {
            /// <summary>GGAの品質（数値）</summary>
            public char Quality;
            /// <summary>緯度・経度（度、南緯・西経は負）</summary>
            public double Latitude;
            public double Longitude;
            /// <summary>標高（m）</summary>
            public double Altitude;
            /// <summary>測位日時（UTC）。日付の無いログでは 1900/1/1 を1日目とする。</summary>
            public DateTime DateTime;
        }

        private readonly BinaryReader Reader;
        private long Index;

        public HeaderData Header { get; private set; }
        public LocationData Location { get; private set; } = new LocationData();

        public LocationsFile(string CachePath)
        {
            Reader = new BinaryReader(new FileStream(CachePath, FileMode.Open, FileAccess.Read, FileShare.Read));
            Reader.BaseStream.Seek(-8, SeekOrigin.End);
            Reader.BaseStream.Seek(Reader.ReadInt64(), SeekOrigin.Begin);
            Header = HeaderData.Read(Reader);
            // Start and end dates are filled in only when there is at least one record and the log
            // had a date. Otherwise they stay DateTime.MinValue.
            if (Header.DataCount > 0 && Header.BaseDate != DateTime.MinValue)
            {
                Header.StartDateTime = RecordDateTime(0);
                Header.EndDateTime = RecordDateTime(Header.DataCount - 1);
            }
            // Rewinds to the first record, since the header read and the lookups above moved the
            // stream.
            Reader.BaseStream.Seek(0, SeekOrigin.Begin);
        }

        public long GetDataCount()
        {
            return Header.DataCount;
        }

        internal static void WriteRecord(BinaryWriter writer, LocationData location, int day, double seconds)
        {
            writer.Write((byte)location.Quality);
            writer.Write(location.Latitude);
            writer.Write(location.Longitude);
            writer.Write(location.Altitude);
            writer.Write(day);
            writer.Write(seconds);
        }

        private DateTime ToDateTime(int day, double seconds)
        {
            DateTime date = Header.BaseDate == DateTime.MinValue ? new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc) : Header.BaseDate;
            // The record's day count is added to the base date, then the seconds rounded to ticks.
            // For example, day 1 and 3661.5 seconds give the base date plus one day at 01:01:01.5.
            return date.AddDays(day).AddTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));
        }

        private DateTime RecordDateTime(long index)
        {
            // Offset 25 skips the quality byte and the three doubles to reach the day field.
            // Record 2 has it at 2 × 37 + 25 = 99.
            Reader.BaseStream.Seek(index * RecordSize + 25, SeekOrigin.Begin);
            return ToDateTime(Reader.ReadInt32(), Reader.ReadDouble());
        }

        /// <summary>
        /// 次の1件を Location に読む
        /// </summary>
        public void ReadOne()
        {
            // Stops after DataCount records, so reading never runs into the header that follows
            // them.
            if (Index >= Header.DataCount)
            {
                throw new EndOfStreamException();
            }
            // A new object is made each time, so a Location taken from an earlier call is not
            // changed by later reads.
            Location = new LocationData
            {
                Quality = (char)Reader.ReadByte(),
                Latitude = Reader.ReadDouble(),
                Longitude = Reader.ReadDouble(),
                Altitude = Reader.ReadDouble(),
            };
            Location.DateTime = ToDateTime(Reader.ReadInt32(), Reader.ReadDouble());
            Index++;
        }

        public void Dispose()
        {
            Reader.Dispose();
        }
    }
}
