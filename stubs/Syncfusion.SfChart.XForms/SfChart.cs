// Stand-in for Syncfusion's SfChart: a view holding its series (content property), legend and
// axes. Nothing is drawn; each series keeps its items and the property paths of X and Y.
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// A chart view that draws nothing, unlike Syncfusion's SfChart; it only holds its series,
    /// legend and axes. A series added to Series gets this chart as Parent. When the chart's
    /// binding context changes, the new context is passed to each series already in the collection,
    /// so bindings on a series resolve against the chart's context.
    /// </summary>
    [ContentProperty("Series")]
    public class SfChart : View
    {
        public static readonly BindableProperty SeriesProperty = BindableProperty.Create(
            nameof(Series), typeof(ChartSeriesCollection), typeof(SfChart), null,
            defaultValueCreator: b => new ChartSeriesCollection((SfChart)b));

        public static readonly BindableProperty LegendProperty =
            BindableProperty.Create(nameof(Legend), typeof(ChartLegend), typeof(SfChart), null);

        public static readonly BindableProperty PrimaryAxisProperty =
            BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart), null);

        public static readonly BindableProperty SecondaryAxisProperty =
            BindableProperty.Create(nameof(SecondaryAxis), typeof(ChartAxis), typeof(SfChart), null);

        public ChartSeriesCollection Series
        {
            get => (ChartSeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public ChartLegend Legend
        {
            get => (ChartLegend)GetValue(LegendProperty);
            set => SetValue(LegendProperty, value);
        }

        public ChartAxis PrimaryAxis
        {
            get => (ChartAxis)GetValue(PrimaryAxisProperty);
            set => SetValue(PrimaryAxisProperty, value);
        }

        public ChartAxis SecondaryAxis
        {
            get => (ChartAxis)GetValue(SecondaryAxisProperty);
            set => SetValue(SecondaryAxisProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (ChartSeries series in Series)
                SetInheritedBindingContext(series, BindingContext);
        }
    }

    // The chart's series; an added series gets the chart as parent.
    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
        private readonly SfChart _chart;

        internal ChartSeriesCollection(SfChart chart) { _chart = chart; }

        protected override void InsertItem(int index, ChartSeries item)
        {
            base.InsertItem(index, item);
            if (_chart != null && item != null)
                item.Parent = _chart;
        }
    }

    public abstract class ChartSeries : Element
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), null);

        public static readonly BindableProperty XBindingPathProperty =
            BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(ChartSeries), null);

        // Declared once here, so XyDataSeries.YBindingPathProperty and
        // AccumulationSeries.YBindingPathProperty name the same property.
        public static readonly BindableProperty YBindingPathProperty =
            BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(ChartSeries), null);

        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(ChartSeries), null);

        public static readonly BindableProperty EnableTooltipProperty =
            BindableProperty.Create(nameof(EnableTooltip), typeof(bool), typeof(ChartSeries), false);

        public static readonly BindableProperty DataMarkerProperty =
            BindableProperty.Create(nameof(DataMarker), typeof(ChartDataMarker), typeof(ChartSeries), null);

        // The items plotted; each point reads the properties named by XBindingPath and YBindingPath.
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string XBindingPath
        {
            get => (string)GetValue(XBindingPathProperty);
            set => SetValue(XBindingPathProperty, value);
        }

        public string YBindingPath
        {
            get => (string)GetValue(YBindingPathProperty);
            set => SetValue(YBindingPathProperty, value);
        }

        // Legend text.
        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public bool EnableTooltip
        {
            get => (bool)GetValue(EnableTooltipProperty);
            set => SetValue(EnableTooltipProperty, value);
        }

        public ChartDataMarker DataMarker
        {
            get => (ChartDataMarker)GetValue(DataMarkerProperty);
            set => SetValue(DataMarkerProperty, value);
        }
    }

    /// <summary>
    /// Empty here; Syncfusion's ChartDataMarker carries label and marker settings, such as
    /// ShowLabel, which this stub lacks.
    /// </summary>
    public class ChartDataMarker : BindableObject
    {
    }
}
