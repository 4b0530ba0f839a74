/*
 * Base for background work run by ThreadTaskManager. Subclasses implement DoWork, poll
 * CheckStopRequest to end early by throwing OperationCanceledException, and report progress
 * through SetProgressBar. The progress window reads the three progress values through GetProgress
 * on the UI thread. Both methods hold the same lock, so the reader never sees a half-updated set.
 */
using System;

namespace FenneVan.Controls.ThreadTask
{
    /// <summary>
    /// ThreadTaskManager が別スレッドで実行する処理の基底クラス
    /// </summary>
    public abstract class ThreadTaskBase
    {
        private readonly object Lock = new object();

        /// <summary>
        /// 進捗の表示に使う処理名
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// 処理本体（別スレッドで呼ばれる）
        /// </summary>
        public abstract void DoWork();

        /// <summary>
        /// 中止を求められたか
        /// </summary>
        public bool StopRequested { get; private set; }

        public int ProgressMin { get; private set; }
        public int ProgressMax { get; private set; } = 100;
        public int ProgressValue { get; private set; }

        /// <summary>
        /// 中止を求める
        /// </summary>
        public void Stop()
        {
            StopRequested = true;
        }

        /// <summary>
        /// 中止を求められていれば例外を投げる
        /// </summary>
        protected void CheckStopRequest()
        {
            if (StopRequested)
            {
                throw new OperationCanceledException("処理を中止しました。");
            }
        }

        /// <summary>
        /// 進捗を設定する。どのスレッドから呼んでもよい。
        /// </summary>
        protected void SetProgressBar(int Min, int Max, int Value)
        {
            lock (Lock)
            {
                ProgressMin = Min;
                // Max is raised to Min and Value is clamped between them, so SetProgressBar(0, -5,
                // 3) stores 0, 0, 0.
                ProgressMax = Math.Max(Min, Max);
                ProgressValue = Math.Min(Math.Max(Value, ProgressMin), ProgressMax);
            }
        }

        /// <summary>
        /// 進捗を一度に読む
        /// </summary>
        internal void GetProgress(out int Min, out int Max, out int Value)
        {
            lock (Lock)
            {
                Min = ProgressMin;
                Max = ProgressMax;
                Value = ProgressValue;
            }
        }
    }
}
