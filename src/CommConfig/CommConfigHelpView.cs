/*
 * Fixed-size dialog that shows the steps for connecting the device over a USB cable and choosing
 * its COM port, and is closed with an OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 本体との接続方法のヘルプ
    /// </summary>
    public class CommConfigHelpView : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommConfigHelpView()
        {
            Text = "接続のしかた";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // With manual positioning the form opens at its Location property rather than being
            // placed by Windows.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(420, 190);
            var label = new Label()
            {
                Bounds = new Rectangle(12, 12, 396, 130),
                Text = "本体の設定を読み書きするには:\r\n"
                    + "1. 本体の予備端子（USB）とPCをUSBケーブルでつなぎます。\r\n"
                    + "2. ツールバーの「接続先」で、そのUSBケーブルのCOMポートを選びます。\r\n"
                    + "3. 「設定を取得」で本体の設定を読み込み、変更したら「設定を反映」で書き込みます。",
            };
            var ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(320, 150, 88, 28) };
            ok.Click += (s, e) => Close();
            Controls.Add(label);
            Controls.Add(ok);
            // Enter presses OK, which both returns DialogResult.OK and closes the form.
            AcceptButton = ok;
        }
    }
}
