/*
 * Turns NMEA GGA fixes into local plane offsets in millimetres around a chosen origin, logs each
 * fix to a file, computes spread statistics, and draws one of several graphs with zoom, pan and
 * distance measurement. A fix enters through one of the two parser handlers, which take the lock
 * on Lngs and pass it to OnNmea. OnNmea parses and projects the fix, hands the offsets to
 * StaticAccuracyGraphBase, appends the coordinates to the local lists and the log, then runs Calc
 * and queues a repaint. Calc works on a snapshot of the points held by StaticAccuracyGraphBase and
 * raises OnStatistics. Zoom and scroll live in static members of StaticAccuracyGraphBase, which
 * the mouse handlers change before repainting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using FenneVan.Comm;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace FenneVan.StaticAccuracy
{
	public class DistributionMap : UserControl
	{
		/// <summary>
		/// Chooses the projection origin: First uses the first fix received while the point store
		/// is empty, and Truth uses CenterLat and CenterLng. It also changes how Calc gets the Rms
		/// values.
		/// </summary>
		public enum CenterTypes
		{
			First,
			Truth
		}

		public bool EnablePlot;

		/// <summary>
		/// Index into Graphs; the order set in the constructor makes 0 the DistributionGraph and 5
		/// the DistanceComponentGraph.
		/// </summary>
		public int SelectedGraphType;

		private readonly List<double> Lngs = new List<double>();

		private readonly List<double> Lats = new List<double>();

		/// <summary>
		/// Altitude plus geoid separation in millimetres for each fix, kept in step with Lngs and
		/// Lats.
		/// </summary>
		private readonly List<long> GZs = new List<long>();

		public double OriginLat;

		public double OriginLng;

		public bool LowFreqViewUpdate = false;

		private int LowFreqCount;

		private string LogFileName;

		private FileStream LogFileStream;

		private StreamWriter LogFileWriter;

		public CenterTypes CenterType { get; set; }

		public double CenterLat { get; set; }

		public double CenterLng { get; set; }

		public List<StaticAccuracyGraphBase> Graphs = new List<StaticAccuracyGraphBase>();

		public int Count;

		public double Average;

		public double AverageX;

		public double AverageY;

		public double AverageZ;

		public double MaxDeviation;

		public double MaxDeviationX;

		public double MaxDeviationY;

		public double MaxDeviationZ;

		public double StdDeviation;

		public double StdDeviationX;

		public double StdDeviationY;

		public double StdDeviationZ;

		public double Rms;

		public double RmsX;

		public double RmsY;

		public double RmsZ;

		/// <summary>
		/// Upper bound on the stored coordinate lists (86400 entries); OnNmea drops the oldest
		/// entries so that each list stays below it.
		/// </summary>
		public int MaxPlotCount  { get; set; }= 24 * 60 * 60;

		public double AverageLng;

		public double AverageLat;

		public double AverageAlt;

		public double AverageGoidZ;

		public bool IsMeasureDistance;

		public double MouseDistance;

		public double MouseX;

		public double MouseY;

		private Point MouseDownPoint = Point.Empty;

		private Point vMouseDownPoint = Point.Empty;

		private bool IsMouseDown;

		private IContainer components;

		public event EventHandler OnStatistics;

		public DistributionMap()
		{
			InitializeComponent();
			// Graphs reach this control through a static field, so the last constructed map is the
			// one they use.
			StaticAccuracyGraphBase.Map = this;
			Graphs.Add(new DistributionGraph());
			Graphs.Add(new XYComponentGraph());
			Graphs.Add(new XComponentGraph());
			Graphs.Add(new YComponentGraph());
			Graphs.Add(new ZComponentGraph());
			Graphs.Add(new DistanceComponentGraph());
		}

		private void DistributionMap_Load(object sender, EventArgs e)
		{
			try
			{
				Program.MainForm.UBlox.Parser.OnNmeaMessage += Parser_OnNmeaMessageForComm;
				LogFileName = Path.Combine(Program.AppDataDirectory, "accuracy.log");
				ReopenLogFile();
			}
			catch (Exception ex)
			{
				MainForm.ShowError(ex);
			}
		}

		/// <summary>
		/// Closes any open writer and stream, then deletes and recreates the log so that it starts
		/// empty. FileShare.Read lets SaveLogFile copy the file while it is still open for writing.
		/// </summary>
		public void ReopenLogFile()
		{
			if (LogFileWriter != null)
			{
				LogFileWriter.Close();
				LogFileWriter.Dispose();
				LogFileWriter = null;
			}
			if (LogFileStream != null)
			{
				LogFileStream.Close();
				LogFileStream.Dispose();
				LogFileStream = null;
			}
			if (File.Exists(LogFileName))
			{
				File.Delete(LogFileName);
			}
			LogFileStream = new FileStream(LogFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
			LogFileWriter = new StreamWriter(LogFileStream);
		}

		public void Parser_OnNmeaMessageForComm(string Message)
		{
			if (!EnablePlot)
			{
				return;
			}
			// Lngs is the lock that OnNmea, ClearData and Dispose share, so the lists and the log
			// are never changed by two threads at once.
			lock (Lngs) OnNmea(Message);
		}

		/// <summary>
		/// Same as the handler above but ignores EnablePlot, so every message passed here is
		/// processed.
		/// </summary>
		public void Parser_OnNmeaMessageForFile(string Message)
		{
			lock (Lngs) OnNmea(Message);
		}

		private void OnNmea(string Message)
		{
			try
			{
				if (Message.Length < 6)
				{
					return;
				}
				// Characters 3 to 5 are the sentence type after the talker prefix, so "$GPGGA"
				// passes and any other sentence is dropped.
				if (Message.Substring(3,3) != "GGA")
				{
					return;
				}
				string[] fields = Message.Split(new char[] { ',' });
				// Fewer than 15 fields cannot hold every GGA field read below, so such a line is
				// dropped.
				if (fields.Length < 15)
				{
					return;
				}
				// NMEA numbers always use '.', whatever the machine's culture.
				if (!double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
				{
					return;
				}
				if (!double.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
				{
					return;
				}
				// The UTC time must be hhmmss.ss. For example "123519.50" becomes 12:35:19.500,
				// with the two hundredths digits multiplied by 10 to give milliseconds.
				if (fields[1].Length != 9)
				{
					return;
				}
				int hour = int.Parse(fields[1].Substring(0, 2));
				int minute = int.Parse(fields[1].Substring(2, 2));
				int second = int.Parse(fields[1].Substring(4, 2));
				int millisecond = int.Parse(fields[1].Substring(7, 2)) * 10;
				string text = $"{hour:00}:{minute:00}:{second:00}.{millisecond:000},";
				// Latitude is negated unless the hemisphere is N, and longitude unless it is E, so
				// an empty indicator also gives a negative value.
				double lat = Tools.NmeaDmsToDeg(fields[2]) * ((fields[3] == "N") ? 1 : (-1));
				double lng = Tools.NmeaDmsToDeg(fields[4]) * ((fields[5] == "E") ? 1 : (-1));
				float altitude;
				if (!float.TryParse(fields[9], NumberStyles.Float, CultureInfo.InvariantCulture, out altitude))
				{
					return;
				}
				// Metres are truncated to whole millimetres; for example, 12.3456 m becomes 12345.
				int altitudeMm = (int)(altitude * 1000f);
				float geoidSeparation;
				if (!float.TryParse(fields[11], NumberStyles.Float, CultureInfo.InvariantCulture, out geoidSeparation))
				{
					return;
				}
				int geoidSeparationMm = (int)(geoidSeparation * 1000f);
				text += string.Format(CultureInfo.InvariantCulture, "{0:F8},{1:F8},{2:F1},{3:F1},", lat, lng, altitudeMm, geoidSeparationMm);
				// The origin is set only while the point store is empty, so it stays fixed until
				// ClearData empties the store. With First, the first fix lands at 0,0.
				if (StaticAccuracyGraphBase.vPoints.Count == 0)
				{
					if (CenterType == CenterTypes.First)
					{
						OriginLat = lat;
						OriginLng = lng;
					}
					else
					{
						OriginLat = CenterLat;
						OriginLng = CenterLng;
					}
				}
				Console.WriteLine("count = {0}", StaticAccuracyGraphBase.vPoints.Count);
				LatLon2XY.LonLat2XY(lng, lat, OriginLng, OriginLat, out var X, out var Y);
				int xMm = (int)(X * 1000.0);
				// Y is negated on the way to millimetres, so the stored Y has the opposite sign to
				// the projected one.
				int yMm = (int)(Y * -1000.0);
				text += string.Format(CultureInfo.InvariantCulture, "{0:F8},{1:F8}", xMm, yMm);
				StaticAccuracyGraphBase.Add(xMm, yMm, altitudeMm);
				Lngs.Add(lng);
				Lats.Add(lat);
				GZs.Add(geoidSeparationMm + altitudeMm);
				// Only the coordinate lists are trimmed here; the log keeps every line.
				while (Lngs.Count >= MaxPlotCount)
				{
					Lngs.RemoveAt(0);
					Lats.RemoveAt(0);
					GZs.RemoveAt(0);
				}
				// Flushing after each line keeps the file current for SaveLogFile.
				if (LogFileWriter != null)
				{
					LogFileWriter.WriteLine(text);
					LogFileWriter.Flush();
				}
				// In low frequency mode only every 100th fix runs Calc and repaints. The 99 fixes
				// before it are still stored and logged.
				if (LowFreqViewUpdate)
				{
					LowFreqCount++;
					if (LowFreqCount == 100)
					{
						LowFreqCount = 0;
					}
					else
					{
						return;
					}
				}
				Calc();
				// The repaint is queued to the control's thread with BeginInvoke, because the fix
				// may arrive on the parser thread.
				BeginInvoke(new MethodInvoker(delegate
				{
					Refresh();
				}));
			}
			catch (Exception ex)
			{
				MainForm.ShowError(ex);
			}
		}

		public void ClearData()
		{
			// Taken so that a fix arriving on the parser thread waits until the lists and the log
			// have been replaced.
			lock (Lngs)
			{
				StaticAccuracyGraphBase.Clear();
				Lats.Clear();
				Lngs.Clear();
				GZs.Clear();
				Count = 0;
				Average = 0.0;
				AverageX = 0.0;
				AverageY = 0.0;
				AverageZ = 0.0;
				MaxDeviation = 0.0;
				MaxDeviationX = 0.0;
				MaxDeviationY = 0.0;
				MaxDeviationZ = 0.0;
				StdDeviation = 0.0;
				StdDeviationX = 0.0;
				StdDeviationY = 0.0;
				StdDeviationZ = 0.0;
				Rms = 0.0;
				RmsX = 0.0;
				RmsY = 0.0;
				RmsZ = 0.0;
				// Calc runs after the clearing, sees no points and raises OnStatistics with zeroed
				// values. ReopenLogFile then empties the log.
				Refresh();
				Calc();
				ReopenLogFile();
			}
		}

		public void SaveLogFile(string FileName)
		{
			// Copies the current log, replacing any file already at the destination.
			File.Copy(LogFileName, FileName, overwrite: true);
		}

		/// <summary>
		/// Works on copies of vPoints and vHeights taken under the lock on vPoints, the same lock
		/// OnPaint holds while drawing. Average is the mean distance from the origin, and the
		/// deviations are population values divided by Count. For points (3,4) and (0,0) the
		/// distances are 5 and 0, so Average is 2.5 and StdDeviation is 2.5.
		/// </summary>
		public void Calc()
		{
			Point[] points;
			int[] heights;
			lock (StaticAccuracyGraphBase.vPoints)
			{
				points = StaticAccuracyGraphBase.vPoints.ToArray();
				heights = StaticAccuracyGraphBase.vHeights.ToArray();
			}
			Count = points.Length;
			// With no points the statistics stay at the zeros ClearData set, and the coordinate
			// averages are zeroed too; listeners are still told.
			if (Count == 0)
			{
				AverageLng = AverageLat = AverageGoidZ = 0.0;
				this.OnStatistics?.Invoke(this, new EventArgs());
				return;
			}
			double sum = 0.0;
			double sumX = 0.0;
			double sumY = 0.0;
			double sumZ = 0.0;
			for (int i = 0; i < Count; i++)
			{
				double x = points[i].X;
				double y = points[i].Y;
				sumX += x;
				sumY += y;
				sumZ += heights[i];
				sum += Math.Sqrt(x * x + y * y);
			}
			Average = sum / Count;
			AverageX = sumX / Count;
			AverageY = sumY / Count;
			AverageZ = sumZ / Count;
			MaxDeviation = 0.0;
			MaxDeviationX = 0.0;
			MaxDeviationY = 0.0;
			MaxDeviationZ = 0.0;
			sum = 0.0;
			sumX = 0.0;
			sumY = 0.0;
			sumZ = 0.0;
			for (int j = 0; j < Count; j++)
			{
				double x = points[j].X;
				double y = points[j].Y;
				// Each MaxDeviation holds the largest amount above the mean and starts at 0, so
				// values below the mean never raise it; in the example above MaxDeviation is 2.5.
				double deviation = Math.Sqrt(x * x + y * y) - Average;
				sum += deviation * deviation;
				if (deviation > MaxDeviation)
				{
					MaxDeviation = deviation;
				}
				deviation = x - AverageX;
				sumX += deviation * deviation;
				if (deviation > MaxDeviationX)
				{
					MaxDeviationX = deviation;
				}
				deviation = y - AverageY;
				sumY += deviation * deviation;
				if (deviation > MaxDeviationY)
				{
					MaxDeviationY = deviation;
				}
				deviation = heights[j] - AverageZ;
				sumZ += deviation * deviation;
				if (deviation > MaxDeviationZ)
				{
					MaxDeviationZ = deviation;
				}
			}
			StdDeviation = Math.Sqrt(sum / Count);
			StdDeviationX = Math.Sqrt(sumX / Count);
			StdDeviationY = Math.Sqrt(sumY / Count);
			StdDeviationZ = Math.Sqrt(sumZ / Count);
			// With First, the spread about the mean is used as the Rms values. With Truth, they
			// are root mean squares of the raw offsets from the fixed center.
			if (CenterType == CenterTypes.First)
			{
				Rms = StdDeviation;
				RmsX = StdDeviationX;
				RmsY = StdDeviationY;
				RmsZ = StdDeviationZ;
			}
			else
			{
				sum = 0.0;
				sumX = 0.0;
				sumY = 0.0;
				sumZ = 0.0;
				for (int k = 0; k < Count; k++)
				{
					double x = points[k].X;
					double y = points[k].Y;
					// Heights are scaled to metres for squaring and the result is scaled back, so
					// RmsZ stays in millimetres.
					double z = heights[k] / 1000.0;
					double distance = Math.Sqrt(x * x + y * y);
					sum += distance * distance;
					sumX += x * x;
					sumY += y * y;
					sumZ += z * z;
				}
				Rms = Math.Sqrt(sum / Count);
				RmsX = Math.Sqrt(sumX / Count);
				RmsY = Math.Sqrt(sumY / Count);
				RmsZ = Math.Sqrt(sumZ / Count) * 1000.0;
			}
			// The coordinate averages use the stored lists, which OnNmea trims to below
			// MaxPlotCount.
			double sumLng = 0.0;
			double sumLat = 0.0;
			double sumGoidZ = 0.0;
			// From here Count holds the number of stored coordinates, which can differ from the
			// number of plotted points; OnStatistics handlers see this value.
			Count = Lats.Count;
			double[] latValues = Lats.ToArray();
			double[] lngValues = Lngs.ToArray();
			long[] gzValues = GZs.ToArray();
			for (int l = 0; l < Count; l++)
			{
				sumLng += lngValues[l];
				sumLat += latValues[l];
				sumGoidZ += gzValues[l];
			}
			AverageLng = sumLng / Count;
			AverageLat = sumLat / Count;
			AverageGoidZ = sumGoidZ / Count;
			this.OnStatistics?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Zoom is shared through StaticAccuracyGraphBase; setting it repaints the control and
		/// raises OnZoomChanged.
		/// </summary>
		public float ZoomRate
		{
			get
			{
				return StaticAccuracyGraphBase.ZoomRate;
			}
			set
			{
				StaticAccuracyGraphBase.ZoomRate = value;
				Refresh();
				this.OnZoomChanged?.Invoke(this, new EventArgs());
			}
		}

		private int ScrollOffsetX
		{
			get
			{
				return StaticAccuracyGraphBase.sScrollOffsetX;
			}
			set
			{
				StaticAccuracyGraphBase.sScrollOffsetX = value;
			}
		}

		private int ScrollOffsetY
		{
			get
			{
				return StaticAccuracyGraphBase.sScrollOffsetY;
			}
			set
			{
				StaticAccuracyGraphBase.sScrollOffsetY = value;
			}
		}

		public event EventHandler OnMousePosition;

		public event EventHandler OnZoomChanged;

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.FillRectangle(SystemBrushes.Window, e.ClipRectangle);
				// Drawing holds the lock that Calc takes for its snapshot.
				lock (StaticAccuracyGraphBase.vPoints)
				{
					Graphs[SelectedGraphType].Draw(e.Graphics, ClientRectangle);
				}
				// While a right-button measurement is in progress, a red line joins the press
				// point and the cursor.
				if (IsMouseDown && IsMeasureDistance)
				{
					using (Pen pen = new Pen(Color.Red, 2f))
					{
						e.Graphics.DrawLine(pen, MouseDownPoint, PointToClient(Cursor.Position));
					}
				}
			}
			catch (Exception ex)
			{
				MainForm.ShowError(ex);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Holding Ctrl makes each wheel notch (Delta 120) change zoom by 2 instead of 0.2. The
			// integer division ignores partial notches.
			float step = ((Control.ModifierKeys == Keys.Control) ? 2f : 0.2f);
			float newZoomRate = ZoomRate + step * (e.Delta / 120);
			// A change that would bring zoom to zero or below is ignored.
			if (newZoomRate > 0f)
			{
				// The scroll shifts by the cursor's distance from the centre times the zoom
				// decrease. Going from 1.0 to 1.2 with the cursor 100 pixels right of centre adds
				// about -20 to ScrollOffsetX.
				float zoomChange = ZoomRate - newZoomRate;
				ScrollOffsetX += (int)((double)(e.X - ClientRectangle.Width / 2f) * zoomChange);
				ScrollOffsetY += (int)((double)(e.Y - ClientRectangle.Height / 2f) * zoomChange);
				ZoomRate = newZoomRate;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			IsMouseDown = true;
			// Capture keeps mouse moves arriving after the cursor leaves the control.
			Capture = true;
			MouseDownPoint = e.Location;
			// The right button on the distribution graph starts a distance measurement; any other
			// press pans by dragging.
			IsMeasureDistance = e.Button == MouseButtons.Right && Graphs[SelectedGraphType] is DistributionGraph;
			if (IsMeasureDistance)
			{
				vMouseDownPoint = Graphs[SelectedGraphType].GetPointFromCenter(e.Location.X, e.Location.Y, ClientRectangle);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			IsMouseDown = false;
			IsMeasureDistance = false;
			MouseDownPoint = Point.Empty;
			Capture = false;
			Refresh();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// With no button held, the cursor position relative to the graph centre, and its
			// distance from that centre, are reported.
			if (!IsMouseDown)
			{
				Point pointFromCenter = Graphs[SelectedGraphType].GetPointFromCenter(e.X, e.Y, ClientRectangle);
				MouseX = pointFromCenter.X;
				MouseY = pointFromCenter.Y;
				MouseDistance = Math.Sqrt((double)pointFromCenter.X * (double)pointFromCenter.X + (double)pointFromCenter.Y * (double)pointFromCenter.Y);
				this.OnMousePosition?.Invoke(this, new EventArgs());
				return;
			}
			if (IsMeasureDistance)
			{
				Point pointFromCenter = Graphs[SelectedGraphType].GetPointFromCenter(e.X, e.Y, ClientRectangle);
				// While measuring, the reported X and Y are the absolute differences from the
				// press point; for example, 30 and 40 give a MouseDistance of 50.
				MouseX = Math.Abs(pointFromCenter.X - vMouseDownPoint.X);
				MouseY = Math.Abs(pointFromCenter.Y - vMouseDownPoint.Y);
				MouseDistance = Math.Sqrt(MouseX * MouseX + MouseY * MouseY);
				this.OnMousePosition?.Invoke(this, new EventArgs());
			}
			else
			{
				// Panning adds the movement since the last event, then moves MouseDownPoint to the
				// cursor, so each step is applied once.
				ScrollOffsetX += e.X - MouseDownPoint.X;
				ScrollOffsetY += e.Y - MouseDownPoint.Y;
				MouseDownPoint.X = e.X;
				MouseDownPoint.Y = e.Y;
			}
			Refresh();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// A left double-click resets zoom and scroll. Other buttons shift the scroll by the
			// click's offset from the client centre.
			if (e.Button == MouseButtons.Left)
			{
				ZoomRate = 1f;
				ScrollOffsetX = 0;
				ScrollOffsetY = 0;
			}
			else
			{
				ScrollOffsetX -= e.X - ClientRectangle.Width / 2;
				ScrollOffsetY -= e.Y - ClientRectangle.Height / 2;
			}
			Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing)
			{
				// Later fixes no longer reach the disposed control, and the log file is closed.
				if (Program.MainForm != null)
				{
					Program.MainForm.UBlox.Parser.OnNmeaMessage -= Parser_OnNmeaMessageForComm;
				}
				lock (Lngs)
				{
					LogFileWriter?.Dispose();
					LogFileWriter = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			DoubleBuffered = true;
			Name = "DistributionMap";
			Size = new System.Drawing.Size(496, 367);
			Load += DistributionMap_Load;
			ResumeLayout(false);
		}
	}
}
