// Stand-in for Syncfusion's chart series kinds (column, bar, area, pie, doughnut): the settings
// their XAML and code give; nothing is drawn.
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// Series kinds as settings only, and nothing is drawn. XyDataSeries, ColumnSeries, BarSeries,
    /// AreaSeries and PieSeries add nothing of their own to what they inherit, unlike Syncfusion's
    /// series, which carry spacing, width and colour settings.
    /// </summary>
    public abstract class XyDataSeries : ChartSeries
    {
    }

    public class ColumnSeries : XyDataSeries
    {
    }

    public class BarSeries : XyDataSeries
    {
    }

    public class AreaSeries : XyDataSeries
    {
    }

    public abstract class AccumulationSeries : ChartSeries
    {
        public static readonly BindableProperty ExplodeOnTouchProperty =
            BindableProperty.Create(nameof(ExplodeOnTouch), typeof(bool), typeof(AccumulationSeries), false);

        public static readonly BindableProperty ExplodeAllProperty =
            BindableProperty.Create(nameof(ExplodeAll), typeof(bool), typeof(AccumulationSeries), false);

        public bool ExplodeOnTouch
        {
            get => (bool)GetValue(ExplodeOnTouchProperty);
            set => SetValue(ExplodeOnTouchProperty, value);
        }

        public bool ExplodeAll
        {
            get => (bool)GetValue(ExplodeAllProperty);
            set => SetValue(ExplodeAllProperty, value);
        }
    }

    public enum ConnectorLinePosition
    {
        /// <summary>
        /// Only Center here; Syncfusion's enum also has Auto.
        /// </summary>
        Center
    }

    public enum CircularSeriesDataMarkerPosition
    {
        /// <summary>
        /// Only OutsideExtended here; Syncfusion's enum also has Inside and Outside.
        /// </summary>
        OutsideExtended
    }

    public abstract class CircularSeries : AccumulationSeries
    {
        public static readonly BindableProperty CircularCoefficientProperty =
            BindableProperty.Create(nameof(CircularCoefficient), typeof(double), typeof(CircularSeries), 1d);

        public static readonly BindableProperty ConnectorLinePositionProperty =
            BindableProperty.Create(nameof(ConnectorLinePosition), typeof(ConnectorLinePosition), typeof(CircularSeries), ConnectorLinePosition.Center);

        public static readonly BindableProperty EnableSmartLabelsProperty =
            BindableProperty.Create(nameof(EnableSmartLabels), typeof(bool), typeof(CircularSeries), false);

        public static readonly BindableProperty DataMarkerPositionProperty =
            BindableProperty.Create(nameof(DataMarkerPosition), typeof(CircularSeriesDataMarkerPosition), typeof(CircularSeries), CircularSeriesDataMarkerPosition.OutsideExtended);

        public double CircularCoefficient
        {
            get => (double)GetValue(CircularCoefficientProperty);
            set => SetValue(CircularCoefficientProperty, value);
        }

        public ConnectorLinePosition ConnectorLinePosition
        {
            get => (ConnectorLinePosition)GetValue(ConnectorLinePositionProperty);
            set => SetValue(ConnectorLinePositionProperty, value);
        }

        public bool EnableSmartLabels
        {
            get => (bool)GetValue(EnableSmartLabelsProperty);
            set => SetValue(EnableSmartLabelsProperty, value);
        }

        public CircularSeriesDataMarkerPosition DataMarkerPosition
        {
            get => (CircularSeriesDataMarkerPosition)GetValue(DataMarkerPositionProperty);
            set => SetValue(DataMarkerPositionProperty, value);
        }
    }

    public class PieSeries : CircularSeries
    {
    }

    public class DoughnutSeries : CircularSeries
    {
        public static readonly BindableProperty DoughnutCoefficientProperty =
            BindableProperty.Create(nameof(DoughnutCoefficient), typeof(double), typeof(DoughnutSeries), 0.8d);

        public double DoughnutCoefficient
        {
            get => (double)GetValue(DoughnutCoefficientProperty);
            set => SetValue(DoughnutCoefficientProperty, value);
        }
    }
}
