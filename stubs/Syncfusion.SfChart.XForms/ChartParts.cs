// Stand-in for Syncfusion's chart legend, legend label style, axes and axis title: the settings
// the app's charts give them; nothing is drawn.
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// Legend and axis settings held as bindable properties that nothing draws, unlike Syncfusion's
    /// SfChart. LegendPlacement here has only Bottom, where Syncfusion's also has Top, Left and
    /// Right. The axes carry only a title and a label rotation angle.
    /// </summary>
    public enum LegendPlacement
    {
        Bottom
    }

    public enum ChartLegendOverflowMode
    {
        Scroll,
        Wrap
    }

    public class ChartLegend : BindableObject
    {
        public static readonly BindableProperty DockPositionProperty =
            BindableProperty.Create(nameof(DockPosition), typeof(LegendPlacement), typeof(ChartLegend), LegendPlacement.Bottom);

        public static readonly BindableProperty ToggleSeriesVisibilityProperty =
            BindableProperty.Create(nameof(ToggleSeriesVisibility), typeof(bool), typeof(ChartLegend), false);

        public static readonly BindableProperty OverflowModeProperty =
            BindableProperty.Create(nameof(OverflowMode), typeof(ChartLegendOverflowMode), typeof(ChartLegend), ChartLegendOverflowMode.Scroll);

        public static readonly BindableProperty LabelStyleProperty =
            BindableProperty.Create(nameof(LabelStyle), typeof(ChartLegendLabelStyle), typeof(ChartLegend), null);

        public static readonly BindableProperty MaxWidthProperty =
            BindableProperty.Create(nameof(MaxWidth), typeof(double), typeof(ChartLegend), -1d);

        public LegendPlacement DockPosition
        {
            get => (LegendPlacement)GetValue(DockPositionProperty);
            set => SetValue(DockPositionProperty, value);
        }

        public bool ToggleSeriesVisibility
        {
            get => (bool)GetValue(ToggleSeriesVisibilityProperty);
            set => SetValue(ToggleSeriesVisibilityProperty, value);
        }

        public ChartLegendOverflowMode OverflowMode
        {
            get => (ChartLegendOverflowMode)GetValue(OverflowModeProperty);
            set => SetValue(OverflowModeProperty, value);
        }

        public ChartLegendLabelStyle LabelStyle
        {
            get => (ChartLegendLabelStyle)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }

        public double MaxWidth
        {
            get => (double)GetValue(MaxWidthProperty);
            set => SetValue(MaxWidthProperty, value);
        }
    }

    public class ChartLegendLabelStyle : BindableObject
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ChartLegendLabelStyle), Color.Default);

        public static readonly BindableProperty MarginProperty =
            BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(ChartLegendLabelStyle), default(Thickness));

        public static readonly BindableProperty FontProperty =
            BindableProperty.Create(nameof(Font), typeof(Font), typeof(ChartLegendLabelStyle), Font.Default);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        public Font Font
        {
            get => (Font)GetValue(FontProperty);
            set => SetValue(FontProperty, value);
        }
    }

    public abstract class ChartAxis : BindableObject
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(ChartAxisTitle), typeof(ChartAxis), null);

        public static readonly BindableProperty LabelRotationAngleProperty =
            BindableProperty.Create(nameof(LabelRotationAngle), typeof(double), typeof(ChartAxis), 0d);

        public ChartAxisTitle Title
        {
            get => (ChartAxisTitle)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public double LabelRotationAngle
        {
            get => (double)GetValue(LabelRotationAngleProperty);
            set => SetValue(LabelRotationAngleProperty, value);
        }
    }

    /// <summary>
    /// Empty here; Syncfusion's CategoryAxis adds its own settings, such as LabelPlacement, which
    /// this stub lacks.
    /// </summary>
    public class CategoryAxis : ChartAxis
    {
    }

    /// <summary>
    /// Empty here; Syncfusion's NumericalAxis also takes Minimum, Maximum and Interval, which this
    /// stub lacks.
    /// </summary>
    public class NumericalAxis : ChartAxis
    {
    }

    public class ChartAxisTitle : BindableObject
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartAxisTitle), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
