/*
 * Turns a serial port into a line-based text channel: Open configures and opens the port after
 * closing any earlier one, received text is buffered and split at CR or LF into non-empty messages
 * raised through the event, and Send writes one CRLF-terminated line.
 */
using System;
using System.IO.Ports;

namespace FenneVan.OdinW2 {
    public class OdinComm {
        public SerialPort Port { get; private set; }
        public delegate void OdinMessageReceived( string Message );
        public event OdinMessageReceived OnOdinMessageReceived;
        /// <summary>
        /// Holds received text after the last CR or LF, kept across DataReceived calls until its
        /// line ends.
        /// </summary>
        private string ReadBuffer = "";

        public void Open( string PortName ) {
            // Closing first detaches the earlier port's handler, so reopening never leaves two
            // handlers attached.
            Close();
            Port = new SerialPort {
                PortName = PortName, BaudRate = 115200, DataBits = 8,
                Parity = Parity.None, StopBits = StopBits.One,
                Handshake = Handshake.None, RtsEnable = true, DtrEnable = true,
                Encoding = System.Text.Encoding.ASCII, NewLine = "\r\n"
            };
            Port.DataReceived += Port_DataReceived;
            Port.Open();
        }

        public void Close() {
            if( Port == null ) return;
            // A port that failed to open or has dropped is disposed too, and its handler removed.
            if( Port.IsOpen ) Port.Close();
            Port.DataReceived -= Port_DataReceived;
            Port.Dispose(); Port = null;
        }

        private void Port_DataReceived( object sender, SerialDataReceivedEventArgs e ) {
            if( Port == null ) return;
            if( ! Port.IsOpen ) return;
            ReadBuffer += Port.ReadExisting();
            int i;
            // CR and LF each split, so "abc\r\n" gives "abc" plus an empty piece, which is
            // dropped.
            while( ( i = ReadBuffer.IndexOfAny( new char[] {'\r', '\n'} ) ) >= 0 ) {
                var s = ReadBuffer.Substring( 0, i );
                ReadBuffer = ReadBuffer.Substring( i + 1 ); // Skip EOL
                if( s.Length > 0 ) OnOdinMessageReceived?.Invoke( s );
            }
        }

        public void Send( string Message ) {
            if( Port == null ) return;
            if( ! Port.IsOpen ) return;
            // WriteLine appends the "\r\n" NewLine set in Open.
            Port.WriteLine( Message );
        }
    }
}
