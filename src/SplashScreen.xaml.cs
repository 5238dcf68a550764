/*
 * Decides the first real screen on startup. When the device is online and login details are stored
 * in Application.Current.Properties, it posts them to the login endpoint; otherwise it opens the
 * Login page. A successful reply is copied back into the properties store. Users of type 2, 3 or 5
 * are sent to the Users page inside a navigation page. Any other type, a non-success status or an
 * exception leads to Login. When offline, it only shows a toast and leaves the splash page in
 * place.
 */
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashScreen : ContentPage
    {
        ObservableCollection<viewModel.LoginResult> _post;
        /// <summary>
        /// Client that LoginBind sets up with the base address plus JSON and AuthToken headers
        /// before it posts.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public SplashScreen()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (CrossConnectivity.Current.IsConnected)
            {
                GlobalVariables.FirebaseScreenTrack("Splash", "Screen View");

                if (Application.Current.Properties.Count > 0 && Application.Current.Properties["loginname"] != null
                        && Application.Current.Properties["password"].ToString() != "")
                    LoginBind(Application.Current.Properties["loginname"].ToString(), Application.Current.Properties["password"].ToString());
                else
                    Application.Current.MainPage = new Login();
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        public async void LoginBind(string UserID, string Password)
        {
            // Connectivity is checked again here because LoginBind is public and can be called
            // without going through OnAppearing.
            if (CrossConnectivity.Current.IsConnected)
            {
                // The busy indicator shown here is hidden at the end of the method on every path.
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                // Relative path, resolved against the BaseAddress set on the next line.
                string uri = "Authentication/Login";
                _Client.BaseAddress = new System.Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                var response = new HttpContent[1];
                // The request body carries the credentials, the device id, the app version from
                // the IScreen dependency service and the runtime platform. The user type is fixed
                // to "1", and the IP, browser, OS and push-notification fields are sent empty.
                response[0] = new StringContent(JsonConvert.SerializeObject(new SendLoginData
                {
                    lOGINNAME = UserID,
                    pASSWORD = Password,
                    uSERTYPEID = "1",
                    systemIP = "",
                    systemBrowser = "",
                    systemOS = "",
                    DeviceID = CrossDeviceInfo.Current.Id,
                    VersionID = DependencyService.Get<IScreen>().Version.ToString(),
                    PlateformType = Device.RuntimePlatform,
                    PushNotificationID = "",
                }), Encoding.UTF8, "application/json");
                viewModel.LoginResult lst = new viewModel.LoginResult();
                try
                {
                    // The post is awaited, then the body is read with .Result. Any failure in
                    // sending, reading or deserializing is caught below.
                    var LoginResult = (await _Client.PostAsync(uri, response[0])).Content.ReadAsStringAsync().Result;
                    lst = JsonConvert.DeserializeObject<viewModel.LoginResult>(LoginResult);
                }
                catch (Exception)
                {
                    // A null result sends the user to the Login page through the else branch at
                    // the status check.
                    lst = null;
                }

                // The status must equal "success" exactly; any other value counts as a failed
                // login.
                if (lst != null && lst.Status == "success")
                {
                    // The server's values overwrite the stored ones, including loginname and
                    // password, so the next startup logs in with what the server returned.
                    Application.Current.Properties["UserID"] = lst.Result.userID;
                    Application.Current.Properties["UserTypeID"] = lst.Result.UserTypeID;
                    Application.Current.Properties["PartnerID"] = lst.Result.PartnerID;
                    Application.Current.Properties["password"] = lst.Result.password;
                    Application.Current.Properties["LID"] = lst.Result.LID;
                    Application.Current.Properties["RoleID"] = lst.Result.RoleID;
                    Application.Current.Properties["loginname"] = lst.Result.loginname;
                    Application.Current.Properties["UserTypeID"] = lst.Result.UserTypeID;
                    Application.Current.Properties["Notification"] = lst.Result.Notification;
                    Application.Current.Properties["EmailID"] = lst.Result.EmailID;
                    Application.Current.Properties["Phone"] = lst.Result.Phone;
                    Application.Current.Properties["UserName"] = lst.Result.UserName;
                    Application.Current.Properties["ModuleAssign"] = lst.Result.AssignModules;
                    Application.Current.Properties["SubUserPID"] = lst.Result.SubUserPID;
                    Application.Current.Properties["SubUserUserID"] = lst.Result.SubUserUserID;

                    // The login event is logged with the user id from the server's reply.
                    GlobalVariables.FirebaseLogEventsTrack("Splash", "Splash View", lst.Result.userID);
                    // Only user types 2, 3 and 5 get the Users page. For example, a successful
                    // login for type 1 still ends on Login.
                    if (lst.Result.UserTypeID == 2 || lst.Result.UserTypeID == 5 || lst.Result.UserTypeID == 3)
                        Application.Current.MainPage = new NavigationPage(new Users());
                    else
                        Application.Current.MainPage = new Login();
                }
                else
                    Application.Current.MainPage = new Login();
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }

            // Runs on the offline path too, where the indicator was never shown.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
    }
}
