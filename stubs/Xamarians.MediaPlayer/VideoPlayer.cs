// Stand-in for Xamarians.MediaPlayer's VideoPlayer: a view keeping the address of the video it
// plays. No video is played, so full screen is never entered and FullScreenStatusChanged is never
// raised.
using System;
using Xamarin.Forms;

namespace Xamarians.MediaPlayer
{
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer), null);

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoPlayer), false);

        // True on entering full screen, false on leaving it.
#pragma warning disable CS0067
        public event EventHandler<bool> FullScreenStatusChanged;
#pragma warning restore CS0067

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }
    }
}
