// Stand-in for ComponentOne's C1.WPF.C1Chart data types (ChartData, DataSeries, XYDataSeries, HighLowSeries,
// HLBar, DataPoint, LegendItem, LegendPosition), written from their callers: series hold their values, label
// and item source; plot elements and legend items point back at their series and data point.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace C1.WPF.C1Chart
{
    [ContentProperty(nameof(Children))]
    public class ChartData : DependencyObject
    {
        public ObservableCollection<DataSeries> Children { get; } = new ObservableCollection<DataSeries>();

        /// <summary>Names of the items (data point indices), shown along the item axis.</summary>
        public IEnumerable ItemNames { get; set; }
    }

    public class DataSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DataSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string Label { get; set; }

        public Size SymbolSize { get; set; }
    }

    public class XYDataSeries : DataSeries
    {
    }

    public class HighLowSeries : XYDataSeries
    {
        internal void AddBar(HLBar bar) => AddLogicalChild(bar);

        public DoubleCollection HighValues { get; set; }

        public DoubleCollection LowValues { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(DataSeries series, int pointIndex, double value)
        {
            Series = series;
            PointIndex = pointIndex;
            Value = value;
        }

        public DataSeries Series { get; }

        public int PointIndex { get; }

        public double Value { get; }
    }

    /// <summary>The bar drawn for one point of a high-low series; its logical parent is the series.</summary>
    public class HLBar : Shape
    {
        public HLBar(HighLowSeries series, int pointIndex)
        {
            DataPoint = new DataPoint(series, pointIndex, series.HighValues?[pointIndex] ?? double.NaN);
            series.AddBar(this);
        }

        public DataPoint DataPoint { get; }

        protected override Geometry DefiningGeometry => new RectangleGeometry(new Rect(RenderSize));
    }

    public class LegendItem
    {
        public LegendItem(object item, string label)
        {
            Item = item;
            Label = label;
        }

        public object Item { get; }

        public string Label { get; }
    }

    public enum LegendPosition
    {
        Left,
        Top,
        Right,
        Bottom,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
