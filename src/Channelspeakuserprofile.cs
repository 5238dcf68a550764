/*
 * Loads a Channel Speak profile for the user whose IDs are kept in Application.Current.Properties,
 * and lets the user move from it to related feeds and users. The constructor starts BindDetails,
 * which posts one JSON request, keeps the parsed reply in placeobject, and fills either the
 * partner panel or the employee panel, the feed counters and a user list. SetradioButton and
 * btnViewPartner_Clicked read the same placeobject, so they work on whatever BindDetails last
 * stored. The other handlers each push ChannelSpeakFeedDetails with a fixed feed code.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Channelspeakuserprofile : ContentPage
    {
        /// <summary>
        /// BindDetails sets BaseAddress and default headers on this client, and HttpClient refuses
        /// a BaseAddress change once it has sent a request, so this setup relies on BindDetails
        /// running once per page.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the last parsed reply and is shared by the list toggle and the view handler; until
        /// a load succeeds it is this initial empty instance.
        /// </summary>
        CSPUserprofileobject placeobject = new CSPUserprofileobject();
        public Channelspeakuserprofile()
        {
            // Must come before BindDetails, which writes to the named XAML controls.
            InitializeComponent();

            // Async void, so the constructor returns at once and the page can show before the data
            // arrive; any error is handled inside BindDetails.
            BindDetails();
        }

        protected override async void OnAppearing()
        {
            // Logs a screen view every time the page appears, not only on the first load.
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak User Profile");
        }
        public async void BindDetails()
        {
            try
            {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
           
                // Relative path, resolved against BaseAddress set just below.
                string UriAppointment = "ChannelSpeak/CSPPartnerEmployeeProfilePhotoFollowFeedBind";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                CSPuserprofilesend CSPuserprofilesend = new CSPuserprofilesend();
                // UserTypeID 2 fills PARTNERID and leaves Employee_ID at 0; any other type sends
                // PARTNERID 0 and reuses UserID as Employee_ID, e.g. UserTypeID 3 with UserID 15
                // gives PARTNERID 0 and Employee_ID 15.
                if(Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                {
                    CSPuserprofilesend.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    CSPuserprofilesend.PARTNERID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                    CSPuserprofilesend.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    CSPuserprofilesend.Employee_ID = 0;

                }
                else
                {
                    CSPuserprofilesend.PARTNERID = 0;
                    CSPuserprofilesend.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    CSPuserprofilesend.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    CSPuserprofilesend.Employee_ID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

                }
                
                // The remaining request fields are sent empty or zero, with COMMAND_TYPE fixed to
                // "Q".
                CSPuserprofilesend.UserName = "";
                CSPuserprofilesend.PartnerCategory = "";
                CSPuserprofilesend.LocationType = "";
                CSPuserprofilesend.RegionID = "";
                CSPuserprofilesend.StateID = "";
                CSPuserprofilesend.CityID = "";
                CSPuserprofilesend.PartnerCategoryType = 0;
                CSPuserprofilesend.Product = 0;
                CSPuserprofilesend.UserType = "";
                CSPuserprofilesend.COMMAND_TYPE = "Q";

               

                    HttpContent contentaddtocart = new StringContent(JsonConvert.SerializeObject(CSPuserprofilesend), Encoding.UTF8, "application/json");
                    var response = await _Client.PostAsync(UriAppointment, contentaddtocart);
                    // Parsed regardless of HTTP status; a body that cannot be turned into the
                    // object throws and ends up in the catch below.
                    var result = response.Content.ReadAsStringAsync().Result;
                    placeobject = JsonConvert.DeserializeObject<CSPUserprofileobject>(result);
                    // Only the exact string "success" updates the page; any other status leaves
                    // the controls as they were and shows no alert.
                    if (placeobject.Status == "success")
                {
                    // Image address is the MarketingImages prefix followed directly by PhotoBind.
                    bgimage.Source = ImageSource.FromUri(new Uri(GlobalVariables.MarketingImages + placeobject.PhotoBind.ToString()));
                    // Same UserTypeID test as the request, so the visible panel matches the IDs
                    // that were sent; partners see OrgName as the title and UserName beneath it.
                    if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                    {
                        StackDetailsPartner.IsVisible = true;
                        StackDetailsEmployee.IsVisible = false;
                        lnkUserName.Text = placeobject.ProfileDetails.OrgName.ToString();
                        lblDepartmentName.Text = placeobject.ProfileDetails.UserName.ToString();
                        LabelPhone.Text = placeobject.ProfileDetails.Phone.ToString();
                        LabelPartnerCategory.Text = placeobject.ProfileDetails.PartnerCategory.ToString();
                        LabelAddress.Text = placeobject.ProfileDetails.Address.ToString();
                        
                    }
                    else
                    {
                        StackDetailsPartner.IsVisible = false;
                        StackDetailsEmployee.IsVisible = true;
                        lnkEmpUserName.Text = placeobject.ProfileDetails.UserName.ToString();
                        LabelEmpPhone.Text = placeobject.ProfileDetails.Phone.ToString();
                        lblEmpDesignation.Text = placeobject.ProfileDetails.UserDescription.ToString();
                        LabelEmpAddress.Text = placeobject.ProfileDetails.Address.ToString();
                    }

                    // Each count goes inside parentheses, e.g. 4 published questions gives
                    // "Published Question(4)".
                    lnkQuestions.Text = "Published Question(" + placeobject.FeedDetails.lnkQuestions.ToString() + ")";
                    lnkrejquestion.Text = "Rejected Question(" + placeobject.FeedDetails.lnkrejquestion.ToString() + ")";
                    lnkApp_pending.Text = "Pending For Approval(" + placeobject.FeedDetails.lnkApp_pending.ToString() + ")";
                    lnkAnwsers.Text = "Answer(" + placeobject.FeedDetails.lnkAnwsers.ToString() + ")";
                    lnkFollowers.Text = "Followers(" + placeobject.FeedDetails.lnkFollowers.ToString() + ")";
                    lnkFollowing.Text = "Following(" + placeobject.FeedDetails.lnkFollowing.ToString() + ")";

                    // Starts with the Type 1 entries, the same list SetradioButton shows when it
                    // sets the status to "3".
                    listPartnerBind.ItemsSource = placeobject.UserList.Where(x => x.Type == 1).ToList();
                }

            }
            catch (Exception ex)
            {
                // The exception text is discarded; the user only sees the generic alert.
                ex.Message.ToString();
                await DisplayAlert("Profile", "The profile could not be loaded. Please try again later.", "OK");
            }

            // Placed after the try/catch, so the indicator is hidden on success, on a non-success
            // status and after an error.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        public void SetradioButton(object sender, EventArgs e)
        {
           // lblradiostatus stores the toggle state: "2" switches to Type 1 and sets "3", any
           // other text switches to Type 2 and sets "2", so a first tap goes to Type 2 unless the
           // label starts as "2".
           if(lblradiostatus.Text == "2")
            {
                lblradiostatus.Text = "3";
                imgExecutor.Source = "ic_radiobuttonon.png";
                imgAllocator.Source = "ic_radiobuttonof.png";
                listPartnerBind.ItemsSource = placeobject.UserList.Where(x => x.Type == 1).ToList();
            }
            else
            {
                lblradiostatus.Text = "2";
                imgAllocator.Source = "ic_radiobuttonon.png";
                imgExecutor.Source = "ic_radiobuttonof.png";
                listPartnerBind.ItemsSource = placeobject.UserList.Where(x => x.Type == 2).ToList();
            }
        }

        private async void btnViewPartner_Clicked(object sender, EventArgs e)
        {
            var btn = (Button)sender;     
            // The button's CommandParameter is matched against UserID in the stored list, not
            // against PartnerID.
            int PartnerID = Convert.ToInt32(btn.CommandParameter);
            var placeobj = placeobject.UserList.Where(x => x.UserID == PartnerID).FirstOrDefault();

            // The found entry supplies the three IDs, and the tapped button becomes the new page's
            // BindingContext.
            var page = new ChannelSpeakFollowUser(placeobj.UserID, placeobj.UserTypeID, placeobj.PartnerID)
            {
                BindingContext = sender,
            };

            await Navigation.PushAsync(page);

           
        }

        private async void MoveToPublishQuestion(object sender, EventArgs args)
        {

            // The feed handlers differ only in the code passed to ChannelSpeakFeedDetails: "PQ",
            // "PFA", "R", "Following" or "Followers".
            var page = new ChannelSpeakFeedDetails("PQ");
            await Navigation.PushAsync(page);
        }
        private async void MoveToPendingForApproval(object sender, EventArgs args)
        {

            var page = new ChannelSpeakFeedDetails("PFA");
            await Navigation.PushAsync(page);
        }
        private async void MoveToReject(object sender, EventArgs args)
        {

            var page = new ChannelSpeakFeedDetails("R");
            await Navigation.PushAsync(page);
        }
        private async void MoveToFollowing(object sender, EventArgs args)
        {
            var page = new ChannelSpeakFeedDetails("Following");
            await Navigation.PushAsync(page);
        }

        private async void MoveToFollowers(object sender, EventArgs args)
        {
            var page = new ChannelSpeakFeedDetails("Followers");
            await Navigation.PushAsync(page);
        }
    }
}
