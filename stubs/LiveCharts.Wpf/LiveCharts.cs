// Stand-in for the LiveCharts chart package (not served here): a plain replacement that holds the
// series the program gives it and lists them, with only the members SistemaVentasWPF uses. It draws no chart.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts
{
    /// <summary>The values of one series.</summary>
    public class ChartValues<T> : ObservableCollection<T> { }

    /// <summary>The series a chart shows.</summary>
    public class SeriesCollection : ObservableCollection<Wpf.Series> { }

    /// <summary>The point a chart hands to a click handler.</summary>
    public class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public object Instance { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    /// <summary>A point with a value that can change.</summary>
    public class ObservableValue
    {
        public double Value { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    /// <summary>A titled series of values.</summary>
    public class Series
    {
        public string Title { get; set; }
        public System.Collections.IEnumerable Values { get; set; }

        public override string ToString()
        {
            string valores = Values == null ? "" : string.Join(", ", System.Linq.Enumerable.Cast<object>(Values));
            return string.IsNullOrEmpty(Title) ? valores : $"{Title}: {valores}";
        }
    }

    public class LineSeries : Series { }

    public class ColumnSeries : Series { }

    public class PieSeries : Series { }

    public enum LegendLocation { None, Top, Bottom, Left, Right }

    public enum TooltipSelectionMode { Auto, OnlySender, SharedXValues, SharedYValues }

    /// <summary>The tooltip of a chart; the stand-in shows none.</summary>
    public class DefaultTooltip : UserControl
    {
        public TooltipSelectionMode SelectionMode { get; set; }
    }

    /// <summary>Lists its series, one line each, in place of the pie.</summary>
    public class PieChart : ItemsControl
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(PieChart),
            new PropertyMetadata(null, (d, e) => ((PieChart)d).ItemsSource = (SeriesCollection)e.NewValue));

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public LegendLocation LegendLocation { get; set; }
        public bool Hoverable { get; set; }
        public UserControl DataTooltip { get; set; }
    }
}
