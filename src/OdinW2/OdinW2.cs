/*
 * Holds a Bluetooth device name and Wi-Fi access point settings, each with a default, plus a plain
 * record for one command exchange. The System.ComponentModel Category and DisplayName attributes
 * group the properties and give them Japanese labels for component-model property editors. Both
 * enums carry a TypeConverter attribute, so those editors convert their values to and from text
 * through EnumDisplayNameConverter. SendData has no behaviour; other code reads and writes its
 * public fields.
 */
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic;
using FenneVan;
using FenneVan.Controls;
using FenneVan.Properties;

namespace FenneVan.OdinW2
{
    public class SettingValue
    {
        [Category("Bluetooth"), DisplayName("デバイス名")]
        public string BluetoothDeviceName { get; set; } = "QZPOZ";

        [Category("Wi-Fiアクセスポイント"), DisplayName("SSID")]
        public string WifiApSSID { get; set; } = "QZPOZ";

        [Category("Wi-Fiアクセスポイント"), DisplayName("認証モード")]
        public WifiAuthentications WifiApAuth { get; set; } = WifiAuthentications.Open;

        [Category("Wi-Fiアクセスポイント"), DisplayName("セキュリティモード")]
        public WifiSecutiry WifiApSecurity { get; set; } = WifiSecutiry.Open;

        [Category("Wi-Fiアクセスポイント"), DisplayName("事前共有鍵／パスワード")]
        public string WifiApPassword { get; set; } = "wifiqzpoz";

        [Category("Wi-Fiアクセスポイント"), DisplayName("QZNEOのIPアドレス")]
        public string WifiApIpAddress { get; set; } = "192.168.0.20";

        [Category("Wi-Fiアクセスポイント"), DisplayName("QZNEOのポート番号")]
        public int WifiApPortNo { get; set; } = 5003;

        [Category("Wi-Fiアクセスポイント"), DisplayName("QZNEOのサブネットマスク")]
        public string WifiApSubnetMask { get; set; } = "255.255.255.0";

        [Category("Wi-Fiアクセスポイント"), DisplayName("QZNEOのデフォルトゲートウェイ")]
        public string WifiApDefaultGateway { get; set; } = "0.0.0.0";

        [Category("Wi-Fiアクセスポイント"), DisplayName("DHCPサーバを使用する")]
        public bool WifiApUseDHCPServer { get; set; } = true;

        [TypeConverter(typeof(EnumDisplayNameConverter))]
        public enum WifiAuthentications : int
        {
            [EnumDisplayName("なし")]
            Open=1,
            [EnumDisplayName("WPA2 (AES-CCMP)")]
            WPA2,
            [EnumDisplayName("WPA/WPA2 Mixed Mode (RC4-TKIP + AES-CCMP)")]
            WPA_WPA2,
            [EnumDisplayName("WPA (RC4-TKIP)")]
            WPA,
        }
        [TypeConverter(typeof(EnumDisplayNameConverter))]
        public enum WifiSecutiry : int
        {
            [EnumDisplayName("なし")]
            Open = 1,
            [EnumDisplayName("事前共有鍵")]
            PSK,
        }
    }

    public class SendData
    {
        public bool Sent = false;
        public int SendTime = 0;
        /// <summary>
        /// Command, EchoBack and Reply start as empty strings rather than null, while ListItem
        /// stays null until it is assigned.
        /// </summary>
        public string Command = "";
        public string EchoBack = "";
        public string Reply="";
        public ListViewItem ListItem = null;
    }
}
