/*
 * Loads questions with their answers from a server, shows them in a list, and lets users vote on
 * them or open the answer and question pages. The constructor starts the load. ChannelSpeakBind
 * posts a request that carries only a user id, strips HTML from the returned text and binds the
 * list. Like and unlike post a vote of type "U" or "D" to one endpoint and reload the list when
 * the server reports success. One HttpClient serves every call and is set up by whichever call
 * first finds it has no base address.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChannelSpeak : ContentPage
    {
        /// <summary>
        /// Holds the most recent load response, which each call to ChannelSpeakBind replaces.
        /// </summary>
        private ChannelSpeakObject placeobject;
        /// <summary>
        /// The base address and headers are set only while BaseAddress is null, so the AuthToken
        /// header is added once for the page's lifetime.
        /// </summary>
        private System.Net.Http.HttpClient _Client = new System.Net.Http.HttpClient();
        public ChannelSpeak()
        {
            InitializeComponent();
            // ChannelSpeakBind is async void, so the constructor does not wait for it and the list
            // fills in later.
            ChannelSpeakBind();
            // User type 3 loses the add button here and is refused with a toast when answering or
            // voting.
            if(Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                Abl_Add.IsVisible = false;
            }
        }
        /// <summary>
        /// Only records the screen view, so returning to this page does not refetch the list.
        /// </summary>
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Dashboard");           
        }
        public async void ChannelSpeakBind()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                // A relative path, resolved against the client's BaseAddress.
                var url = "ChannelSpeak/VIEWQUESTIONWITHANSWER";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var ChannelSpeak = new ChannelSpeakSend();
                // Type 3 users are identified by SubUserUserID in the request, and all other users
                // by UserID.
                if(Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    ChannelSpeak.User_Id = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                }
                else
                {
                    ChannelSpeak.User_Id = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                // Apart from the user id, every field is sent as zero or an empty string.
                ChannelSpeak.DEPARTMENT_ID = 0; ChannelSpeak.MODULE_ID = 0; ChannelSpeak.Q_Text = ""; ChannelSpeak.StartDate = "";
                ChannelSpeak.EndDate = ""; ChannelSpeak.OrderType = ""; ChannelSpeak.Q_ID = 0;         
                var json = JsonConvert.SerializeObject(ChannelSpeak);
                HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(url, content);
                // The body is read whatever the HTTP status; a body that does not deserialize
                // throws and lands in the catch below.
                string result2 = response.Content.ReadAsStringAsync().Result;
                placeobject = new ChannelSpeakObject();
                placeobject = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelSpeakObject>(result2);
                // For any status other than "success", nothing is cleaned or bound and the list
                // keeps its previous items.
                if (placeobject.Status == "success")
                {
                    foreach(var queobj in placeobject.QuestionDetailsBind)
                    {
                        // The lazy patterns remove HTML tags and character entities from the text.
                        // For example, "<b>Hi</b>&nbsp;there" becomes "Hithere", because the
                        // entity is removed without a space being added.
                        queobj.Q_Text = Regex.Replace(queobj.Q_Text, "<.*?>|&.*?;", string.Empty);
                        // If Answer or Answer_Detail is null, the question has no answer yet and
                        // the answer text is left as it is.
                        if (queobj.Answer != null && queobj.Answer.Answer_Detail != null)
                        {
                            queobj.Answer.Answer_Detail = Regex.Replace(queobj.Answer.Answer_Detail.ToString(), "<.*?>|&.*?;", string.Empty);
                        }
                    }
                }
                
                if (placeobject.Status == "success")
                {
                    // Binding happens after the cleanup loop, so the list shows the stripped text.
                    lvChannelSpeak.ItemsSource = placeobject.QuestionDetailsBind;
                }

            }
            catch (Exception ex) { ex.Message.ToString(); }
            // Placed after the try/catch so the indicator stops on failure as well as success.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        private async void BtnAnswerClicked(object sender, EventArgs args)
        {
            // The button's CommandParameter is handed to the answers page, and the button itself
            // becomes that page's BindingContext.
            var QuestionInfo = new ChannelSpeakAnswersList(((Button)sender).CommandParameter);
            QuestionInfo.BindingContext = sender;
            // The page is built before this check, but type 3 users only see a toast and are not
            // navigated.
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                XFToast.ShortMessage("Permission not Allowed.");
            }
            else
            {
                await Navigation.PushAsync(QuestionInfo);
            }
        }
        private async void LikeClicked(object sender, EventArgs args)
        {
            try
            {
                // The tapped layout's BindingContext is taken as the question id; a value
                // Convert.ToInt32 cannot parse throws and is swallowed by the catch.
                var Val = ((StackLayout)sender).BindingContext;
                
                var url = "ChannelSpeak/ChannelSpeakUpvoteDownvoteInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                // TYPE "U" marks an upvote. UserID always comes from "UserID" here, unlike the
                // load request.
                var json = JsonConvert.SerializeObject(new AnswerVotingSend { UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), UserType_Id = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()), TYPE = "U", Q_Id = Convert.ToInt32(Val) });
                // The type check sits after serialization but before the request, so type 3 users
                // send nothing.
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
                HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(url, content);
                string result2 = response.Content.ReadAsStringAsync().Result;
                var alertvalue = new ChannelAnswerObject();
                alertvalue = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelAnswerObject>(result2);
                // On success the whole list is reloaded without being awaited, so the toast can
                // appear before the refresh finishes.
                if (alertvalue.Status == "success")
                {
                    XFToast.ShortMessage("You have liked this post.");
                    ChannelSpeakBind();
                }
                else
                {
                    // On any other status the server's own Message text is shown.
                    XFToast.ShortMessage(alertvalue.Message);
                }

            }
            catch (Exception ex) { ex.Message.ToString(); }
        }
        /// <summary>
        /// Works like LikeClicked against the same endpoint, sending TYPE "D" and a different
        /// success toast.
        /// </summary>
        private async void UnLikeClicked(object sender, EventArgs args)
        {
            try
            {
                var Val = ((StackLayout)sender).BindingContext;

                var url = "ChannelSpeak/ChannelSpeakUpvoteDownvoteInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var json = JsonConvert.SerializeObject(new AnswerVotingSend { UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), UserType_Id = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()), TYPE = "D", Q_Id = Convert.ToInt32(Val) });
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
                HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(url, content);
                string result2 = response.Content.ReadAsStringAsync().Result;
                var alertvalue = new ChannelAnswerObject();
                alertvalue = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelAnswerObject>(result2);
                if (alertvalue.Status == "success")
                {
                    XFToast.ShortMessage("You have disliked this post.");
                    ChannelSpeakBind();
                }
                else
                {
                    XFToast.ShortMessage(alertvalue.Message);
                }

            }
            catch (Exception ex) { ex.Message.ToString(); }
        }
        private async void SharedClicked(object sender, EventArgs args)
        {
        }
        /// <summary>
        /// Opens a new question form; since OnAppearing does not reload, the list is unchanged when
        /// the user comes back.
        /// </summary>
        private async void AddQuestions(object sender, EventArgs args)
        {
            var QueAdd = new AskQuestionsCS();
            await Navigation.PushAsync(QueAdd);
        }
        /// <summary>
        /// Does the same as AddQuestions for the floating button.
        /// </summary>
        private async void BtnFloatingClicked(object sender, EventArgs args)
        {
            var QueAdd = new AskQuestionsCS();
            await Navigation.PushAsync(QueAdd);
        }
    }
}
