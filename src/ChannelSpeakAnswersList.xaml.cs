/*
 * Shows one Channel Speak question with its answers, and lets the user upvote or downvote that
 * question and post a new answer. The constructor takes the question id and loads the page through
 * ChannelSpeakAnswersBind, which fills the question labels and the answer list. Each of the three
 * handlers posts to the server with the user id and user type read from
 * Application.Current.Properties, and on success calls ChannelSpeakAnswersBind again to refresh
 * the counts and answers. All four methods share one HttpClient, which is set up on first use.
 * Every exception is caught and dropped, so a failed call leaves the page showing what it showed
 * before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChannelSpeakAnswersList : ContentPage
    {
        
        /// <summary>
        /// One client serves the whole page. A null BaseAddress marks it as not yet set up, and
        /// every method checks this first, so whichever request runs first adds the Accept and
        /// AuthToken headers exactly once.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// The question id from the constructor, kept so each handler can send it and reload the
        /// page. It is converted with Convert.ToInt32 on each use, so a boxed 42 and the string
        /// "42" both give 42.
        /// </summary>
        private object discussion_Id;

        public ChannelSpeakAnswersList(object obj)
        {
            InitializeComponent();

            // This call uses its argument, not the field, so assigning the field on the next line
            // is early enough. The method runs synchronously up to its first await, and the
            // handlers can only fire after the constructor returns.
            ChannelSpeakAnswersBind(obj);
            discussion_Id = obj;
        }

        /// <summary>
        /// Records a screen view only. Nothing is reloaded here, so coming back to the page shows
        /// the data from the last load.
        /// </summary>
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Answer List");
        }

        /// <summary>
        /// Shows the busy indicator, then posts the user id and Q_ID and deserializes the reply.
        /// Labels and list are filled only when Status is "success"; any other status leaves the
        /// earlier contents in place. The indicator is hidden after the try/catch, so it stops on
        /// both the success and the failure path.
        /// </summary>
        public async void ChannelSpeakAnswersBind(object obj)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                var suffix = "ChannelSpeak/VIEWQUESTIONWITHANSWERDetailQuestionWise";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                // Only User_Id and Q_ID carry real values; the other filters are sent as zero or
                // empty. A missing "UserID" property throws, and the catch handles it.
                HttpContent queries = new StringContent(
                    JsonConvert.SerializeObject(new ChannelSpeakSend()
                    {
                        User_Id = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),                        
                        DEPARTMENT_ID = 0,
                        MODULE_ID = 0,
                        Q_Text = "",
                        StartDate = "",
                        EndDate = "",
                        OrderType = "",
                        Q_ID = Convert.ToInt32(obj)
                    }),
                    System.Text.Encoding.UTF8, "application/json");

                // The HTTP status code is not checked. Whatever body comes back goes to the
                // deserializer, and only its Status field decides what happens next.
                var response = (await _Client.PostAsync(suffix, queries)).Content.ReadAsStringAsync().Result;

                ChannelSpeakAnswerObject myDeserializedObjList = new ChannelSpeakAnswerObject();

                // This replaces the empty object created above. A body of literal null
                // deserializes to null, and reading Status then throws into the catch.
                myDeserializedObjList = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelSpeakAnswerObject>(response);

                if (myDeserializedObjList.Status == "success")
                {
                    // Strips anything between angle brackets and any entity such as &amp; or
                    // &nbsp;, so "<p>Hi&nbsp;all</p>" becomes "Hiall"; entities are dropped, not
                    // decoded, and a null Q_Text throws into the catch.
                    lblquestion.Text = System.Text.RegularExpressions.Regex.Replace(myDeserializedObjList.QuestionBind.Q_Text, "<.*?>|&.*?;", string.Empty);
                    lblLike.Text = Convert.ToString(myDeserializedObjList.QuestionBind.Upvote_Count);
                    lblDislike.Text = Convert.ToString(myDeserializedObjList.QuestionBind.Downvote_Count);
                    lblTotalCount.Text = Convert.ToString(myDeserializedObjList.QuestionBind.Q_COUNT);

                    // Answers are cleaned in place before the projection below, because the
                    // projection copies each Answer_Detail value. A null AnswareBind throws here
                    // after the question labels are already updated.
                    foreach (var item in myDeserializedObjList.AnswareBind)
                    {
                        item.Answer_Detail = System.Text.RegularExpressions.Regex.Replace(item.Answer_Detail, "<.*?>|&.*?;", string.Empty);
                    }

                    // The list gets anonymous objects, so bindings in the item template must use
                    // exactly these property names. Select is lazy and is enumerated by the
                    // ListView.
                    lvChannelSpeakAns.ItemsSource = myDeserializedObjList.AnswareBind.AsEnumerable().Select(x => new
                    {
                        x.Answer_Detail,
                        x.A_Id,
                        x.Created_Date,
                        x.Downvote_Count,
                        x.Q_Id,
                        x.SR,
                        x.Upvote_Count,
                        x.USERNAME,
                        x.USERTYPE,
                        x.User_Id
                    });

                }


            }
            catch (Exception ex)
            {
                // The message is read and discarded, so the user gets no sign that the load
                // failed.
                ex.Message.ToString();
            }


            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Upvote: sends TYPE "U" with the question id, not an answer id. On success it shows a
        /// toast and reloads to refresh the counts. Otherwise it shows the server's Message. The
        /// reload is async void and is not awaited.
        /// </summary>
        private async void StkLikeClicked(object sender, EventArgs args)
        {
            try
            {
                object obj = discussion_Id;


                var suffix = "ChannelSpeak/ChannelSpeakUpvoteDownvoteInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                HttpContent queries = new StringContent(
                    JsonConvert.SerializeObject(new AnswerVotingSend()
                    {
                        UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                        UserType_Id= Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                        TYPE= "U",
                        Q_Id = Convert.ToInt32(obj)                        
                    }),
                    System.Text.Encoding.UTF8, "application/json");

                var response = (await _Client.PostAsync(suffix, queries)).Content.ReadAsStringAsync().Result;

                ChannelAnswerObject myDeserializedObjList = new ChannelAnswerObject();

                myDeserializedObjList = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelAnswerObject>(response);

                if (myDeserializedObjList.Status == "success")
                {

                    XFToast.ShortMessage("You have liked this post.");
                    ChannelSpeakAnswersBind(discussion_Id);

                }
                else
                {
                    XFToast.ShortMessage(myDeserializedObjList.Message);
                }


            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }
        /// <summary>
        /// Downvote: the same flow as StkLikeClicked, except that it sends TYPE "D".
        /// </summary>
        private async void StkUnLikeClicked(object sender, EventArgs args)
        {
            try
            {
                object obj = discussion_Id;


                var suffix = "ChannelSpeak/ChannelSpeakUpvoteDownvoteInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                HttpContent queries = new StringContent(
                    JsonConvert.SerializeObject(new AnswerVotingSend()
                    {
                        UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                        UserType_Id = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                        TYPE = "D",
                        Q_Id = Convert.ToInt32(obj)
                    }),
                    System.Text.Encoding.UTF8, "application/json");

                var response = (await _Client.PostAsync(suffix, queries)).Content.ReadAsStringAsync().Result;

                ChannelAnswerObject myDeserializedObjList = new ChannelAnswerObject();

                myDeserializedObjList = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelAnswerObject>(response);

                if (myDeserializedObjList.Status == "success")
                {

                    XFToast.ShortMessage("You have disliked this post.");

                    // A successful downvote also empties the answer box, which the upvote path
                    // does not do.
                    txtAnswer.Text = "";

                    ChannelSpeakAnswersBind(discussion_Id);

                }
                else
                {
                    XFToast.ShortMessage(myDeserializedObjList.Message);
                }


            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }

        /// <summary>
        /// Posts txtAnswer.Text as is, so an empty or null answer still reaches the server. On
        /// success the box is cleared before the reload.
        /// </summary>
        private async void BtnSubmitClicked(object sender, EventArgs args)
        {
            try
            {
                object obj = discussion_Id;


                var suffix = "ChannelSpeak/ChannelSpeakAnswareInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                HttpContent queries = new StringContent(
                    JsonConvert.SerializeObject(new ChannelSpeakAnswerSend()
                    {
                        UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                        UserType_Id = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                        Answer_Detail = txtAnswer.Text,                       
                        Q_Id = Convert.ToInt32(obj)
                    }),
                    System.Text.Encoding.UTF8, "application/json");

                var response = (await _Client.PostAsync(suffix, queries)).Content.ReadAsStringAsync().Result;

                ChannelAnswerObject myDeserializedObjList = new ChannelAnswerObject();

                myDeserializedObjList = Newtonsoft.Json.JsonConvert.DeserializeObject<ChannelAnswerObject>(response);

                if (myDeserializedObjList.Status == "success")
                {

                    txtAnswer.Text = "";

                    // The reload is not awaited, so the toast below can appear while the list is
                    // still refreshing.
                    ChannelSpeakAnswersBind(discussion_Id);

                    XFToast.ShortMessage(myDeserializedObjList.Message);
                }
                else
                {
                    XFToast.ShortMessage(myDeserializedObjList.Message);
                }


            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

        }
    }
}
