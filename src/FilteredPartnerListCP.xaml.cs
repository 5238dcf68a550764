/*
 * Loads a partner list from the server, lets the user tick partners, and then either submits the
 * question with those partners or passes it on to an employee-selection page. The constructor sets
 * the button label from the shared string, and that label later decides which path the submit
 * handler takes. Checkbox changes keep a list and a comma-joined string in step, and submitting
 * copies both onto the question data. BindAllPartner sets up the HttpClient, and the submit
 * handler reuses it.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = Xamarin.Forms.Button;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilteredPartnerListCP : ContentPage
    {
        /// <summary>
        /// One client serves both the load and the submit requests, so its base address and headers
        /// are set only once per page.
        /// </summary>
        HttpClient _Client = new HttpClient();
        PartnerSendData getNewData = new PartnerSendData();
        FinalQuestionSend finalQuestDt = new FinalQuestionSend();
        string sharedNew = "";
        /// <summary>
        /// Holds the binding context of each checked box as a string; selectedPartners below is the
        /// same list joined with commas.
        /// </summary>
        List<string> selectedPartList = new List<string>();
        string selectedPartners = "";
        public FilteredPartnerListCP(FinalQuestionSend finalData, PartnerSendData sendData, string shared)
        {
            InitializeComponent();
            getNewData = sendData;
            finalQuestDt = finalData;
            sharedNew = shared;
            // A "2" anywhere in shared gives "Proceed": for example, "1,2" gives Proceed and "1"
            // gives Submit.
            if (shared.Contains("2"))
            {
                btnSubmit.Text = "Proceed";
            }
            else
            {
                btnSubmit.Text = "Submit";
            }
            // BindAllPartner is async void, so the constructor returns before the list is filled.
            BindAllPartner();
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Partner List");
        }
        public async void BindAllPartner()
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                string api = "ChannelSpeak/CSPPartnerBind";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                PartnerSendData send = new PartnerSendData();

                // Posts the filter data passed into the constructor, not the empty local object
                // above.
                HttpContent res = new StringContent(JsonConvert.SerializeObject(getNewData), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(api, res);
                string qBind = response.Content.ReadAsStringAsync().Result;
                GetAllPartnerObject getResult = new GetAllPartnerObject();
                getResult = JsonConvert.DeserializeObject<GetAllPartnerObject>(qBind);
                // Only a "success" status fills the list. Any other status leaves it empty, and
                // exceptions are caught, so the indicator is hidden in every case.
                if (getResult.Status == "success")
                {
                    lvAllPartners.ItemsSource = getResult.Result;
                }
            }
            catch (Exception eggs)
            {
                string ex = eggs.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        async void chkPartners_Checked(System.Object sender, System.EventArgs e)
        {
            Checkbox cb = (Checkbox)sender;
            if (cb.IsChecked == true)
            {
                // Checking adds the entry and unchecking removes its first match: checking A and B
                // and then unchecking A leaves "B".
                selectedPartList.Add(Convert.ToString(cb.BindingContext));
            }
            else
            {
                selectedPartList.Remove(Convert.ToString(cb.BindingContext));
            }
            // The joined string is rebuilt after every change, so it always matches the list.
            string[] cats = selectedPartList.ToArray();
            selectedPartners = (string.Join(",", cats));
        }

        async void btnSubmit_clicked(System.Object sender, System.EventArgs e)
        {
            // Copied before branching, so both the insert request and the next page see the
            // current selection.
            finalQuestDt.Selected_Partner = selectedPartners;
            finalQuestDt.Total_Selected_Partner = selectedPartList.Count;
            if (btnSubmit.Text == "Submit")
            {
                try
                {
                    string api = "ChannelSpeak/CSPAskQuestionInsert";
                    // BindAllPartner normally sets these already; adding them again would
                    // duplicate the AuthToken header.
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    FinalQuestionSend finalObj = new FinalQuestionSend();
                    // finalObj is the same object as finalQuestDt, so the employee fields below
                    // are also written into finalQuestDt.
                    finalObj = finalQuestDt;
                    // This path selects no employees, so the employee selection is zeroed.
                    finalObj.Selected_Emp = "0";
                    finalObj.Total_Selected_Emp = 0;
                    HttpContent res = new StringContent(JsonConvert.SerializeObject(finalObj), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await _Client.PostAsync(api, res);
                    string qBind = response.Content.ReadAsStringAsync().Result;
                    FinalQuestionObject getResult = new FinalQuestionObject();
                    getResult = JsonConvert.DeserializeObject<FinalQuestionObject>(qBind);
                    if (getResult.Status == "success")
                    {
                        XFToast.ShortMessage(getResult.Message);
                        // The returned question code goes to the thank-you page.
                        await Navigation.PushAsync(new ThankYouPage(getResult.Result.Q_Code));
                    }
                }
                catch (Exception eggs)
                {
                    string ex = eggs.Message.ToString();
                }
            }
            else
            {
                // The Proceed path posts nothing here and hands the question, filter and shared
                // string on unchanged.
                await Navigation.PushAsync(new AllEmployeeAskQuestion(finalQuestDt, getNewData, sharedNew));
            }
        }
    }
}
