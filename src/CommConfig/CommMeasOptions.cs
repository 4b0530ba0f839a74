using System;
using System.Windows.Forms;
using FenneVan.CommConfig;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 測位オプション設定パネル
    /// </summary>
    public partial class CommMeasOptions : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommMeasOptions()
        {
            InitializeComponent();

            try
            {
                F9pSettings.Add(ConfKeys["RATE"]["MEAS"].Key, null);
                F9pSettings.Add(ConfKeys["NMEA"]["HIGHPREC"].Key, null);
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 値変更通知時に表示を更新する
        /// </summary>
        public override void OnValueChanged()
        {
            // 1000 matches the designer's initial text, and the unit shown beside it is
            // milliseconds.
            IntervalEdit.Text = GetIntValue(ConfKeys["RATE"]["MEAS"].Key, 1000);
            HighPrecCheck.Checked = GetIntValue(ConfKeys["NMEA"]["HIGHPREC"].Key, 0) != "0";
        }

        /// <summary>
        /// 値保存前に、F9Pに保存すべき値を生成しておく
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            int val;
            // Validation runs before any write, so a bad interval leaves both new settings
            // untouched. Empty, non-numeric or out-of-range text fails, and so do 0 and negative
            // values.
            if (!Int32.TryParse(IntervalEdit.Text, out val) || val <= 0)
            {
                throw new ApplicationException("測位周期の値が不正です。");
            }

            string precVal = HighPrecCheck.Checked ? "1" : "0";

            F9pNewSettings[ConfKeys["RATE"]["MEAS"].Key] = val.ToString();
            F9pNewSettings[ConfKeys["NMEA"]["HIGHPREC"].Key] = precVal;
        }
    }
}
