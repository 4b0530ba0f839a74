/*
 * Lets the user pick an NMEA input file and a KML output file, then turns the input into KML for a
 * chosen period. Whenever the input path changes, a PreloadNmea task runs on ThreadTaskManager.
 * When it ends, Current_OnEndTask sends the result to OnPreloadCompleted, which reads the header
 * of the cache file to set the period slider, the count for each quality and the pie chart.
 * ConvertButton_Click starts a ConvertTask with that cache path and the selected period, and
 * OnConvertCompleted may open the result. Line styles and the checkbox are loaded from
 * Program.Config during Load, and written back on close and before each conversion.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FenneVan.Controls;
using FenneVan.Controls.NmeaParserDLL;
using FenneVan.Controls.ThreadTask;
using FenneVan.NmeaToKml.Tasks;

namespace FenneVan.NmeaToKml {
    public partial class NmeaToKmlForm : UserControl {
        /// <summary>
        /// Set by the constructor, so it always refers to the most recently created instance.
        /// </summary>
        public static NmeaToKmlForm Current = null;

        /// <summary>
        /// Becomes true only after every Load step succeeds. Until then LineStylePanels still holds
        /// nulls, so CloseNmeaToKmlForm must not call GetLineAttributes.
        /// </summary>
        private bool IsInitialized = false;

        /// <summary>
        /// Cache file produced by the latest preload, or null when that preload produced none.
        /// ConvertTask reads from this file, not from the NMEA file.
        /// </summary>
        private string LastCacheFilePath = null;

        /// <summary>
        /// クリップボードを監視します。
        /// </summary>
        ClipboardListener ClipboardListener;

        /// <summary>
        /// Total record count in the cache file. It is the denominator of every pie slice, and 0
        /// means no chart is drawn.
        /// </summary>
        private long DataCount = 0;

        public NmeaToKmlForm() {
            Current = this;
            InitializeComponent();
        }

        /// <summary>
        /// In the designer this handler is attached to lineStylePanel7's Load event. The task
        /// manager and its handlers are set up before InitializeFile, because InitializeFile can
        /// start a preload whose completion must reach Current_OnEndTask.
        /// </summary>
        private void NmeaToKmlForm_Load(object sender, EventArgs e) {
            try {
                ThreadTaskManager.Current.Initialize();
                ThreadTaskManager.Current.OnError += Current_OnError;
                ThreadTaskManager.Current.OnEndTask += Current_OnEndTask;
                InitializeFile();
                InitializeLineAttributes();
                InitializeTrimDateArea();
                OpenKmlAfterConvertCheck.Checked = Program.Config.OpenResultAfterConvert;
                IsInitialized = true;
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// Completion events are routed by the task's runtime type. Any other task type is ignored.
        /// </summary>
        private void Current_OnEndTask(object sender, ThreadTaskBase e) {
            try {
                if (e is PreloadNmea) {
                    OnPreloadCompleted(e as PreloadNmea);
                }
                else if (e is ConvertTask) {
                    OnConvertCompleted(e as ConvertTask);
                }
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        private void Current_OnError(object sender, Exception e) {
            MainForm.ShowError(e);
        }

        /// <summary>
        /// 当フォームを閉じるときの処理を行います。
        /// </summary>
        public void CloseNmeaToKmlForm() {
            // Skipped when Load failed part-way, so panel values that were never loaded are not
            // written back to the config.
            try {
                if (!IsInitialized) {
                    return;
                }
                GetLineAttributes();
                Program.Config.OpenResultAfterConvert = OpenKmlAfterConvertCheck.Checked;
                ThreadTaskManager.Current.Uninitialize();
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 線の属性情報の初期化を行います。
        /// </summary>
        private void InitializeLineAttributes() {
            // An array index equals the quality value shown in each panel title (0 to 6). The
            // config arrays are indexed the same way and need at least seven entries.
            LineStylePanels[0] = lineStylePanel1;
            LineStylePanels[1] = lineStylePanel2;
            LineStylePanels[2] = lineStylePanel3;
            LineStylePanels[3] = lineStylePanel4;
            LineStylePanels[4] = lineStylePanel5;
            LineStylePanels[5] = lineStylePanel6;
            LineStylePanels[6] = lineStylePanel7;
            for (int i = 0; i < LineStylePanels.Length; i++) {
                LineStylePanels[i].Visibility = Program.Config.LineVisibilities[i];
                LineStylePanels[i].LineWidth = Program.Config.LineWidths[i];
                // Colors are stored as HTML strings, for example "#FF8000" or a named color.
                // Counts stay 0 until a preload completes.
                LineStylePanels[i].Color = ColorTranslator.FromHtml(Program.Config.LineColors[i]);
                LineStylePanels[i].Count = 0;
            }
        }

        /// <summary>
        /// 線の属性情報を画面から取得し保存します。
        /// </summary>
        private void GetLineAttributes() {
            // Does the reverse of InitializeLineAttributes. ToHtml returns a name such as "Red"
            // for known colors and a #RRGGBB string otherwise.
            for (int i = 0; i < LineStylePanels.Length; i++) {
                Program.Config.LineVisibilities[i] = LineStylePanels[i].Visibility;
                Program.Config.LineWidths[i] = LineStylePanels[i].LineWidth;
                Program.Config.LineColors[i] = ColorTranslator.ToHtml(LineStylePanels[i].Color);
            }
        }

        /// <summary>
        /// 入力元、出力先ファイルパスの設定を行います。
        /// </summary>
        private void InitializeFile() {
            // The paths are assigned before the TextChanged handlers are attached, so restoring
            // them does not fire those handlers. The state is instead updated by the explicit
            // calls further down.
            NmeaFilePathEdit.Text = Program.Config.LastOpenNmeaFileName;
            KmlFilePathEdit.Text = Program.Config.LastOpenKmlFileName;
            // Both paste buttons are enabled together, whenever the clipboard holds any text.
            ClipboardListener = new ClipboardListener(Form.ActiveForm);
            ClipboardListener.DrawClipboard += (s, e) => PasteKmlPathButton.Enabled = PasteNmeaPathButton.Enabled = Clipboard.ContainsText();
            KmlFilePathEdit.TextChanged += (s, e) => UpdateFileStates(false);
            NmeaFilePathEdit.TextChanged += (s, e) => UpdateFileStates(true);
            // The NMEA call starts a preload at startup when a saved input path exists.
            UpdateFileStates(true);
            UpdateFileStates(false);
        }

        /// <summary>
        /// 入力元ファイルを参照するためのファイル選択ダイアログを表示し、入力元ファイルの設定を行います。
        /// </summary>
        private void BrowseNmeaFileButton_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog dialog = new OpenFileDialog {
                    Filter = "NMEAファイル|*.nmea|すべてのファイル|*.*",
                    FileName = NmeaFilePathEdit.Text,
                    ShowHelp = true
                };
                // Cancel leaves the path unchanged. Setting Text raises TextChanged, which saves
                // the path and starts a new preload.
                if (dialog.ShowDialog() == DialogResult.Cancel) {
                    return;
                }
                NmeaFilePathEdit.Text = dialog.FileName;
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 出力先ファイルを参照するためのファイル選択ダイアログを表示し、出力先ファイルの設定を行います。
        /// </summary>
        private void BrowseKmlFileButton_Click(object sender, EventArgs e) {
            try {
                SaveFileDialog dialog = new SaveFileDialog {
                    Filter = "KMLファイル|*.kml|すべてのファイル|*.*",
                    FileName = KmlFilePathEdit.Text,
                    ShowHelp = true
                };
                if (dialog.ShowDialog() == DialogResult.Cancel) {
                    return;
                }
                // Raises TextChanged, which saves the output path to the config and updates the
                // Open button.
                KmlFilePathEdit.Text = dialog.FileName;
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 入力元ファイルを開きます。
        /// </summary>
        private void OpenNmeaButton_Click(object sender, EventArgs e) {
            OpenFile(NmeaFilePathEdit);
        }

        /// <summary>
        /// 出力先ファイルを開きます。
        /// </summary>
        private void OpenKmlButton_Click(object sender, EventArgs e) {
            OpenFile(KmlFilePathEdit);
        }

        /// <summary>
        /// クリップボードから入力元ファイルパスを取得します。
        /// </summary>
        private void PasteNmeaPathButton_Click(object sender, EventArgs e) {
            PastePath(NmeaFilePathEdit);
        }

        /// <summary>
        /// クリップボードから出力先ファイルパスを取得します。
        /// </summary>
        private void PasteKmlPathButton_Click(object sender, EventArgs e) {
            PastePath(KmlFilePathEdit);
        }

        /// <summary>
        /// クリップボードからファイルパスを取得します。
        /// </summary>
        private void PastePath(TextBox control) {
            try {
                // The text is not checked as a path. For the NMEA box, assigning it still raises
                // TextChanged and starts a preload.
                if (Clipboard.ContainsText()) {
                    control.Text = Clipboard.GetText();
                }
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 指定したファイルを開きます。
        /// </summary>
        private void OpenFile(TextBox control) {
            try {
                // Opens the path with the program associated with it in the shell. An empty or
                // missing path raises an exception, which is shown to the user.
                Process.Start(control.Text);
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// ファイルパスを更新します。
        /// </summary>
        private void UpdateFileStates(bool isNMEA) {
            // The path is written to the config on every edit. The Open button is enabled only
            // when the trimmed text is non-empty.
            if (isNMEA) {
                Program.Config.LastOpenNmeaFileName = NmeaFilePathEdit.Text;
                OpenNmeaButton.Enabled = NmeaFilePathEdit.Text.Trim().Length > 0;
                if (NmeaFilePathEdit.Text.Length > 0) {
                    ThreadTaskManager.Current.Start(new PreloadNmea(NmeaFilePathEdit.Text));
                }
            }
            else {
                Program.Config.LastOpenKmlFileName = KmlFilePathEdit.Text;
                OpenKmlButton.Enabled = KmlFilePathEdit.Text.Trim().Length > 0;
            }
        }

        /// <summary>
        /// NMEAのプリロードが完了したときの処理を行います。
        /// </summary>
        private void OnPreloadCompleted(PreloadNmea task) {
            // The header and count are read on the calling thread, and the control updates are
            // queued with BeginInvoke. When ResultFilePath is null, header stays null and the
            // queued code returns before touching it.
            LastCacheFilePath = task.ResultFilePath;
            LocationsFile.HeaderData header = null;
            if (LastCacheFilePath != null) {
                using (LocationsFile file = new LocationsFile(LastCacheFilePath)) {
                    header = file.Header;
                    DataCount = file.GetDataCount();
                }
            }
            BeginInvoke(new MethodInvoker(
                () => {
                    if (task.ResultFilePath == null) {
                        ConvertButton.Enabled = false;
                        return;
                    }
                    ConvertButton.Enabled = true;
                    // When either full date-time is missing, the range is built from times of day
                    // on 1900-01-01 UTC, with header.Days added to the end. For example, start
                    // 235950 and end 000010 with Days 1 give 23:59:50 to 00:00:10 of the next day,
                    // a span of 20 seconds.
                    if (header.StartDateTime == DateTime.MinValue || header.EndDateTime == DateTime.MinValue) {
                        UpdateDateTimeArea(NmeaTimeToDateTime(header.StartTime), NmeaTimeToDateTime(header.EndTime).AddDays(header.Days));
                    }
                    else {
                        UpdateDateTimeArea(header.StartDateTime, header.EndDateTime);
                    }
                    for (int i = 0; i < LineStylePanels.Length; i++) {
                        LineStylePanels[i].Count = (int)header.CountOfQualities[i];
                    }
                    UpdateChart();
                }
            ));
        }

        /// <summary>
        /// NMEAの時刻を日時に変換します。
        /// </summary>
        private DateTime NmeaTimeToDateTime(float Time) {
            // Time is in hhmmss.sss form. For example, 123456.5 gives hh 12, mm (3456.5/100 → 34),
            // ss (56.5 → 56) and ms 500. Each part is truncated, not rounded, and year 1900 marks
            // the date as unknown.
            int hh = (int)(Time / 10000);
            int mm = (int)((Time - hh * 10000) / 100);
            int ss = (int)(Time - hh * 10000 - mm * 100);
            int ms = (int)((Time - hh * 10000 - mm * 100 - ss) * 1000);
            return new DateTime(1900, 1, 1, hh, mm, ss, ms, DateTimeKind.Utc);
        }

        /// <summary>
        /// 円グラフのデータをデータ件数から更新します。
        /// </summary>
        private void UpdateChart() {
            // The designer's area and series are removed too. When DataCount is 0 the chart stays
            // empty, because every rate would be 0/0, which is NaN.
            PieChart.Series.Clear();
            PieChart.ChartAreas.Clear();
            if (DataCount == 0) {
                return;
            }
            ChartArea area = new ChartArea("Counts for Qualities");
            PieChart.ChartAreas.Add(area);
            Series series = PieChart.Series.Add("Count");
            series.ChartType = SeriesChartType.Pie;
            series.SetCustomProperty("PieStartAngle", "270");
            series.LabelBackColor = SystemColors.Control;
            double totalRate = 0;
            double rate;
            for (int i = 0; i < LineStylePanels.Length; i++) {
                // Each slice is a fraction of the total: 250 of 1000 records gives 0.25.
                rate = (double)LineStylePanels[i].Count / DataCount;
                totalRate += rate;
                series.Points.Add(new DataPoint(rate, rate) {
                    Color = LineStylePanels[i].Color,
                    LegendText = LineStylePanels[i].Title
                });
            }
            // The black slice holds whatever the seven qualities do not cover. Counts summing to
            // 950 of 1000 leave 0.05.
            rate = 1 - totalRate;
            series.Points.Add(new DataPoint(rate, rate) {
                Color = Color.Black,
                LegendText = "その他"
            });
        }

        /// <summary>
        /// 変換対象時刻の設定を行います。
        /// </summary>
        private void InitializeTrimDateArea() {
            // The formatter is attached before the first update so labels use it. The MinValue
            // pair gives a 0..0 range and disables the slider.
            DateTimeRange.FormatValue += DateTimeRange_FormatValue;
            UpdateDateTimeArea(DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// スクロールバーの値を日時表示に変換します。
        /// </summary>
        private string DateTimeRange_FormatValue(long value) {
            // Year 1900 marks a range built from NMEA times of day only. StartTime is local time,
            // so the year is read back in UTC, where west of UTC it is not moved into 1899.
            if (StartTime.ToUniversalTime().Year == 1900) {
                // Value is in seconds. For example, 90061 formats as 01.01:01:01
                // (days.hours:minutes:seconds).
                return TimeSpan.FromTicks(value * TimeSpan.TicksPerSecond).ToString(@"dd\.hh\:mm\:ss");
            }
            else {
                // Adds the offset to the local StartTime, so the date and clock time are shown in
                // local time.
                return StartTime.AddSeconds(value).ToString("yyyy/MM/dd HH:mm:ss");
            }
        }

        private DateTime StartTime = DateTime.MinValue;
        private DateTime EndTime = DateTime.MinValue;

        /// <summary>
        /// 変換対象期間の日時表示を更新します。
        /// </summary>
        public void UpdateDateTimeArea(DateTime StartTime, DateTime EndTime) {
            // Calls from other threads are queued onto the UI thread, so they return before the
            // slider has changed.
            if (InvokeRequired) {
                BeginInvoke(new MethodInvoker(
                    () => UpdateDateTimeArea(StartTime, EndTime)
                ));
                return;
            }
            // The parameters hide the fields, so this. is required. The stored times are local,
            // while the span is taken from the parameters and truncated to whole seconds.
            this.StartTime = StartTime.ToLocalTime();
            this.EndTime = EndTime.ToLocalTime();
            DateTimeRange.MinValue = 0;
            DateTimeRange.MaxValue = (long)(EndTime - StartTime).TotalSeconds;
            // Every update resets the selection to the full range.
            DateTimeRange.SelStart = DateTimeRange.MinValue;
            DateTimeRange.SelEnd = DateTimeRange.MaxValue;
            // The 1900 time-of-day range is not MinValue, so it enables the slider.
            DateTimeRange.Enabled = (StartTime != DateTime.MinValue && EndTime != DateTime.MinValue);
        }

        private void ConvertButton_Click(object sender, EventArgs e) {
            try {
                // The current panel styles are saved to the config before the task starts.
                GetLineAttributes();
                Program.Config.Save();
                // LastCacheFilePath comes from the last preload. When that preload returned no
                // file, the Convert button is disabled.
                // The selected period is whole seconds from StartTime; its last second is included.
                ConvertTask task = new ConvertTask(LastCacheFilePath, KmlFilePathEdit.Text) {
                    Title = TitleEdit.Text,
                    PeriodStart = StartTime.ToUniversalTime().AddSeconds(DateTimeRange.SelStart),
                    PeriodEnd = StartTime.ToUniversalTime().AddSeconds(DateTimeRange.SelEnd + 1)
                };
                // Runs in the background, and completion arrives at Current_OnEndTask.
                ThreadTaskManager.Current.Start(task);
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 正常終了時の処理を行います。
        /// </summary>
        private void OnConvertCompleted(ConvertTask task) {
            try {
                // This re-enters on the UI thread with Invoke, which waits for the call to finish,
                // unlike the BeginInvoke used elsewhere.
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(
                        () => OnConvertCompleted(task)
                    ));
                    return;
                }
                if (OpenKmlAfterConvertCheck.Checked) {
                    // Opens the written KML with the program associated with it in the shell.
                    Process.Start(task.KmlFilePath);
                }
            }
            catch (Exception ex) {
                MainForm.ShowError(ex);
            }
        }
    }
}
