/*
 * A double-buffered panel that repaints after each scroll and moves its vertical scroll on the
 * mouse wheel by the raw wheel delta, clamped to the scroll range.
 */
namespace FenneVan.CommConfig
{
	/// <summary>
	/// 用于参数设置界面的Panel容器
	/// 主要是用于解决容器过长滚动失败的问题
	/// </summary>
	public class CommConfigPanel : System.Windows.Forms.Panel
	{
		public CommConfigPanel() : base() { DoubleBuffered = true; }
		protected override void OnScroll(System.Windows.Forms.ScrollEventArgs se)
		{
			base.OnScroll(se);
			Refresh();
		}
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			// Wheel up gives a positive Delta, which lowers Value and scrolls up; e.g. Value 240
			// with Delta 120 becomes 120.
			int val = VerticalScroll.Value - e.Delta;
			if (val < VerticalScroll.Minimum)
			{
				val = VerticalScroll.Minimum;
			}
			if ( val > VerticalScroll.Maximum)
			{
				val = VerticalScroll.Maximum;
			}
			VerticalScroll.Value = val;
		}
	}
}
