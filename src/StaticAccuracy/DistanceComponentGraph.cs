/*
 * Plots each point's distance from the origin minus the map average, scaled symmetrically by the
 * map's maximum deviation.
 */
using System;
using System.Drawing;

namespace FenneVan.StaticAccuracy
{
    /// <summary>
    /// 距離成分の表示
    /// </summary>
    public class DistanceComponentGraph : ComponentGraph
    {
        public override string ToString()
        {
            return "距離成分グラフ";
        }

        public override void Draw(Graphics g, Rectangle sRect)
        {
            MaxValue = (int)Map.MaxDeviation;
            MinValue = -MaxValue;
            base.Draw(g, sRect);
        }

        protected override int PlotValue(int index)
        {
            double distance = vPoints[index].X * vPoints[index].X + vPoints[index].Y * vPoints[index].Y;
            // Both terms truncate separately: point (3,4) gives 5, average 4.7 gives 4, plotted
            // value 1.
            return (int)Math.Sqrt(distance) - (int)Map.Average;
        }
    }
}
