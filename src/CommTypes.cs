/*
 * Declares the connection kinds (serial over USB or Bluetooth, network client or server) and the
 * GNSS constellation identifiers.
 */
using System.Windows.Forms;

using Cyotek.Windows.Forms;
using FenneVan.L1S;
using FenneVan.CommConfig;
using FenneVan.Comm;
using FenneVan.StaticAccuracy;

namespace FenneVan
{
	public enum ConnectionTypes
	{
		UsbSerialPort,
		BluetoothSerialPort,
		NetworkClient,
		NetworkServer
	}

	public enum GnssIDs
	{
		GPS,
		SBAS,
		Galileo,
		BeiDou,
		IMES,
		QZSS,
		GLONASS
	}
}
