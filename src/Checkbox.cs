/*
 * A tappable check box drawn as a text glyph. IsChecked, a two-way bindable property, holds the
 * only state. Its change callback redraws the glyph and raises Checked, so taps, bindings and code
 * setters all take the same path.
 */
using System;
using Xamarin.Forms;

namespace QuadaRo
{
    /// <summary>
    /// The app's own check box: a tap flips IsChecked, and every change raises Checked.
    /// </summary>
    public class Checkbox : ContentView
    {
        /// <summary>
        /// The callback runs only when the value really changes, so setting the current value again
        /// raises no Checked.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(Checkbox), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((Checkbox)bindable).OnIsCheckedChanged());

        public event EventHandler Checked;

        readonly Label box = new Label { Text = "☐", FontSize = 22, TextColor = Color.FromHex("#005d9c") };

        public Checkbox()
        {
            Content = box;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = !IsChecked) });
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        void OnIsCheckedChanged()
        {
            box.Text = IsChecked ? "☑" : "☐";
            Checked?.Invoke(this, EventArgs.Empty);
        }
    }
}
