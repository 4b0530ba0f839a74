/*
 * Small tool window holding the search text and a case option for ListViewEx. Its Previous and
 * Next buttons only raise OnFindPrev and OnFindNext, leaving the search itself to the subscriber.
 * Closing it by hand hides it, so the same instance and its text are reused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.Controls
{
    /// <summary>
    /// ListViewEx の検索ウィンドウ。閉じても破棄せずに隠す。
    /// </summary>
    public class FindForm : Form
    {
        private TextBox FindTextBox;
        private CheckBox IgnoreCaseCheck;

        /// <summary>
        /// 検索する文字列
        /// </summary>
        public string FindString
        {
            get => FindTextBox.Text;
            set => FindTextBox.Text = value;
        }

        /// <summary>
        /// 大文字と小文字を区別しない
        /// </summary>
        public bool IgnoreCase
        {
            get => IgnoreCaseCheck.Checked;
            set => IgnoreCaseCheck.Checked = value;
        }

        public event EventHandler OnFindNext;
        public event EventHandler OnFindPrev;

        public FindForm()
        {
            Text = "検索";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 70);
            FindTextBox = new TextBox() { Bounds = new Rectangle(8, 8, 344, 24) };
            // The case option starts ticked, so searches ignore case by default.
            IgnoreCaseCheck = new CheckBox() { Text = "大文字と小文字を区別しない", Bounds = new Rectangle(8, 38, 180, 24), Checked = true };
            var prevButton = new Button() { Text = "前へ", Bounds = new Rectangle(196, 38, 75, 26) };
            var nextButton = new Button() { Text = "次へ", Bounds = new Rectangle(277, 38, 75, 26) };
            prevButton.Click += (s, e) => OnFindPrev?.Invoke(this, EventArgs.Empty);
            nextButton.Click += (s, e) => OnFindNext?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { FindTextBox, IgnoreCaseCheck, prevButton, nextButton });
            // Enter in the text box acts as Next.
            AcceptButton = nextButton;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // 閉じるときは隠すだけにして、次の検索で入力を再利用する
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled and turned into a hide. Closes for other reasons,
                // such as the application exiting, go through and dispose the form.
                e.Cancel = true;
                Hide();
            }
        }
    }
}
