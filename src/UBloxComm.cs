/*
 * Manages one receiver connection: Open picks a serial or TCP transport from a ConnectionInfo and
 * subscribes to its data event, received bytes go to the shared parser, and Send frames a class,
 * ID and payload with a checksum. CommState changes only in Close and in the port watcher, which
 * polls the transport every 500 ms and raises OnCommStateChanged on a change. Closing an open
 * transport runs on a background thread, so Close can return before the link is down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenneVan.Comm;
using System.Threading;

namespace FenneVan
{
  /// <summary>
  /// UBloxの受信コントロールクラス
  /// </summary>
  public class UBloxComm
  {
    private Thread _CloseThread = null;
    public delegate void CommStateChangedDelegate(CommStates states);
    public enum CommStates
    {
      Disabled = 0,
      Closed = 1,
      Opened = 2,
      Unknown = 9999
    }

    private ICommBase Comm { get; set; }

    private CommStates _CommState = CommStates.Unknown;

    public List<ConnectionInfo> ConnectionInfos = new List<ConnectionInfo>();
    SerialPortInfoList PortList = new SerialPortInfoList();

    /// <summary>
    /// プロトコルパーサ
    /// </summary>
    public UBloxMessageParser Parser { get; private set; } = new UBloxMessageParser();

    public UBloxComm()
    {
    }

    public void Open(string ConfigName, ConnectionInfo info)
    {
      // When the old link is still open, Close only starts a background close and returns false;
      // Open carries on regardless and replaces Comm.
      this.Close();

      string userFlendryName;
      // Serial types open by port name and a network client by its Description text; any other
      // type throws, leaving Comm as Close left it.
      switch (info.Type)
      {
        case ConnectionTypes.UsbSerialPort:
        case ConnectionTypes.BluetoothSerialPort:
          Comm = new SerialComm();
          userFlendryName = info.Name;
          break;
        case ConnectionTypes.NetworkClient:
          Comm = new TcpClientComm();
          userFlendryName = info.Description;
          break;
        case ConnectionTypes.NetworkServer:
        default:
          throw new ApplicationException("現在はまだ対応していない通信です。");
      }
      Comm.OnDataReceived += Comm_DataReceived;
      Comm.Open(userFlendryName);
    }
    public bool Close()
    {
      if (Comm == null) { return true; }
      if (Comm.IsOpen())
      {
        // While a background close is running, further calls return false until that thread clears
        // _CloseThread.
        if (_CloseThread != null) { return false; }
        // The thread is handed the connection to close, so an Open that replaces Comm at once
        // cannot have its new connection closed instead. The old one stops delivering data now.
        Comm.OnDataReceived -= Comm_DataReceived;
        _CloseThread = new Thread(CloseThread);
        _CloseThread.Start(Comm);
        return false;
      }
      else
      {
        // Only this branch resets the parser and reports Closed; after a background close, a later
        // Close call or the port watcher reports it.
        Parser.Clear();
        Comm = null;
        CommState = CommStates.Closed;
        return true;
      }
    }
    private void CloseThread(object comm)
    {
      ((ICommBase)comm).Close();
      _CloseThread = null;
    }

    public CommStates CommState
    {
      get { return _CommState; }
      private set
      {
        if (_CommState == value) { return; }
        _CommState = value;
        OnCommStateChanged?.Invoke(value);
      }
    }
    public event CommStateChangedDelegate OnCommStateChanged;

    System.Timers.Timer PortWatchTimer;
    bool UpdatingPortState;

    public bool WatchPortState
    {
      get { return PortWatchTimer != null; }
      set
      {
        if (value)
        {
          // The state is checked at once, so listeners get the current value before the first
          // tick.
          UpdateCommState();
          PortWatchTimer = new System.Timers.Timer() { Interval = 500 };
          // With AutoReset off and the handler restarting the timer in finally, ticks never
          // overlap, and polling stops once PortWatchTimer is cleared. The handler runs on a
          // thread-pool thread, so OnCommStateChanged is raised there.
          PortWatchTimer.AutoReset = false;
          PortWatchTimer.Elapsed += new System.Timers.ElapsedEventHandler((object sender, System.Timers.ElapsedEventArgs e) =>
          {
            try
            {
              UpdatingPortState = true;
              UpdateCommState();
            }
            catch (Exception ex)
            {
              MainForm.ShowError(ex);
            }
            finally
            {
              if (PortWatchTimer != null) { PortWatchTimer.Start(); }
              UpdatingPortState = false;
            }
          });
          PortWatchTimer.Start();
        }
        else
        {
          if (PortWatchTimer != null)
          {
            PortWatchTimer.Stop();
            PortWatchTimer = null;
            // After stopping, waits up to about 1000 ms for a tick that is already running to
            // finish.
            int TickCount0 = Environment.TickCount;
            while (UpdatingPortState)
            {
              if (Environment.TickCount - TickCount0 > 1000) { break; }
              Thread.Sleep(1);
            }
          }
        }
      }
    }

    private void UpdateCommState()
    {
      CommState = (Comm == null || !Comm.IsOpen()) ?
        CommStates.Closed : CommStates.Opened;
    }

    public void UpdatePortState()
    {
      PortList.UpdateInfo();

      ConnectionInfos.Clear();
      foreach (SerialPortInfo port in PortList)
      {
        ConnectionInfos.Add(new ConnectionInfo()
        {
          Name = port.PortName,
          Description = port.ToString(),
          Type = port.IsBluetoothDevice ? ConnectionTypes.BluetoothSerialPort : ConnectionTypes.UsbSerialPort
        });
      }
    }

    private void Comm_DataReceived()
    {
      try
      {
        // Data is dropped until CommState is Opened, and only UpdateCommState sets that, so
        // nothing is parsed unless the port watcher has seen the link open.
        if (CommState != CommStates.Opened) { return; }
        Parser.Parse(Comm.Recv());
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    /// <summary>
    /// データを送信する
    /// </summary>
    public void Send(byte Class, byte ID, byte[] Payload)
    {
      if (CommState != CommStates.Opened) { throw new ApplicationException("通信が切断されています。"); }
      Send(CreateSendData(Class, ID, Payload));
    }
    public byte[] CreateSendData(byte Class, byte ID, byte[] Payload)
    {
      List<byte> Buf = new List<byte>();
      // For class 0x06, ID 0x01 and a 3-byte payload the frame is B5 62 06 01, then the length 03
      // 00 in BitConverter's byte order (little-endian on usual hardware), then the payload, then
      // the checksum of every byte after the first two. The ushort cast stores Payload.Length
      // modulo 65536.
      Buf.AddRange(new byte[] { 0xB5, 0x62, Class, ID });
      Buf.AddRange(BitConverter.GetBytes((ushort)Payload.Length));
      Buf.AddRange(Payload);
      Buf.AddRange(Parser.CalcCheckSum(Buf.ToArray(), 2, Buf.Count - 2));
      return Buf.ToArray();
    }
    public void Send(byte[] Data)
    {
      // With console logging on, each outgoing frame is printed as hex bytes before it is sent.
      if (Program.IsOutputConsoleLog)
      {
        Console.Write("Send: ");
        foreach (var b in Data) { Console.Write(b.ToString("X2") + " "); }
        Console.WriteLine();
      }
      Comm.Send(Data);
    }
  }
}
