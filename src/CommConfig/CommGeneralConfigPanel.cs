/*
 * Panel that shows the device version and the GNSS module name, firmware version and protocol
 * version as name/value labels. The labels are refreshed from GetStatusValue whenever
 * OnValueChanged is called.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 全般パネル（本体とGNSSモジュールのバージョン）
    /// </summary>
    public class CommGeneralConfigPanel : CommConfigPanelBase
    {
        private PanelHeaderLabel panelHeaderLabel1;
        private ItemValueLabel VersionLabel;
        private ItemValueLabel GnssModuleNameLabel;
        private ItemValueLabel GnssFwVerLabel;
        private ItemValueLabel GnssProtVerLabel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommGeneralConfigPanel()
        {
            panelHeaderLabel1 = new PanelHeaderLabel() { Text = "全般", Dock = DockStyle.Top, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, MinimumSize = new Size(0, 24), MaximumSize = new Size(0, 24), Height = 24 };
            var flow = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, Dock = DockStyle.Fill };
            VersionLabel = NewLabel(flow, "バージョン");
            GnssModuleNameLabel = NewLabel(flow, "GNSSモジュール");
            GnssFwVerLabel = NewLabel(flow, "GNSS FW");
            GnssProtVerLabel = NewLabel(flow, "GNSSプロトコル");
            Controls.Add(flow);
            Controls.Add(panelHeaderLabel1);
            // Each label is 420 × 22 plus a 1-pixel margin on every side, so two fit across 865
            // pixels. The four labels take two 24-pixel rows, which with the 24-pixel header gives
            // the height of 72.
            Size = new Size(865, 72);
        }

        /// <summary>
        /// Creates one label with a 160-pixel name part, adds it to the flow panel in call order,
        /// and returns it so the caller can set its value later.
        /// </summary>
        private static ItemValueLabel NewLabel(FlowLayoutPanel flow, string name)
        {
            var label = new ItemValueLabel() { ItemName = name, Size = new Size(420, 22), Margin = new Padding(1) };
            label.ItemWidth = 160;
            flow.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// 取得したステータスを表示する
        /// </summary>
        public override void OnValueChanged()
        {
            VersionLabel.Value = GetStatusValue("Version");
            GnssModuleNameLabel.Value = GetStatusValue("GnssModuleName");
            GnssFwVerLabel.Value = GetStatusValue("GnssFwVer");
            GnssProtVerLabel.Value = GetStatusValue("GnssProtVer");
        }
    }
}
