/*
 * Shows a channel-speak profile for a user or partner and lets the signed-in user follow it. The
 * constructor stores the ids and calls BindDetails, which POSTs them and fills either the partner
 * or the employee panel plus the follower counts. FollowInsert posts a follow record and, on
 * success, calls BindDetails again to refresh the counts. Both methods share one HttpClient, and
 * whichever runs first sets its base address and headers.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChannelSpeakFollowUser : ContentPage
    {
        /// <summary>
        /// Ids from the constructor. FollowInsert treats a Partner_ID of 0 as meaning the profile
        /// is a user rather than a partner.
        /// </summary>
        private int User_ID, User_Type, Partner_ID;
        /// <summary>
        /// Shared by both request methods. The BaseAddress null check in each keeps the Accept and
        /// AuthToken headers from being added again on later calls.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the latest profile response and is replaced on each BindDetails call.
        /// </summary>
        CSPFollowupprofileobject placeobject = new CSPFollowupprofileobject();

        public ChannelSpeakFollowUser(int UserID, int UserType,int PartnerID)
        {
            InitializeComponent();
            User_ID = UserID;
            User_Type = UserType;
            Partner_ID = PartnerID;
            // BindDetails is async void, so the constructor returns before the response arrives
            // and the page first shows with the indicator running.
            BindDetails();
        }

        protected override async void OnAppearing()
        {
            // Records a screen view each time the page appears, not just once per construction.
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Follow User");
        }

        public async void BindDetails()
        {
            try
            {
                // The indicator is switched off after the try/catch, so it also stops after a
                // failed request.
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                string url = "ChannelSpeak/CSPEmployeePartnerFollow";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }

                CSPFollowupsend Assignvalue = new CSPFollowupsend
                {
                    PARTNERID = Partner_ID,
                    UserID = User_ID,
                    UserTypeID = User_Type
                };

                HttpContent content = new StringContent(JsonConvert.SerializeObject(Assignvalue), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(url, content);
                string json = response.Content.ReadAsStringAsync().Result;


                placeobject = JsonConvert.DeserializeObject<CSPFollowupprofileobject>(json);

                // Any status other than "success" leaves the panels as the XAML defines them, and
                // only the indicator is stopped.
                if (placeobject.Status == "success")
                {
                    bgimage.Source = ImageSource.FromUri(new Uri(GlobalVariables.MarketingImages + placeobject.PhotoBind.ToString()));

                    // User_Type 2 shows the partner panel with organisation name and category. Any
                    // other value, for example 5, shows the employee panel with user name and
                    // designation.
                    if (User_Type == 2)
                    {
                        lnkUserName.Text = placeobject.ProfileDetails.OrgName.ToString();
                        LabelPhone.Text = placeobject.ProfileDetails.Phone.ToString();
                        LabelPartnerCategory.Text = placeobject.ProfileDetails.PartnerCategory.ToString();
                        LabelAddress.Text = placeobject.ProfileDetails.Address.ToString();

                        StackDetailsPartner.IsVisible = true;
                        StackDetailsEmployee.IsVisible = false;
                    }
                    else
                    {
                        lnkEmpUserName.Text = placeobject.ProfileDetails.UserName.ToString();
                        LabelEmpPhone.Text = placeobject.ProfileDetails.Phone.ToString();
                        lblEmpDesignation.Text = placeobject.ProfileDetails.UserDescription.ToString();
                        LabelEmpAddress.Text = placeobject.ProfileDetails.Address.ToString();

                        StackDetailsPartner.IsVisible = false;
                        StackDetailsEmployee.IsVisible = true;
                    }

                    // The Followers count comes from Followed_To and the Following count from
                    // Followed_By.
                    btnFollowers.Text = "Followers(" + placeobject.FollowingDetails.Followed_To.ToString() + ")";
                    btnFollowing.Text = "Following(" + placeobject.FollowingDetails.Followed_By.ToString() + ")";
                }

            }
            catch(Exception ex)
            {
                // The message is kept but not shown. A null field in the response throws on
                // ToString and skips the rest of the binding.
                var mm = ex.Message.ToString();
            }

            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        #region FollowPartner
        /// <summary>
        /// Both follow buttons run the same insert, and Partner_ID decides which profile is
        /// followed.
        /// </summary>
        private async void onClick_btnFollowPartner(object sender, EventArgs e)
        {
            FollowInsert();
        }

        private async void onClick_btnFollowEmp(object sender, EventArgs e)
        {
            FollowInsert();
        }

        /// <summary>
        /// Wrapped in a try block. A network or parse failure here ends the follow without
        /// telling the user.
        /// </summary>
        public async void FollowInsert()
        {
            string url = "ChannelSpeak/ChannelSpeakFollowToFollowByInsert";
            if (_Client.BaseAddress == null)
            {
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
            }

            ChannelSpeak_SendParameterFollowDetails List_Materials = new ChannelSpeak_SendParameterFollowDetails();
            // The follower is the signed-in user taken from the application properties, not the
            // page's User_ID. A missing key throws before the try is reached.
            List_Materials.Followed_By_Id = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            List_Materials.Followed_by_Usertype = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserTypeID"].ToString());
            // Example: PartnerID 0 with UserID 17 sends target 17 with user type 5, while
            // PartnerID 9 sends target 9 with user type 2.
            if (Partner_ID == 0)
            {
                List_Materials.Followed_To_Id = User_ID;
                List_Materials.Followed_To_Usertype_Id = 5;
            }
            else
            {
                List_Materials.Followed_To_Id = Partner_ID;
                List_Materials.Followed_To_Usertype_Id = 2;
            }

            HttpContent content = new StringContent(JsonConvert.SerializeObject(List_Materials), Encoding.UTF8, "application/json");
            try
            {
            HttpResponseMessage response = await _Client.PostAsync(url, content);
            string json = response.Content.ReadAsStringAsync().Result;

            CSPFollowupprofileobject result = new CSPFollowupprofileobject();

            result = JsonConvert.DeserializeObject<CSPFollowupprofileobject>(json);

            // The server's Message is toasted in both branches, and only success triggers a
            // refresh.
            if (result.Status == "success")
            {
                XFToast.ShortMessage(result.Message);
                 // Re-fetches the profile so the follower counts include the new follow.
                 BindDetails();
            }
            else
                XFToast.ShortMessage(result.Message);
            }
            catch (Exception ex)
            {
                var mm = ex.Message.ToString();
            }
        }
        #endregion
    }
}
