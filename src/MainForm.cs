/*
 * Main window that builds a connection toolbar, one tab page per view and a position status bar,
 * and owns the UBloxComm link to the receiver. The constructor wires communication-state changes
 * and the DC report list's UBX handler to UBlox. A 500 ms timer then refreshes the status bar from
 * the public position properties. Connecting and disconnecting go through PortCombo and UBlox.
 * Closing the form stops the timer, saves the configuration and closes the link. ShowError is the
 * static error path for any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan
{
  /// <summary>
  /// メインウィンドウ。受信機との接続ストリップ、各画面のタブ、ステータスバーを持つ。
  /// </summary>
  public class MainForm : Form
  {
    /// <summary>
    /// 受信機との通信
    /// </summary>
    public UBloxComm UBlox { get; private set; }

    /// <summary>
    /// 測位品質 (GGAの品質)
    /// </summary>
    public int MeasureQualityLevel { get; set; }
    /// <summary>
    /// A NaN latitude means there is no position yet, and UpdateStatusBar then shows a placeholder.
    /// </summary>
    public double CurrentLatitude { get; set; } = double.NaN;
    public double CurrentLongitude { get; set; } = double.NaN;
    public bool MeasureValid { get; set; }

    public TabControl Tabs;
    private ToolStrip ConnectionStrip;
    private ToolStripComboBox PortCombo;
    private ToolStripButton ConnectButton;
    private ToolStripButton DisconnectButton;
    private ToolStripLabel CommStateLabel;
    private StatusStrip StatusBar;
    private ToolStripStatusLabel PositionLabel;
    private Timer StatusTimer;

    public MainForm()
    {
      Text = "FenneVan";
      ClientSize = new Size(1000, 700);

      Tabs = new TabControl() { Dock = DockStyle.Fill };
      PortCombo = new ToolStripComboBox() { DropDownStyle = ComboBoxStyle.DropDown, AutoSize = false, Width = 300, ToolTipText = "COMポート、または host:port" };
      PortCombo.DropDown += (s, e) => UpdatePortList();
      ConnectButton = new ToolStripButton("接続", null, ConnectButton_Click);
      DisconnectButton = new ToolStripButton("切断", null, DisconnectButton_Click);
      CommStateLabel = new ToolStripLabel();
      ConnectionStrip = new ToolStrip();
      ConnectionStrip.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("接続先:"), PortCombo, ConnectButton, DisconnectButton, new ToolStripSeparator(), CommStateLabel });
      PositionLabel = new ToolStripStatusLabel();
      StatusBar = new StatusStrip();
      StatusBar.Items.Add(PositionLabel);
      // Tabs is added before the strips because docking is laid out starting from the last-added
      // control. The fill-docked tabs therefore get only the space the strips leave.
      Controls.Add(Tabs);
      Controls.Add(ConnectionStrip);
      Controls.Add(StatusBar);

      UBlox = new UBloxComm();
      UBlox.OnCommStateChanged += UBlox_OnCommStateChanged;
      UBlox.WatchPortState = true;
      ShowCommState(UBlox.CommState);

      var nmeaView = new NMEA.NmeaView() { Dock = DockStyle.Fill };
      nmeaView.Initialize(UBlox);
      AddPage("NMEA", nmeaView);
      AddPage("本体設定", new CommConfig.CommConfigView() { Dock = DockStyle.Fill });
      AddPage("NMEA→KML", new NmeaToKml.NmeaToKmlForm() { Dock = DockStyle.Fill });

      // Message definitions are loaded from the L1SDefinitions folder beside the executable before
      // the DC report list is created.
      L1S.L1SMessage.Initialize(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "L1SDefinitions"));
      var dcReportList = new L1S.L1SDCReportList() { Dock = DockStyle.Fill };
      UBlox.Parser.OnUbxMessage += dcReportList.Ublox_OnUbxMessage;
      AddPage("災危通報", dcReportList);
      AddPage("静止精度", new StaticAccuracy.StaticAccuracyView() { Dock = DockStyle.Fill });
      UpdatePortList();

      StatusTimer = new Timer() { Interval = 500 };
      StatusTimer.Tick += (s, e) => UpdateStatusBar();
      StatusTimer.Start();
      UpdateStatusBar();
    }

    /// <summary>
    /// 画面をタブのページとして追加する。
    /// 画面のアンカー配置が実際の大きさから決まるよう、ページは先にタブの表示領域の大きさにしておく。
    /// </summary>
    private void AddPage(string title, Control view)
    {
      var page = new TabPage(title) { Size = Tabs.DisplayRectangle.Size };
      page.Controls.Add(view);
      Tabs.TabPages.Add(page);
    }

    /// <summary>
    /// エラーを表示する。どのスレッドから呼ばれてもUIスレッドで表示し、例外は投げない。
    /// </summary>
    public static void ShowError(Exception ex)
    {
      try
      {
        Console.Error.WriteLine(ex);
        Form owner = Program.MainForm;
        // Without a usable main window, the message box is shown directly on the calling thread.
        // Otherwise it is posted to the UI thread, so the call does not wait for the user.
        if (owner == null || owner.IsDisposed || !owner.IsHandleCreated)
        {
          MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        owner.BeginInvoke(new MethodInvoker(() =>
          MessageBox.Show(owner, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error)));
      }
      catch (Exception e)
      {
        Console.Error.WriteLine(e);
      }
    }

    private void UpdateStatusBar()
    {
      PositionLabel.Text = double.IsNaN(CurrentLatitude) ? "位置: ---" :
        $"緯度 {CurrentLatitude:0.00000000}  経度 {CurrentLongitude:0.00000000}  品質 {MeasureQualityLevel}  {(MeasureValid ? "有効" : "無効")}";
    }

    private void UpdatePortList()
    {
      try
      {
        UBlox.UpdatePortState();
        // The typed text is kept across the refresh of Items.
        string text = PortCombo.Text;
        PortCombo.Items.Clear();
        foreach (var info in UBlox.ConnectionInfos) { PortCombo.Items.Add(info.Name); }
        PortCombo.Text = text;
      }
      catch (Exception ex)
      {
        ShowError(ex);
      }
    }

    private void ConnectButton_Click(object sender, EventArgs e)
    {
      try
      {
        string text = PortCombo.Text.Trim();
        // Text that matches no known port name is treated as a network client address, such as
        // host:port as the tooltip suggests.
        ConnectionInfo info = UBlox.ConnectionInfos.Find(i => i.Name == text)
          ?? new ConnectionInfo() { Name = text, Description = text, Type = ConnectionTypes.NetworkClient };
        UBlox.Open(text, info);
      }
      catch (Exception ex)
      {
        ShowError(ex);
      }
    }

    private void DisconnectButton_Click(object sender, EventArgs e)
    {
      CloseLink();
    }

    /// <summary>
    /// 切断が終わるまで UBloxComm.Close を呼び続ける。
    /// </summary>
    private void CloseLink()
    {
      try
      {
        int TickCount0 = Environment.TickCount;
        // Close returns false while disconnecting is still under way. The loop retries every 10 ms
        // on the calling thread for up to 5 seconds.
        while (!UBlox.Close() && Environment.TickCount - TickCount0 < 5000)
        {
          System.Threading.Thread.Sleep(10);
        }
      }
      catch (Exception ex)
      {
        ShowError(ex);
      }
    }

    private void UBlox_OnCommStateChanged(UBloxComm.CommStates state)
    {
      // The event may arrive off the UI thread, so the label is updated through BeginInvoke, and
      // only once the handle exists. OnHandleCreated then shows the state current at that moment.
      if (IsHandleCreated) { BeginInvoke(new MethodInvoker(() => ShowCommState(state))); }
    }

    private void ShowCommState(UBloxComm.CommStates state)
    {
      CommStateLabel.Text = state == UBloxComm.CommStates.Opened ? "接続中" : "切断";
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      ShowCommState(UBlox.CommState);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Stops the status timer, closes the KML form if one is open, saves the configuration and
      // turns off port watching, all before the blocking CloseLink.
      StatusTimer.Stop();
      NmeaToKml.NmeaToKmlForm.Current?.CloseNmeaToKmlForm();
      Program.Config.Save();
      UBlox.WatchPortState = false;
      CloseLink();
      base.OnFormClosing(e);
    }
  }
}
