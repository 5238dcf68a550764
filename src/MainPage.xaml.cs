/*
 * Builds the page, then asks the platform email service to send a fixed test message.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
            DependencyService.Get<IEmailComposer>().SendEmail("tester@mail.example", "Test Subject", "Hi Test Mail");

        }
    }
}
