/*
 * Holds one disposable value behind a lock. Assigning a different object disposes the old one.
 * Clear assigns default, which for a reference type disposes the value and leaves null.
 */
using System;

namespace DiskLibrary
{
    /// <summary>
    /// 破棄が必要なオブジェクトを一つだけ保持する。値を入れ替えると古い値を破棄する。
    /// 別スレッドから Value を読む間に Clear されてもよいように排他する。
    /// </summary>
    public class SingleDisposalObject<T> where T : IDisposable
    {
        private readonly object Lock = new object();
        private T _Value;

        public T Value
        {
            get { lock (Lock) { return _Value; } }
            set
            {
                lock (Lock)
                {
                    // Reassigning the same instance does not dispose it.
                    if (_Value != null && !ReferenceEquals(_Value, value)) { _Value.Dispose(); }
                    _Value = value;
                }
            }
        }

        /// <summary>
        /// 値を破棄して空にする。
        /// </summary>
        public void Clear()
        {
            Value = default(T);
        }
    }
}
