/*
 * Holds shared connection settings and analytics helpers. The base address and auth token feed
 * Client(), which builds an HttpClient preset to accept JSON and to send the AuthToken header. Two
 * wrappers forward a screen view and a login event to the Firebase Analytics plugin.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;

namespace QuadaRo.viewModel
{
    class GlobalVariables
    {

        /// <summary>
        /// Read each time Client() runs, so changing it affects only clients created afterwards.
        /// </summary>
        public static string AuthToken = "YOUR_AUTH_TOKEN";
        /// <summary>
        /// The trailing slash keeps "API/" in resolved paths, so relative paths from GlobalAPIURL
        /// are appended after it.
        /// </summary>
        public static string BaseAddress = "http://api.example/API/";
        public static string MarketingImages = "https://portal.example/VideoExe/thumbnails/";
        public static string VideoURL = "https://portal.example/Marcom/VideoFile/";
        public static string MarcomImage = "https://portal.example/Marcom/images/";

        public static string OPPORTUNITY_WEBVIEW_HISTORY = "https://crm.example/Opportunity/ShowOpportunityHistoryForMobile/";
        public static string ACTIVITY_WEBVIEW_HISTORY = "https://crm.example/Activity/GetActivityCompleteHistoryForMobile/";

        //********************************************************************************
        // This Method is used for Firebasn Analytics For Screen Tracking
        //******************************************************************************** 
        public static void FirebaseScreenTrack(string ScreenName, string ScreenClass)
        {
            Plugin.FirebaseAnalytics.CrossFirebaseAnalytics.Current.SetCurrentScreen(ScreenName, ScreenClass);
        }
        //********************************************************************************
        // This Method is used for Firebasn Analytics For Event Tracking
        //******************************************************************************** 
        public static void FirebaseLogEventsTrack(string ScreenName, string ScreenClass, int UserId)
        {
            // Logs the fixed Login event with the user id as a long ItemId, then sets the same id
            // as the analytics user id in decimal text, so 42 becomes "42".
            Plugin.FirebaseAnalytics.CrossFirebaseAnalytics.Current.LogEvent(Plugin.FirebaseAnalytics.EventName.Login, new[] { new Plugin.FirebaseAnalytics.Parameter(Plugin.FirebaseAnalytics.ParameterName.ItemId, (long)UserId) });
            Plugin.FirebaseAnalytics.CrossFirebaseAnalytics.Current.SetUserId(Convert.ToString(UserId));
        }

        /// <summary>
        /// Returns a new HttpClient on every call, shared with nothing else; the caller owns it and
        /// is responsible for disposing it.
        /// </summary>
        public static HttpClient Client()
        {
            var client = new HttpClient();
            client.BaseAddress = new Uri(BaseAddress);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("AuthToken", AuthToken);
            return client;
        }
    }
}
