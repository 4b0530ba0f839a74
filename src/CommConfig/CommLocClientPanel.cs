/*
 * Panel that has only a header strip and no settings of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 測位クライアントパネル（見出しのみ。設定項目は無い）
    /// </summary>
    public class CommLocClientPanel : CommConfigPanelBase
    {
        private PanelHeaderLabel panelHeaderLabel1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommLocClientPanel()
        {
            panelHeaderLabel1 = new PanelHeaderLabel() { Text = "測位クライアント", Dock = DockStyle.Top, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, MinimumSize = new Size(0, 24), MaximumSize = new Size(0, 24), Height = 24 };
            // No body control is added, so the panel shows just its header and has nothing to
            // collapse.
            Controls.Add(panelHeaderLabel1);
        }
    }
}
