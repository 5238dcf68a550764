/*
 * Shows the details of one notification. The constructor starts an asynchronous POST that sends
 * the notification ID as JSON and reads the reply. On a "success" status it fills four labels with
 * the ID, date, text and status; any other status shows a short toast.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationView : ContentPage
    {
        HttpClient _Client = new HttpClient();
        public NotificationView(int id)
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before the reply arrives and the labels fill
            // in later.
            LeadDataBind(id);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Notification", "Notification View");
        }
        private async void LeadDataBind(int id)
        {
            try
            {
                string strurl = ("Authentication/NotificationDetails");
                // Base address and default headers are set on this page's own client just before
                // its only request.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);

                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The token is read from the global value at call time.
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                ViewNotificationPostData viewNotificationPostData = new ViewNotificationPostData
                {
                    NotificationID = id
                };
                string json = JsonConvert.SerializeObject(viewNotificationPostData);
                HttpContent httpContent = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                // The relative path is resolved against the base address set above.
                var response = await _Client.PostAsync(strurl, httpContent);
                var json6 = response.Content.ReadAsStringAsync().Result;
                ViewNotificationObject ar = new ViewNotificationObject();
                ar = JsonConvert.DeserializeObject<ViewNotificationObject>(json6);
                // Only the exact string "success" fills the labels.
                if (ar.Status == "success")
                {
                    lblQuestionid.Text = ar.Result.ID.ToString();
                    lbldate.Text = ar.Result.Date;
                    lblQuestion.Text = ar.Result.Q_Text;
                    lblStatus.Text = ar.Result.Status;
                }
                else
                {
                    XFToast.ShortMessage("No Record found");
                }
            }
            catch (Exception ex)
            {
                // The message is kept in a local only, so the user sees nothing when an error
                // occurs.
                string msg = ex.Message.ToString();

            }
        }
    }
}
