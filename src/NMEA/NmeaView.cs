/*
 * Shows live NMEA sentences from the receiver link in a list and parses GGA and GLL sentences into
 * latitude, longitude, altitude and fix quality for the toolbar, the main form and a map window.
 * It can also record the incoming NMEA text and raw UBX frames to two files. Initialize hooks the
 * display and save handlers to the parser's events. The display path is moved onto the UI thread,
 * while the save path writes on the calling thread under locks shared with the stop button. Saving
 * needs a file chosen first, then Start opens both files and Stop clears the writers, and a
 * half-second timer blinks the save label while data is written.
 */
using DiskLibrary;
using FenneVan.Comm;
using FenneVan.Map;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FenneVan.NMEA
{
    /// <summary>
    /// NMEA表示ビュー
    /// </summary>
    public class NmeaView : UserControl
    {
        /// <summary>
        /// マップビュー
        /// </summary>
        private MapForm MapView = new MapForm();

        /// <summary>
        /// NMEAファイル名（保存中の場合のみ）
        /// </summary>
        private string NmeaFileNameToSave;
        /// <summary>
        /// NMEAファイルストリーム
        /// </summary>
        private SingleDisposalObject<FileStream> NmeaFileStream = new SingleDisposalObject<FileStream>();
        /// <summary>
        /// NMEAファイルストリームライター
        /// </summary>
        private SingleDisposalObject<StreamWriter> NmeaFileStreamWriter = new SingleDisposalObject<StreamWriter>();

        /// <summary>
        /// UBXファイルストリーム
        /// </summary>
        private SingleDisposalObject<FileStream> UbxFileStream = new SingleDisposalObject<FileStream>();
        /// <summary>
        /// UBXファイルストリームライター
        /// </summary>
        private SingleDisposalObject<BinaryWriter> UbxFileStreamWriter = new SingleDisposalObject<BinaryWriter>();

        /// <summary>
        /// NMEAメッセージの点滅中の表示状態
        /// </summary>
        private bool BlinkSwitch = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NmeaView()
        {
            // The designer builds every child control here, so NmeaMessages exists before the
            // reflection call below touches it.
            InitializeComponent();

            // リストボックスのダブルバッファリングを有効にする
            this.NmeaMessages.GetType()
                             .InvokeMember("DoubleBuffered",
                                           System.Reflection.BindingFlags.NonPublic
                                                | System.Reflection.BindingFlags.Instance
                                                | System.Reflection.BindingFlags.SetProperty,
                                           null,
                                           this.NmeaMessages,
                                           new object[] { true });
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="Ublox"></param>
        public void Initialize(UBloxComm Ublox)
        {
            // Two handlers are added to the same NMEA event, one for display and one for saving,
            // so each sentence takes both paths. Calling Initialize again would subscribe
            // everything twice, and every sentence would then be listed and saved twice.
            Ublox.Parser.OnNmeaMessage += Parser_OnNmeaMessage;
            Ublox.Parser.OnNmeaMessage += Parser_OnNmeaMessageToSave;
            Ublox.Parser.OnUbxMessage  += Parser_OnUbxMessage;
            Ublox.OnCommStateChanged   += Ublox_OnCommStateChanged;
		}

        /// <summary>
        /// 通信状態が変化した時
        /// </summary>
        /// <param name="states">通信状態</param>
        private void Ublox_OnCommStateChanged(UBloxComm.CommStates states)
        {
            // Opened resets the position fields to their placeholder text. Every other state only
            // resets the save label and its blink timer; open files stay as they are.
            try
            {
                // 通信開始した時
                if (states == UBloxComm.CommStates.Opened)
                {
                    this.InitializeLatLngAlt();
                }
                // 通信停止した時
                else
                {
                    SetSaveNmeaLabelAsInitial();
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        #region NMEA表示
        /// <summary>
        /// NMEAメッセージを受け取ったイベント
        /// </summary>
        /// <param name="Message"></param>
        private void Parser_OnNmeaMessage(string Message)
        {
            // The parser raises this event off the UI thread. BeginInvoke queues the same call on
            // the UI thread without blocking the parser, and the queued calls run in arrival
            // order.
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Parser_OnNmeaMessage(Message)));
                return;
            }

            try
            {
                bool AddThisMessage = true;
                // TXT sentences from the GN talker are echoed to the console instead of the list.
                // The check needs at least one comma, so a bare "$GNTXT" with no fields would
                // still be listed.
                string[] Params = Message.Split(',');
                if(1 < Params.Length)
                {
                    if (Params[0] == "$GNTXT")
                    {
                        Console.WriteLine(Message);
                        AddThisMessage = false;
                    }
                }
                if (AddThisMessage)
                {
                    AddMessage(Message);
                }

                // NMEAのセンテンス種別ごと
                switch (Message.Substring(3, 3))
                {
                    case "GGA":
                        OnGnGGA(Message);
                        break;
                    case "GLL":
                        OnGnGLL(Message);
                        break;
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// NMEAメッセージ追加
        /// </summary>
        /// <param name="Message">NMEAメッセージ</param>
        protected void AddMessage(string Message)
        {
            try
            {
                // The list is enabled only while the show-newest button is unchecked. In that
                // state it is frozen for scrolling and selecting, and new sentences are dropped
                // from the view, not buffered.
                if (NmeaMessages.Enabled)
                {
                    return;
                }
                NmeaMessages.BeginUpdate();
                // Items are trimmed only down to the configured count before one is added, so the
                // list settles at that count plus one. For example, with a limit of 100 a list of
                // 101 drops one item and gains one, staying at 101.
                while (Program.Config.NmeaOutputLineCount < NmeaMessages.Items.Count)
                {
                    NmeaMessages.Items.RemoveAt(0);
                }
                NmeaMessages.Items.Add(Message);
                // Scrolling to the last index keeps the newest sentence in view.
                NmeaMessages.TopIndex = NmeaMessages.Items.Count - 1;
            }
            finally
            {
                // EndUpdate runs in finally so a throw while trimming or adding cannot leave the
                // list with painting suspended.
                NmeaMessages.EndUpdate();
            }
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 最新表示ボタンクリック
        /// </summary>
        private void ShowNewButton_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckOnClick has already flipped Checked by the time Click fires. Checked means
                // following new lines, which disables the list. Unchecked enables it with a black
                // background, while following shows a dark grey of 48,48,48.
                NmeaMessages.Enabled    = !ShowNewButton.Checked;
                NmeaMessages.BackColor  = NmeaMessages.Enabled ? Color.Black : Color.FromArgb(48, 48, 48);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 任意のところをクリックしたとき
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                base.OnClick(e);
                // A click on the view's own surface, not on a child control, turns off following
                // and reruns the toggle handler. The list then freezes at its current content.
                ShowNewButton.Checked = false;
                ShowNewButton_Click(NmeaMessages, new EventArgs());
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// マップ表示ボタンクリック
        /// </summary>
        private void ShowInMapButton_Click(object sender, EventArgs e)
        {
            try
            {
                // One MapForm instance lives as long as this view; Activate brings it to the front
                // when it is already shown.
                MapView.Show();
                MapView.Activate();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }
        #endregion

        #region 緯度経度標高表示
        /// <summary>
        /// 緯度経度標高表示枠の初期化
        /// </summary>
        private void InitializeLatLngAlt()
        {
            if (InvokeRequired)
            {
                // Invoke waits for the UI thread to finish, so the labels are reset before the
                // state-change handler returns.
                Invoke(new MethodInvoker(() => InitializeLatLngAlt()));
                return;
            }
            NorthSouthLabel.Text = "ーー";
            LatLabel.Text       = "";
            EastWestLabel.Text  = "ーー";
            LngLabel.Text       = "";
            AltitudeLabel.Text  = "";
            QualityLabel.Text   = "ーーー";
            ValiFlagLabel.Text  = "ーー";
        }

        /// <summary>
        /// $GNGGA
        /// 　GNSS Fix Data
        /// </summary> 
        /// <param name="Message">
        /// 現在位置情報。測位モードが、GPS のみ、GPS＋QZSS、何れの条件でも、GPRMC と GPGGA は出力
        /// \verbatim
        /// $GNGGA,hhmmss.ss,xxmm.mmmmmmmm,a,yyymm.mmmmmmmm,b,q,ss,y.y,z.z,M,g.g,M,a.a,xxxx*cc<CR><LF>
        ///        (1)      (2) (3)       (4) (5)                (6) (7)    (8) (9) (10)  (11)      (12)
        /// 
        /// 　　(1) UTC 時刻、hh は時、mm は分、ss.s は秒。
        /// 　　(2) 緯度、xx は度、mm.mmmmmmmm は分（60 進数）。
        /// 　　(3) 北緯／南緯、a は N は北緯、S は南緯。 
        /// 　　(4) 経度、ttt は度、mm.mmmmmmmm は分（60 進数）。
        /// 　　(5) 東経／西経、b は E は東経、W は西経。 
        /// 　　(6) 測位品質、q は 
        ///             0：未確定
        ///             1：確定（単独測位）
        ///             2：確定（相対測位）
        ///             4：確定（RTK 測位 Fixed 解）
        ///             5：確定（RTK 測位 Float 解）
        ///             6：推測／自律航法測位
        ///         を示す。
        /// 　　(7) 使用衛星数、0-24。
        /// 　　(8) HDOP、h は 0-9.9 のいずれか。
        /// 　　(9) 標高、j.j は有効数字を持つ整数。
        /// (10) 標高の単位、m は 単位はメートル。
        /// (11) ジオイド高（標高 0m の地点の高さ）。
        /// (12) DGPS 基地局との時刻差（s）。
        /// \endverbatim
        /// </param>
        private void OnGnGGA(string Message)
        {
            // パラメータを取り出す
            var param = Message.Split(',');
            // A GGA sentence split on commas gives 15 fields: the sentence id, time, latitude,
            // N/S, longitude, E/W, quality, satellites, HDOP, altitude, its unit, geoid height,
            // its unit, differential age and a final field holding the station id and checksum.
            // Any other count is ignored silently.
            if (param.Length != 15)
            {
                return;
            }

            // 緯度・経度が未確定の場合
            if ((param[2].Length == 0) || (param[4].Length == 0))
            {
                // An empty latitude or longitude means no fix. The labels are blanked and the main
                // form's quality is set to 0. NaN is sent to the map as its "no position" value.
                NorthSouthLabel.Text    = "";
                LatLabel.Text           = "";
                EastWestLabel.Text      = "";
                LngLabel.Text           = "";
                AltitudeLabel.Text      = "";
                Program.MainForm.MeasureQualityLevel 
                                        = 0;
                QualityLabel.Text       = "";

                MapView.SetCurrentPos(double.NaN, double.NaN);
                return;
            }

            double Lat                  = Tools.NmeaDmsToDeg(param[2]);
            double Lng                  = Tools.NmeaDmsToDeg(param[4]);

            NorthSouthLabel.Text        = param[3] == "N" ? "北緯" : "南緯";
            // The "#.00000000" format shows the magnitude with exactly eight decimals and no
            // leading zero below 1, so 0.5 shows as ".50000000". The hemisphere is carried by the
            // word label beside it.
            LatLabel.Text               = $"{Lat:#.00000000}";
            EastWestLabel.Text          = param[5] == "E" ? "東経" : "西経";
            LngLabel.Text               = $"{Lng:#.00000000}";
            // The altitude is shown as the raw field text, with no parsing or unit conversion.
            AltitudeLabel.Text          = param[9];
            Program.MainForm.MeasureQualityLevel
                                        = int.Parse(param[6]);
            switch(Program.MainForm.MeasureQualityLevel)
            {
                case 0: QualityLabel.Text = "0:未確定"; break;
                case 1: QualityLabel.Text = "1:確定（単独測位）"; break;
                case 2: QualityLabel.Text = "2:確定（相対測位）"; break;
                case 4: QualityLabel.Text = "4:確定（RTK測位Fixed解）"; break;
                case 5: QualityLabel.Text = "5:確定（RTK測位Float解）"; break;
                case 6: QualityLabel.Text = "6:確定（推測／自律航法測位）"; break;
                default: QualityLabel.Text = "ーーー"; break;
            }

            // The main form gets signed coordinates: a hemisphere other than "N" or "E" makes the
            // value negative, so 35.5 with "S" becomes -35.5.
            Program.MainForm.CurrentLatitude    = Lat * (param[3] == "N" ?  1 : -1);
            Program.MainForm.CurrentLongitude   = Lng * (param[5] == "E" ?  1 : -1);

            MapView.SetCurrentPos(Lat, Lng);
        }

        /// <summary>
        /// $GNGLL
        ///　 Geographic Position - Latitude/Longitude
        /// </summary>
        /// <param name="Message">
        /// \verbatim
        ///  $GNGLL,llll.llllll,a,yyyy.yyyyyy,b,hhmmss.sss,c,d*cc<CR><LF>
        /// 
        /// 　(1) llll.llllll 緯度
        /// 　(2) a 北緯(N)/南緯(S)
        /// 　(3) yyyy.yyyyyy 経度
        /// 　(4) b 東経 (E)/西経(W)
        /// 　(5) hhmmss.sss UTC 時刻、hh は時、mm は分、ss.sss は秒
        /// 　(6) c ステータス A：有効、V：無効
        /// 　(7) d モード A：Autonomous ※１、D：DGPS ※２、E：DR ※３、N：データ無効
        /// \endverbatim
        /// </param>
        private void OnGnGLL(string Message)
        {
            // パラメータを取り出す
            var param = Message.Split(',');
            // A GLL sentence gives 8 fields: the sentence id, latitude, N/S, longitude, E/W, time,
            // status, and mode with the checksum. The status is param[6].
            if (param.Length != 8)
            {
                return;
            }

            // 緯度・経度が未確定の場合
            if ((param[1].Length == 0) || (param[3].Length == 0))
            {
                // Unlike GGA, a GLL sentence without a position leaves the labels and the map
                // unchanged.
                return;
            }

            double Lat                  = Tools.NmeaDmsToDeg(param[1]);
            double Lng                  = Tools.NmeaDmsToDeg(param[3]);

            NorthSouthLabel.Text        = param[2] == "N" ? "北緯" : "南緯";
            LatLabel.Text               = $"{Lat:#.00000000}";
            EastWestLabel.Text          = param[4] == "E" ? "東経" : "西経";
            LngLabel.Text               = $"{Lng:#.00000000}";
            // Only the exact status "V" counts as invalid; any other text, including empty, is
            // treated as valid here and in MeasureValid below.
            ValiFlagLabel.Text          = param[6] == "V" ? "無効" : "有効";

            Program.MainForm.CurrentLatitude    = Lat * (param[2] == "N" ? 1 : -1);
            Program.MainForm.CurrentLongitude   = Lng * (param[4] == "E" ? 1 : -1);
            Program.MainForm.MeasureValid       = param[6] != "V";

            MapView.SetCurrentPos(Lat, Lng);
        }
        #endregion

        #region NMEA保存UI
        /// <summary>
        /// 保存ファイル名選択ボタン
        /// </summary>
        private void ChooseNmeaFileNameButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The default name is the current local time to the second with a .nmea extension,
                // for example 20240101-120000.nmea.
                SaveFileDialog dlg      = new SaveFileDialog
                {
                    FileName            = DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".nmea",
                    Filter              = "NMEAファイル|*.nmea|テキストファイル|*.txt|すべてのファイル|*.*",
                    ShowHelp            = false
                };
                // Every result other than Cancel is taken as acceptance of the chosen name.
                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // Choosing a name only enables Start; no file is opened until the Start button is
                // pressed.
                NmeaFileName.Text       = dlg.FileName;
                SaveNmeaButton.Enabled  = true;
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 保存開始ボタン
        /// </summary>
        private void SaveNmeaButton_Click(object sender, EventArgs e)
        {
            try
            {
                NmeaFileNameToSave      = NmeaFileName.Text;
                // Append keeps earlier content when the same file is chosen again. ReadWrite
                // sharing lets other programs open the text log while it grows.
                NmeaFileStream.Value    = new FileStream(NmeaFileNameToSave, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                NmeaFileStreamWriter.Value
                                        = new StreamWriter(NmeaFileStream.Value);
                // The UBX log sits beside the NMEA file with ".ubx" added to its full name, so
                // "a.nmea" gives "a.nmea.ubx". It allows only shared reading.
                UbxFileStream.Value     = new FileStream(NmeaFileNameToSave + ".ubx", FileMode.Append, FileAccess.Write, FileShare.Read);
                UbxFileStreamWriter.Value
                                        = new BinaryWriter(UbxFileStream.Value);

                // The buttons change only after all four objects are created. An exception part
                // way through leaves them as they were and is shown by the catch.
                SaveNmeaButton.Enabled          = false;
                StopNmeaButton.Enabled          = true;
                ChooseNmeaFileNameButton.Enabled= false;
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 保存中止ボタン
        /// </summary>
        private void StopNmeaButton_Click(object sender, EventArgs e)
        {
            try
            {
                NmeaFileNameToSave                  = null;
                // Each writer is cleared before its stream, so that a writer flushing on release
                // still has an open stream. Each writer is locked as the parser thread locks it
                // while writing, so no write meets a disposed writer.
                lock (NmeaFileStreamWriter)
                {
                    NmeaFileStreamWriter.Clear();
                    NmeaFileStream.Clear();
                }
                lock (UbxFileStreamWriter)
                {
                    UbxFileStreamWriter.Clear();
                    UbxFileStream.Clear();
                }

                // The buttons go back to the state after a name was chosen, so the same file can
                // be started again and appended to.
                StopNmeaButton.Enabled              = false;
                SaveNmeaButton.Enabled              = true;
                ChooseNmeaFileNameButton.Enabled    = true;

                SetSaveNmeaLabelAsInitial();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }
        #endregion

        #region NMEA保存
        /// <summary>
        /// NMEAメッセージを受け取ったイベント（保存）
        /// </summary>
        /// <param name="Message"></param>
        private void Parser_OnNmeaMessageToSave(string Message)
        {
            try
            {
                // The lock object is the holder shared with StopNmeaButton_Click, so a write and a
                // clear never overlap. A null Value means saving is stopped, and the sentence is
                // skipped.
                lock (NmeaFileStreamWriter)
                {
                    if (NmeaFileStreamWriter.Value == null)
                    {
                        return;
                    }
                    // Write, not WriteLine, stores the text exactly as received, so line breaks in
                    // the file come only from the message itself. Flushing after each sentence
                    // keeps the file current if the program ends abruptly.
                    NmeaFileStreamWriter.Value.Write(Message);
                    NmeaFileStreamWriter.Value.Flush();
                }

                // The timer state is read on the parser thread, but it is only changed through
                // BeginInvoke on the UI thread. Several sentences arriving before that call runs
                // can each queue one; enabling an enabled timer has no further effect.
                if (!SaveNmeaBlinkTimer.Enabled)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        SaveNmeaBlinkTimer.Enabled = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// UBXメッセージを受け取ったイベント（保存）
        /// </summary>
        private void Parser_OnUbxMessage(object sender, byte Class, byte ID, byte[] Payload, byte[] RawData)
        {
            try
            {
                // Messages whose class byte is 0x06 are not written to the UBX file.
                if (Class == 0x06)
                {
                    return;
                }

                lock (UbxFileStreamWriter)
                {
                    if (UbxFileStreamWriter.Value == null)
                    {
                        return;
                    }
                    // RawData is written rather than Payload, so each record in the file is the
                    // whole received frame.
                    UbxFileStreamWriter.Value.Write(RawData);
                    UbxFileStreamWriter.Value.Flush();
                }

                // Same blink trigger as the NMEA path, so either kind of saved data keeps the
                // label blinking.
                if (!SaveNmeaBlinkTimer.Enabled)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        SaveNmeaBlinkTimer.Enabled = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 保存中の動的表示切り替わりタイマ
        /// </summary>
        private void SaveNmeaBlinkTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick flips the colour once and then stops the timer. The next saved message
                // starts it again, so the label changes at most every 500 ms and stops changing
                // when data stops arriving.
                BlinkSwitch                     = !BlinkSwitch;
                SaveNmeaLabel.BackColor         = BlinkSwitch ? SystemColors.Control : SystemColors.ActiveCaption;
                SaveNmeaBlinkTimer.Enabled      = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 保存中の表示を初期化する
        /// </summary>
        private void SetSaveNmeaLabelAsInitial()
        {
            // BlinkSwitch is not reset, so the first flip after saving restarts can land on either
            // colour.
            SaveNmeaLabel.BackColor     = SystemColors.Control;
            SaveNmeaBlinkTimer.Enabled  = false;
        }
        #endregion

        #region コンポーネント
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 後始末
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only designer-owned components, such as the blink timer, are disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
		{
            this.components                     = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources 
                                                = new System.ComponentModel.ComponentResourceManager(typeof(NmeaView));
            this.toolStrip1                     = new System.Windows.Forms.ToolStrip();
            this.ShowNewButton                  = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1            = new System.Windows.Forms.ToolStripSeparator();
            this.ShowInMapButton                = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2            = new System.Windows.Forms.ToolStripSeparator();
            this.NorthSouthLabel                = new System.Windows.Forms.ToolStripLabel();
            this.LatLabel                       = new System.Windows.Forms.ToolStripTextBox();
            this.EastWestLabel                  = new System.Windows.Forms.ToolStripLabel();
            this.LngLabel                       = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2                = new System.Windows.Forms.ToolStripLabel();
            this.AltitudeLabel                  = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3                = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3            = new System.Windows.Forms.ToolStripSeparator();
            this.ValiFlagLabel                  = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel4                = new System.Windows.Forms.ToolStripLabel();
            this.QualityLabel                   = new System.Windows.Forms.ToolStripLabel();
            this.panel1                         = new System.Windows.Forms.Panel();
            this.SaveNmeaLabel                  = new System.Windows.Forms.Label();
            this.NmeaFileName                   = new System.Windows.Forms.TextBox();
            this.ChooseNmeaFileNameButton       = new System.Windows.Forms.Button();
            this.StopNmeaButton                 = new System.Windows.Forms.Button();
            this.SaveNmeaButton                 = new System.Windows.Forms.Button();
            this.NmeaMessages                   = new FlickerFreeListBox();
            this.SaveNmeaBlinkTimer             = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowNewButton,
            this.toolStripSeparator1,
            this.ShowInMapButton,
            this.toolStripSeparator2,
            this.NorthSouthLabel,
            this.LatLabel,
            this.EastWestLabel,
            this.LngLabel,
            this.toolStripLabel2,
            this.AltitudeLabel,
            this.toolStripLabel3,
            this.toolStripSeparator3,
            this.ValiFlagLabel,
            this.toolStripLabel4,
            this.QualityLabel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1106, 45);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ShowNewButton
            // 
            this.ShowNewButton.Checked = true;
            this.ShowNewButton.CheckOnClick = true;
            this.ShowNewButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowNewButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowNewButton.Image")));
            this.ShowNewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowNewButton.Name = "ShowNewButton";
            this.ShowNewButton.Size = new System.Drawing.Size(93, 42);
            this.ShowNewButton.Text = "最新表示";
            this.ShowNewButton.Click += new System.EventHandler(this.ShowNewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 45);
            // 
            // ShowInMapButton
            // 
            this.ShowInMapButton.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ShowInMapButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowInMapButton.Image")));
            this.ShowInMapButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowInMapButton.Name = "ShowInMapButton";
            this.ShowInMapButton.Size = new System.Drawing.Size(76, 42);
            this.ShowInMapButton.Text = "マップ表示";
            this.ShowInMapButton.Click += new System.EventHandler(this.ShowInMapButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 45);
            // 
            // NorthSouthLabel
            // 
            this.NorthSouthLabel.AutoSize = false;
            this.NorthSouthLabel.Name = "NorthSouthLabel";
            this.NorthSouthLabel.Size = new System.Drawing.Size(45, 22);
            this.NorthSouthLabel.Text = "ーー";
            // 
            // LatLabel
            // 
            this.LatLabel.AutoSize = false;
            this.LatLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.LatLabel.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LatLabel.ForeColor = System.Drawing.Color.White;
            this.LatLabel.Name = "LatLabel";
            this.LatLabel.ReadOnly = true;
            this.LatLabel.Size = new System.Drawing.Size(120, 26);
            this.LatLabel.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EastWestLabel
            // 
            this.EastWestLabel.AutoSize = false;
            this.EastWestLabel.Name = "EastWestLabel";
            this.EastWestLabel.Size = new System.Drawing.Size(45, 22);
            this.EastWestLabel.Text = "ーー";
            // 
            // LngLabel
            // 
            this.LngLabel.AutoSize = false;
            this.LngLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.LngLabel.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LngLabel.ForeColor = System.Drawing.Color.White;
            this.LngLabel.Name = "LngLabel";
            this.LngLabel.ReadOnly = true;
            this.LngLabel.Size = new System.Drawing.Size(120, 26);
            this.LngLabel.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(41, 42);
            this.toolStripLabel2.Text = "標高";
            // 
            // AltitudeLabel
            // 
            this.AltitudeLabel.AutoSize = false;
            this.AltitudeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.AltitudeLabel.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AltitudeLabel.ForeColor = System.Drawing.Color.White;
            this.AltitudeLabel.Name = "AltitudeLabel";
            this.AltitudeLabel.ReadOnly = true;
            this.AltitudeLabel.Size = new System.Drawing.Size(70, 26);
            this.AltitudeLabel.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(25, 42);
            this.toolStripLabel3.Text = "ｍ";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 45);
            // 
            // ValiFlagLabel
            // 
            this.ValiFlagLabel.Name = "ValiFlagLabel";
            this.ValiFlagLabel.Size = new System.Drawing.Size(35, 42);
            this.ValiFlagLabel.Text = "ーー";
            this.ValiFlagLabel.ToolTipText = "GxGLLの精度フラグ値";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(25, 42);
            this.toolStripLabel4.Text = "：";
            // 
            // QualityLabel
            // 
            this.QualityLabel.Name = "QualityLabel";
            this.QualityLabel.Size = new System.Drawing.Size(48, 42);
            this.QualityLabel.Text = "ーーー";
            this.QualityLabel.ToolTipText = "GxGGAの精度フラグ値";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveNmeaLabel);
            this.panel1.Controls.Add(this.NmeaFileName);
            this.panel1.Controls.Add(this.ChooseNmeaFileNameButton);
            this.panel1.Controls.Add(this.StopNmeaButton);
            this.panel1.Controls.Add(this.SaveNmeaButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 345);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1106, 40);
            this.panel1.TabIndex = 2;
            // 
            // SaveNmeaLabel
            // 
            this.SaveNmeaLabel.Location = new System.Drawing.Point(3, 4);
            this.SaveNmeaLabel.Name = "SaveNmeaLabel";
            this.SaveNmeaLabel.Size = new System.Drawing.Size(118, 28);
            this.SaveNmeaLabel.TabIndex = 27;
            this.SaveNmeaLabel.Text = "受信データ保存";
            this.SaveNmeaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NmeaFileName
            // 
            this.NmeaFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.NmeaFileName.Location = new System.Drawing.Point(230, 4);
            this.NmeaFileName.Margin = new System.Windows.Forms.Padding(4);
            this.NmeaFileName.Name = "NmeaFileName";
            this.NmeaFileName.ReadOnly = true;
            this.NmeaFileName.Size = new System.Drawing.Size(818, 28);
            this.NmeaFileName.TabIndex = 25;
            // 
            // ChooseNmeaFileNameButton
            // 
            this.ChooseNmeaFileNameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ChooseNmeaFileNameButton.Image = ((System.Drawing.Image)(resources.GetObject("ChooseNmeaFileNameButton.Image")));
            this.ChooseNmeaFileNameButton.Location = new System.Drawing.Point(1059, 4);
            this.ChooseNmeaFileNameButton.Margin = new System.Windows.Forms.Padding(4);
            this.ChooseNmeaFileNameButton.Name = "ChooseNmeaFileNameButton";
            this.ChooseNmeaFileNameButton.Size = new System.Drawing.Size(43, 28);
            this.ChooseNmeaFileNameButton.TabIndex = 26;
            this.ChooseNmeaFileNameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ChooseNmeaFileNameButton.UseVisualStyleBackColor = true;
            this.ChooseNmeaFileNameButton.Click += new System.EventHandler(this.ChooseNmeaFileNameButton_Click);
            // 
            // StopNmeaButton
            // 
            this.StopNmeaButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.StopNmeaButton.Enabled = false;
            this.StopNmeaButton.Image = ((System.Drawing.Image)(resources.GetObject("StopNmeaButton.Image")));
            this.StopNmeaButton.Location = new System.Drawing.Point(179, 3);
            this.StopNmeaButton.Margin = new System.Windows.Forms.Padding(4);
            this.StopNmeaButton.Name = "StopNmeaButton";
            this.StopNmeaButton.Size = new System.Drawing.Size(43, 31);
            this.StopNmeaButton.TabIndex = 24;
            this.StopNmeaButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.StopNmeaButton.UseVisualStyleBackColor = true;
            this.StopNmeaButton.Click += new System.EventHandler(this.StopNmeaButton_Click);
            // 
            // SaveNmeaButton
            // 
            this.SaveNmeaButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveNmeaButton.Enabled = false;
            this.SaveNmeaButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveNmeaButton.Image")));
            this.SaveNmeaButton.Location = new System.Drawing.Point(128, 3);
            this.SaveNmeaButton.Margin = new System.Windows.Forms.Padding(4);
            this.SaveNmeaButton.Name = "SaveNmeaButton";
            this.SaveNmeaButton.Size = new System.Drawing.Size(43, 31);
            this.SaveNmeaButton.TabIndex = 23;
            this.SaveNmeaButton.UseVisualStyleBackColor = true;
            this.SaveNmeaButton.Click += new System.EventHandler(this.SaveNmeaButton_Click);
            // 
            // NmeaMessages
            // 
            this.NmeaMessages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.NmeaMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NmeaMessages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.NmeaMessages.Enabled = false;
            this.NmeaMessages.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NmeaMessages.ForeColor = System.Drawing.Color.White;
            this.NmeaMessages.ItemHeight = 19;
            this.NmeaMessages.Location = new System.Drawing.Point(0, 45);
            this.NmeaMessages.Margin = new System.Windows.Forms.Padding(4);
            this.NmeaMessages.Name = "NmeaMessages";
            this.NmeaMessages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.NmeaMessages.Size = new System.Drawing.Size(1106, 300);
            this.NmeaMessages.TabIndex = 15;
            // 
            // SaveNmeaBlinkTimer
            // 
            this.SaveNmeaBlinkTimer.Interval = 500;
            this.SaveNmeaBlinkTimer.Tick += new System.EventHandler(this.SaveNmeaBlinkTimer_Tick);
            // 
            // NmeaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NmeaMessages);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "NmeaView";
            this.Size = new System.Drawing.Size(1106, 385);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ShowInMapButton;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.TextBox NmeaFileName;
        private System.Windows.Forms.Button ChooseNmeaFileNameButton;
        private System.Windows.Forms.Button StopNmeaButton;
        private System.Windows.Forms.Button SaveNmeaButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel EastWestLabel;
        private System.Windows.Forms.ToolStripTextBox LngLabel;
        private System.Windows.Forms.ToolStripTextBox LatLabel;
        /// <summary>
        /// Public, so code outside this view can read or set whether the list follows new
        /// sentences.
        /// </summary>
        public System.Windows.Forms.ToolStripButton ShowNewButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox AltitudeLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Label SaveNmeaLabel;
        private System.Windows.Forms.Timer SaveNmeaBlinkTimer;
        private System.Windows.Forms.ToolStripLabel QualityLabel;
        private System.Windows.Forms.ToolStripLabel NorthSouthLabel;
        private System.Windows.Forms.ToolStripLabel ValiFlagLabel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its Enabled flag doubles as the freeze switch tested in AddMessage and set by
        /// ShowNewButton_Click.
        /// </summary>
        private FlickerFreeListBox NmeaMessages;
	}
    #endregion
}
