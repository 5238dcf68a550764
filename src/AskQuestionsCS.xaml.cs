/*
 * Lets a user write a question, pick a department and an area from lists fetched from a web
 * service, and then either post the question at once or go on to choose who it is shared with. The
 * constructor builds the UI, flips the radio state once and starts the list load without awaiting
 * it. The text of lblradiostatus ("2" or "3") and the text of btnSubmit ("Proceed" or "Submit")
 * hold the mode, which the toggle handlers write and the submit handler reads. A single HttpClient
 * is set up by the list load and reused by the post.
 */
#region <<Manually included>>
using Plugin.Media;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media.Abstractions;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using Newtonsoft.Json;
#endregion

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestionsCS : ContentPage
    {
        /// <summary>
        /// Shared by the list load and the question post, so the base address and headers set by
        /// the first call carry over to the second.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Rebuilt on each Proceed click from the BindingContext of each checked share box.
        /// </summary>
        List<String> shared = new List<String>();
        /// <summary>
        /// Comma-joined form of shared; with one checked box whose BindingContext converts to "2",
        /// this is "2".
        /// </summary>
        String shareWith = "";
        public AskQuestionsCS()
        {
            InitializeComponent();
            // Flips whatever value lblradiostatus starts with from the XAML.
            SetButton();
            // Not awaited, so the constructor returns while the request runs and the pickers fill
            // later.
            DropdownBindOnLoad();
        }
        protected override async void OnAppearing()
        {
            // Logs a screen view each time the page is shown.
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Question Page");
        }
        public async void DropdownBindOnLoad()
        {
            try
            {
                string TargetAddress = "ChannelSpeak/CSPDepartmentAreaRegionPartnerCategoryProductBind";

                // Set without checking; the submit handler only sets these when BaseAddress is
                // still null, so the headers are not added twice.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                var responsetemplist = await _Client.GetAsync(TargetAddress);
                var templist = responsetemplist.Content.ReadAsStringAsync().Result;
                AskQuestionObject TemListt = new AskQuestionObject();
                TemListt = JsonConvert.DeserializeObject<AskQuestionObject>(templist);
                // On any status other than "success" the pickers stay empty, and submit can only
                // show the select prompts.
                if (TemListt.Status == "success")
                {
                    // The pickers hold the deserialized objects, which submit casts back to
                    // DepartmentData and AreaData by selected index.
                    ddlDept.ItemsSource = TemListt.DeoartmentData;
                    ddlArea.ItemsSource = TemListt.AreaData;
                }
            }
            catch (Exception ex)
            {
                // Any failure is dropped here; the message is kept only in a local.
                string Exception = ex.Message.ToString();
            }
        }
        /// <summary>
        /// Toggles the mode: "2" becomes "3" with the public image on, the share panel hidden and
        /// the button reading Submit; any other value becomes "2" with the private image on, the
        /// panel shown and the button reading Proceed.
        /// </summary>
        public void SetradioButton(object sender, EventArgs e)
        {
            if (lblradiostatus.Text == "2")
            {
                lblradiostatus.Text = "3";
                this.imgPublic.Source = "ic_radiobuttonon.png";
                this.imgPrivate.Source = "ic_radiobuttonof.png";
                stkShareWith.IsVisible = false;
                btnSubmit.Text = "Submit";
            }
            else
            {
                lblradiostatus.Text = "2";
                this.imgPrivate.Source = "ic_radiobuttonon.png";
                this.imgPublic.Source = "ic_radiobuttonof.png";
                stkShareWith.IsVisible = true;
                btnSubmit.Text = "Proceed";
            }
        }
        /// <summary>
        /// Same toggle as SetradioButton, callable from the constructor without event arguments.
        /// </summary>
        public void SetButton()
        {
            if (lblradiostatus.Text == "2")
            {
                lblradiostatus.Text = "3";
                this.imgPublic.Source = "ic_radiobuttonon.png";
                this.imgPrivate.Source = "ic_radiobuttonof.png";
                stkShareWith.IsVisible = false;
                btnSubmit.Text = "Submit";
            }
            else
            {
                lblradiostatus.Text = "2";
                this.imgPrivate.Source = "ic_radiobuttonon.png";
                this.imgPublic.Source = "ic_radiobuttonof.png";
                stkShareWith.IsVisible = true;
                btnSubmit.Text = "Proceed";
            }
        }
        private async void btnSubmit_clicked(object sender, EventArgs e)
        {
            // An empty string passes the null check; on failure the else branches test department,
            // then area, then the question text, in that order.
            if (txtQuestion.Text != null && ddlArea.SelectedIndex != -1 && ddlDept.SelectedIndex != -1)
            {
                DepartmentData SelectDept = new DepartmentData();
                SelectDept = (DepartmentData)ddlDept.ItemsSource[ddlDept.SelectedIndex];

                AreaData SelectArea = new AreaData();
                SelectArea = (AreaData)ddlArea.ItemsSource[ddlArea.SelectedIndex];

                string typed = txtQuestion.Text;

                FinalQuestionSend QuesData = new FinalQuestionSend();
                QuesData.Q_Text = typed;
                // Reads values kept in the application properties and converts them through their
                // string form to int.
                QuesData.UserType_Id = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                QuesData.User_id = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                QuesData.Department_id = SelectDept.DepartmentID;
                QuesData.Module_Id = SelectArea.Mid;
                // "2" gives Q_Type 2; any other label value gives 1.
                if (lblradiostatus.Text == "2")
                {
                    QuesData.Q_Type = 2;
                }
                else
                {
                    QuesData.Q_Type = 1;
                }
                // The button text set by the toggle decides between posting now and moving on to
                // the share flow.
                if (btnSubmit.Text == "Submit")
                {
                    try
                    {
                        string TargetAddress = "ChannelSpeak/CSPAskQuestionInsert";

                        // Only true if DropdownBindOnLoad has not already set up the client.
                        if (_Client.BaseAddress == null)
                        {
                            _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                            _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                            _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                        }

                        FinalQuestionSend SaveData = new FinalQuestionSend();
                        // A direct submit shares with no one, so the selection strings are blank
                        // and both counts are zero.
                        QuesData.Selected_Partner = "";
                        QuesData.Selected_Emp = "";
                        QuesData.Total_Selected_Emp = 0;
                        QuesData.Total_Selected_Partner = 0;

                        var AskQSendContent = new StringContent(JsonConvert.SerializeObject(QuesData), Encoding.UTF8, "application/json");
                        var resastkq = await _Client.PostAsync(TargetAddress, AskQSendContent);
                        var asknq = resastkq.Content.ReadAsStringAsync().Result;
                        FinalQuestionObject RegisData = new FinalQuestionObject();
                        RegisData = JsonConvert.DeserializeObject<FinalQuestionObject>(asknq);
                        if (RegisData.Status == "success")
                        {
                            XFToast.ShortMessage(RegisData.Message);
                            // The returned Q_Code is handed to the thank-you page.
                            await Navigation.PushAsync(new ThankYouPage(RegisData.Result.Q_Code));
                        }
                        else
                        {
                            XFToast.ShortMessage("Question could not be submitted");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Network, parse or null-result failures all show the same toast as a
                        // non-success status.
                        string Exception = ex.Message.ToString();
                        XFToast.ShortMessage("Question could not be submitted");
                    }
                }
                else
                {
                    // Cleared first so repeated clicks do not add values again.
                    shared.Clear();
                    if (ChkBxPartner.IsChecked == true)
                    {
                        shared.Add(Convert.ToString(ChkBxPartner.BindingContext));

                    }
                    if (ChkBxEmpolyee.IsChecked == true)
                    {
                        shared.Add(Convert.ToString(ChkBxEmpolyee.BindingContext));

                    }
                    var arrayContant = shared.ToArray();
                    shareWith = string.Join(",", arrayContant);
                    // Only an exact "2" opens the employee page with an empty PartnerSendData; any
                    // other value, such as "" when nothing is checked or two joined values, opens
                    // the partner filter.
                    if (shareWith == "2")
                    {
                        PartnerSendData PartnerData = new PartnerSendData();
                        await Navigation.PushAsync(new AllEmployeeAskQuestion(QuesData, PartnerData, shareWith));
                    }
                    else
                    {
                        await Navigation.PushAsync(new AskQuesPartnerFilter(shareWith, QuesData));
                    }
                }
            }
            else if (ddlDept.SelectedIndex == -1)
            {
                XFToast.ShortMessage("Please Select Department");
            }
            else if (ddlArea.SelectedIndex == -1)
            {
                XFToast.ShortMessage("Please Select Area");
            }
            else
            {
                XFToast.ShortMessage("Please Enter Question");
            }

        }

    }
}
