/*
 * Fetches activity data for the current user and organisation by posting a master filter as JSON,
 * then fills one shared list source and three chart item sources from the reply. The constructor
 * and refreshFilter both start the fetch, and the fetch itself reloads the filter from
 * GetMasterfilter before serializing it into the body. The reply is a JSON array read by position:
 * element 0 holds activity records, and elements 2, 3 and 4 hold label and count pairs for
 * activity type, sub activity and outcome. The checkbox and tap handlers switch visibility between
 * the list view and the chart area.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using QuadaRo.UI.Graph;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static QuadaRo.AppBase;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityListGraph : ContentPage
    {
        /// <summary>
        /// Holds the filter that is serialized into the request body. refreshFilter sets it, and
        /// each fetch reassigns it from GetMasterfilter just before sending.
        /// </summary>
        AppBase.MasterFilter masterFilter;
        public ManageActivityListGraph()
        {
            InitializeComponent();

            // GetManageActivityData is async void and is not awaited, so the constructor returns
            // before any data arrives, and the UI fills in later on completion.
            GetManageActivityData(AppSettings.Userid.ToString(), AppSettings.BearerToken.ToString());

        }


        private async void FilterClick(object sender, EventArgs e)
        {
            // The popup receives an empty organisation list, and nothing is read back here once it
            // has been pushed.
            List<OrgList> OL = new List<OrgList>();
            await Navigation.PushPopupAsync(new FilterMasterPopUp(OL, 8));
        }


        public void refreshFilter(AppBase.MasterFilter mf)
        {
            masterFilter = mf;

            GetManageActivityData(AppSettings.Userid.ToString(), AppSettings.BearerToken.ToString());

        }
        /// <summary>
        /// Returns without touching the UI when offline or when UserID is null, so no progress
        /// indicator appears in those cases.
        /// </summary>
        async void GetManageActivityData(string UserID, string Token)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (UserID == null)
                {
                    return;
                }
                // The indicator is hidden again either after the response is read or in the catch
                // block, so every path past this point that completes or throws clears it.
                progress.IsVisible = true;

                masterFilter = GetMasterfilter();
                string URL = Generic_Webservice.ManageActivity(AppSettings.Userid, AppSettings.OrganisationId);
                try
                {
                    HttpClient httpClient = new HttpClient();
                    var uri = new System.Uri(URL);



                    var jsonstring = JsonConvert.SerializeObject(masterFilter);
                    var body = new StringContent(jsonstring, System.Text.Encoding.UTF8, "application/json");

                    var response = await httpClient.PostAsync(new Uri(URL), body);
                    var content = await response.Content.ReadAsStringAsync();

                    // Only the parsed text has "###" turned into "<br/>"; the debug log below
                    // prints the raw response.
                    var data = content.Replace("###", "<br/>");
                    Debug.WriteLine("Webservice Response == >> " + content);

                    progress.IsVisible = false;
                    st_norecord.IsVisible = false;

                    // The positions are fixed: a reply with fewer than five elements throws an
                    // index error, and the catch block handles it.
                    JArray jsonArray = JArray.Parse(data);
                    dynamic manageActivityDetails = JsonConvert.DeserializeObject(jsonArray[0]["Activity Data"].ToString());
                    // Only status "200" loads data. Any other value shows the list view together
                    // with the no-record label, and the chart sources keep their previous items.
                    switch (manageActivityDetails.status.ToString())
                    {
                        case "200":
                            JArray checkActivityTypeJsonArray = JsonConvert.DeserializeObject<JArray>(manageActivityDetails.records.ToString());
                            ObservableCollection<stx> collection = new ObservableCollection<stx>();
                            for (int i = 0; i < checkActivityTypeJsonArray.Count; i++)
                            {
                                dynamic checkList = JsonConvert.DeserializeObject(checkActivityTypeJsonArray[i].ToString());
                                // Copies six named fields from each record into an stx. Fields
                                // missing from a record arrive as null through the dynamic access.
                                collection.Add(new stx() { row_number = checkList.row_number, Activitycode = checkList.Activitycode, Activityname = checkList.Activityname, Branchname = checkList.Branchname, subactivity = checkList.subactivity, outcome = checkList.outcome });

                            }
                            // One collection instance is assigned to three static ActivityData
                            // properties, so those graph pages all see the same object.
                            UI.Graph.Activity_Type.ActivityData = Sub_Activity.ActivityData = Connect2MIDALOR.ActivityData = collection;

                            // Element 1 of the reply is never read; the chart data starts at
                            // element 2.
                            dynamic activityType = JsonConvert.DeserializeObject(jsonArray[2]["Activity Type Data"].ToString());
                            JArray activityDataJsonArray = JsonConvert.DeserializeObject<JArray>(activityType.records.ToString());
                            ObservableCollection<stx> collection1 = new ObservableCollection<stx>();
                            for (int i = 0; i < activityDataJsonArray.Count; i++)
                            {

                                dynamic Chart0 = JsonConvert.DeserializeObject(activityDataJsonArray[i].ToString());

                                // Each chart record becomes one stx that carries only lable and
                                // Count. For example, three records produce three items in
                                // collection1.
                                collection1.Add(new stx() { lable = Chart0.lable, Count = Chart0.Count });
                                
                            }
                            Activity_Type.ItemsSource = collection1;

                            dynamic subactivityType = JsonConvert.DeserializeObject(jsonArray[3]["Sub Activity Type Data"].ToString());
                            JArray activitysubDataJsonArray = JsonConvert.DeserializeObject<JArray>(subactivityType.records.ToString());
                            ObservableCollection<stx> subcollection = new ObservableCollection<stx>();
                            for (int i = 0; i < activitysubDataJsonArray.Count; i++)
                            {
                                dynamic Chart1 = JsonConvert.DeserializeObject(activitysubDataJsonArray[i].ToString());
                                subcollection.Add(new stx() { lable = Chart1.lable, Count = Chart1.Count });
                            }
                            SubActivity.ItemsSource = subcollection;

                            dynamic ActivityOut = JsonConvert.DeserializeObject(jsonArray[4]["Outcome Data"].ToString());
                            JArray ActOutDataJsonArray = JsonConvert.DeserializeObject<JArray>(ActivityOut.records.ToString());
                            ObservableCollection<stx> ActOutcollection = new ObservableCollection<stx>();
                            for (int i = 0; i < ActOutDataJsonArray.Count; i++)
                            {
                                dynamic Chart2 = JsonConvert.DeserializeObject(ActOutDataJsonArray[i].ToString());
                                ActOutcollection.Add(new stx() { lable = Chart2.lable, Count = Chart2.Count });
                            }
                            this.ActivityOutcome.ItemsSource = ActOutcollection;

                            break;
                        default:
                            lvManageActivityType.IsVisible = st_norecord.IsVisible = true;
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any failure, whether from the network, JSON parsing or a missing key, hides
                    // the progress indicator and leaves the earlier item sources unchanged.
                    progress.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// When checked, this shows the list and the graph button and hides the chart. When
        /// unchecked, it shows the chart but leaves the list's visibility as it was.
        /// </summary>
        private void chkList_Checked(object sender, EventArgs e)
        {
            if (chkList.IsChecked == true)
            {
                lvManageActivityType.IsVisible = true;
                ab_graph.IsVisible = true;
                AType.IsVisible = false;
            }
            else
            {
                AType.IsVisible = true;
            }
        }

        /// <summary>
        /// When checked, this shows only the chart. When unchecked, it restores the list and the
        /// graph button; the floating button is hidden in both branches.
        /// </summary>
        private void chkGraph_Checked(object sender, EventArgs e)
        {
            if (chkGraph.IsChecked == true)
            {
                AType.IsVisible = true;
                floatingbutton.IsVisible = false;
                lvManageActivityType.IsVisible = false;
            }
            else
            {
                AType.IsVisible = false;
                ab_graph.IsVisible = true;
                floatingbutton.IsVisible = false;
                lvManageActivityType.IsVisible = true;
            }
        }
        /// <summary>
        /// Switches to chart mode and sets both checkboxes so that they match the chart view.
        /// </summary>
        private void Graph_Tapped(object sender, EventArgs e)
        {
            ab_graph.IsVisible = false;
            floatingbutton.IsVisible = true;
            lvManageActivityType.IsVisible = false;
            chkGraph.IsChecked = true;
            chkList.IsChecked = false;
            AType.IsVisible = true;
        }
        private void Create_Tapped(object sender, EventArgs e)
        {

        }
    }
}
