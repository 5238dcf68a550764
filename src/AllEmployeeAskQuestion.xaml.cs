/*
 * Shows every employee in a list, lets the user tick some of them, and sends a prepared question
 * together with the ticked employee IDs to the server. The constructor starts loading the list and
 * keeps the question object it receives. Each checkbox change rebuilds the comma-separated ID
 * string. The submit handler copies that string and the ticked count into the same question object
 * before posting it. Both requests use the shared _Client field, which submit replaces with a new
 * instance.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllEmployeeAskQuestion : ContentPage
    {
        /// <summary>
        /// Shared by both requests; BindAllEmplyee sets its base address and headers, and
        /// btnSubmit_clicked swaps in a new client.
        /// </summary>
        private HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the question built on earlier pages; submit adds the employee selection to it.
        /// </summary>
        FinalQuestionSend _finalQestData = new FinalQuestionSend();

        /// <summary>
        /// Raw BindingContext strings of the ticked checkboxes, in the order they were ticked.
        /// </summary>
        List<string> selectedEmpList = new List<string>();
        /// <summary>
        /// Comma-separated IDs built from selectedEmpList, for example "12,15".
        /// </summary>
        string selectedEmployee = "";
        public AllEmployeeAskQuestion(FinalQuestionSend finalQuesData, PartnerSendData sendData, string shareWith)
        {
            InitializeComponent();
            // Async void, so it runs until its first await and then returns here before the
            // request finishes.
            BindAllEmplyee();
            _finalQestData = finalQuesData;           
        }

        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak All Employee");
        }

        public async void BindAllEmplyee()
        {
            // Offline, only a toast is shown; the indicator and list are left as they are.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator.IsRunning = true;
                    indicator.IsVisible = true;
                    string apiUrl = "ChannelSpeak/CSPEmployeeBindNew";
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    // An empty UserName is sent in the request body.
                    EmployeeSend _Senddata = new EmployeeSend()
                    {
                        UserName = "",
                    };

                    HttpContent content = new StringContent(JsonConvert.SerializeObject(_Senddata), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await _Client.PostAsync(apiUrl, content);
                    string resultValue = await response.Content.ReadAsStringAsync();
                    GetAllPartnerObject Obj = new GetAllPartnerObject();

                    Obj = JsonConvert.DeserializeObject<GetAllPartnerObject>(resultValue);
                    // On any other status the list keeps its previous items.
                    if (Obj.Status == "success")
                    {
                        lvAllEmployee.ItemsSource = Obj.Result;
                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message.ToString();
                }
                // Reached after both success and a caught exception, so the indicator is always
                // hidden once the request ends.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        private async void chkEmployee_Checked(object sender, EventArgs e)
        {
            Checkbox chk = (Checkbox)sender;
            if (chk.IsChecked == true)
            {
                // Unticking removes the first equal entry, so the list stays in step with the
                // ticked boxes.
                selectedEmpList.Add(Convert.ToString((chk).BindingContext));
            }
            else
            {
                selectedEmpList.Remove(Convert.ToString((chk).BindingContext));
            }
            // The whole ID list is rebuilt on every change, not patched.
            List<string> tblIDList = new List<string>();
            foreach (var tbl in selectedEmpList)
            {
                // Each entry must contain a '-'; the ID is the text before the first one, so
                // "12-Ravi" gives "12".
                tblIDList.Add(tbl.Remove(tbl.IndexOf('-')));
            }
            var array = tblIDList.ToArray();
            selectedEmployee = string.Join(",", array);

        }

        private async void btnSubmit_clicked(object sender, EventArgs e)
        {
            // A null or empty partner selection is sent as "" with a partner count of 0.
            if (_finalQestData.Selected_Partner == null || _finalQestData.Selected_Partner=="")
            {
                _finalQestData.Selected_Partner = "";
                _finalQestData.Total_Selected_Partner = 0;
            }
           
            try
            {
                string apiUrl = "ChannelSpeak/CSPAskQuestionInsert";
                // The new client starts without the headers added in BindAllEmplyee, so they are
                // set again below.
                _Client = new HttpClient();
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                FinalQuestionSend _Senddata = new FinalQuestionSend();
                // This assigns a reference, so the fields set next also change _finalQestData
                // itself.
                _Senddata = _finalQestData;
                _Senddata.Selected_Emp = selectedEmployee;
                // The count comes from the ticked list, so it matches the number of IDs in
                // selectedEmployee.
                _Senddata.Total_Selected_Emp = selectedEmpList.Count;

                HttpContent content = new StringContent(JsonConvert.SerializeObject(_Senddata), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(apiUrl, content);
                string resultValue = await response.Content.ReadAsStringAsync();
                FinalQuestionObject Obj = new FinalQuestionObject();

                Obj = JsonConvert.DeserializeObject<FinalQuestionObject>(resultValue);
                // Navigation to the thank-you page happens only on "success". Failures leave
                // the user on this page with no message; exceptions show a short message.
                if (Obj.Status == "success")
                {
                    XFToast.ShortMessage(Obj.Message);
                    await Navigation.PushAsync(new ThankYouPage(Obj.Result.Q_Code));
                }

            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
                XFToast.ShortMessage("Unable to submit question. Please try again.");
            }
           
        }
    }
}
