/*
 * Keeps a rolling history of (X, Y, Z) samples in static lists shared by every graph object and
 * draws it on a WinForms Graphics, either as a 2D track or as per-axis deviation-over-time line
 * charts. Add appends a sample and maintains running min/max bounds, and Clear empties the
 * history. Each graph's Draw first computes a scale and offset, then draws grid lines and points
 * through SX/SY, which map data values to pixels. Samples, bounds, zoom and scroll are static, so
 * all graph instances read the same data and view settings, and Map must be set before Add or a
 * component graph's Draw runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.StaticAccuracy
{
    /// <summary>
    /// Base of all graphs: owns the shared sample history and view settings, and supplies identity
    /// SX/SY mappings that each concrete graph replaces with its own scale and offset.
    /// </summary>
    public class StaticAccuracyGraphBase
    {
        /// <summary>
        /// 分布図
        /// </summary>
        public static DistributionMap Map;

        /// <summary>
        /// Bounds of the kept samples per axis, widened by Add and rescanned after trimming; they
        /// mean something only while vPoints is non-empty, and DistributionGraph ignores them
        /// otherwise.
        /// </summary>
        protected static int vMinValueX;
        protected static int vMaxValueX;
        protected static int vMinValueY;
        protected static int vMaxValueY;
        protected static int vMinValueZ;
        protected static int vMaxValueZ;
        /// <summary>
        /// vPoints and vHeights are parallel: index i in both is the same sample, because Add
        /// appends to both and Clear empties both.
        /// </summary>
        public static List<Point> vPoints = new List<Point>();
        public static List<int> vHeights = new List<int>();
        /// <summary>
        /// Zoom multiplier applied to both axes of the distribution graph but only to the time axis
        /// of the component graphs.
        /// </summary>
        public static float ZoomRate = 1;
        /// <summary>
        /// Scroll offsets in pixels, added to the screen offsets in ChangeScale and subtracted
        /// again in DistributionGraph.GetPointFromCenter.
        /// </summary>
        public static int sScrollOffsetX = 0;
        public static int sScrollOffsetY = 0;

        public static void Add(int vX, int vY, int vZ)
        {
            // vPoints is the lock object for both lists and all bound fields. Clear takes the same
            // lock.
            lock (vPoints)
            {
                // The first sample seeds all six bounds so the comparisons below always have a
                // start value.
                if (vPoints.Count == 0)
                {
                    vMinValueX = vX;
                    vMaxValueX = vX;
                    vMinValueY = vY;
                    vMaxValueY = vY;
                    vMinValueZ = vZ;
                    vMaxValueZ = vZ;
                }
                else
                {
                    // Bounds only widen here; they shrink only through the rescan after trimming.
                    if (vX < vMinValueX)
                    {
                        vMinValueX = vX;
                    }

                    if (vY < vMinValueY)
                    {
                        vMinValueY = vY;
                    }

                    if (vZ < vMinValueZ)
                    {
                        vMinValueZ = vZ;
                    }

                    if (vX > vMaxValueX)
                    {
                        vMaxValueX = vX;
                    }

                    if (vY > vMaxValueY)
                    {
                        vMaxValueY = vY;
                    }

                    if (vZ > vMaxValueZ)
                    {
                        vMaxValueZ = vZ;
                    }
                }

                // Trims the oldest samples until there is room for one more, so the history never
                // grows past Map.MaxPlotCount. When a dropped sample lay on a min/max bound, the
                // bounds are recomputed below, so they cover only the samples kept.
                bool trimmed = false;
                // Uses >= so that a full list loses exactly one sample before the append, e.g.
                // with MaxPlotCount 100 and 100 samples, one is removed, leaving 99, and the
                // append brings it back to 100.
                while (vPoints.Count >= Map.MaxPlotCount)
                {
                    // Only a dropped sample that sat on a bound can make the bounds stale;
                    // removing an interior sample leaves them correct.
                    trimmed |= vPoints[0].X == vMinValueX || vPoints[0].X == vMaxValueX || vPoints[0].Y == vMinValueY || vPoints[0].Y == vMaxValueY;
                    vPoints.RemoveAt(0);
                    if (vHeights.Count > 0)
                    {
                        trimmed |= vHeights[0] == vMinValueZ || vHeights[0] == vMaxValueZ;
                        vHeights.RemoveAt(0);
                    }
                }

                // The new sample is appended before the rescan, so the recomputed bounds include
                // it as well.
                vPoints.Add(new Point(vX, vY));
                vHeights.Add(vZ);
                if (trimmed)
                {
                    // Full O(n) rescan, done only when a removed sample may have carried a bound.
                    vMinValueX = vPoints.Min(p => p.X);
                    vMaxValueX = vPoints.Max(p => p.X);
                    vMinValueY = vPoints.Min(p => p.Y);
                    vMaxValueY = vPoints.Max(p => p.Y);
                    vMinValueZ = vHeights.Min();
                    vMaxValueZ = vHeights.Max();
                }
            }
        }

        #region "Graph処理関数"

        public static void Clear()
        {
            // Under the lock Add and the painting hold, so both lists are emptied together.
            lock (vPoints)
            {
                vPoints.Clear();
                vHeights.Clear();
            }
        }

        /// <summary>
        /// Grid step: vSize divided by n (scaled by ZoomRate unless IgnoreZoomRate), rounded down
        /// to a multiple of 10, with 10 as the floor; e.g. n 10, vSize 1234 gives 123, then 120,
        /// while any vSize below 100 gives 0 and so 10.
        /// </summary>
        protected static int CalcGuage(int n, int vSize, bool IgnoreZoomRate = false)
        {
            n = IgnoreZoomRate ? n : (int)(n * ZoomRate);

            // A zero divisor is replaced by 1 so a small ZoomRate that truncates n to 0 does not
            // throw.
            int nGuage = vSize / (n == 0 ? 1 : n);
            nGuage = (nGuage / 10) * 10;
            nGuage = nGuage == 0 ? 10 : nGuage;

            return nGuage;
        }
        #endregion

        public virtual void Draw(Graphics g, Rectangle rc)
        {
        }

        public virtual float SX(int x)
        {
            return x;
        }

        public virtual float SY(int y)
        {
            return y;
        }
        /// <summary>
        /// Converts a screen point back to data units; the base only truncates, matching its
        /// identity SX/SY.
        /// </summary>
        public virtual Point GetPointFromCenter(float x, float y, Rectangle sRect)
        {
            return new Point((int)x, (int)y);
        }
    }

    /// <summary>
    /// 分布図
    /// </summary>
    public class DistributionGraph : StaticAccuracyGraphBase
    {
        /// <summary>
        /// Data-space area the graph shows, rebuilt on every ChangeScale call.
        /// </summary>
        Rectangle vCanvasRect = new Rectangle(-500, -500, 1000, 1000);
        float OffsetX;
        float OffsetY;
        /// <summary>
        /// Pixels per data unit, shared by X and Y so the track keeps its aspect ratio.
        /// </summary>
        float Slope = 1;
        int vGuage = 100;

        public override string ToString()
        {
            return "分布図";
        }
        /// <summary>
        /// The grid is drawn before the points, so the track and markers stay on top, as in the
        /// other graphs.
        /// </summary>
        public override void Draw(Graphics g, Rectangle sRect)
        {
            try
            {
                // ChangeScale must run first because it sets Slope and the offsets that SX/SY use
                // in the drawing steps.
                ChangeScale(g, sRect);
                DrawBackground(g, sRect);
                DrawPoints(g, sRect);
            }
            catch (Exception x)
            {
                // Errors while painting are reported instead of propagating out of the paint call.
                MainForm.ShowError(x);
            }
        }

        #region "描画処理関数"

        private void ChangeScale(Graphics g, Rectangle sRect)
        {
            // With no samples the view falls back to a fixed 1000-unit square centered on the
            // origin.
            if (vPoints.Count == 0)
            {
                vCanvasRect.X = -500;
                vCanvasRect.Y = -500;
                vCanvasRect.Width = 1000;
                vCanvasRect.Height = 1000;
            }
            else
            {
                vCanvasRect.X = vMinValueX;
                vCanvasRect.Y = vMinValueY;
                vCanvasRect.Width = vMaxValueX - vCanvasRect.X;
                vCanvasRect.Height = vMaxValueY - vCanvasRect.Y;
            }

            // The step comes from the width alone; the canvas is then padded by one step on each
            // side and snapped to tens, e.g. X bounds -37..163 give width 200, step 20, X
            // (-57/10)*10 = -50 and width 240, i.e. -50..190; integer division truncates toward
            // zero, so negative edges round toward zero.
            vGuage = CalcGuage(10, vCanvasRect.Width);
            vCanvasRect.X = ((vCanvasRect.X - vGuage) / 10) * 10;
            vCanvasRect.Y = ((vCanvasRect.Y - vGuage) / 10) * 10;
            vCanvasRect.Width = ((vCanvasRect.Width + vGuage + vGuage) / 10) * 10;
            vCanvasRect.Height = ((vCanvasRect.Height + vGuage + vGuage) / 10) * 10;

            float fRateW = (float)sRect.Width / (float)vCanvasRect.Width;
            float fRateH = (float)sRect.Height / (float)vCanvasRect.Height;

            // The smaller ratio keeps the whole canvas inside the screen in both directions;
            // ZoomRate then enlarges it.
            Slope = (float)Math.Min(fRateW, fRateH) * ZoomRate;
            float fCenterX, fCenterY;
            // The canvas center, integer-divided then scaled, is shifted to the screen center plus
            // scroll; Slope is positive, so larger Y values land lower on screen.
            fCenterX = ((vCanvasRect.Left + vCanvasRect.Right) / 2) * Slope;
            fCenterY = ((vCanvasRect.Top + vCanvasRect.Bottom) / 2) * Slope;
            OffsetX = (fCenterX * -1.0f) + (sRect.Width / 2) + sScrollOffsetX;
            OffsetY = (fCenterY * -1.0f) + (sRect.Height / 2) + sScrollOffsetY;
        }

        public override float SX(int x)
        {
            return x * Slope + OffsetX;
        }

        public override float SY(int y)
        {
            return y * Slope + OffsetY;
        }

        /// <summary>
        /// Inverts SX/SY relative to the center of sRect, giving data units measured from the
        /// canvas center, since the canvas center term is not added back.
        /// </summary>
        public override Point GetPointFromCenter(float x, float y, Rectangle sRect)
        {
            return new Point
            {
                X = (int)((x - ((sRect.Left + sRect.Right) / 2) - sScrollOffsetX) / Slope),
                Y = (int)((y - ((sRect.Top + sRect.Bottom) / 2) - sScrollOffsetY) / Slope)
            };
        }

        private void DrawBackground(Graphics g, Rectangle sRect)
        {
            using (Font ft = new Font("Consolas", 10))
            {
                float fX, fY;
                // Every fifth grid line, counted from the canvas center, is drawn darker and
                // labeled.
                int nGM5 = vGuage * 5;
                using StringFormat sfRotated = new StringFormat(StringFormatFlags.NoWrap);
                sfRotated.Alignment = StringAlignment.Center;
                sfRotated.LineAlignment = StringAlignment.Center;

                int vCenterX = (vCanvasRect.Left + vCanvasRect.Right) / 2;
                int vCenterY = (vCanvasRect.Top + vCanvasRect.Bottom) / 2;

                float fCenterY = SY(vCenterY);
                float fTopY = SY(vCanvasRect.Top);
                float fBottomY = SY(vCanvasRect.Bottom);
                float fCenterX = SX(vCenterX);
                float fLeftX = SX(vCanvasRect.Left);
                float fRightX = SX(vCanvasRect.Right);

                string title;
                bool bIsGM5;
                // Starts at a multiple of the step away from the center so one line always passes
                // through the center; e.g. Left -50, center 70, step 20 gives -120/20 = -6, so the
                // start is -50.
                for (int x = ((vCanvasRect.Left - vCenterX) / vGuage) * vGuage + vCenterX; x <= vCanvasRect.Right; x += vGuage)
                {
                    fX = SX(x);
                    bIsGM5 = (x - vCenterX) % nGM5 == 0;
                    // Labels show the absolute distance from the canvas center, not the raw
                    // coordinate.
                    title = Math.Abs(x - vCenterX).ToString("#,0");

                    g.DrawLine(bIsGM5 ? Pens.Gray : Pens.LightGray, fX, fTopY, fX, fBottomY);
                    if (bIsGM5)
                    {
                        // Labels sit on the horizontal center line, centered on their grid line.
                        g.DrawString(title, ft, Brushes.Blue, new PointF(fX, fCenterY), sfRotated);
                    }
                }

                for (int y = ((vCanvasRect.Top - vCenterY) / vGuage) * vGuage + vCenterY; y <= vCanvasRect.Bottom; y += vGuage)
                {
                    fY = SY(y);
                    bIsGM5 = (y - vCenterY) % nGM5 == 0;
                    title = Math.Abs(y - vCenterY).ToString("#,0");

                    g.DrawLine(bIsGM5 ? Pens.Gray : Pens.LightGray, fLeftX, fY, fRightX, fY);
                    if (bIsGM5)
                    {
                        g.DrawString(title, ft, Brushes.Blue, new PointF(fCenterX, fY), sfRotated);
                    }
                }
            }
        }

        private void DrawPoints(Graphics g, Rectangle vRect)
        {
            // DrawLines needs at least two points, so shorter histories draw nothing.
            if (vPoints.Count < 2)
            {
                return;
            }

            //描画座標取得
            PointF[] ptDraw = new PointF[vPoints.Count];
            int n = 0;
            foreach (Point p in vPoints)
            {
                ptDraw[n].X = SX(p.X);
                ptDraw[n].Y = SY(p.Y);
                n++;
            }
            //線分描画
            using (Pen Pen = new Pen(Color.DarkGray, 3))
            {
                g.DrawLines(Pen, ptDraw);
            }
            //最後の点をマーク
            RectangleF pf = new RectangleF(ptDraw[n - 1], new Size(1, 1));
            pf.Inflate(5, 5);
            g.FillEllipse(Brushes.Red, pf);

            //中央値をマーク
            pf = new RectangleF(SX(0), SY(0), 1, 1);
            pf.Inflate(5, 5);
            using (Pen pen = new Pen(Brushes.Red, 3))
            {
                g.DrawLine(pen, pf.Left, pf.Top, pf.Right, pf.Bottom);
                g.DrawLine(pen, pf.Right, pf.Top, pf.Left, pf.Bottom);
            }

            //平均値をマーク
            pf = new RectangleF(SX((int)Map.AverageX), SY((int)Map.AverageY), 1, 1);
            pf.Inflate(5, 5);
            using (Pen pen = new Pen(Brushes.Blue, 3))
            {
                float cy = (pf.Top + pf.Bottom) / 2;
                float cx = (pf.Left + pf.Right) / 2;
                g.DrawLine(pen, pf.Left, cy, pf.Right, cy);
                g.DrawLine(pen, cx, pf.Top, cx, pf.Bottom);
            }
        }
        #endregion
    }

    /// <summary>
    /// 成分グラフ
    /// </summary>
    public class ComponentGraph : StaticAccuracyGraphBase
    {
        public float SlopeX;
        public float SlopeY;
        public float OffsetX;
        public float OffsetY;
        public int vGuageY;
        public int vMinY;
        public int vMaxY;
        public int MinValue;
        public int MaxValue;
        /// <summary>
        /// Pixel width reserved at the left of the plot for the value labels.
        /// </summary>
        public int GuageWidth = 80;

        /// <summary>
        /// The rectangle is shrunk by 10 pixels on each side, then scaled, gridded and plotted in
        /// that order, since the later steps read the scale fields.
        /// </summary>
        public override void Draw(Graphics g, Rectangle sRect)
        {
            //枠内に収める
            sRect.Inflate(-10, -10);

            //Scale変換
            ChangeScale(g, sRect);

            //背景描画(目盛線)
            DrawBackground(g, sRect);

            //プロット
            DrawPoints(g, sRect);
        }

        #region "描画処理関数"

        public void ChangeScale(Graphics g, Rectangle sRect)
        {
            // ZoomRate is ignored because zoom applies only to the time axis; a zero range gives a
            // step of 10.
            vGuageY = CalcGuage(10, MaxValue - MinValue, true);

            //Y 変換 
            vMinY = (MinValue / vGuageY) * vGuageY - vGuageY;
            // Extremes are snapped to the step and padded by one step, e.g. Min -250, Max 250 give
            // step 50, vMinY -300, vMaxY 300.
            vMaxY = (MaxValue / vGuageY) * vGuageY + vGuageY;
            int vHeight = vMaxY - vMinY;

            //Y方向
            SlopeY = -1.0f * ((float)sRect.Height / (float)vHeight);
            // Maps value 0 to the vertical middle of sRect, which matches the grid only when vMinY
            // and vMaxY are symmetric around 0, as the X/Y/Z graphs set them.
            OffsetY = (sRect.Top + sRect.Bottom) / 2;

            //X方向
            SlopeX = (float)(sRect.Width - GuageWidth) / (float)vPoints.Count * (float)ZoomRate;
            OffsetX = sRect.Left + GuageWidth + sScrollOffsetX;
        }

        public override float SX(int x)
        {
            return SlopeX * x + OffsetX;
        }

        public override float SY(int y)
        {
            return SlopeY * y + OffsetY;
        }

        public void DrawBackground(Graphics g, Rectangle sRect)
        {
            using StringFormat sfRotated = new StringFormat(StringFormatFlags.NoWrap);
            sfRotated.Alignment = StringAlignment.Far;
            sfRotated.LineAlignment = StringAlignment.Center;
            using (Font ft = new Font("Consolas", 10))
            {
                int vGuageY5 = vGuageY * 5;
                int vCenterY = (vMinY + vMaxY) / 2;
                for (int y = vMinY; y <= vMaxY; y += vGuageY)
                {
                    float fY = SY(y);
                    // Darker lines fall every five steps from the center value.
                    g.DrawLine((y - vCenterY) % vGuageY5 == 0 ? Pens.Gray : Pens.LightGray, (sRect.Left + GuageWidth), fY, sRect.Right, fY);
                    // Labels are right-aligned in the strip inside a 20-pixel box centered on the
                    // line.
                    g.DrawString(Math.Abs(y).ToString("#,0"), ft, Brushes.Black, new Rectangle(sRect.Left, (int)fY - 10, GuageWidth, 20), sfRotated);
                }
                g.DrawLine(Pens.Gray, (sRect.Left + GuageWidth), sRect.Top, (sRect.Left + GuageWidth), sRect.Bottom);
            }
        }

        public void DrawPoints(Graphics g, Rectangle sRect)
        {
            int vCount = vPoints.Count;
            if (vCount == 0)
            {
                return;
            }

            List<PointF> ptDraw = new List<PointF>();
            int vLeft = sRect.Left + GuageWidth;
            for (int n = 0; n < vCount; n++)
            {
                float x = SX(n);
                // Samples scrolled left into the label strip are skipped; there is no check on the
                // right edge here.
                if (x < vLeft)
                {
                    continue;
                }

                ptDraw.Add(new PointF(x, SY(PlotValue(n))));
            }
            if (ptDraw.Count < 2)
            {
                return;
            }

            //線分描画
            using (Pen Pen = new Pen(Color.DarkGray, 3))
            {
                g.DrawLines(Pen, ptDraw.ToArray());
            }
        }

        /// <summary>
        /// Value to plot for a sample; the subclasses return its deviation from the Map average.
        /// </summary>
        protected virtual int PlotValue(int index)
        {
            return 0;
        }

        #endregion
    }

    /// <summary>
    /// X成分グラフ
    /// </summary>
    public class XComponentGraph : ComponentGraph
    {
        public override string ToString()
        {
            return "X成分グラフ";
        }
        /// <summary>
        /// The range is symmetric around 0, so the zero deviation line sits in the middle of the
        /// chart.
        /// </summary>
        public override void Draw(Graphics g, Rectangle sRect)
        {
            //Scale変換（均衡保つため0中心）
            MaxValue = (int)Map.MaxDeviationX;
            MinValue = -MaxValue;
            base.Draw(g, sRect);
        }
        protected override int PlotValue(int index)
        {
            // Deviation of X from the average, with the average truncated to whole units.
            return vPoints[index].X - (int)Map.AverageX;
        }
    }

    /// <summary>
    /// Y成分グラフ
    /// </summary>
    public class YComponentGraph : ComponentGraph
    {
        public override string ToString()
        {
            return "Y成分グラフ";
        }
        public override void Draw(Graphics g, Rectangle sRect)
        {
            //Scale変換（均衡保つため0中心）
            MaxValue = (int)Map.MaxDeviationY;
            MinValue = -MaxValue;
            base.Draw(g, sRect);
        }
        protected override int PlotValue(int index)
        {
            // Deviation of Y from the truncated average.
            return vPoints[index].Y - (int)Map.AverageY;
        }
    }

    /// <summary>
    /// Z成分グラフ
    /// </summary>
    public class ZComponentGraph : ComponentGraph
    {
        public override string ToString()
        {
            return "Z成分グラフ";
        }
        public override void Draw(Graphics g, Rectangle sRect)
        {
            //Scale変換（均衡保つため0中心）
            MaxValue = (int)Map.MaxDeviationZ;
            MinValue = -MaxValue;
            base.Draw(g, sRect);
        }
        protected override int PlotValue(int index)
        {
            // Uses the height list, which is parallel to vPoints, for the Z deviation.
            return vHeights[index] - (int)Map.AverageZ;
        }
    }

}
