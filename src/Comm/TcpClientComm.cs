/*
 * Carries the byte stream over a TCP connection behind ICommBase. Open parses "host:port",
 * connects asynchronously while a ProcessingDialog waits, then starts a background thread that
 * polls the socket and raises OnDataReceived whenever bytes are pending. Recv and Send use the
 * network stream, and Close tears down the stream, client and thread. Every use of the socket
 * locks the client object, so polling, reading, writing and closing never overlap.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using FenneVan.Controls;
using System.Windows.Forms;

namespace FenneVan.Comm
{
    /// <summary>
    /// TCP/IPデバイスとの通信を行うクラスです。
    /// </summary>
    public class TcpClientComm : ICommBase
    {
        private TcpClient client = new TcpClient();
        private NetworkStream stream;
        private Thread RecvThread;

        /// <summary>
        /// データ受信時に発生するイベントです。
        /// </summary>
        public event OnDataReceivedDelegate OnDataReceived;

        /// <summary>
        /// 通信ポートをオープンします。
        /// </summary>
        /// <param name="ConnectionStrings">各ポートIF固有の接続情報</param>
        public void Open(string ConnectionStrings)
        {
            // For example, "localhost:5000" gives host "localhost" and port 5000. Any other number
            // of colon-separated parts is rejected, and a non-numeric port makes int.Parse throw.
            string[] a = ConnectionStrings.Split(':');

            if (a.Length != 2) 
            {
                throw new ApplicationException("接続先の設定に誤りがあります。");
            }

            string Host = a[0].Trim();
            int Port = int.Parse(a[1].Trim());

            ProcessingDialog dlg = new ProcessingDialog("接続中...");

            lock(client)
            {
                dlg.Timeout = 10000;
                dlg.WaitTask = client.ConnectAsync(Host, Port);

                // Abort from the dialog is reported as a connect timeout. Cancel returns with no
                // stream and no receive thread, so a later Send or Recv has no stream to use.
                DialogResult ret = dlg.ShowDelay(1000);
                if (ret == DialogResult.Abort)
                {
                    throw new ApplicationException("一定時間内に接続を完了できませんでした。");
                }
                else if(ret == DialogResult.Cancel)
                {
                    return;
                }

                stream = client.GetStream();
            }

            // The thread starts only after the lock is released, because its loop takes the same
            // lock.
            RecvThread = new Thread(
                new ThreadStart(this.WatchReceiveThread)
                );

            RecvThread.Start();
        }

        /// <summary>
        /// 通信ポートを閉じます。
        /// </summary>
        public void Close()
        {
            // Holding the lock keeps the receive thread and Recv/Send from touching the stream
            // while it is being closed.
            lock(client)
            {
                if(stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }

                if(client.Connected)
                {
                    client.Close();
                }
            }

            if(RecvThread != null)
            {
                // The join happens outside the lock because the thread needs the lock to see
                // Connected as false and leave its loop. The join waits at most 3 seconds.
                RecvThread.Join(3000);
            }

            // Closing the stream disposed the client's socket, so the next Open connects with a
            // fresh client.
            client = new TcpClient();
        }

        /// <summary>
        /// 通信ポートがオープンしているかを返します。
        /// </summary>
        /// <returns>オープンしている場合は true。クローズしている場合 false。</returns>
        public bool IsOpen()
        {
            // This reports the client's Connected state, which reflects the last socket operation
            // rather than a live check.
            return client.Connected;
        }

        /// <summary>
        /// データが受信されているかどうかを監視するスレッド
        /// </summary>
        public void WatchReceiveThread()
        {
            // Each pass holds the lock only to check the connection and pending bytes, and sleeps
            // 1 ms while nothing is pending. The loop ends once the client is no longer connected.
            while(true)
            {
                //排他制御（ポートと通信スレッドを切断している間は終了）
                lock(client)
                {
                    if(client.Connected == false)
                    {
                        break;
                    }
                    if(client.Available <= 0)
                    {
                        //データ未受信
                        Thread.Sleep(1);
                        continue;
                    }
                }

                // The handler runs outside the lock so it can call Recv, which locks the client.
                // If the handler does not read, bytes stay pending and the event is raised again
                // on the next pass.
                if(OnDataReceived != null)
                {
                    OnDataReceived();
                }
            }
        }

        /// <summary>
        /// データを受信します。
        /// </summary>
        /// <returns>受信データ</returns>
        public byte[] Recv()
        {
            lock(client)
            {
                // 受信してないデータも無視して一括
                byte[] data = new byte[client.Available];
                // The buffer is sized by Available, so with nothing pending an empty array is
                // returned.
                stream.Read(data, 0, data.Length);
                return data;
            }
        }

        /// <summary>
        /// データを送信します。
        /// </summary>
        /// <param name="data">送信データ</param>
        public void Send(byte[] data)
        {
            lock(client)
            {
                // Writing under the lock keeps Close from disposing the stream in the middle of a
                // write.
                stream.Write(data, 0, data.Length);
            }
        }
    }
}
