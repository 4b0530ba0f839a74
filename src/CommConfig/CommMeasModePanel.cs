/*
 * Shows one group of radio buttons for a single receiver setting and moves its value between that
 * setting and the buttons. The constructor registers the setting's key with an empty value and
 * gives each button an integer Tag. OnValueChanged checks the button whose Tag matches the stored
 * number, and OnBeforeValueSaved writes the checked button's Tag back as text.
 */
using System;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 測位モード設定パネル
    /// </summary>
    public partial class CommMeasModePanel : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommMeasModePanel()
        {
            InitializeComponent();

            try
            {
                //----------------------------------
                // 対象読み出し用F9P設定定義
                //----------------------------------
                F9pSettings.Add(ConfKeys["NAVSPG"]["DYNMODEL"].Key, null);

                // Each Tag is the exact number read and written for its button, and it must stay a
                // boxed int because both handlers cast it with (int).
                PortableRadio.Tag       = 0;
                StationaryRadio.Tag     = 2;
                PedestrainRadio.Tag     = 3;
                AutomotiveRadio.Tag     = 4;
                SeaRadio.Tag            = 5;
                Air1gRadio.Tag          = 6;
                Air2gRadio.Tag          = 7;
                Air4gRadio.Tag          = 8;
                WristRadio.Tag          = 9;
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, so the panel is still built if a key
                // lookup fails.
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 値変更通知
        /// </summary>
        public override void OnValueChanged()
        {
            //----------------------------------
            // 測位モード
            //----------------------------------
            int mode = Int32.Parse(GetIntValue(ConfKeys["NAVSPG"]["DYNMODEL"].Key, 0));
            // Only RadioButtons are matched, so the header label is skipped. A stored number that
            // no Tag equals leaves every button unchecked.
            foreach (Control ctrl in Controls)
            {
                if (ctrl is RadioButton)
                {
                    ((RadioButton)ctrl).Checked = ((int)ctrl.Tag == mode);
                }
            }
        }


        /// <summary>
        /// 値保存前に、F9Pに保存すべき値を生成しておく
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            //----------------------------------
            // 選択値
            //----------------------------------
            int mode = 0;

            // The first checked button in Controls order wins. If none is checked, mode stays 0,
            // the same value PortableRadio carries.
            foreach (Control ctrl in Controls)
            {
                if ((ctrl is RadioButton) && ((RadioButton)ctrl).Checked)
                {
                    mode = (int)ctrl.Tag;
                    break;
                }
            }

            //----------------------------------
            // 測位モード
            //----------------------------------
            F9pNewSettings[ConfKeys["NAVSPG"]["DYNMODEL"].Key] = mode.ToString();
        }
    }
}
