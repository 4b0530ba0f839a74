using System;
using FenneVan.Controls;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 測位結果・履歴設定パネル
    /// </summary>
    public partial class CommLocHisConfigPanel : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommLocHisConfigPanel()
        {
            InitializeComponent();

            SetCheckRelation(UseLocHisCheck, LocHisHoursEdit);
        }

        /// <summary>
        /// 値変更通知時は勝手にコントロールの状態を変更するので、ここでカスタマイズしておく。
        /// </summary>
        public override void OnValueChanged()
        {
            //----------------------------------
            // 測位結果履歴
            //----------------------------------
            UseLocHisCheck.Checked = GetCheckValue("LocationHistoryEnabled", false);
            // GetIntValue returns text, and 8 hours is the fallback passed to it.
            LocHisHoursEdit.Text = GetIntValue("LocationHistoryHours", 8);
        }

        /// <summary>
        /// 値保存時は新しい値を格納しておく
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            // The hours are checked before anything is stored, so empty or non-numeric text
            // leaves both new values untouched.
            if (!int.TryParse(LocHisHoursEdit.Text, out _))
            {
                throw new ApplicationException("保存期間の値が不正です。");
            }

            NewValues["LocationHistoryEnabled"] = UseLocHisCheck.Checked ? "1" : "0";
            // Parsing then formatting normalises the text, so "08" is stored as "8".
            NewValues["LocationHistoryHours"] = int.Parse(LocHisHoursEdit.Text).ToString();
        }
    }
}
