/*
 * Wraps a serial port opened at 115200 bps, 8 data bits, no parity and one stop bit, and polls it
 * from a background thread instead of relying on the port's receive event. Open starts the thread,
 * which raises OnDataReceived while unread bytes are pending. The handler is expected to drain
 * them with Recv, and Send can write from any thread. Port access in the poller, Recv, Send and
 * Close is serialized by locking on this instance.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace FenneVan.Comm
{
    /// <summary>
    /// シリアルポート(115200bps 8N1)との通信を行うクラスです。
    /// Mono では SerialPort.DataReceived が発生しないため、受信は専用スレッドで監視します。
    /// </summary>
    public class SerialComm : ICommBase
    {
        private SerialPort Port;
        private Thread RecvThread;
        /// <summary>
        /// Set by Close and read by the polling thread without a lock, hence volatile so the loop
        /// sees the change.
        /// </summary>
        private volatile bool Closing;

        /// <summary>
        /// データ受信時に発生するイベントです。
        /// </summary>
        public event OnDataReceivedDelegate OnDataReceived;

        /// <summary>
        /// 通信ポートをオープンします。
        /// </summary>
        /// <param name="ConnectionStrings">ポート名 (COM**)</param>
        public void Open(string ConnectionStrings)
        {
            Port = new SerialPort(ConnectionStrings, 115200, Parity.None, 8, StopBits.One);
            Port.Open();
            Closing = false;
            // A background thread does not keep the process alive if Close is never called.
            RecvThread = new Thread(WatchReceiveThread) { IsBackground = true };
            RecvThread.Start();
        }

        /// <summary>
        /// 通信ポートを閉じます。
        /// </summary>
        public void Close()
        {
            Closing = true;
            // Skips the join when Close is called from a handler on the polling thread, which
            // would otherwise wait on itself for the full timeout.
            if (RecvThread != null && RecvThread != Thread.CurrentThread)
            {
                RecvThread.Join(3000);
            }
            lock (this)
            {
                if (Port != null && Port.IsOpen)
                {
                    Port.Close();
                }
            }
        }

        /// <summary>
        /// 通信ポートがオープンしているかを返します。
        /// </summary>
        public bool IsOpen()
        {
            return Port != null && Port.IsOpen;
        }

        /// <summary>
        /// データが受信されているかどうかを監視するスレッド
        /// </summary>
        private void WatchReceiveThread()
        {
            while (!Closing)
            {
                bool Waiting;
                lock (this)
                {
                    // Checked under the lock so Close cannot shut the port between the IsOpen test
                    // and the byte count.
                    Waiting = Port.IsOpen && Port.BytesToRead > 0;
                }
                if (!Waiting)
                {
                    Thread.Sleep(1);
                    continue;
                }
                // Raised outside the lock, and again on every pass while bytes remain, so a
                // handler that does not call Recv is invoked repeatedly.
                OnDataReceived?.Invoke();
            }
        }

        /// <summary>
        /// 受信済みのデータを返します。
        /// </summary>
        public byte[] Recv()
        {
            lock (this)
            {
                byte[] data = new byte[Port.BytesToRead];
                if (data.Length == 0) { return data; }
                int n = Port.Read(data, 0, data.Length);
                // Read may return fewer bytes than were counted, so the array is trimmed to the
                // bytes actually read.
                if (n < data.Length) { Array.Resize(ref data, n); }
                return data;
            }
        }

        /// <summary>
        /// データを送信します。
        /// </summary>
        public void Send(byte[] data)
        {
            lock (this)
            {
                Port.Write(data, 0, data.Length);
            }
        }
    }
}
