/*
 * Builds a checklist of output message types and ties each entry to five consecutive receiver
 * setting keys. The constructor adds each entry through Add, which registers that entry's base key
 * and the next four with empty values. OnValueChanged sets each tick from the fifth key alone, and
 * OnBeforeValueSaved writes the tick state as the same "1" or "0" to all five keys.
 */
using FenneVan.Controls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// One checklist entry: the label shown, the base setting key, and whether it starts ticked.
    /// </summary>
    public class NmeaTypeItem
    {
        public NmeaTypeItem(string Name, uint Key, bool Default = false)
        {
            this.Name = Name;
            this.Key = Key;
            this.Default = Default;
        }

        public string Name { get; set; }
        public uint Key { get; set; }
        public bool Default { get; set; }

        /// <summary>
        /// The checked list box displays its items through ToString, so this makes the label
        /// appear.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 出力NMEA設定
    /// </summary>
    public partial class CommMeasNmeaPanel : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommMeasNmeaPanel()
        {
            InitializeComponent();

            try
            {
                // The third argument is the initial tick. A failed key lookup here jumps to the
                // catch below and skips the remaining entries.
                Add("GNDTM（データム参照）", ConfKeys["MSGOUT"]["NMEA_ID_DTM_I2C"].Key, false);
                Add("GNGBS（衛星エラー検出）", ConfKeys["MSGOUT"]["NMEA_ID_GBS_I2C"].Key, true);
                Add("GNGGA（総合測位データ）", ConfKeys["MSGOUT"]["NMEA_ID_GGA_I2C"].Key, true);
                Add("GNGLL（簡易測位データ）", ConfKeys["MSGOUT"]["NMEA_ID_GLL_I2C"].Key, true);
                Add("GNGNS（GNSS確定データ）", ConfKeys["MSGOUT"]["NMEA_ID_GNS_I2C"].Key, true);
                Add("GNGRS（GNSS距離残差）", ConfKeys["MSGOUT"]["NMEA_ID_GRS_I2C"].Key, true);
                Add("GNGSA（GNSS衛星状態）", ConfKeys["MSGOUT"]["NMEA_ID_GSA_I2C"].Key, true);
                Add("GNGST（擬似距離誤差統計）", ConfKeys["MSGOUT"]["NMEA_ID_GST_I2C"].Key, true);
                Add("GNGSV（捕捉衛星状況）", ConfKeys["MSGOUT"]["NMEA_ID_GSV_I2C"].Key, true);
                Add("GNRMC（必要最小GNSSデータ）", ConfKeys["MSGOUT"]["NMEA_ID_RMC_I2C"].Key, true);
                Add("GNVLW（地表／水面距離）", ConfKeys["MSGOUT"]["NMEA_ID_VLW_I2C"].Key, false);
                Add("GNVTG（対地針路と対地速度）", ConfKeys["MSGOUT"]["NMEA_ID_VTG_I2C"].Key, false);
                Add("GNZDA（時間情報）", ConfKeys["MSGOUT"]["NMEA_ID_ZDA_I2C"].Key, false);
                Add("RAWX （マルチGNSS生測位データ）", ConfKeys["MSGOUT"]["UBX_RXM_RAWX_I2C"].Key, true);
                Add("SFRBX（ブロードキャスト航行データサブフレーム）", ConfKeys["MSGOUT"]["UBX_RXM_SFRBX_I2C"].Key, true);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// アイテム追加
        /// </summary>
        private void Add(string Label, UInt32 Key, bool Default)
        {
            try
            {
                NmeaCheckList.Items.Add(new NmeaTypeItem(Label, Key, Default), Default);

                // For a base key K this registers K, K+1, K+2, K+3 and K+4, the same five keys
                // that OnBeforeValueSaved fills.
                F9pSettings.Add(Key, null);
                F9pSettings.Add(Key + 1, null);
                F9pSettings.Add(Key + 2, null);
                F9pSettings.Add(Key + 3, null);
                F9pSettings.Add(Key + 4, null);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 値変更通知時は勝手にコントロールの状態を変更するので、ここでカスタマイズしておく。
        /// </summary>
        public override void OnValueChanged()
        {
            // i holds the item count, taken once, and entries are read back by index in the order
            // they were added.
            for (int i = NmeaCheckList.Items.Count, j = 0; j < i; j++)
            {
                NmeaTypeItem item = NmeaCheckList.Items[j] as NmeaTypeItem;
                // Only Key+4 is read, with 0 passed as the fallback to GetIntValue, and any result
                // other than "0" ticks the entry.
                NmeaCheckList.SetItemChecked(j, GetIntValue(item.Key + 4, 0) != "0");
            }
        }


        /// <summary>
        /// 値保存前に、F9Pに保存すべき値を生成しておく
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            for (int i = NmeaCheckList.Items.Count, j = 0; j < i; j++)
            {
                NmeaTypeItem item = NmeaCheckList.Items[j] as NmeaTypeItem;

                // One tick state drives all five keys, so for base key K a ticked entry sets K
                // through K+4 to "1" and an unticked one sets them to "0".
                string val = (NmeaCheckList.GetItemChecked(j)) ? "1" : "0";
                F9pNewSettings[item.Key] = val;
                F9pNewSettings[item.Key + 1] = val;
                F9pNewSettings[item.Key + 2] = val;
                F9pNewSettings[item.Key + 3] = val;
                F9pNewSettings[item.Key + 4] = val;
            }
        }
    }
}
