/*
 * Runs each ThreadTaskBase on its own background thread while a small window shows its name and
 * progress. Start opens the window on the UI thread and records the task in Running. The thread
 * then runs DoWork and raises OnEndTask or OnError from that worker thread, removes the task and
 * asks the window to close. Running is locked by Start, by the worker and by Uninitialize, which
 * sends Stop to every task still listed. The window polls progress on a UI timer, and its stop
 * button or closing it sets the task's stop flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace FenneVan.Controls.ThreadTask
{
    /// <summary>
    /// ThreadTaskBase を専用スレッドで実行し、処理名と進捗を中止ボタン付きのウィンドウに表示する
    /// </summary>
    public class ThreadTaskManager
    {
        public static ThreadTaskManager Current { get; } = new ThreadTaskManager();

        /// <summary>処理が例外で終わった（別スレッドから呼ばれる）</summary>
        public event EventHandler<Exception> OnError;
        /// <summary>処理が正常に終わった（別スレッドから呼ばれる）</summary>
        public event EventHandler<ThreadTaskBase> OnEndTask;

        private readonly List<ThreadTaskBase> Running = new List<ThreadTaskBase>();

        /// <summary>
        /// 使い始める。以前のイベントの登録は外す。
        /// </summary>
        public void Initialize()
        {
            // Clearing the events drops every subscriber, not only those added by one caller.
            OnError = null;
            OnEndTask = null;
        }

        /// <summary>
        /// 実行中の処理に中止を求め、イベントの登録を外す
        /// </summary>
        public void Uninitialize()
        {
            lock (Running)
            {
                foreach (var task in Running) { task.Stop(); }
            }
            OnError = null;
            OnEndTask = null;
        }

        /// <summary>
        /// 処理を開始する。UIスレッドから呼ぶ。
        /// </summary>
        public void Start(ThreadTaskBase task)
        {
            var window = new ProgressWindow(task);
            window.Show();
            lock (Running) { Running.Add(task); }
            // The thread is a background thread, so it does not keep the process alive after the
            // main window closes. It is named after the task.
            new Thread(() =>
            {
                try
                {
                    task.DoWork();
                    // OnEndTask is raised only when DoWork returns normally. An exception,
                    // including OperationCanceledException from a stop request, goes to OnError
                    // instead.
                    OnEndTask?.Invoke(this, task);
                }
                catch (Exception ex)
                {
                    OnError?.Invoke(this, ex);
                }
                finally
                {
                    lock (Running) { Running.Remove(task); }
                    // Runs in finally, so the window closes however DoWork ends.
                    window.Finish();
                }
            }) { IsBackground = true, Name = task.Name }.Start();
        }

        /// <summary>
        /// 処理名・進捗・中止ボタンのウィンドウ
        /// </summary>
        private class ProgressWindow : Form
        {
            private readonly ThreadTaskBase Task;
            private readonly ProgressBar Bar = new ProgressBar() { Bounds = new Rectangle(10, 34, 300, 20) };
            private readonly System.Windows.Forms.Timer UpdateTimer = new System.Windows.Forms.Timer() { Interval = 200 };

            public ProgressWindow(ThreadTaskBase task)
            {
                Task = task;
                Text = task.Name;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                ShowInTaskbar = false;
                ClientSize = new Size(320, 96);
                var stop = new Button() { Text = "中止", Bounds = new Rectangle(230, 62, 80, 26) };
                stop.Click += (s, e) => Task.Stop();
                Controls.Add(new Label() { Text = task.Name, Bounds = new Rectangle(10, 8, 300, 20) });
                Controls.Add(Bar);
                Controls.Add(stop);
                UpdateTimer.Tick += (s, e) => ShowProgress();
                UpdateTimer.Start();
            }

            private void ShowProgress()
            {
                // Takes one consistent set of values, already clamped by SetProgressBar, under the
                // task's lock.
                Task.GetProgress(out int min, out int max, out int value);
                Bar.Minimum = min;
                Bar.Maximum = max;
                Bar.Value = value;
            }

            /// <summary>
            /// 処理の終わりに閉じる（別スレッドから呼ばれる）
            /// </summary>
            public void Finish()
            {
                if (IsDisposed) { return; }
                // Finish is called from the worker thread, so it re-posts itself onto the UI
                // thread with BeginInvoke. The IsDisposed check covers a window the user has
                // already closed.
                if (InvokeRequired) { BeginInvoke(new MethodInvoker(Finish)); return; }
                UpdateTimer.Stop();
                Close();
            }

            protected override void OnFormClosing(FormClosingEventArgs e)
            {
                // 利用者が閉じたら中止を求める
                Task.Stop();
                base.OnFormClosing(e);
            }
        }
    }
}
