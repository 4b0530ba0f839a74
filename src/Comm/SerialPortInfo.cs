/*
 * Lists the machine's COM ports through WMI and labels Bluetooth ones with their paired device. A
 * first query over Ports-class devices builds one SerialPortInfo for each entry whose name carries
 * "(COMn)". A second query over Bluetooth-class devices takes a 12-character address out of each
 * device ID and copies that address and the device name onto every port whose device ID contains
 * it. Bluetooth ports left without a name are then removed, and the list is sorted by port number.
 * ToString builds the combo box label from the description and the device name.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FenneVan.Comm
{
    /// <summary>
    /// シリアルポート情報を取得するクラスです。
    /// </summary>
    public class SerialPortInfo
    {
        /// <summary>
        /// COMポート名 (COM**)
        /// </summary>
        public string PortName;
        /// <summary>
        /// ハードウェアデバイスID (**\\************)
        /// </summary>
        public string DeviceID;
        /// <summary>
        /// デバイスの説明
        /// </summary>
        public string Description;
        /// <summary>
        /// Bluetoothデバイスアドレス
        /// </summary>
        public string Address;
        /// <summary>
        /// Bluetoothデバイス名
        /// </summary>
        public string DeviceName;
        /// <summary>
        /// シリアルポート番号（1～999）
        /// </summary>
        public int PortNo;
        /// <summary>
        /// Bluetoothデバイスかどうか
        /// </summary>
        public bool IsBluetoothDevice;

        /// <summary>
        /// コンボボックスの項目名を作成します。
        /// </summary>
        /// <returns>コンボボックスの項目名</returns>
        public override string ToString()
        {
            // For example, Description "Port (COM3)" with DeviceName "Sensor" gives "Port (COM3)
            // (Sensor)". A null or empty DeviceName leaves the description as it is.
            string s = Description;
            if (DeviceName != null && DeviceName.Length > 0)
            {
                s += " (" + DeviceName + ")";
            }
            return s;
        }
    }

    /// <summary>
    /// SerialPortInfoの配列を管理するクラスです。
    /// </summary>
    public class SerialPortInfoList : List<SerialPortInfo>, ICloneable
    {
        /// <summary>
        /// このオブジェクトのコピーを生成します。
        /// </summary>
        /// <returns>このオブジェクトのコピー</returns>
        public object Clone()
        {
            // The copy has its own item storage, so updating or clearing either list leaves the
            // other as it was. The SerialPortInfo objects themselves are shared.
            var copy = new SerialPortInfoList();
            copy.AddRange(this);
            return copy;
        }

        /// <summary>
        /// 情報を更新します。シリアルポートとBluetoothデバイスを問い合わせ、Bluetoothデバイスアドレスやデバイス名を取得します。
        /// </summary>
        public void UpdateInfo()
        {
            // Emptying the list first means each call rebuilds it rather than appending
            // duplicates.
            this.Clear();
            string query;

            //Class {4d36e978-e325-11ce-bfc1-08002be10318} は Ports の示す値
            //Class {4d36e978-e325-11ce-bfc1-08002be10318}_ENUM は列挙のみ（処理対象外）
            query = "select PNPDeviceID, Name from Win32_PnPEntity where ClassGuid='{4d36e978-e325-11ce-bfc1-08002be10318}' and PNPDeviceID != null";

            ManagementObjectSearcher ss = new ManagementObjectSearcher("root\\cimv2", query);
            // A forward-only, immediately returning enumeration is enough because the results are
            // walked only once.
            ss.Options.Rewindable = false;
            ss.Options.ReturnImmediately = true;

            ManagementObjectCollection moc = ss.Get();
            foreach (ManagementObject mo in moc)
            {
                //  PNPのデバイスID
                string PnpDeviceID = (string)mo["PNPDeviceID"];

                //  デバイスの説明
                string Name = (string)mo["Name"];

                //COM1～COM999
                Regex reg = new Regex("\\(COM[1-9][0-9]?[0-9]?\\)");
                // The pattern needs "(COM", one to three digits with a non-zero first digit, then
                // ")". Trim strips the parentheses, so "USB Serial (COM12)" gives "COM12". With no
                // match, Value is empty and PortName has length 0.
                string PortName = reg.Match( Name ).Value.Trim(new char[] { '(', ')' });

                // "COM1" is the shortest possible match, so a length of at least 4 means a port
                // name was found.
                if (PortName.Length >= 4)
                {
                    //ポート名があった場合
                    SerialPortInfo info = new SerialPortInfo();
                    info.Description = Name;
                    info.PortName = PortName;
                    info.DeviceID = PnpDeviceID;
                    // Skips the three letters "COM", so "COM12" parses to 12.
                    info.PortNo = int.Parse(PortName.Substring(3));
                    // Only the PNP device ID prefix marks a port as Bluetooth. The second query
                    // relies on this flag when pruning.
                    info.IsBluetoothDevice = PnpDeviceID.StartsWith("BTHENUM\\");
                    Add(info);
                }
            }
            // Both objects are disposed before the same variables are reused for the Bluetooth
            // query.
            moc.Dispose();
            ss.Dispose();

            //Class {e0cbf06c-cd8b-4647-bb8a-263b43f0f974} は bluetooth の示す値
            //Class {e0cbf06c-cd8b-4647-bb8a-263b43f0f974}_ENUM は列挙のみ（処理対象外）

            query = "select Name, PNPDeviceID from Win32_PnPEntity where ClassGuid='{e0cbf06c-cd8b-4647-bb8a-263b43f0f974}' and PNPDeviceID != null";
            ss = new ManagementObjectSearcher("root\\cimv2", query); ;
            ss.Options.Rewindable = false;
            ss.Options.ReturnImmediately = true;

            moc = ss.Get();
            foreach (ManagementObject mo in moc)
            {
                string Name = (string)mo["Name"];
                string DeviceID = (string)mo["PNPDeviceID"];

                // Devices whose ID lacks this marker are ignored. Otherwise the 12 characters
                // right after it are used as the address.
                int i = DeviceID.IndexOf("BLUETOOTHDEVICE_");
                if (i >= 0)
                {
                    string DevNo = DeviceID.Substring(i + "BLUETOOTHDEVICE_".Length, 12);
                    foreach (SerialPortInfo spi in this)
                    {
                        // Every port whose device ID contains the address is updated, and a later
                        // matching device overwrites an earlier one. DeviceID is never null here
                        // because the first query excludes null PNPDeviceID.
                        if (spi.DeviceID.Contains(DevNo))
                        {
                            spi.Address = DevNo;
                            spi.DeviceName = Name;
                        }
                    }
                }
            }
            moc.Dispose();
            ss.Dispose();

            // Walking backwards keeps RemoveAt from shifting entries that have not yet been
            // checked. Non-Bluetooth ports are always kept.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (this[i].IsBluetoothDevice && this[i].DeviceName == null)
                {
                    RemoveAt(i);
                }
            }

            //COM番号でソートする
            Sort(delegate(SerialPortInfo a, SerialPortInfo b)
            {
                // Subtraction cannot overflow for port numbers of 1–999. It sorts numerically in
                // ascending order, so COM3 comes before COM12.
                return a.PortNo - b.PortNo;
            });
        }
    }
}
