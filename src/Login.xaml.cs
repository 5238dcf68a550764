/*
 * Signs a user in from this page. Login_Clicked checks connectivity and that both fields are
 * filled, then shows a loader popup. It posts the credentials with device details as JSON to the
 * authentication endpoint and reads a LoginResult back. On success it copies the returned profile
 * into the application's properties for other pages. Allowed user types then land on a navigation
 * page over Users; every other outcome ends in a toast or message.
 */
using Plugin.DeviceInfo;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Login : ContentPage
	{
        private ObservableCollection<LoginResult> _post;
        bool _isBusy = false;

        public Login ()
		{
			InitializeComponent ();
		}
        /// <summary>
        /// Records a screen view with the tracking helper each time the page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Login", "Login View");
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Raises the change notification so anything bound to IsBusy refreshes.
                OnPropertyChanged("IsBusy");
            }
        }
        private async void forgetpassword(object sender, EventArgs args)
        {
            // Replaces the whole main page instead of pushing onto a navigation stack.
            Application.Current.MainPage = new ForgetPassoword();
        }
        /// <summary>
        /// Kept for the page's lifetime and reused across clicks, so its base address and headers
        /// are set only on the first attempt.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public async void Login_Clicked(object sender, EventArgs e)
        {
            info_sms.Text = "";
            if (CrossConnectivity.Current.IsConnected)
            { 
                // Both fields must be non-null and non-empty; otherwise the branches below report
                // which one is missing.
                if ((txtUserName.Text != null && txtpassword.Text != null) && (txtUserName.Text != "" && txtpassword.Text != ""))
                {

                    // Every path after this point must pop the loader: the catch pops before
                    // returning, and the remaining paths pop it at the end of the block.
                    await Navigation.PushPopupAsync(new CustomLoaderPopup());
                    var cstId = "Authentication/Login";
                    // Guards against adding the AuthToken header again on later clicks, since
                    // DefaultRequestHeaders.Add appends rather than replaces.
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    // The user type is sent as a fixed "1", the system fields and push ID are sent
                    // empty, and the version comes from the platform's IScreen service.
                    HttpContent _contex = new StringContent(JsonConvert.SerializeObject(new SendLoginData { lOGINNAME = txtUserName.Text, pASSWORD = txtpassword.Text, uSERTYPEID = "1", systemIP = "", systemBrowser = "", systemOS = "", DeviceID = CrossDeviceInfo.Current.Id, VersionID = DependencyService.Get<IScreen>().Version.ToString(), PlateformType = Device.RuntimePlatform, PushNotificationID = ""}),                                                                                                                                                                    
                        Encoding.UTF8, "application/json");

                    LoginResult data = new LoginResult();
                    try
                    {
                        var response = await _Client.PostAsync(cstId, _contex);
                        string resultData = await response.Content.ReadAsStringAsync();
                        // Deserialization can yield null for an empty body, which the check below
                        // handles.
                        data = JsonConvert.DeserializeObject<LoginResult>(resultData);
                    }
                    catch (Exception)
                    {
                        // Pops the loader before returning so a failed request or unreadable reply
                        // does not leave it on screen.
                        await Navigation.PopPopupAsync();
                        XFToast.ShortMessage("Something went wrong. Please try again.");
                        return;
                    }

                    // Status must match "success" exactly, including case; any other reply counts
                    // as invalid credentials.
                    if (data != null && data.Status == "success")
                    {
                        // Stored in the application's properties dictionary so other pages can
                        // read the signed-in user's details.
                        Application.Current.Properties["UserID"] =data.Result.userID;
                        Application.Current.Properties["UserTypeID"] = data.Result.UserTypeID;
                        Application.Current.Properties["PartnerID"] = data.Result.PartnerID;
                        Application.Current.Properties["password"] =data.Result.password;
                        Application.Current.Properties["LID"] = data.Result.LID;
                        Application.Current.Properties["RoleID"] = data.Result.RoleID;
                        Application.Current.Properties["loginname"] = data.Result.loginname;
                        Application.Current.Properties["Notification"] = data.Result.Notification;
                        Application.Current.Properties["EmailID"] = data.Result.EmailID;
                        Application.Current.Properties["Phone"] = data.Result.Phone;
                        Application.Current.Properties["UserName"] = data.Result.UserName;
                        Application.Current.Properties["ModuleAssign"] = data.Result.AssignModules;

                        Application.Current.Properties["SubUserPID"] = data.Result.SubUserPID;
                        Application.Current.Properties["SubUserUserID"] = data.Result.SubUserUserID;
                        GlobalVariables.FirebaseLogEventsTrack("Login", "Login View", data.Result.userID);
                        // Only user types 2, 3 and 5 proceed; for example, type 1 stores its
                        // properties but stays here with the access message.
                        if (data.Result.UserTypeID == 2 || data.Result.UserTypeID == 5 || data.Result.UserTypeID == 3)
                        {
                            Application.Current.MainPage = new NavigationPage(new Users());
                        }
                        else
                        {
                            XFToast.ShortMessage("Sorry ! Access not granted.");
                            info_sms.Text = "Sorry ! Access not granted in mobile version, kindly access the MIDALOR Web.Thanks!"; 
                        }                    
                    }
                    else
                    {
                        XFToast.ShortMessage("Please Enter valid credential");
                    }
                    // Also runs after a successful switch, when the main page has already been
                    // replaced.
                    await Navigation.PopPopupAsync();
                }
                else if (string.IsNullOrEmpty(txtUserName.Text))
                {
                    XFToast.ShortMessage("Please enter UserName");
                }
                else
                {
                    XFToast.ShortMessage("Please enter password");
                }
            }
            else
            {
                // No request is made and no loader is shown without a connection.
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
    }

}
