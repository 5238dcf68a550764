/*
 * Builds and runs the side menu of the user area. Its nested view model supplies a fixed list of
 * nine menu entries, which becomes the page's binding context. The constructor exposes the XAML
 * list through the public ListView field and starts loading the profile header. BindUserPic posts
 * the stored user and user type IDs to the profile endpoint, then fills the photo, name,
 * organisation and type-dependent labels when the reply reports success. ProfileData opens the
 * profile page on the navigation stack.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using QuadaRo.Helpers;
using Plugin.Connectivity;
using System.Net.Http.Headers;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsersMaster : ContentPage
    {
        /// <summary>
        /// Holds the menu entries for the list; Id values run 0 to 8 in display order.
        /// </summary>
        private class UsersMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<UsersMenuItem> MenuItems { get; set; }

            public UsersMasterViewModel()
            {
                // Every entry has a count of "0" and a hidden badge except Notification, whose
                // count comes from the "Notification" application property; that key must already
                // be set. A value under three characters, such as "7" or "42", is shown as is,
                // while "150" shows "99+".
                MenuItems = new ObservableCollection<UsersMenuItem>(new[]
                {
                    new UsersMenuItem() { Id = 0, Title = "Home",Image="ic_homeicon.png",Counts="0",IsVisible="false" },
                    new UsersMenuItem() { Id = 1, Title = "Prime CRM",Image="ic_primecrm.png",Counts="0",IsVisible="false"},
                    new UsersMenuItem() { Id = 2, Title = "Lead" ,Image="ic_lead.png",Counts="0",IsVisible="false" },
                    new UsersMenuItem() { Id = 3, Title = "Marcom",Image="ic_marcom.png" ,Counts="0",IsVisible="false"},
                    new UsersMenuItem() { Id = 4, Title = "Scheme", Image="ic_scheme.png",Counts="0",IsVisible="false" },
                    new UsersMenuItem() { Id = 5, Title = "Channel Speak",Image="ic_channelspeak.png" ,Counts="0",IsVisible="false"},
                    new UsersMenuItem() { Id = 6, Title = "Events", Image="ic_event.png",Counts="0",IsVisible="false" },
                    new UsersMenuItem() { Id = 7, Title = "Notification", Image="ic_notification.png" ,Counts=Application.Current.Properties["Notification"].ToString().Length<3 ?Application.Current.Properties["Notification"].ToString() : "99+",IsVisible="true"},
                    new UsersMenuItem() { Id = 8, Title = "Logout", Image="ic_logout.png" ,Counts="0",IsVisible="false"},
                });
            }

            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                // With no subscribers the event is null, so nothing is raised.
                if (PropertyChanged == null)
                    return;

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        public UsersMaster()
        {
         
            InitializeComponent();
         
            BindingContext = new UsersMasterViewModel();
            // Makes the XAML list reachable from outside the page through the public field.
            ListView = MenuItemsListView;
            // BindUserPic is async void, so the constructor returns before the profile reply
            // arrives and the labels are filled later.
            BindUserPic();
        }

        public async void ProfileData(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new Channelspeakuserprofile());

        }

        HttpClient _Client = new HttpClient();
        private async void BindUserPic()
        {
            try
            {
                string uri = "PartnerDashboard/Profile";

                // The relative uri "PartnerDashboard/Profile" is resolved against this base
                // address, and the token header rides on every request from this client.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);


                // Both IDs are kept as application properties and must hold numeric text for
                // Convert.ToInt32.
                ProfilePicSendData sendpostdata = new ProfilePicSendData()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),

                };

                var content = new StringContent(JsonConvert.SerializeObject(sendpostdata), System.Text.Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(uri, content);
                // Blocks until the whole response body has been read as a string.
                var result = response.Content.ReadAsStringAsync().Result;

                ProfileDataObject profileDataObject = new ProfileDataObject();
                profileDataObject = JsonConvert.DeserializeObject<ProfileDataObject>(result);
                // Only the exact status "success" fills the header; any other status shows the
                // server's message as a short toast.
                if (profileDataObject.Status == "success")
                {
                    // The photo URL is the MarketingImages prefix with the returned file name
                    // appended directly.
                    bgimage.Source = ImageSource.FromUri(new System.Uri(GlobalVariables.MarketingImages + profileDataObject.Result.Photo));
                    lblname.Text = profileDataObject.Result.UserName;
                    lblpartnerorganisation.Text = profileDataObject.Result.Pname;
                    // User type 2 shows city, partner code and product; any other type hides city
                    // and partner code but still sets the product text.
                    if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                    {
                        lblcity.IsVisible = true;
                        lblroduct.IsVisible = true;
                        lblcity.Text = profileDataObject.Result.City;
                        lblpartnersapcode.Text = "Partner Code: " + profileDataObject.Result.SAPCODE;
                        lblroduct.Text = "Product: " + profileDataObject.Result.ProductAssign;
                    }
                    else
                    {
                        lblcity.IsVisible = false;
                        lblroduct.Text = "Product: " + profileDataObject.Result.ProductAssign;
                        lblpartnersapcode.IsVisible = false;
                    }


                }
                else
                {
                    XFToast.ShortMessage(profileDataObject.Message);
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a network or JSON error, ends the method quietly and
                // leaves the header with its XAML defaults.
                ex.Message.ToString();
            }
        }

        public string n_count;

        public ListView ListView;
 
        static int IsAddLead;
    }


}
