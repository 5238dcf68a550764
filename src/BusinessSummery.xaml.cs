/*
 * A Xamarin.Forms page that, when built, posts the signed-in user's push-registration details as
 * JSON to the business-report endpoint and, if the reply's status is a success, blanks five
 * summary labels. Showing the page also logs a screen-tracking event.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using System.Net.Http;
using Plugin.DeviceInfo;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusinessSummery : ContentPage
    {
        HttpClient _Client = new HttpClient();
        public BusinessSummery(int type)
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before the request finishes; any error ends
            // in BusinessReport's own catch.
            BusinessReport(type);
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Business Summery", "Prime CRM Business Summery");
        }
        public async void BusinessReport(int type)
        {
            try
            {
                // UserID must already be stored in Application properties as a numeric string, or
                // the conversion throws into the catch.
                var registerRequest = new PushRegistrationRequest()
                {
                    UserID = System.Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    DeviceId = CrossDeviceInfo.Current.Id,
                    PushRegistrationID = Utils.NotificationToken,
                    IsDeviceActive = 1
                };
                var json = JsonConvert.SerializeObject(registerRequest);

                HttpContent inputContent = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                // The post goes through GlobalVariables' client, not the _Client field.
                var location = GlobalVariables.Client();
                HttpResponseMessage response = await location.PostAsync(GlobalAPIURL.BUSINESS_REPORTS, inputContent);
                var myContent = response.Content.ReadAsStringAsync().Result;
                var resultObj = new CommonResonse();
                resultObj = JsonConvert.DeserializeObject<CommonResonse>(myContent);
                // Upper-casing both sides makes the status match ignore case.
                if (resultObj.Status.ToUpper() == Strings.success.ToUpper())
                {
                    lbl_total.Text = "";
                    lbl_funnel.Text = "";
                    lbl_win.Text = "";
                    lbl_lost.Text = "";
                    lbl_process.Text = "";
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
    }
}
