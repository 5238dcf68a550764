/*
 * Loads one of four Channel Speak lists for the signed-in user and shows it on this page. The
 * constructor's Type argument picks which stack layout is visible and which loader methods start.
 * Each loader posts a JSON request through the shared _Client, deserializes the reply into its own
 * result field and binds the Result collection to a list view when Status is "success". The
 * loaders are async void, so the constructor does not wait for them. The busy indicator is shown
 * while a loader runs and hidden when it ends, whether or not it failed. User identity values are
 * read from Application.Current.Properties.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using Xamarin.Forms;

namespace QuadaRo
{
    public partial class ChannelSpeakFeedDetails : ContentPage
    {
        /// <summary>
        /// One client is shared by all four loaders; each loader sets its base address and adds the
        /// Accept and AuthToken headers on it before posting a relative URL.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// These fields hold the last deserialized reply of each loader: placeobject for published
        /// questions, placeobject1 for pending, placeobject2 for rejected and placeobject3 for
        /// followers or following. Each starts as an empty instance and is replaced by its loader's
        /// reply.
        /// </summary>
        CSPFeedDetailsObject placeobject = new CSPFeedDetailsObject();
        CSPPendingForApprovalObject placeobject1 = new CSPPendingForApprovalObject();
        CSPRejectQuestionObject placeobject2 = new CSPRejectQuestionObject();
        CSPFollowersFollowingObject placeobject3 = new CSPFollowersFollowingObject();
        /// <summary>
        /// Type selects the view: "PQ" for published, "PFA" for pending, "R" for rejected and
        /// "Followers" for followers. Any other value falls through to the last branch, which
        /// matches "Followers" but sends that value to the server as TYPE. Every branch except "PQ"
        /// also starts the pending-for-approval load, even though that list stays hidden.
        /// </summary>
        public ChannelSpeakFeedDetails(string Type)
        {
            InitializeComponent();

            if (Type == "PQ")
            {
                // An async void loader runs synchronously up to its first await, so its indicator
                // and client setup happen before the visibility lines below.
                PublishedQuestion();
                // Each branch sets all four stacks, so only the chosen one is visible regardless
                // of the XAML defaults.
                stackPublishedQuestion.IsVisible = true;
                stackPendingForApproval.IsVisible = false;
                stackReject.IsVisible = false;
                stackFollowerFollowing.IsVisible = false;
            }
            else if (Type == "PFA")
            {
                CSPPendingForApprovalResult();
                stackPublishedQuestion.IsVisible = false;
                stackPendingForApproval.IsVisible = true;
                stackReject.IsVisible = false;
                stackFollowerFollowing.IsVisible = false;
            }
            else if (Type == "R")
            {
                CSPReject();
                // This branch starts two loaders back to back. Both share _Client and the single
                // indicator, so the indicator is hidden by whichever loader finishes first.
                CSPPendingForApprovalResult();
                stackPublishedQuestion.IsVisible = false;
                stackPendingForApproval.IsVisible = false;
                stackReject.IsVisible = true;
                stackFollowerFollowing.IsVisible = false;
            }
            else if (Type == "Followers")
            {
                FollowersFollowing(Type);
                CSPPendingForApprovalResult();
                stackPublishedQuestion.IsVisible = false;
                stackPendingForApproval.IsVisible = false;
                stackReject.IsVisible = false;
                stackFollowerFollowing.IsVisible = true;
            }
            else
            {
                FollowersFollowing(Type);
                CSPPendingForApprovalResult();
                stackPublishedQuestion.IsVisible = false;
                stackPendingForApproval.IsVisible = false;
                stackReject.IsVisible = false;
                stackFollowerFollowing.IsVisible = true;
            }
        }

        /// <summary>
        /// Reports this screen's name pair to Firebase screen tracking through GlobalVariables each
        /// time the page comes into view; nothing here is awaited.
        /// </summary>
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Feed Details");
        }

        /// <summary>
        /// Fetches published questions with COMMAND_TYPE "Q" and binds them to
        /// listPublishedQuestion. Any exception is caught and dropped, leaving the list as it was:
        /// a failed request, a missing property key, a non-numeric ID or unreadable JSON.
        /// </summary>
        public async void PublishedQuestion()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;


                string url = "ChannelSpeak/ChannelSpeakPublishedQuestionDetails";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                CSPFeedDetails parameter = new CSPFeedDetails();
                // UserTypeID 2 sends the partner ID with Employee_ID 0. Any other type sends
                // PARTNERID 0 and repeats UserID as Employee_ID. For example, UserTypeID 3 with
                // UserID 57 sends UserID 57, Employee_ID 57 and PARTNERID 0.
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                {
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.PARTNERID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = 0;
                }
                else
                {
                    parameter.PARTNERID = 0;
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                parameter.COMMAND_TYPE = "Q";
                HttpContent _Content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                // Awaits the POST, then blocks on .Result while the body is read. The HTTP status
                // code is not checked, so an error body is passed to deserialization like any
                // other.
                string _Response = (await _Client.PostAsync(url, _Content)).Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<CSPFeedDetailsObject>(_Response);


                // Any Status other than "success" leaves ItemsSource unchanged, and the user sees
                // no message.
                if (placeobject.Status == "success")
                {



                    var data = placeobject.Result;

                    listPublishedQuestion.ItemsSource = data;


                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Reached after both success and a caught exception, so the indicator is cleared on
            // either path.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Uses the same request shape and identity rule as PublishedQuestion, stores the reply in
        /// placeobject1 and binds it to listPendingForApproval.
        /// </summary>
        public async void CSPPendingForApprovalResult()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;


                // This uses the published list's endpoint with COMMAND_TYPE "PFA" and reads the
                // reply as CSPPendingForApprovalObject. Only Q_Text is bound in this list's cells.
                string url = "ChannelSpeak/ChannelSpeakPublishedQuestionDetails";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                CSPFeedDetails parameter = new CSPFeedDetails();
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                {
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.PARTNERID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = 0;
                }
                else
                {
                    parameter.PARTNERID = 0;
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                parameter.COMMAND_TYPE = "PFA";
                HttpContent _Content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                string _Response = (await _Client.PostAsync(url, _Content)).Content.ReadAsStringAsync().Result;
                placeobject1 = JsonConvert.DeserializeObject<CSPPendingForApprovalObject>(_Response);


                // A non-success Status leaves the pending list unchanged.
                if (placeobject1.Status == "success")
                {



                    var data = placeobject1.Result;

                    listPendingForApproval.ItemsSource = data;


                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Cleared on both paths. Because other loaders may be running from the same
            // constructor branch, this can hide the indicator while they are still in progress.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Fetches rejected questions from their own endpoint and binds them to listReject. The
        /// identity fields are built by the same UserTypeID rule as the other question loaders.
        /// </summary>
        public async void CSPReject()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;


                string url = "ChannelSpeak/ChannelSpeakRejectedQuestionDetails";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                CSPFeedDetails parameter = new CSPFeedDetails();
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2)
                {
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.PARTNERID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = 0;
                }
                else
                {
                    parameter.PARTNERID = 0;
                    parameter.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    parameter.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    parameter.Employee_ID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                // This sends the same "Q" value as PublishedQuestion, so the URL alone separates
                // this request from the published one.
                parameter.COMMAND_TYPE = "Q";
                HttpContent _Content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                string _Response = (await _Client.PostAsync(url, _Content)).Content.ReadAsStringAsync().Result;
                placeobject2 = JsonConvert.DeserializeObject<CSPRejectQuestionObject>(_Response);


                // A non-success Status leaves listReject unchanged.
                if (placeobject2.Status == "success")
                {



                    var data = placeobject2.Result;

                    listReject.ItemsSource = data;


                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Fetches the follower or following list for the current user and binds it to
        /// listFollowerFollowing. Unlike the question loaders, it identifies the user only by
        /// UserID, with no user-type branching, and passes Type through unchanged as TYPE.
        /// </summary>
        public async void FollowersFollowing(string Type)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;


                string url = "ChannelSpeak/ChannelSpeakFollowersFollowingDetails";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                CSPFollowerFollowingSendParameter parameter = new CSPFollowerFollowingSendParameter();
                parameter.USERID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                // PageIndex 0 with PageSize 200000 asks for the whole list in one page, so this
                // screen does no further paging.
                parameter.PageIndex = 0;
                parameter.PageSize = 200000;
                parameter.UserName = "";
                parameter.TYPE = Type;
                HttpContent _Content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                string _Response = (await _Client.PostAsync(url, _Content)).Content.ReadAsStringAsync().Result;
                placeobject3 = JsonConvert.DeserializeObject<CSPFollowersFollowingObject>(_Response);


                // A non-success Status leaves the follower list unchanged.
                if (placeobject3.Status == "success")
                {



                    var data = placeobject3.Result;

                    // The cells bind UserName, UserTYPE and DepartmentName.
                    listFollowerFollowing.ItemsSource = data;


                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Cleared on both the success and the caught-exception path, as in the other loaders.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
    }
}
