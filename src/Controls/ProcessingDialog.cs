/*
 * Shows a modal wait dialog only when WaitTask outlasts a grace period. ShowDelay first blocks on
 * the task for up to delayMs. If the task is still running, it starts CheckTimer and shows the
 * dialog, whose tick handler polls Check every 50 ms. StartTickCount is set once in ShowDelay and
 * read by Check, so Timeout counts from the start of the wait, including the delay. WaitTask must
 * be set before ShowDelay is called.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenneVan.Controls
{
  /// <summary>
  /// 時間のかかる処理の間だけ表示する「処理中」ダイアログ
  /// </summary>
  public class ProcessingDialog : Form
  {
    /// <summary>
    /// 待つ最長時間 (ms)。超えると Abort を返す。
    /// </summary>
    public int Timeout { get; set; } = 30000;

    /// <summary>
    /// 終わるまで待つ処理
    /// </summary>
    public Task WaitTask { get; set; }

    private Timer CheckTimer = new Timer() { Interval = 50 };
    private int StartTickCount;

    public ProcessingDialog(string message)
    {
      Text = message;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      ControlBox = false;
      ShowInTaskbar = false;
      ClientSize = new Size(280, 90);
      var label = new Label() { Text = message, AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, Bounds = new Rectangle(10, 10, 260, 30) };
      var cancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(95, 50, 90, 28) };
      Controls.Add(label);
      Controls.Add(cancel);
      CancelButton = cancel;
      // Setting DialogResult on a modal form ends ShowDialog, so the first result from Check other
      // than None closes the dialog.
      CheckTimer.Tick += (s, e) =>
      {
        DialogResult result = Check();
        if (result != DialogResult.None) { CheckTimer.Stop(); DialogResult = result; }
      };
    }

    private DialogResult Check()
    {
      if (WaitTask.IsCompleted) { return DialogResult.OK; }
      if (Environment.TickCount - StartTickCount >= Timeout) { return DialogResult.Abort; }
      return DialogResult.None;
    }

    /// <summary>
    /// 処理が delayMs より長くかかるときだけダイアログを表示して終わりを待つ。
    /// 処理が終われば OK、Timeout を過ぎれば Abort、利用者が取り消せば Cancel を返す。
    /// 処理が例外で終わったときはその例外を投げる。
    /// </summary>
    public DialogResult ShowDelay(int delayMs)
    {
      StartTickCount = Environment.TickCount;
      DialogResult result;
      bool done;
      // Waits at most Timeout, so with delayMs 500 and Timeout 30000 the call blocks for 500 ms. A
      // faulted or cancelled task throws AggregateException here, which counts as finished.
      try { done = WaitTask.Wait(Math.Min(delayMs, Timeout)); }
      catch (AggregateException) { done = true; }
      if (done)
      {
        result = DialogResult.OK;
      }
      else if (delayMs >= Timeout)
      {
        result = DialogResult.Abort;
      }
      else
      {
        CheckTimer.Start();
        result = ShowDialog();
        CheckTimer.Stop();
      }
      if (result == DialogResult.OK && WaitTask.IsFaulted)
      {
        throw WaitTask.Exception.InnerException;
      }
      return result;
    }
  }
}
