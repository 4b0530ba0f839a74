/*
 * Application settings kept as public fields so XmlSerializer can write them to and read them from
 * Config.xml under Program.ConfigDirectory. Field initializers supply the defaults.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FenneVan
{
  /// <summary>
  /// アプリの設定。Program.ConfigDirectory の Config.xml に保存する。
  /// </summary>
  public class ConfigManager
  {
    public int NmeaOutputLineCount = 100;
    public int DcReportOutputLineCount = 100;
    public bool OpenResultAfterConvert = false;
    /// <summary>
    /// GGAの品質 0～6 ごとのKMLの線の表示、幅、色
    /// </summary>
    public bool[] LineVisibilities = { false, true, true, true, true, true, true };
    /// <summary>
    /// Index n of LineVisibilities, LineWidths and LineColors belongs to GGA quality n, so all
    /// three arrays hold seven entries.
    /// </summary>
    public int[] LineWidths = { 2, 2, 2, 2, 2, 2, 2 };
    public string[] LineColors = { "#808080", "#FF0000", "#0000FF", "#FF00FF", "#00C000", "#FFA500", "#00FFFF" };
    public string LastOpenNmeaFileName = "";
    public string LastOpenKmlFileName = "";
    public int MaxMapTracks = 10;
    /// <summary>
    /// 0:点 1:線
    /// </summary>
    public int TrackDrawType = 0;

    public static string FilePath
    {
      get { return Path.Combine(Program.ConfigDirectory, "Config.xml"); }
    }

    /// <summary>
    /// 設定ファイルを読み込む。無い場合は既定値。
    /// </summary>
    public static ConfigManager Load()
    {
      // A missing file yields a fresh instance with every default. A file that exists but does not
      // parse makes Deserialize throw.
      if (!File.Exists(FilePath)) { return new ConfigManager(); }
      using (var stream = File.OpenRead(FilePath))
      {
        return (ConfigManager)new XmlSerializer(typeof(ConfigManager)).Deserialize(stream);
      }
    }

    public void Save()
    {
      // File.Create replaces any existing file. The configuration directory must already exist.
      using (var stream = File.Create(FilePath))
      {
        new XmlSerializer(typeof(ConfigManager)).Serialize(stream, this);
      }
    }
  }
}
