// Stand-in for the chart renderer (System.Windows.Forms.DataVisualization.Charting), whose Mono
// assembly throws NotImplementedException. It keeps chart areas, legends, series and their points
// with the members the program calls, and paints nothing but its background.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// This stub holds only four chart types, while the library's SeriesChartType lists many more.
    /// </summary>
    public enum SeriesChartType
    {
        Point,
        Line,
        Column,
        Pie,
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
        public string LegendText { get; set; }

        public DataPoint() { YValues = new double[1]; }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }
    }

    public class Series
    {
        private readonly Dictionary<string, string> CustomProperties = new Dictionary<string, string>();

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color LabelBackColor { get; set; }
        /// <summary>
        /// Points is a plain Collection here, so DataPointCollection methods of the library, such
        /// as AddXY, are absent.
        /// </summary>
        public Collection<DataPoint> Points { get; } = new Collection<DataPoint>();

        public Series() { }
        public Series(string name) { Name = name; }

        public void SetCustomProperty(string name, string value)
        {
            CustomProperties[name] = value;
        }

        public string GetCustomProperty(string name)
        {
            return CustomProperties.TryGetValue(name, out string value) ? value : "";
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            var series = new Series(name);
            Add(series);
            return series;
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        /// <summary>
        /// ChartAreas and Legends are plain collections here, without the Add(string) overload that
        /// the library's ChartAreaCollection and LegendCollection provide.
        /// </summary>
        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit() { }
        public void EndInit() { }
    }
}
