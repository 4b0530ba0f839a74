/*
 * Draws a horizontal track with two thumbs that mark a selected sub-range of MinValue..MaxValue,
 * and lets the user drag either thumb. Every property setter runs Clamp, which keeps MinValue <=
 * SelStart <= SelEnd <= MaxValue and repaints. ToX and ToValue convert between values and pixel
 * positions along Track. OnPaint uses them for drawing and the mouse handlers use them for
 * dragging. The Dragging field carries the chosen thumb from mouse-down through mouse-move to
 * mouse-up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.Controls
{
    /// <summary>
    /// 二つのつまみで範囲 (SelStart～SelEnd) を選ぶスライダー
    /// </summary>
    public class RangeSlider : Control
    {
        private const int ThumbWidth = 10;
        private long _MinValue;
        private long _MaxValue = 100;
        private long _SelStart;
        private long _SelEnd = 100;
        // つまんでいるつまみ (0:なし 1:開始 2:終了)
        private int Dragging;

        /// <summary>
        /// 値をラベルの文字列にする
        /// </summary>
        public event Func<long, string> FormatValue;

        public RangeSlider()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public long MinValue
        {
            get => _MinValue;
            set { _MinValue = value; Clamp(); }
        }

        public long MaxValue
        {
            get => _MaxValue;
            set { _MaxValue = value; Clamp(); }
        }

        public long SelStart
        {
            get => _SelStart;
            set { _SelStart = value; Clamp(); }
        }

        public long SelEnd
        {
            get => _SelEnd;
            set { _SelEnd = value; Clamp(); }
        }

        /// <summary>
        /// 選択を範囲内に収める（最大値を先に変えても矛盾しないように）
        /// </summary>
        private void Clamp()
        {
            // Example: MinValue 0, MaxValue 100, SelStart 80, SelEnd 90. Setting MaxValue to 50
            // gives SelStart 50 and SelEnd 50. SelEnd is bounded below by SelStart, so the start
            // never passes the end.
            if (_MaxValue < _MinValue) { _MaxValue = _MinValue; }
            _SelStart = Math.Min(Math.Max(_SelStart, _MinValue), _MaxValue);
            _SelEnd = Math.Min(Math.Max(_SelEnd, _SelStart), _MaxValue);
            Invalidate();
        }

        private Rectangle Track
        {
            // The track is inset by ThumbWidth on each side so thumbs at the ends stay inside the
            // control. It sits below one text line for the start label and is at least 1 px wide,
            // which keeps ToValue from dividing by zero.
            get { return new Rectangle(ThumbWidth, Font.Height + 4, Math.Max(1, ClientSize.Width - ThumbWidth * 2), 8); }
        }

        private int ToX(long value)
        {
            // The range is at least 1, so an empty range maps every value to Track.Left. Example:
            // range 0..100 and a track 200 px wide starting at 10; value 50 gives 10 + 50*200/100
            // = 110.
            long range = Math.Max(1, _MaxValue - _MinValue);
            return Track.Left + (int)((value - _MinValue) * Track.Width / range);
        }

        private long ToValue(int x)
        {
            long range = _MaxValue - _MinValue;
            // Inverse of ToX, rounded to the nearest value. An x outside the track gives a value
            // outside the range, which the setters then clamp.
            return _MinValue + (long)Math.Round((double)(x - Track.Left) * range / Track.Width);
        }

        private string Format(long value)
        {
            return FormatValue != null ? FormatValue(value) : value.ToString();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            Rectangle track = Track;
            g.FillRectangle(SystemBrushes.ControlDark, track);
            int x1 = ToX(_SelStart), x2 = ToX(_SelEnd);
            using (var brush = new SolidBrush(Enabled ? SystemColors.Highlight : SystemColors.GrayText))
            {
                g.FillRectangle(brush, x1, track.Top, x2 - x1, track.Height);
                g.FillRectangle(brush, x1 - ThumbWidth / 2, track.Top - 4, ThumbWidth, track.Height + 8);
                g.FillRectangle(brush, x2 - ThumbWidth / 2, track.Top - 4, ThumbWidth, track.Height + 8);
            }
            using (var text = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                g.DrawString(Format(_SelStart), Font, text, 0, 0);
                string end = Format(_SelEnd);
                g.DrawString(end, Font, text, ClientSize.Width - g.MeasureString(end, Font).Width, track.Bottom + 6);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The nearer thumb is grabbed, and on a tie the start thumb wins. The immediate
            // OnMouseMove call jumps that thumb to the click point.
            Dragging = Math.Abs(e.X - ToX(_SelStart)) <= Math.Abs(e.X - ToX(_SelEnd)) ? 1 : 2;
            OnMouseMove(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Dragging == 1) { SelStart = Math.Min(ToValue(e.X), _SelEnd); }
            else if (Dragging == 2) { SelEnd = Math.Max(ToValue(e.X), _SelStart); }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Dragging = 0;
        }
    }
}
