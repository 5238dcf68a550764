using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace QuadaRo
{
    /// <summary>
    /// Base of the entry validators: after each change the entry's text turns red while any of its
    /// validators refuses the text, and black again once all accept it. Empty text is left to the
    /// page's own checks.
    /// </summary>
    public abstract class ValidatorBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        protected virtual string Trim(string text) => text;

        protected abstract bool IsValid(string text);

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var text = Trim(e.NewTextValue ?? "");
            if (text != (e.NewTextValue ?? ""))
            {
                entry.Text = text;
                return;
            }
            bool valid = text.Length == 0 || entry.Behaviors.OfType<ValidatorBehavior>().All(v => v.IsValid(text));
            entry.TextColor = valid ? Color.Black : Color.Red;
        }
    }

    /// <summary>Cuts the text at MaxLength characters.</summary>
    public class MaxLengthValidatorBehavior : ValidatorBehavior
    {
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(MaxLengthValidatorBehavior), 0);

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        protected override string Trim(string text) => MaxLength > 0 && text.Length > MaxLength ? text.Substring(0, MaxLength) : text;

        protected override bool IsValid(string text) => MaxLength <= 0 || text.Length <= MaxLength;
    }

    /// <summary>Refuses text shorter than MinLength characters.</summary>
    public class MinLengthValidatorBehavior : ValidatorBehavior
    {
        public int MinLength { get; set; }

        protected override bool IsValid(string text) => text.Length >= MinLength;
    }

    /// <summary>Refuses text that is not an e-mail address.</summary>
    public class EmailValidatorBehavior : ValidatorBehavior
    {
        protected override bool IsValid(string text) => Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    /// <summary>Refuses text that is not all digits.</summary>
    public class NumberValidationBehavior : ValidatorBehavior
    {
        protected override bool IsValid(string text) => text.All(char.IsDigit);
    }

    /// <summary>A mobile number: digits only, 10 of them at least, cut at MaxLength.</summary>
    public class MobileNumberValidationBehavior : ValidatorBehavior
    {
        public int MaxLength { get; set; }

        protected override string Trim(string text) => MaxLength > 0 && text.Length > MaxLength ? text.Substring(0, MaxLength) : text;

        protected override bool IsValid(string text) => text.Length >= 10 && text.All(char.IsDigit);
    }
}
