/*
 * Sends a forgot-password request for the entered email or user name and reports the server's
 * reply in a toast. Login_Clicked serializes the text as JSON, posts it with a page-owned
 * HttpClient that it configures on its first call, and returns to the Login page when the status
 * is "success". The forgetpassword handler goes back to Login without any request. The IsBusy flag
 * raises change notification, while the click handler drives the activity indicator directly.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPassoword : ContentPage
    {
        private bool _isBusy;
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        /// <summary>
        /// The client is shared by every tap on this page, so its base address and headers are set
        /// only once.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public ForgetPassoword()
        {
            InitializeComponent();
        }
        private async void forgetpassword(object sender, EventArgs args)
        {
            Application.Current.MainPage = new Login();
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Forgot Password", "Forgot Password");
        }
        public async void Login_Clicked(object sender, EventArgs args)
        {
            if (!string.IsNullOrEmpty(this.txtUserName.Text))
            {
                this.indicator.IsRunning = true;
                this.indicator.IsVisible = true;
                ForgotPasswordSendData obj = new ForgotPasswordSendData()
                {
                    EmailID = this.txtUserName.Text,
                };


                string url = @"Authentication/ForgetPassword";
                // Configuration happens only on the first request, because HttpClient rejects
                // BaseAddress changes once it has sent a request, and adding the headers again
                // would duplicate them.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                try
                {
                HttpContent _content = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(url, _content);
                var result = response.Content.ReadAsStringAsync().Result;
                ForgotPasswordObject jsonString = new ForgotPasswordObject();
                jsonString = JsonConvert.DeserializeObject<ForgotPasswordObject>(result);
                // The comparison is case-sensitive, so "Success" goes to the else branch; a null
                // deserialization result throws here and is handled by the catch below.
                if(jsonString.Status == "success")
                {
                    Helpers.XFToast.LongMessage(jsonString.Message);
                    Application.Current.MainPage = new Login();
                }
                else
                    Helpers.XFToast.ShortMessage(jsonString.Message);
                }
                catch (Exception)
                {
                    // Network errors, non-JSON bodies and null results all end here with the same
                    // generic message.
                    Helpers.XFToast.ShortMessage("Something went wrong, please try again");
                }
                finally
                {
                // Always reached, so the indicator stops even if the request or parse throws.
                this.indicator.IsRunning = false;
                this.indicator.IsVisible = false;
                }

            }
            else if (this.txtUserName.Text == null||this.txtUserName.Text  == "")
            {
                Helpers.XFToast.ShortMessage("Please enter UserName");
            }
        }
    }
}
