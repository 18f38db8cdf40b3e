// Plain stand-in of the DevExpress.XtraCharts chart control, a commercial renderer that no registry
// serves; it is no rebuild. It holds what Chart and its designer set, and paints within the X and
// Y ranges last set: a stock series as a low-to-high stroke per point with open and close ticks, a
// line series in its view's colour and dash, and each text annotation's text at its point. A
// mouse-wheel turn raises Zoom. No crosshair, legend, palette or scrolling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Charts.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False,
    }
}

namespace DevExpress.Charts.Native
{
    public interface ISeriesPoint
    {
    }
}

namespace DevExpress.XtraCharts.Native
{
    public interface ISeriesPointInfo
    {
        double OpenValue { get; set; }
        double HighValue { get; set; }
        double LowValue { get; set; }
        double CloseValue { get; set; }
    }
}

namespace DevExpress.XtraCharts
{
    public enum DateTimeMeasurementUnit { Minute }

    public enum DateTimeFormat { General }

    public enum AxisAlignment { Near, Far }

    public enum ScaleType { DateTime }

    public enum SortingMode { Ascending }

    // The values match System.Drawing.Drawing2D.DashStyle's.
    public enum DashStyle { Solid, Dash }

    public class Initializable : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ScrollingRange
    {
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public bool SideMarginsEnabled { get; set; }
    }

    public class Range : ScrollingRange
    {
        public ScrollingRange ScrollingRange { get; } = new ScrollingRange();
        public bool AlwaysShowZeroLevel { get; set; }

        public void SetMinMaxValues(object minValue, object maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }

    public class ResolveOverlappingOptions { public bool AllowStagger { get; set; } }

    public class AxisLabel
    {
        public int Angle { get; set; }
        public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions();
    }

    public class DateTimeOptions { public DateTimeFormat Format { get; set; } }

    public class GridLines { public bool Visible { get; set; } }

    public class Axis
    {
        public DateTimeMeasurementUnit DateTimeGridAlignment { get; set; }
        public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; }
        public DateTimeOptions DateTimeOptions { get; } = new DateTimeOptions();
        public double GridSpacing { get; set; }
        public bool GridSpacingAuto { get; set; }
        public AxisLabel Label { get; } = new AxisLabel();
        public Range Range { get; } = new Range();
        public string VisibleInPanesSerializable { get; set; }
        public AxisAlignment Alignment { get; set; }
        public GridLines GridLines { get; } = new GridLines();
    }

    public class Diagram : Initializable
    {
    }

