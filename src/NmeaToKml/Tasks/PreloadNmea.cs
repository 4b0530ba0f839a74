/*
 * Turns an NMEA file into a locations cache file, reusing an earlier cache when one matches, and
 * puts its path in ResultFilePath. A cache matches when its header has the parser DLL version and
 * the NMEA file's size, last-write time to the second and name (ignoring case). Otherwise the
 * parser converts into a new GUID-named file while a 200 ms timer reports progress and passes on
 * stop requests. Afterwards, only the ten most recently written files in the cache folder are
 * kept.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace FenneVan.NmeaToKml.Tasks
{
    public class PreloadNmea : FenneVan.Controls.ThreadTask.ThreadTaskBase
    {
        public override string Name { get { return "Scanning NMEA File..."; } }

        public string NmeaFilePath = "";
        public string ResultFilePath;

        private const string CacheFileExtension = ".cache";
        private string CacheDirectory = "";
        private Timer CheckTimer;
        /// <summary>
        /// Number of files the cache folder keeps after each run.
        /// </summary>
        private const int CacheKeepNum = 10;
        private Controls.NmeaParserDLL.NmeaParser Parser;
        public PreloadNmea(string NmeaFileName):base()
        {
            // Creates the cache folder up front so the directory listings in later steps find it.
            InitializeCacheFiles();
            this.NmeaFilePath = NmeaFileName;
        }

        public override void DoWork()
        {
            ResultFilePath = SearchCacheFile(NmeaFilePath);
            if (ResultFilePath == null)
            {
                // Parser is kept in a field so OnTimer can read it. The timer fires at once and
                // then every 200 ms, and is disposed before the parser when the usings end.
                using (Parser = new Controls.NmeaParserDLL.NmeaParser())
                using (CheckTimer = new Timer(OnTimer, null, 0, 200))
                {

                    ResultFilePath = Path.Combine(CacheDirectory, Guid.NewGuid().ToString() + CacheFileExtension);
                    // A failed conversion becomes an ApplicationException carrying the parser's
                    // own message.
                    if (!Parser.Convert(NmeaFilePath, ResultFilePath))
                    {
                        throw new ApplicationException(Parser.GetLastErrorMessage());
                    }
                }
            }
            DeleteOldCaheFiles();

        }

        private void OnTimer(object state)
        {
            // The byte counts are cast to int for the progress bar.
            SetProgressBar(0, (int)Parser.GetTotalBytes(), (int)Parser.GetReadBytes());
            if (StopRequested)
            {
                // Stopping is passed to the parser, because Convert blocks this thread until it
                // returns.
                Parser.RequestToStop();
            }

        }


        private void InitializeCacheFiles()
        {
            CacheDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            CacheDirectory = Path.Combine(CacheDirectory, "NmeaParser"); // ToolName
            CacheDirectory = Path.Combine(CacheDirectory, "Caches");

            Directory.CreateDirectory(CacheDirectory);
        }

        private string SearchCacheFile(string NmeaFileName)
        {
            string[] CacheFiles = Directory.GetFiles(CacheDirectory, "*" + CacheFileExtension);
            FileInfo NmeaFileInfo = new FileInfo(NmeaFileName);
            // Dateコンストラクタの引数、タイムゾーンの問い合わせでHResultErrorが出てしまう対策
            DateTime NmeaFileLastModifiedDate = new DateTime(NmeaFileInfo.LastWriteTime.Year, NmeaFileInfo.LastWriteTime.Month, NmeaFileInfo.LastWriteTime.Day
                , NmeaFileInfo.LastWriteTime.Hour, NmeaFileInfo.LastWriteTime.Minute, NmeaFileInfo.LastWriteTime.Second, NmeaFileInfo.LastWriteTime.Kind);

            ushort DllVersion = Controls.NmeaParserDLL.NmeaParser.GetDllVersion();

            foreach (string CacheFileName in CacheFiles)
            {
                // Each candidate is opened and disposed before its write time is touched below.
                using (Controls.NmeaParserDLL.LocationsFile CacheInfo = new Controls.NmeaParserDLL.LocationsFile(CacheFileName))
                {
                    if (CacheInfo.Header.Version != DllVersion)
                    {
                        continue;
                    }
                    if (CacheInfo.Header.NmeaFileSize != NmeaFileInfo.Length)
                    {
                        continue;
                    }
                    if (DateTime.Compare(CacheInfo.Header.NmeaFileLastModifiedDate, NmeaFileLastModifiedDate) != 0)
                    {
                        continue;
                    }
                    if (string.Compare(CacheInfo.Header.NmeaFileName, NmeaFileName, true) != 0)
                    {
                        continue;
                    }
                }
                // Marking the match as just written makes it the newest file, so the cleanup keeps
                // it.
                File.SetLastWriteTime(CacheFileName, DateTime.Now);
                return CacheFileName;
            }
            return null;
        }

        private void DeleteOldCaheFiles()
        {
            FileInfo[] CacheFileInfos = new DirectoryInfo(this.CacheDirectory).GetFiles();
            // With ten files or fewer, nothing is deleted.
            if (CacheFileInfos.Length <= CacheKeepNum)
            {
                return;
            }
            Array.Sort(CacheFileInfos, (FileInfo a, FileInfo b) =>
            {
                //新しい順
                return DateTime.Compare(b.LastWriteTime, a.LastWriteTime);
            });
            // With 13 files sorted newest first, indexes 10 to 12, the three oldest, are deleted.
            for (int i = CacheKeepNum; i < CacheFileInfos.Length; i++)
            {
                File.Delete(CacheFileInfos[i].FullName);
            }
            
            
        }

    }
}
