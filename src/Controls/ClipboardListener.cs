/*
 * Polls the clipboard every 500 ms and raises DrawClipboard whenever its text differs from the
 * last text seen. The timer is disposed when the given form closes.
 */
using System;
using System.Windows.Forms;

namespace FenneVan.Controls
{
    /// <summary>
    /// クリップボードの文字列が変わったら DrawClipboard を発生させる。
    /// クリップボードビューアのメッセージが無い環境でも動くよう、フォームの表示中に定期的に調べる。
    /// </summary>
    public class ClipboardListener : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, which is where the clipboard calls are
        /// made.
        /// </summary>
        private readonly Timer CheckTimer = new Timer() { Interval = 500 };
        private string LastText;

        public event EventHandler DrawClipboard;

        public ClipboardListener(Form form)
        {
            CheckTimer.Tick += (s, e) => Check();
            CheckTimer.Start();
            if (form != null)
            {
                form.FormClosed += (s, e) => Dispose();
            }
        }

        private void Check()
        {
            // Non-text content counts as null, so on the first tick the event fires only if the
            // clipboard already holds text.
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            if (text == LastText) { return; }
            LastText = text;
            DrawClipboard?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            CheckTimer.Dispose();
        }
    }
}
