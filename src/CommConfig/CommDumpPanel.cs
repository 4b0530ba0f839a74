/*
 * Console panel that appends text received from the device to a read-only black text box. Each
 * line typed in the input box is raised through OnCommand as a command string. Incoming text may
 * arrive on a worker thread, so it is marshalled to the UI thread. The shown text is capped so it
 * cannot grow without bound.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// コンソールパネル（受信したテキストを表示し、入力した行をコマンドとして送る）
    /// </summary>
    public class CommDumpPanel : CommConfigPanelBase
    {
        // 表示するテキストの最大長
        private const int MaxTextLength = 100000;

        private PanelHeaderLabel panelHeaderLabel1;
        private TextBox DumpText;
        private TextBox CommandEdit;

        /// <summary>
        /// 入力したコマンド（末尾に"\r\n"付き）を通知するイベント
        /// </summary>
        public event EventHandler<string> OnCommand;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommDumpPanel()
        {
            panelHeaderLabel1 = new PanelHeaderLabel() { Text = "コンソール", Dock = DockStyle.Top, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, MinimumSize = new Size(0, 24), MaximumSize = new Size(0, 24), Height = 24 };
            DumpText = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.White, Font = new Font(FontFamily.GenericMonospace, 10F) };
            CommandEdit = new TextBox() { Dock = DockStyle.Bottom };
            CommandEdit.KeyDown += CommandEdit_KeyDown;
            // 折りたたみ時に見出しだけが残るよう、本体は一つのパネルにまとめる
            var body = new Panel() { Dock = DockStyle.Fill };
            body.Controls.Add(DumpText);
            // CommandEdit is added after the fill-docked DumpText, so WinForms docks it first at
            // the bottom and the dump fills what remains. The header is added last for the same
            // reason.
            body.Controls.Add(CommandEdit);
            Controls.Add(body);
            Controls.Add(panelHeaderLabel1);
            Size = new Size(865, 400);
        }

        /// <summary>
        /// 受信したテキストを表示する。ワーカースレッドから呼ばれる。
        /// </summary>
        public void DumpCommandLine(string Text)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread without blocking the worker.
                BeginInvoke((MethodInvoker)delegate { DumpCommandLine(Text); });
                return;
            }
            DumpText.AppendText(Text);
            // 古い表示を捨てる
            if (DumpText.TextLength > MaxTextLength)
            {
                // Keeps only the newest half of the cap. At 100010 characters the substring starts
                // at 100010 − 50000 = 50010, leaving 50000. The view then scrolls back to the end
                // because replacing Text resets it.
                DumpText.Text = DumpText.Text.Substring(DumpText.TextLength - MaxTextLength / 2);
                DumpText.SelectionStart = DumpText.TextLength;
                DumpText.ScrollToCaret();
            }
        }

        /// <summary>
        /// Enterで入力行をコマンドとして通知する
        /// </summary>
        private void CommandEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            // Stops the Enter key from also reaching the text box. An empty line still sends a
            // bare \r\n.
            e.SuppressKeyPress = true;
            OnCommand?.Invoke(this, CommandEdit.Text + "\r\n");
            CommandEdit.Clear();
        }
    }
}