    public class XYDiagram : Diagram
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
    }

    public class SeriesViewBase : Initializable { public Color Color { get; set; } }

    public class StockSeriesView : SeriesViewBase
    {
        public double LevelLineLength { get; set; }
        public int LineThickness { get; set; }
    }

    public class LineStyle
    {
        public int Thickness { get; set; } = 1;
        public DashStyle DashStyle { get; set; }
    }

    public class LineSeriesView : SeriesViewBase
    {
        public LineStyle LineStyle { get; } = new LineStyle();
        public DefaultBoolean MarkerVisibility { get; set; }
    }

    public class SeriesLabelBase : Initializable
    {
    }

    public class StockSeriesLabel : SeriesLabelBase
    {
    }

    public class PointSeriesLabel : SeriesLabelBase { public bool LineVisible { get; set; } }

    public class TopNOptions { public bool Enabled { get; set; } }

    public class CrosshairOptions
    {
        public bool ShowArgumentLabels { get; set; }
        public bool ShowArgumentLine { get; set; }
        public bool ShowOnlyInFocusedPane { get; set; }
        public bool ShowValueLabels { get; set; }
        public bool ShowValueLine { get; set; }
    }

    public class Legend { public bool Visible { get; set; } }

    public class TextAnnotation
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool RuntimeMoving { get; set; }
        public bool RuntimeResizing { get; set; }
        public bool RuntimeRotation { get; set; }
    }

    public class AnnotationCollection : List<TextAnnotation>
    {
        public TextAnnotation AddTextAnnotation(string name, string text)
        {
            var annotation = new TextAnnotation { Name = name, Text = text };
            Add(annotation);
            return annotation;
        }
    }

    /// <summary>
    /// A stock point's values are low, high, open and close, in the order that Chart gives them.
    /// </summary>
    public class SeriesPoint : ISeriesPoint, ISeriesPointInfo
    {
        public SeriesPoint(DateTime argument, params double[] values)
        {
            DateTimeArgument = argument;
            Values = values;
        }

        public DateTime DateTimeArgument { get; private set; }
        public double[] Values { get; private set; }
        public AnnotationCollection Annotations { get; } = new AnnotationCollection();

        double ISeriesPointInfo.LowValue { get { return Values[0]; } set { Values[0] = value; } }
        double ISeriesPointInfo.HighValue { get { return Values[1]; } set { Values[1] = value; } }
        double ISeriesPointInfo.OpenValue { get { return Values[2]; } set { Values[2] = value; } }
        double ISeriesPointInfo.CloseValue { get { return Values[3]; } set { Values[3] = value; } }
    }

    /// <summary>
    /// A change repaints the chart that holds the series.
    /// </summary>
    public class SeriesPointCollection : IEnumerable<SeriesPoint>
    {
        private readonly List<SeriesPoint> points = new List<SeriesPoint>();
        private readonly Series series;

        internal SeriesPointCollection(Series series)
        {
            this.series = series;
        }

        public int Count { get { return points.Count; } }

        public SeriesPoint this[int index] { get { return points[index]; } }

        public void Add(SeriesPoint point) { points.Add(point); Changed(); }

        public void Insert(int index, SeriesPoint point) { points.Insert(index, point); Changed(); }

        public void RemoveAt(int index) { points.RemoveAt(index); Changed(); }

        public void Clear() { points.Clear(); Changed(); }

        /// <summary>
        /// This stub does nothing here, so each Add, Insert, RemoveAt or Clear made before
        /// EndUpdate still invalidates the chart at once, unlike DevExpress, where BeginUpdate
        /// holds such updates back until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate() { Changed(); }

        public IEnumerator<SeriesPoint> GetEnumerator() { return points.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private void Changed()
        {
            if (null != series.Chart)
            {
                series.Chart.Invalidate();
            }
        }
    }

    public class Series : Initializable
    {
        public Series()
        {
            Points = new SeriesPointCollection(this);
        }

        internal ChartControl Chart { get; set; }

        public string Name { get; set; }
        public SeriesPointCollection Points { get; private set; }
        public SeriesViewBase View { get; set; }
        public SeriesLabelBase Label { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public SortingMode SeriesPointsSorting { get; set; }
        public bool ShowInLegend { get; set; }
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean CrosshairHighlightPoints { get; set; }
        public DefaultBoolean CrosshairLabelVisibility { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; }
        public TopNOptions TopNOptions { get; } = new TopNOptions();

        /// <summary>
        /// The clone gets only the name, the same view and label objects, and copies of the points,
        /// whose value arrays are duplicated; its other properties keep their defaults, unlike
        /// DevExpress, where Clone copies the series' settings.
        /// </summary>
        public object Clone()
        {
            var clone = new Series { Name = Name, View = View, Label = Label };
            foreach (var point in Points)
            {
                clone.Points.Add(new SeriesPoint(point.DateTimeArgument, (double[])point.Values.Clone()));
            }

            return clone;
        }
    }

    public class SeriesCollection : IEnumerable<Series>
    {
        private readonly List<Series> series = new List<Series>();
        private readonly ChartControl chart;

        internal SeriesCollection(ChartControl chart)
        {
            this.chart = chart;
        }

        public Series this[int index] { get { return series[index]; } }

        public void Add(Series item)
        {
            item.Chart = chart;
            series.Add(item);
            chart.Invalidate();
        }

        public void Remove(Series item)
        {
            series.Remove(item);
            chart.Invalidate();
        }

        public IEnumerator<Series> GetEnumerator() { return series.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ChartZoomEventArgs : EventArgs
    {
        public ChartZoomEventArgs(Range newAxisXRange)
        {
            NewAxisXRange = newAxisXRange;
        }

        public Range NewAxisXRange { get; private set; }
    }

    public class ChartScrollEventArgs : EventArgs
    {
    }

    public class ChartControl : Control, ISupportInitialize
    {
        public ChartControl()
        {
            Series = new SeriesCollection(this);
            DoubleBuffered = true;
        }

        public SeriesCollection Series { get; private set; }

        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set { foreach (var item in value) Series.Add(item); }
        }

        public Series SeriesTemplate { get; } = new Series();
        public Diagram Diagram { get; set; }
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public Legend Legend { get; } = new Legend();
        public string PaletteName { get; set; }

        public event EventHandler<ChartZoomEventArgs> Zoom;

#pragma warning disable 67 // the stand-in does not scroll
        public event EventHandler<ChartScrollEventArgs> Scroll;
#pragma warning restore 67

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Turning the wheel away narrows the X range by half, towards the user widens it by half;
        /// its right edge stays.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var range = ((XYDiagram)Diagram).AxisX.Range;
            // EnableAxisXZooming is not read, so a wheel turn reaches Zoom whenever a handler is
            // attached and the X minimum is a DateTime. The axis range is never changed here, so
            // only the handler can apply the new range, unlike DevExpress, which zooms the axis
            // itself.
            if (null == Zoom || !(range.MinValue is DateTime))
            {
                return;
            }

            var max = (DateTime)range.MaxValue;
            var span = TimeSpan.FromTicks(((max - (DateTime)range.MinValue).Ticks / 2) * (e.Delta > 0 ? 1 : 3));
            Zoom(this, new ChartZoomEventArgs(new Range { MinValue = max - span, MaxValue = max }));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var diagram = (XYDiagram)Diagram;
            if (!(diagram.AxisX.Range.MinValue is DateTime) || !(diagram.AxisY.Range.MinValue is double))
            {
                return;
            }

            var minX = (DateTime)diagram.AxisX.Range.MinValue;
            var spanX = (double)((DateTime)diagram.AxisX.Range.MaxValue - minX).Ticks;
            var maxY = (double)diagram.AxisY.Range.MaxValue;
            var spanY = maxY - (double)diagram.AxisY.Range.MinValue;
            Func<DateTime, float> x = t => (float)((t - minX).Ticks / spanX * Width);
            Func<double, float> y = v => (float)((maxY - v) / spanY * Height);

            foreach (var item in Series)
            {
                var stock = item.View as StockSeriesView;
                var line = item.View as LineSeriesView;
                using (var pen = new Pen(item.View.Color, null != line ? line.LineStyle.Thickness : stock.LineThickness))
                {
                    if (null != line)
                    {
                        pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)line.LineStyle.DashStyle;
                    }

                    for (var i = 0; i < item.Points.Count; i++)
                    {
                        var point = item.Points[i];
                        var px = x(point.DateTimeArgument);
                        if (null != stock)
                        {
                            var info = (ISeriesPointInfo)point;
                            var tick = (float)stock.LevelLineLength;
                            e.Graphics.DrawLine(pen, px, y(info.LowValue), px, y(info.HighValue));
                            e.Graphics.DrawLine(pen, px - tick, y(info.OpenValue), px, y(info.OpenValue));
                            e.Graphics.DrawLine(pen, px, y(info.CloseValue), px + tick, y(info.CloseValue));
                        }
                        else if (i > 0)
                        {
                            var previous = item.Points[i - 1];
                            e.Graphics.DrawLine(pen, x(previous.DateTimeArgument), y(previous.Values[0]), px, y(point.Values[0]));
                        }

                        foreach (var annotation in point.Annotations)
                        {
                            e.Graphics.DrawString(annotation.Text, Font, Brushes.Black, px, y(point.Values[0]));
                        }
                    }
                }
            }
        }
    }
}
