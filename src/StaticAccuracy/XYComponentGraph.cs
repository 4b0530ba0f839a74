/*
 * Splits the rectangle into upper and lower halves and draws X and Y component plots in them on
 * one shared range symmetric about zero; each plot is rescaled, given its background and then
 * plotted, in that order.
 */
using System.Drawing;

namespace FenneVan.StaticAccuracy
{
    /// <summary>
    /// XY成分グラフ表示
    /// </summary>
    public class XYComponentGraph : ComponentGraph
    {
        private readonly XComponentGraph PlotX = new XComponentGraph();
        private readonly YComponentGraph PlotY = new YComponentGraph();

        public override string ToString()
        {
            return "X-Y成分グラフ";
        }

        public override void Draw(Graphics g, Rectangle sRect)
        {
            // Uses the larger axis deviation so both plots share one scale.
            PlotX.MaxValue = PlotY.MaxValue = (int)(Map.MaxDeviationX > Map.MaxDeviationY ? Map.MaxDeviationX : Map.MaxDeviationY);
            PlotX.MinValue = PlotY.MinValue = -PlotX.MaxValue;

            //範囲設定
            sRectX = new Rectangle(sRect.Left, sRect.Top, sRect.Width, sRect.Height / 2);
            sRectY = new Rectangle(sRect.Left, sRect.Top + sRect.Height / 2, sRect.Width, sRect.Height / 2);

            // Leaves a 10-pixel margin on each side: a 200-high rectangle gives halves 100 high,
            // drawn 80 high.
            sRectX.Inflate(-10, -10);
            sRectY.Inflate(-10, -10);

            PlotX.ChangeScale(g, sRectX);
            PlotX.DrawBackground(g, sRectX);
            PlotX.DrawPoints(g, sRectX);

            PlotY.ChangeScale(g, sRectY);
            PlotY.DrawBackground(g, sRectY);
            PlotY.DrawPoints(g, sRectY);
        }

        private Rectangle sRectX, sRectY;
    }
}
