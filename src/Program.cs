/*
 * Starts the Windows Forms application: sets the shared form icon, makes sure the per-user data
 * and Config folders exist, loads the settings, seeds the settings-key list, writes a browser
 * emulation registry value for this executable and then runs the main form. Its static fields and
 * properties are read program-wide; for example, UBloxComm.Send checks IsOutputConsoleLog.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace FenneVan
{
  static class Program
  {
    public static MainForm MainForm;
    public static ConfigManager Config;
    public static bool IsOutputConsoleLog = false;
    public static bool IsOutputFileLog = false;

    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      //アプリ全体のアイコンをセットする
      SetFormIcon();

      //フォルダのセットアップ
      AppDataDirectory =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QzTools");
      if (System.IO.Directory.Exists(AppDataDirectory) == false)
      {
        System.IO.Directory.CreateDirectory(AppDataDirectory);
      }
      ConfigDirectory = Path.Combine(AppDataDirectory, "Config");
      if (System.IO.Directory.Exists(ConfigDirectory) == false)
      {
        System.IO.Directory.CreateDirectory(ConfigDirectory);
      }

      // Loaded only after both folders exist, and kept in the static Config field for the rest of
      // the run.
      Config = ConfigManager.Load();

      // 設定キーの一覧が無ければ、プログラムと一緒に配布したものを置く
      string confKeys = Path.Combine(ConfigDirectory, "confkeys.csv");
      // The shipped file is copied only when the user's copy is missing, so later edits in the
      // Config folder are never overwritten.
      if (!File.Exists(confKeys))
      {
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "confkeys.csv"), confKeys);
      }

      //.NETでWeb画面を開くのにIEのバージョンの互換性に関する記述
      RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
      // The value is named after the executable's file name and written under the current user's
      // hive, so it affects this program only.
      key.SetValue(Path.GetFileName(Application.ExecutablePath),
        0x2AF9, RegistryValueKind.DWord);
      key.Close();

      //メインメニューを開く
      MainForm = new MainForm();
      // Run blocks until the main form is closed.
      Application.Run(MainForm);
    }

    public static string HexDump(byte[] Data)
    {
      string Text = "";
      // Each byte adds a space and two upper-case hex digits, so {0x0A, 0xFF} builds " 0A FF" and
      // TrimStart returns "0A FF"; an empty array gives an empty string.
      foreach (byte b in Data) { Text += " " + b.ToString("X2"); }
      return Text.TrimStart();
    }

    public static string ConfigDirectory { get; private set; }
    public static string AppDataDirectory { get; private set; }
    private static void SetFormIcon()
    {
      // Replaces the private default icon on Form through reflection, so every form created
      // afterwards shows the app icon; .NET names the field defaultIcon, Mono default_icon.
      var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
      (typeof(Form).GetField("defaultIcon", flags) ?? typeof(Form).GetField("default_icon", flags)).SetValue(null, Properties.Resources.QzPoz);
    }
  }
}
