/*
 * Shows toast messages by asking Xamarin.Forms DependencyService for the platform's Itoastmessage
 * implementation on each call, then forwarding the text to it.
 */
using QuadaRo.Interfaces;
using Xamarin.Forms;

namespace QuadaRo.Helpers
{
    public static class XFToast
    {
        public static void ShortMessage(string message)
        {
            DependencyService.Get<Itoastmessage>().ShortAlert(message);
        }

        public static void LongMessage(string message)
        {
            DependencyService.Get<Itoastmessage>().LongAlert(message);
        }
    }
}
