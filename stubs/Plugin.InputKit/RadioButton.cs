// Stand-in for InputKit's RadioButton and RadioButtonGroupView. A tap (the radio's own
// TapGestureRecognizer) checks the radio and raises Clicked; a radio that becomes checked, by tap
// or by code, unchecks the other radios of its group.
using System;
using Plugin.InputKit.Shared.Configuration;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    /// <summary>
    /// This stub's group view is a plain layout, unlike InputKit's, which also offers SelectedIndex
    /// and SelectedItem.
    /// </summary>
    public class RadioButtonGroupView : StackLayout
    {
    }

    public class RadioButton : View
    {
        public static GlobalSetting GlobalSetting { get; } = new GlobalSetting();

        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(
            nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadioButton)b).UncheckSiblings((bool)n));

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButton), null);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RadioButton), Color.Default);

        public static readonly BindableProperty TextFontSizeProperty =
            BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(RadioButton), 14d);

        public event EventHandler Clicked;

        public RadioButton()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                IsChecked = true;
                Clicked?.Invoke(this, EventArgs.Empty);
            };
            GestureRecognizers.Add(tap);
        }

        public object Value { get; set; }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double TextFontSize
        {
            get => (double)GetValue(TextFontSizeProperty);
            set => SetValue(TextFontSizeProperty, value);
        }

        private void UncheckSiblings(bool isChecked)
        {
            if (!isChecked || !(Parent is RadioButtonGroupView group))
                return;
            foreach (View child in group.Children)
                if (child != this && child is RadioButton other)
                    other.IsChecked = false;
        }
    }
}
