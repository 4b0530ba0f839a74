/*
 * Links each satellite-system checkbox to a group of signal configuration keys and moves values
 * between those checkboxes and the settings dictionaries. The constructor looks up each key's
 * numeric id in the "SIGNAL" group of ConfKeys, registers it in F9pSettings with a null value, and
 * stores the ids as an array in the checkbox's Tag. OnValueChanged reads only the first id of each
 * group to set the check state, while OnBeforeValueSaved writes "1" or "0" to every id of the
 * group in F9pNewSettings. Both handlers cast the Tag of every CheckBox in Controls to uint[], so
 * each one must have been passed through Add.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    public partial class CommMeasSatellitePanel : CommConfigPanelBase
    {
        public CommMeasSatellitePanel()
        {
            this.InitializeComponent();
            // An exception from any Add call stops the remaining bindings and is reported through
            // MainForm.ShowError instead of being thrown to the caller.
            try
            {
                // 各チェックに対して制御対象とするキーを設定する。
                this.Add(this.GpsCheck, new string[] { "GPS_ENA", "GPS_L1CA_ENA", "GPS_L2C_ENA" });
                this.Add(this.SbasCheck, new string[] { "SBAS_ENA", "SBAS_L1CA_ENA" });
                this.Add(this.GalileoCheck, new string[] { "GAL_ENA", "GAL_E1_ENA", "GAL_E5B_ENA" });
                this.Add(this.BeiDouCheck, new string[] { "BDS_ENA", "BDS_B1_ENA", "BDS_B2_ENA" });
                this.Add(this.QzssCheck, new string[] { "QZSS_ENA", "QZSS_L1CA_ENA", "QZSS_L1S_ENA", "QZSS_L2C_ENA" });
                this.Add(this.GlonassCheck, new string[] { "GLO_ENA", "GLO_L1_ENA", "GLO_L2_ENA" });
            }
            catch (Exception exp)
            {
                MainForm.ShowError(exp);
            }
        }

        /// <summary>
        /// チェックとキーの対応をtagに持たせる。
        /// </summary>
        /// <param name="checkBox"></param>
        /// <param name="keys"></param>
        private void Add(CheckBox checkBox, string[] keys)
        {
            // キー一覧
            List<uint> keyList = new List<uint>();
            foreach (string key in keys)
            {
                // キーを取得し、キーリストに渡す。
                uint f9pkey = ConfKeys["SIGNAL"][key].Key;
                F9pSettings.Add(f9pkey, null);
                keyList.Add(f9pkey);
            }
            // Key order is kept, so the first element is the group's master key, such as GPS_ENA
            // for GpsCheck.
            checkBox.Tag = keyList.ToArray();
        }

        /// <summary>
        /// 変更されたパネルごとに独自の変更処理を実装する。
        /// </summary>
        public override void OnValueChanged()
        {
            // 各プロパティの値を本パネルに反映する。
            foreach (Control control in Controls)
            {
                // 各チェックの設定値を取得し、チェック状態を変更する。
                if (control is CheckBox)
                {
                    // チェックと対応するキーを取得する。
                    CheckBox checkBox = control as CheckBox;
                    // The box is checked whenever the first key's value is anything other than
                    // "0".
                    uint[] keys = (uint[])control.Tag;
                    // キーの値によらず、先頭のキーのチェック状態のみ考慮する。
                    checkBox.Checked = (GetIntValue(keys[0], 0) != "0");
                }
            }
        }

        /// <summary>
        /// 変更プロパティを解析、変更するプロパティの値をnewProperty辞書に書き込む。
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            // 本パネルの値を各プロパティに反映する。
            foreach (Control control in Controls)
            {
                // 各チェックのチェック状態を取得する。
                if (control is CheckBox)
                {
                    // チェックと対応するキーを取得する。
                    CheckBox checkBox = control as CheckBox;
                    uint[] keys = (uint[])control.Tag;
                    // 対応する各キーの値を設定状態に応じて保存用キーに設定する。
                    foreach (uint f9pkey in keys)
                    {
                        // Checking GpsCheck writes "1" to all three GPS keys, so the per-signal
                        // keys always follow the box on save.
                        F9pNewSettings[f9pkey] = checkBox.Checked ? "1" : "0";
                    }
                }
            }
        }

    }
}
