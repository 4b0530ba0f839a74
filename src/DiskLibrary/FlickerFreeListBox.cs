/*
 * List box that paints its own items with owner drawing and double buffering. It ignores the
 * disabled look, so text keeps ForeColor on BackColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DiskLibrary
{
    /// <summary>
    /// ちらつかないよう自前で描画するリストボックス。
    /// 無効状態でも項目を BackColor の上に ForeColor で描く (ライブ表示は無効状態で行う)。
    /// </summary>
    public class FlickerFreeListBox : ListBox
    {
        public FlickerFreeListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Skips indexes outside Items, such as the -1 sent for an empty list.
            if (e.Index < 0 || e.Index >= Items.Count) { return; }
            // Selection is highlighted only while the control is enabled. Trailing line breaks are
            // trimmed so each item draws as one line.
            bool selected = Enabled && (e.State & DrawItemState.Selected) != 0;
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]).TrimEnd('\r', '\n'), Font, e.Bounds,
                selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
