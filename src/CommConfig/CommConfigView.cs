/*
 * Runs the device configuration screen: the toolbar picks a USB serial port, and get, set and F9p
 * actions run on a single worker held in thread, while panels in OwnerPanel edit static tables on
 * CommConfigPanelBase. A worker raises CommandProcessing so the log thread leaves serial input
 * alone, sends console commands, reads until the prompt, writes an exit command and notifies the
 * panels on the UI thread. Plain settings travel as key=value lines; F9p settings use 32-bit hex
 * keys sent 20 per command, skipping keys excluded for the detected module. Key metadata is loaded
 * from a CSV before the exclusion table is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    public partial class CommConfigView : UserControl
    {
        /// <summary>
        /// Points to the most recently constructed view; the constructor assigns it before anything
        /// that can fail.
        /// </summary>
        public static CommConfigView instance = null;

        /// <summary>
        /// コンフィギュレーションキー構造体
        /// </summary>
        public class ConfKey
        {
            // キー
            public UInt32 Key;

            // 型名
            public string Type;

            // 倍率
            public string Scale;

            // 単位
            public string Unit;

            // 説明文
            public string Description;
        }

        // コンフィギュレーションキーディクショナリ
        public static readonly Dictionary<string, Dictionary<string, ConfKey>> ConfKeys = new Dictionary<string, Dictionary<string, ConfKey>>();

        // コンフィギュレーションキーファイル名
        public static string ConfKeyFileName;

        // 接続していない時に表示する接続先名
        private const string UnopnedPortName = "未接続";

        /// <summary>
        /// GNSSモジュールタイプ
        /// </summary>
        public enum GnssModuleType
        {
            F9P,
            F9R
        }

        // 現在のGNSSモジュールタイプ
        public static GnssModuleType CurrentModule = GnssModuleType.F9P;

        // GNSSモジュール別の割愛コンフィグキーリストテーブル
        public static Dictionary<GnssModuleType, UInt32[]> ExclusionsForGnssModule = new Dictionary<GnssModuleType, UInt32[]>();

        // QZNEOとのシリアルインタフェース
        public SerialPort port = new SerialPort();

        // QZNEOとのシリアルインタフェースのコマンド投げ中判定用ステータス
        private bool CommandProcessing = false;

        // QZNEOとのシリアルインタフェースのリード用のスレッド
        // ※ログ出力用
        private Thread LogRecvThread = null;

        // QZNEOから受信した文字列のバッファ
        private string ReadBuffer = "";

        // スレッド並行動作用
        protected Thread thread;

        // ファイルオープン、セーブ用のフィルタで、チュートリアルには記載していない

        // ================
        // フォーム
        // ================
        private string FileFilter = "設定ファイル|*.ini|すべてのファイル|*.*";

        //
        // ユーザコントロールのコンストラクタ
        //
        public CommConfigView()
        {
            // Key loading must come before the exclusion table, because
            // InitializeExclusionsForGnssModule looks up entries in ConfKeys; a missing CSV file
            // or a missing key is shown as an error and the rest of this block is skipped.
            try
            {
                instance = this;

                DoubleBuffered = true;

                // コンフィギュレーションキーを読み込む
                LoadConfigKeys();

                // 除外リストテーブルを初期化
                InitializeExclusionsForGnssModule();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }

            // Runs outside the try block, so the toolbar and panels are still built when the key
            // file could not be read.
            InitializeComponent();
        }

        //
        // ユーザーコントロールでロードされたとき発生。(1st)
        //
        private void CommConfigView_Load(object sender, EventArgs e)
        {
            // Runs once the control loads: the port list is filled, the background log reader
            // starts, and commands typed in the dump panel are routed to the port.
            try
            {
                // ポートリストを更新
                UpdatePortList();

                // QZNEO側からのログ受信スレッドを生成
                LogRecvThread = new Thread(RecvLogThread);

                // QZNEO側からのログ受信スレッドを開始
                LogRecvThread.Start();

                // ダンプパネルのコマンド発行の通知を受けた時のイベントを結合
                DumpPanel.OnCommand += DumpPanel_OnCommand;
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // ポートリストがドロップダウンされたとき
        //
        private void PortList_DropDown(object sender, EventArgs e)
        {
            try
            {
                UpdatePortList();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // ポートリストを更新する
        //
        private void UpdatePortList()
        {
            // Remembers the current entry so the selection can be restored after the list is
            // rebuilt.
            var PortName = PortList.Text;

            PortList.Items.Clear();
            // The unconnected entry always sits at index 0, which is the fallback when the
            // remembered port has disappeared.
            PortList.Items.Add(UnopnedPortName);

            // MainFormのポート更新処理でステータスを更新する
            Program.MainForm.UBlox.UpdatePortState();

            // Only connections of the USB serial type are offered; other connection types known to
            // the main form are left out.
            foreach (var info in Program.MainForm.UBlox.ConnectionInfos)
            {
                if (info.Type == ConnectionTypes.UsbSerialPort)
                {
                    PortList.Items.Add(info.Name);
                }
            }

            // The remembered port is selected directly, so an open connection is not closed by a
            // pass through the unconnected entry.
            PortList.SelectedIndex = Math.Max(0, PortList.Items.IndexOf(PortName));
            // The SelectedIndex assignment above raises SelectedIndexChanged and so may open or
            // close the port; for example, a remembered 'COM5' missing from the new list gives
            // IndexOf -1, Math.Max makes it 0, and the unconnected entry is chosen.
            if (PortList.Items.Contains(PortName))
            {
                PortList.Text = PortName;
            }
        }

        //
        // ポートリストで選択肢が変更されたとき
        //
        private void PortList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switches the port first, then makes the combo text, the command buttons and every
            // panel follow port.IsOpen, so a port that failed to open is shown as unconnected.
            try
            {
                ChangeSerialPort();

                if (port.IsOpen)
                {
                    PortList.Text = port.PortName;
                }
                else
                {
                    PortList.Text = UnopnedPortName;
                }

                // 接続されたら有効にする
                GetConfigButton.Enabled = port.IsOpen;
                SetConfigButton.Enabled = port.IsOpen;

                // リセットボタン
                ResetButton.Enabled = port.IsOpen;

                foreach (Control control in OwnerPanel.Controls)
                {
                    // Only panels deriving from CommConfigPanelBase are told; other controls in
                    // OwnerPanel are ignored.
                    if (control is CommConfigPanelBase bb)
                    {
                        bb.OnPortStateChanged(port.IsOpen);
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }
        //
        // シリアルポートの接続を変更する
        //
        private void ChangeSerialPort()
        {
            try
            {
                var portName = PortList.Text;

                // Reselecting the port that is already open keeps the connection instead of
                // closing and reopening it, which matters because UpdatePortList reassigns the
                // selection on every drop-down.
                if (port.IsOpen && port.PortName == portName)
                {
                    return;
                }

                // 現在オープンされているポートを閉じる
                if (port.IsOpen)
                {
                    port.Close();
                }

                // 未接続の設定が選択されたら新しいポートは開かない
                if (portName == UnopnedPortName)
                {
                    // Choosing the unconnected entry ends here with the port closed.
                    return;
                }

                // An exception from opening, such as a port already in use, is caught below and
                // shown, leaving the port closed.
                OpenPort(portName);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // ポートを開く
        //
        private void OpenPort(string PortName)
        {
            // シリアルポートを開く
            port.PortName = PortName;
            // Line settings are 115200 baud, no parity, 8 data bits and 1 stop bit.
            port.BaudRate = 115200;
            port.Parity = Parity.None;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            // A 1 ms read timeout keeps any blocking read short. ReadLine only reads what is
            // already waiting, because Mono's ReadExisting throws TimeoutException when nothing is.
            port.ReadTimeout = 1;
            port.NewLine = "\n";
            // Throws if the port cannot be opened; ChangeSerialPort catches and reports it.
            port.Open();
        }

        //
        // シリアルポートからの入力を１行分読み取る
        //
        private string ReadLine(int Timeout, out bool IsPrompt)
        {
            // Either CR or LF ends a line, so a CRLF pair comes back over two calls: the text with
            // its CR, then a lone LF.
            char[] eols = new[] { '\r', '\n' };
            IsPrompt = false;
            // Environment.TickCount counts milliseconds, so Timeout is a span in ms from now.
            var until = Environment.TickCount + Timeout;
            while (Environment.TickCount < until)
            {
                try
                {
                    // Reads only when bytes are waiting, so ReadExisting is not called on an empty
                    // input buffer, as the note in OpenPort explains.
                    String received = port.BytesToRead > 0 ? port.ReadExisting() : "";
                    if (received != null && received.Length > 0)
                    {
                        this.ReadBuffer += received;
                    }

                    // With nothing buffered the loop keeps polling until data arrives or the
                    // deadline passes.
                    if (ReadBuffer.Length == 0)
                    {
                        continue;
                    }
                    // The prompt is recognised only at the very start of the buffer, after every
                    // earlier line has been taken off. Example: 'abc\r\nSPI:/>' yields 'abc\r',
                    // then '\n', then the prompt on the third call.
                    if (this.ReadBuffer.StartsWith("SPI:/>"))
                    {
                        IsPrompt = true;
                        this.ReadBuffer = this.ReadBuffer.Substring("SPI:/>".Length);
                        DumpCommandLine("<prompt>");
                        // Null with IsPrompt set tells SendCommand the reply is complete; null
                        // with IsPrompt false means the deadline passed.
                        return null;
                    }

                    int pos = this.ReadBuffer.IndexOfAny(eols);
                    if (pos >= 0)
                    {
                        // The returned line keeps its terminator character; callers split on CR
                        // and LF afterwards.
                        var line = ReadBuffer.Substring(0, pos + 1);
                        // Text after the terminator stays in ReadBuffer for the next call.
                        this.ReadBuffer = this.ReadBuffer.Substring(pos + 1);
                        DumpCommandLine(line);
                        return line;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            return null;
        }

        //
        // シリアルポートにコマンドを送る
        //
        private string SendCommand(string cmd, int Timeout = 1000)
        {
            // コマンドを送る
            port.Write(cmd);

            // 受信バッファを無効にする
            ReadBuffer = "";
            // ReadBuffer was emptied right after the write, so leftovers from earlier output are
            // dropped; this collects every line before the prompt, without the prompt text itself.
            var received = "";

            // 受信テキストに応答がくるはずのプロンプトが現れるまで、
            // ログを記録して、受信テキストを蓄積して返す
            var until = Environment.TickCount + Timeout;
            while (Environment.TickCount < until)
            {
                bool IsPrompt;
                // Each ReadLine call gets the whole Timeout again; a null line from a timed-out
                // read adds nothing, since appending null to a string leaves it unchanged.
                var line = ReadLine(Timeout, out IsPrompt);
                if (IsPrompt)
                {
                    return received;
                }
                else
                {
                    received += line;
                }
            }
            // Null means the prompt never came; _GetConfig and _GetStatus turn it into a
            // TimeoutException, while the F9p and set paths go on without the reply.
            return null;
        }

        //
        // cohacモードを抜ける
        //
        private void WriteExit()
        {
            // Called from finally blocks, so a failed write is shown instead of thrown: a worker
            // still resets its state, and a click handler does not fail.
            try
            {
                port.Write("exit\r\n");
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 受信ダンプ
        //
        private void DumpCommandLine(string Message)
        {
            // Strips trailing CR and LF before adding exactly one CRLF, so a line ending in '\r'
            // alone or in '\r\n' shows the same in the dump.
            var message = Message.TrimEnd('\r', '\n');
            DumpPanel.DumpCommandLine(message + "\r\n");
        }

        //
        // 受信ログ用スレッド
        //
        private void RecvLogThread()
        {
            // The loop ends once OnHandleDestroyed sets LogRecvThread to null.
            while (LogRecvThread != null)
            {
                try
                {
                    // A 1 ms sleep keeps the poll from occupying a core while the port is idle.
                    Thread.Sleep(1);

                    // シリアルポートがClose状態なら、もしくはCLIコマンド処理中ならスキップ
                    if (!port.IsOpen || CommandProcessing)
                    {
                        // While a worker holds CommandProcessing, its ReadLine must see every
                        // byte, so this thread leaves the input alone.
                        continue;
                    }

                    // シリアルポートから受信バッファに入っている可能性のある
                    var laststring = port.ReadExisting();

                    // \r\n -> \n -> \r\n
                    laststring = laststring.Replace("\r\n", "\n").Replace("\n", "\r\n");

                    // The two replacements above turn any mix of LF and CRLF into CRLF: 'a\nb\r\n'
                    // becomes 'a\nb\n' and then 'a\r\nb\r\n'; a lone CR is left as it is.
                    if (laststring.Length > 0)
                    {
                        DumpPanel.DumpCommandLine(laststring);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        //
        // フォームのハンドルが破棄されたら
        //
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Clearing the field ends the loop in RecvLogThread on its next pass.
            this.LogRecvThread = null;
        }

        //
        // ダンプパネルからのコマンド発行のとき
        //
        private void DumpPanel_OnCommand(object sender, string e)
        {
            try
            {
                // Typed text is written unchanged, and only when the port is open and no worker is
                // exchanging commands, so it cannot interleave with a worker's command and reply.
                if (!port.IsOpen || CommandProcessing)
                {
                    return;
                }

                port.Write(e);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 設定を取得が押された時
        //

        private void GetConfigButton_Click(object sender, EventArgs e)
        {
            try
            {
                // 動作中のスレッドが無いことを確認
                if (thread != null)
                {
                    // Only one worker runs at a time: the reset handler and the F9p start methods
                    // test the same field, and each worker clears it in its finally block.
                    throw new ApplicationException("他の処理を実行中です。");
                }

                // 設定値を取得するスレッドを生成
                thread = new Thread(GetConfig);

                // 設定値を取得するスレッドを開始
                thread.Start();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 設定を取得の開始終了通知
        //
        void OnGetConfigStateChange(Boolean Running)
        {
            // Invoke blocks the worker until the UI thread has run this method, so the buttons are
            // disabled before any command goes out.
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate { OnGetConfigStateChange(Running); });
                return;
            }

            // 実行中はボタンを無効化
            GetConfigButton.Enabled = !Running;
            SetConfigButton.Enabled = !Running;
            OpenFileButton.Enabled = !Running;
            SaveFileButton.Enabled = !Running;

            // 設定値の取得処理が終了したら
            if (!Running)
            {
                // パネルに再描画を促す
                foreach (var control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        // Each panel refreshes from the tables the worker just filled; one failing
                        // panel is reported without stopping the others.
                        try
                        {
                            ((CommConfigPanelBase)control).OnValueChanged();
                        }
                        catch (Exception ex)
                        {
                            MainForm.ShowError(ex);
                        }
                    }
                }
            }
        }

        //
        // 設定を取得
        //

        private void GetConfig()
        {
            try
            {
                // Raised first so the log thread stops reading before the first command is
                // written.
                CommandProcessing = true;
                OnGetConfigStateChange(true);

                // Order matters: _GetStatus sets CurrentModule, which _GetF9pSettings then uses to
                // choose the exclusion list.
                _GetConfig();   // 設定値の取得
                _GetStatus();   // ステータスの取得
                _GetF9pSettings();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
            finally
            {
                // Leaves the device's command mode while the port is still open; this also runs
                // after a timeout or any other failure.
                if (port.IsOpen)
                {
                    WriteExit();
                }
                // The panels are refreshed even after a failure, showing whatever was read before
                // it.
                OnGetConfigStateChange(false);
                CommandProcessing = false;
                // Cleared last, so a new get or set can start only after the log thread may read
                // again.
                thread = null;
            }

        }

        //
        // 実際の設定値取得の処理
        //
        private void _GetConfig()
        {
            // The table is emptied first, so keys missing from the device file stay missing
            // instead of keeping older values.
            CommConfigPanelBase.Values.Clear();

            // コンフィギュレーションのモードにして
            SendCommand("cohac\r\n");

            // /qzneo.ini を表示して
            SendCommand("fs spi\r\n");
            SendCommand("cd /\r\n");
            // The file listing gets 5000 ms instead of the default 1000; no reply at all aborts
            // the whole get with a TimeoutException.
            var lines = (SendCommand("cat /qzneo.ini\r\n", 5000) ?? throw new TimeoutException("本体から応答がありません。")).Split('\r', '\n');

            foreach (var line in lines)
            {
                // イコールで分解できるなら
                var d = line.IndexOf('=');
                // Lines without '=' are skipped, including the empty entries that splitting on
                // both CR and LF produces.
                if (d != -1)
                {
                    // キーと値を個別に取り出して
                    var key = line.Substring(0, d).Trim();
                    // Only the first '=' separates key from value, so 'Name = a=b' gives key
                    // 'Name' and value 'a=b'.
                    var value = line.Substring(d + 1).Trim();

                    // 設定するテーブルに入れる
                    CommConfigPanelBase.Values.Add(key, value);
                }
            }
        }

        //
        // 各機能の情報取得する
        //
        string[] GetStatusList =
        {
            "Version",
            "CurWiFiMode",
            "CurWiFiSsid",
            "CurWiFiKey",
            "CurWiFiEncrypt",
            "CurWiFiDhcp",
            "CurWiFiIpAddress",
            "CurWiFiSubnet",
            "CurWiFiGateway",
            "CurWiFiDns",
            "CurWiFiMac",
            "GnssModuleName",
            "GnssFwVer",
            "GnssProtVer"
        };

        /// <summary>
        /// Fills StatusInfos by sending one getstatus command per name in GetStatusList, each with
        /// the default 1000 ms timeout, and records which module the device reports.
        /// </summary>
        private void _GetStatus()
        {
            CommConfigPanelBase.StatusInfos.Clear();

            // cohacコマンドを実行
            SendCommand("cohac\r\n");

            foreach (var statusName in GetStatusList)
            {
                // 各ステータスを取得
                var status = SendCommand("getstatus " + statusName + "\r\n") ?? throw new TimeoutException("本体から応答がありません。");

                // A reply may hold several key=value lines; each is parsed the same way as in
                // _GetConfig.
                foreach (var line in status.Split('\r', '\n'))
                {
                    // イコールで分解できるなら
                    var d = line.IndexOf('=');
                    if (d != -1)
                    {
                        // キーと値を個別に取り出して
                        var key = line.Substring(0, d).Trim();
                        var value = line.Substring(d + 1).Trim();

                        // 設定するテーブルに入れる
                        CommConfigPanelBase.StatusInfos.Add(key, value);

                        // モジュール名なら
                        if (key == "GnssModuleName")
                        {
                            // モジュール名によって
                            switch (value)
                            {
                                // ZED-F9Rなら
                                case "ZED-F9R":
                                    // Only this exact name selects GnssModuleType.F9R; any other
                                    // reported name, including an unknown one, falls back to F9P,
                                    // whose exclusion list is empty.
                                    CurrentModule = GnssModuleType.F9R;
                                    break;

                                // ZED-F9Pかその他なら
                                case "ZED-F9P":
                                default:
                                    CurrentModule = GnssModuleType.F9P;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        //
        // 設定を反映ボタンが押されたとき
        //

        private void SetConfigButton_Click(object sender, EventArgs e)
        {
            try
            {
                // 動作中のスレッドが無いことを確認
                if (thread != null)
                {
                    throw new ApplicationException("他の処理を実行中です。");
                }

                // 設定値を反映するスレッドを生成
                thread = new Thread(SetConfig);

                // 設定値を反映するスレッドを開始
                thread.Start();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 設定反映開始終了の通知処理
        //
        void OnSetConfigStateChanged(Boolean Running)
        {
            // Invoke makes the worker wait, so the panel values are captured before _GetConfig and
            // _SetConfig run.
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate { OnSetConfigStateChanged(Running); });
                return;
            }

            try
            {
                // 実行中はボタンを無効化
                GetConfigButton.Enabled = !Running;
                SetConfigButton.Enabled = !Running;
                OpenFileButton.Enabled = !Running;
                SaveFileButton.Enabled = !Running;

                // 設定反映中なら
                if (Running)
                {
                    // NewValues is emptied first, so only what the panels add in
                    // OnBeforeValueSaved this time is compared and sent.
                    CommConfigPanelBase.NewValues.Clear();

                    // パネルから新しい設定値を受信
                    foreach (var control in OwnerPanel.Controls)
                    {
                        // パネルなら
                        if (control is CommConfigPanelBase)
                        {
                            try
                            {
                                ((CommConfigPanelBase)control).OnBeforeValueSaved();
                            }
                            catch (Exception err)
                            {
                                MainForm.ShowError(err);
                            }
                        }
                    }
                }
                else
                {
                    var err_list = "";
                    // This runs after the worker has read the settings back. Any key whose device
                    // value is missing or differs from the requested value is listed as failed.
                    foreach (var key in CommConfigPanelBase.NewValues.Keys)
                    {
                        var newValue = CommConfigPanelBase.NewValues[key];
                        // Example: a requested 'Name=1' is listed when the re-read gives 'Name=0'
                        // or no Name at all.
                        if (!CommConfigPanelBase.Values.ContainsKey(key) || CommConfigPanelBase.Values[key] != newValue)
                        {
                            err_list += "\n" + (string.Format("{0}={1}", key, newValue));
                        }
                    }
                    // An empty list means every requested key matched, and nothing is shown.
                    if (err_list.Length == 0) return;
                    // Thrown into the catch below on the UI thread, so all failed keys appear in
                    // one error message.
                    throw new ApplicationException("いくつかの設定変更に失敗しました。" + err_list);
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 設定を反映
        //
        private void SetConfig()
        {
            try
            {
                // The first _GetConfig below refreshes Values so _SetConfig can skip keys the
                // device already holds.
                CommandProcessing = true;
                OnSetConfigStateChanged(true);

                // 処理は他と共通。一度再取得してから
                _GetConfig();
                // コマンド実行
                _SetConfig();
                // Writes F9pNewSettings in batches of 20, skipping keys excluded for
                // CurrentModule, which at this point is whatever the last status read detected.
                _SetF9pSettings();

                // 再取得
                _GetConfig();
                // The re-read gives the values that OnSetConfigStateChanged(false) compares
                // against, and _GetStatus comes before _GetF9pSettings because it sets
                // CurrentModule.
                _GetStatus();
                _GetF9pSettings();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
            finally
            {
                if (port.IsOpen)
                {
                    WriteExit();
                }
                OnSetConfigStateChanged(false);
                CommandProcessing = false;
                thread = null;
            }
        }

        //
        // 実際に設定値をセットする
        //
        private void _SetConfig()
        {
            // コンフィギュレーションのモードにして
            SendCommand("cohac\r\n");

            // 設定データが取得した設定データと違うものをセットする
            int count = 0;
            foreach (var key in CommConfigPanelBase.NewValues.Keys)
            {
                var value = CommConfigPanelBase.NewValues[key];
                // A key is sent when the device lacks it or holds a different string. Example:
                // Values has 'A=1', NewValues has 'A=1' and 'B=', so only 'setempty B' is sent and
                // count becomes 1.
                if (!(CommConfigPanelBase.Values.ContainsKey(key) && CommConfigPanelBase.Values[key] == value))
                {
                    // 値が空白であればsetemptyを指定する
                    if (value == "")
                    {
                        SendCommand(string.Format("setempty {0}\r\n", key));
                    }
                    else
                    {
                        SendCommand(string.Format("set {0} {1}\r\n", key, value));
                    }
                    count++;
                }
            }

            // 設定を保存する
            if (count > 0)
            {
                // Saving is requested only when at least one set or setempty command was sent.
                SendCommand("saveconf\r\n");
            }
        }

        //
        // 再起動が押された時
        //
        private void ResetButton_Click(object sender, EventArgs e)
        {
            // A get or set worker owns the port while it runs, so nothing is sent until it ends.
            if (thread != null)
            {
                // Reported directly instead of thrown, so the try and its finally with the exit
                // command are not reached.
                MainForm.ShowError(new ApplicationException("他の処理を実行中です。"));
                return;
            }

            try
            {
                // cohacコマンドを実行
                SendCommand("cohac\r\n");
                // The reset command is written without waiting for a prompt.
                port.Write("reset\r\n");
                return;
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
                return;
            }
            finally
            {
                // Runs after both success and failure; WriteExit reports its own write errors.
                WriteExit();
            }
        }

        //
        // コンフィギュレーションキーのリストをロードする
        //
        public static void LoadConfigKeys()
        {
            // Clearing first lets a repeated call replace every entry.
            ConfKeys.Clear();
            GC.Collect();

            // The CSV is read from Program.ConfigDirectory; a missing file throws up to the
            // constructor's catch.
            ConfKeyFileName = Path.Combine(Program.ConfigDirectory, "confkeys.csv");
            using (var stream = new FileStream(ConfKeyFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var sr = new StreamReader(stream))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // A limit of 6 keeps any further commas inside the last field, the
                        // description; lines with fewer fields, such as blank lines, are skipped.
                        var meta = line.Split(new[] { ',' }, 6);
                        if (meta.Length != 6)
                        {
                            continue;
                        }

                        // The first field needs exactly three dash-separated parts: the middle one
                        // names the section and the last one the key, so 'X-TMODE-LAT' files under
                        // ConfKeys['TMODE']['LAT']; the first part is not used.
                        var section = meta[0].Split(new[] { '-' });
                        if (section.Length != 3)
                        {
                            continue;
                        }

                        Dictionary<string, ConfKey> sectionDictionary;

                        if (ConfKeys.ContainsKey(section[1]))
                        {
                            sectionDictionary = ConfKeys[section[1]];
                        }
                        else
                        {
                            sectionDictionary = new Dictionary<string, ConfKey>();
                        }

                        // An optional 0x prefix is removed because NumberStyles.HexNumber does not
                        // accept it; '0x1A2B' then parses as 0x1A2B.
                        if (meta[1].StartsWith("0x"))
                        {
                            meta[1] = meta[1].Substring(2);
                        }

                        // A later line with the same section and name replaces the earlier entry;
                        // a hex field that does not parse throws and stops the whole load.
                        sectionDictionary[section[2]] = new ConfKey
                        {
                            Key = UInt32.Parse(meta[1], System.Globalization.NumberStyles.HexNumber),
                            Type = ToTypeName(meta[2]),
                            Scale = meta[3],
                            Unit = meta[4],
                            Description = meta[5]
                        };
                        // Storing the dictionary back registers a newly created section; for an
                        // existing section it is the same object.
                        ConfKeys[section[1]] = sectionDictionary;
                    }
                }
            }
        }

        //
        // 型名コードを型名に直す
        //
        private static string ToTypeName(string TypeValue)
        {
            // Maps the type code column to a readable type name; any code not listed gives
            // 'unknown'.
            switch (TypeValue)
            {
                case "U1": return "byte";
                case "U2": return "ushort";
                case "U4": return "uint";
                case "U8": return "ulong";
                case "L1": return "char";
                case "L2": return "short";
                case "L4": return "int";
                case "L8": return "long";
                case "R4": return "float";
                case "R8": return "double";
                case "E1": return "byte(enum)";
                case "E2": return "ushort(enum)";
                case "E4": return "uint(enum)";
                case "X1": return "bye(bit)";
                case "X2": return "ushort(bit)";
                case "X4": return "uint(bit)";
                case "X8": return "ulong(bit)";
                case "L": return "boolean";
                default: return "unknown";
            }
        }

        /// <summary>
        /// GNSSモジュール別の割愛コンフィグキーリストを初期化する
        /// </summary>
        public static void InitializeExclusionsForGnssModule()
        {
            var exclusions = new List<UInt32>();

            // F9Pは何も割愛しない
            exclusions.Clear();
            // ToArray copies the list, so clearing it afterwards does not empty the F9P entry.
            ExclusionsForGnssModule.Add(GnssModuleType.F9P, exclusions.ToArray());

            // F9Rはアンテナ関連と中波関連を割愛する
            exclusions.Clear();

            // 日本の衛星を使用するにあたり、中波系の出力設定は不要なため、割愛する。
            exclusions.Add(ConfKeys["SIGNAL"]["QZSS_L1S_ENA"].Key);

            // アンテナ関連
            exclusions.Add(ConfKeys["TMODE"]["MODE"].Key);
            exclusions.Add(ConfKeys["TMODE"]["SVIN_MIN_DUR"].Key);
            exclusions.Add(ConfKeys["TMODE"]["SVIN_ACC_LIMIT"].Key);
            exclusions.Add(ConfKeys["TMODE"]["LAT"].Key);
            exclusions.Add(ConfKeys["TMODE"]["LON"].Key);
            exclusions.Add(ConfKeys["TMODE"]["HEIGHT"].Key);
            exclusions.Add(ConfKeys["TMODE"]["FIXED_POS_ACC"].Key);

            // The same key name is excluded under each output port section.
            exclusions.Add(ConfKeys["UART1OUTPROT"]["RTCM3X"].Key);
            exclusions.Add(ConfKeys["UART2OUTPROT"]["RTCM3X"].Key);
            exclusions.Add(ConfKeys["USBOUTPROT"]["RTCM3X"].Key);
            exclusions.Add(ConfKeys["SPIOUTPROT"]["RTCM3X"].Key);
            exclusions.Add(ConfKeys["I2COUTPROT"]["RTCM3X"].Key);

            // Dictionary.Add throws on a module already in the table, so this completes only once
            // per process.
            ExclusionsForGnssModule.Add(GnssModuleType.F9R, exclusions.ToArray());
        }

        // 以下、読み出し処理の定義
        //
        // F9pの設定を取得するボタンが押された時
        //
        public void StartGetF9pSettings()
        {
            // Shares the single worker slot with get and set; unlike the click handlers, it throws
            // to its caller.
            if (thread != null)
            {
                throw new ApplicationException("他の取得処理が実行中です。");
            }

            // 動作中のスレッドが無いことを確認
            thread = new Thread(GetF9pSettings);

            // バックグラウンドスレッドを起動
            thread.Start();
        }

        /// <summary>
        /// Reads only the F9p values, then tells each panel whether that succeeded, through
        /// BeginInvoke so the worker does not wait for the UI thread.
        /// </summary>
        private void GetF9pSettings()
        {
            bool isSuccess = true;

            try
            {
                CommandProcessing = true;
                _GetF9pSettings();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
                isSuccess = false;
            }
            finally
            {
                if (port.IsOpen)
                {
                    WriteExit();
                }
                CommandProcessing = false;
                // Cleared before the panels are notified, so a panel may start another worker from
                // its handler.
                thread = null;

                this.BeginInvoke((MethodInvoker)delegate
                {
                    foreach (var control in OwnerPanel.Controls)
                    {
                        // パネルなら
                        if (control is CommConfigPanelBase panel)
                        {
                            try
                            {
                                panel.OnF9pSettingsChanged(isSuccess);
                            }
                            catch (Exception ex)
                            {
                                MainForm.ShowError(ex);
                            }
                        }
                    }
                }
                );
            }
        }

        /// <summary>
        /// Queries every key already in F9pSettings, so callers decide what is read by seeding that
        /// table; 45 keys, for example, become three getf9p commands with 20, 20 and 5 keys.
        /// </summary>
        private void _GetF9pSettings()
        {
            SendCommand("cohac\r\n");
            SendCommand("fs spi\r\n");

            int count = 0;
            var cmds = new List<string>();
            var cmd = "";
            foreach (var key in CommConfigPanelBase.F9pSettings.Keys)
            {
                // Excluded keys are neither sent nor counted, so they do not shift the batch
                // boundaries.
                if (Array.IndexOf(ExclusionsForGnssModule[CurrentModule], key) >= 0) continue;

                // Keys go out as eight lowercase hex digits, so 0x1A2B3C4D is appended as '
                // 1a2b3c4d'.
                cmd += " " + key.ToString("x8");
                count++;
                if (count % 20 == 0)
                {
                    cmds.Add("getf9p" + cmd + "\r\n");
                    cmd = "";
                }
            }

            // Sends the remainder; when the count is an exact multiple of 20 nothing is left and
            // no empty command is added.
            if (cmd.Length > 0)
            {
                cmds.Add("getf9p" + cmd + "\r\n");
            }

            foreach (var c in cmds)
            {
                _GetF9pSettings(c);
            }

        }


        /// <summary>
        /// Each batch has 3000 ms; a batch that gets no prompt is skipped, leaving its keys with
        /// their previous values.
        /// </summary>
        private void _GetF9pSettings(string cmd)
        {
            // F9pの設定取得
            var f9pSettings = SendCommand(cmd, 3000);
            if (f9pSettings == null)
            {
                return;
            }

            foreach (var line in f9pSettings.Split('\r', '\n'))
            {
                // イコールで分解できるなら
                var d = line.IndexOf('=');
                if (d != -1)
                {
                    // キーと値を個別に取り出して
                    var key = line.Substring(0, d).Trim();
                    var value = line.Substring(d + 1).Trim();

                    // Reply lines whose key is not hex are ignored; parsed values overwrite the
                    // seeded entries by key.
                    if (UInt32.TryParse(key, System.Globalization.NumberStyles.HexNumber, null, out UInt32 parsedKey))
                    {
                        // 設定するテーブルに入れる
                        CommConfigPanelBase.F9pSettings[parsedKey] = value;
                    }
                }
            }
        }

        //
        // F9p設定を反映ボタンが押された時
        //
        public void StartSetF9pSettings()
        {
            if (thread != null)
            {
                throw new ApplicationException("他の処理が実行中です。");
            }

            // 動作中のスレッドが無いことを確認
            thread = new Thread(SetF9pSettings);

            // バックグラウンドスレッドを起動
            thread.Start();
        }

        private void SetF9pSettings()
        {
            bool isSuccess = true;

            try
            {
                CommandProcessing = true;

                _SetF9pSettings();

                // F9pSettings is reseeded with exactly the requested keys and empty values, so the
                // following read asks for those keys only, and a key the device does not answer
                // stays empty and fails the comparison.
                CommConfigPanelBase.F9pSettings.Clear();
                foreach (var key in CommConfigPanelBase.F9pNewSettings.Keys)
                {
                    CommConfigPanelBase.F9pSettings.Add(key, "");
                }

                // F9pの設定取得
                _GetF9pSettings();

                var result = "";
                foreach (var key in CommConfigPanelBase.F9pNewSettings.Keys)
                {
                    // Keys excluded for the current module were neither written nor read back, so
                    // they are not checked. Every other key was added above, so the lookup cannot
                    // miss. A key is reported when the read-back value differs from what was
                    // requested.
                    if (Array.IndexOf(ExclusionsForGnssModule[CurrentModule], key) >= 0) continue;
                    if (CommConfigPanelBase.F9pNewSettings[key] != CommConfigPanelBase.F9pSettings[key])
                    {
                        // Failed keys are listed in uppercase hex, each followed by ', '.
                        result += key.ToString("X8") + ", ";
                    }
                }
                if (result.Length > 0)
                {
                    throw new ApplicationException("以下のキーの設定に失敗しました。\n" + result);
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
                isSuccess = false;
            }
            finally
            {
                if (port.IsOpen)
                {
                    WriteExit();
                }
                CommandProcessing = false;
                thread = null;

                this.BeginInvoke((MethodInvoker)delegate
                {
                    foreach (var control in OwnerPanel.Controls)
                    {
                        // パネルなら
                        if (control is CommConfigPanelBase panel)
                        {
                            try
                            {
                                panel.OnF9pSettingsSaved(isSuccess);
                            }
                            catch (Exception ex)
                            {
                                MainForm.ShowError(ex);
                            }
                        }
                    }

                }
                );
            }
        }

        /// <summary>
        /// Builds setf9p commands of up to 20 'KEY value' pairs with uppercase hex keys; 25 pairs
        /// give one command of 20 and one of 5, each with 3000 ms to reach the prompt. Replies are
        /// not checked here.
        /// </summary>
        private void _SetF9pSettings()
        {
            int count = 0;
            // コンフィギュレーションのモードにして
            SendCommand("cohac\r\n");

            var cmd = "";
            foreach (var key in CommConfigPanelBase.F9pNewSettings.Keys)
            {
                // Excluded keys are skipped for the module found by the last status read.
                if (Array.IndexOf(ExclusionsForGnssModule[CurrentModule], key) >= 0) continue;

                var value = CommConfigPanelBase.F9pNewSettings[key];
                cmd += " " + key.ToString("X8") + " " + value;
                count++;
                if (count % 20 == 0)
                {
                    SendCommand("setf9p" + cmd + "\r\n", 3000);
                    cmd = "";
                }
            }
            if (cmd.Length > 0)
            {
                SendCommand("setf9p" + cmd + "\r\n", 3000);
            }
        }


        //
        // "開く"ボタンが押されたとき
        //
        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            // Reads a file in the format SaveFileButton_Click writes and merges it into the tables
            // without clearing them, so keys absent from the file keep their current values.
            try
            {
                var dlg = new OpenFileDialog
                {
                    Filter = FileFilter,
                    ShowHelp = true
                };
                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // iniファイルを開き
                using (var stream = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var sr = new StreamReader(stream))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            line = line.Trim();
                            if (line.Length == 0)
                            {
                                continue;
                            }

                            int eq = line.IndexOf('=');
                            // Lines without '=' are skipped, which also drops bare headers such as
                            // '[name]'.
                            if (eq == -1)
                            {
                                continue;
                            }
                            var key = line.Substring(0, eq).Trim();
                            var value = line.Substring(eq + 1).Trim();

                            // A bracketed key is an F9p key in hex: '[1A2B3C4D] = 1' stores '1'
                            // under 0x1A2B3C4D, and a bracketed key that is not hex is dropped.
                            if (key.StartsWith("[") && key.EndsWith("]"))
                            {
                                key = key.Substring(1, key.Length - 2);
                                if (UInt32.TryParse(key, System.Globalization.NumberStyles.HexNumber, null, out UInt32 result))
                                {
                                    CommConfigPanelBase.F9pSettings[result] = value;
                                }
                                continue;
                            }

                            // Any other key goes into Values, the same table a read from the
                            // device fills.
                            CommConfigPanelBase.Values[key] = value;
                        }
                    }
                }

                // パネルを再表示
                foreach (Control control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        ((CommConfigPanelBase)control).OnValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // "保存"ボタンが押されたとき
        //
        private void SaveFileButton_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new SaveFileDialog
                {
                    Filter = FileFilter
                };
                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // The panels are asked for their current edits, as for a set, so the file holds
                // the edited values rather than those last read.
                CommConfigPanelBase.NewValues.Clear();
                // 新しい設定値をセーブしてから
                foreach (Control control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        ((CommConfigPanelBase)control).OnBeforeValueSaved();
                    }
                }

                // ファイルに保存
                using (var stream = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (var sw = new StreamWriter(stream))
                    {
                        foreach (var key in CommConfigPanelBase.NewValues.Keys)
                        {
                            // Plain keys are written first as 'key = value', then F9p keys as
                            // '[XXXXXXXX] = value' in uppercase hex, which OpenFileButton_Click
                            // tells apart by the brackets.
                            sw.WriteLine("{0} = {1}", key, CommConfigPanelBase.NewValues[key]);
                        }
                        foreach (var key in CommConfigPanelBase.F9pNewSettings.Keys)
                        {
                            sw.WriteLine(string.Format("[{0:X8}] = {1}", key, CommConfigPanelBase.F9pNewSettings[key]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        //
        // 全パネルの折りたたみが押されたとき
        //
        private void CollapseButton_Click(object sender, EventArgs e)
        {
            CollapseExpandPanels(false);
        }

        //
        // 全パネルの展開が押されたとき
        //
        private void ExpandButton_Click(object sender, EventArgs e)
        {
            CollapseExpandPanels(true);
        }

        //
        // パネルの開閉集中処理
        //
        private void CollapseExpandPanels(bool Expand)
        {
            // Layout is suspended on every panel before any panel changes size and resumed in
            // finally, so the docked stack is laid out once at the end, and still resumes if a
            // panel throws.
            try
            {
                // 全部のパネルのレイアウトを止めて
                foreach (Control control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        control.SuspendLayout();
                    }
                }
                foreach (Control control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        (control as CommConfigPanelBase).CollapseExpandWindow(Expand);
                    }
                }
            }
            finally
            {
                foreach (Control control in OwnerPanel.Controls)
                {
                    // パネルなら
                    if (control is CommConfigPanelBase)
                    {
                        control.ResumeLayout();
                    }
                }
            }
        }

        //
        // ツールバーのヘルプボタンが押されたとき
        //
        private void ShowHelpButton_Click(object sender, EventArgs e)
        {
            ShowConnectionHelp();
        }

        //
        // ユーザーコントロールが表示されたタイミング
        //
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // 初回だけ。直接呼んでるとForm表示に間に合わないことがあるので処理を遅延させる
            this.BeginInvoke((MethodInvoker)delegate
            {
                // BeginInvoke posts the call to the message queue, so the help window opens after
                // the current load has finished.
                ShowConnectionHelp();
            }
            );
        }

        //
        // 接続に関するヘルプを表示する
        //
        public void ShowConnectionHelp()
        {
            var helpView = new CommConfigHelpView();

            // Formは中央に移動する
            var rc = PointToScreen(Point.Empty);
            // Centres the help window over this control in screen coordinates: with Width 882, a
            // help window 400 wide and the control at screen X 100, X becomes (882 - 400) / 2 +
            // 100 = 341.
            helpView.Location = new Point((Width - helpView.Width) / 2 + rc.X, (Height - helpView.Height) / 2 + rc.Y);
            // Show with this as owner opens the window modeless, so the configuration view stays
            // usable while help is open.
            helpView.Show(this);
        }
    }
}
