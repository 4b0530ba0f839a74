using System;

namespace FenneVan.DeviceSearch
{
    /// <summary>
    /// デバイス情報通信用データ
    /// </summary>
    public class DeviceSearchInfo
    {
        /// <summary>
        /// 機種名
        /// </summary>
        public string DeviceName;
        /// <summary>
        /// MACアドレス
        /// </summary>
        public string MacAddress;
        /// <summary>
        /// バージョン
        /// </summary>
        public string Version;
        /// <summary>
        /// WiFiモード
        /// </summary>
        public string WiFiMode;
        /// <summary>
        /// IP
        /// </summary>
        public string IP;
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public string SubnetMask;
        /// <summary>
        /// ゲートウェイ
        /// </summary>
        public string Gateway;
        /// <summary>
        /// DNS
        /// </summary>
        public string Dns;
        /// <summary>
        /// 北緯
        /// </summary>
        public string Latitude;
        /// <summary>
        /// 東経
        /// </summary>
        public string Longitude;
        /// <summary>
        /// 高度（単位：m）
        /// </summary>
        public string Altitude;
        /// <summary>
        /// 品質（0：未確定 1：単独測位 2：相対測位 4：RTK測位Fixed解 5：RTK測位Float解 6：推測／自律航法測位）
        /// </summary>
        public string Quality;
        /// <summary>
        /// ポート設定（送受信）
        /// </summary>
        public string TcpServerPort;
        /// <summary>
        /// 更新時間
        /// </summary>
        public DateTime UpdateTime;

        /// <summary>
        /// 品質 文字列
        /// </summary>
        public string QualityString
        {
            get
            {
                // int.Parse throws when Quality is null, empty or not a plain integer, so reading
                // this property throws instead of falling back to "---".
                switch (int.Parse(Quality))
                {
                    case 0:
                        return "未確定";
                    case 1:
                        return "単独測位";
                    case 2:
                        return "相対測位";
                    case 4:
                        return "RTK測位Fixed解";
                    case 5:
                        return "RTK測位Float解";
                    case 6:
                        return "推測／自律航法測位";
                    // Any code without its own case, such as 3 or 7, shows as "---".
                    default:
                        return "---";
                }
            }
        }

        public override string ToString()
        {
            // String concatenation treats a null field as empty, so a device with no MacAddress
            // shows as its name followed by "()" rather than throwing.
            return DeviceName + "(" + MacAddress + ")";
        }
    }
}
