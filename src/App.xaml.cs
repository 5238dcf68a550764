/*
 * Starts the app on a splash page inside a navigation stack, sets app-wide look defaults for the
 * InputKit checkbox, radio button and entry controls, and sets up Firebase push notifications. The
 * device token is kept in Utils.NotificationToken from startup and replaced whenever the plugin
 * reports a refresh.
 */
using QuadaRo.viewModel;
using Plugin.FirebasePushNotification;
using Plugin.FirebasePushNotification.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // Wrapping the splash page in a NavigationPage gives pages a stack for
            // Navigation.PushAsync.
            this.MainPage = new NavigationPage(new SplashScreen());

            Plugin.InputKit.Shared.Controls.CheckBox.GlobalSetting.BorderColor = Xamarin.Forms.Color.Accent;
            Plugin.InputKit.Shared.Controls.CheckBox.GlobalSetting.Size = 20;

            Plugin.InputKit.Shared.Controls.RadioButton.GlobalSetting.Size = 20;
            Plugin.InputKit.Shared.Controls.RadioButton.GlobalSetting.Color = Xamarin.Forms.Color.Accent;

            Plugin.InputKit.Shared.Controls.AdvancedEntry.GlobalSetting.Color = Color.FromHex("#005d9c");

            CrossFirebasePushNotification.Current.RegisterForPushNotifications();
            // Subscribes this device to the "general" topic.
            CrossFirebasePushNotification.Current.Subscribe("general");

            // Registered before the token is read, so a later refresh overwrites the startup
            // value.
            CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
            {
                Utils.NotificationToken = p.Token;
            };
            // The token is read once at startup. It may still be empty here; the refresh
            // handler updates it afterwards.
            Utils.NotificationToken = CrossFirebasePushNotification.Current.Token;


        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
