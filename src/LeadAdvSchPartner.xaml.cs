/*
 * Builds a partner lead search filter screen. On construction it defaults the start date to 30
 * days back and fetches vertical, product and status lists from the lead management service to
 * fill three pickers. A checkbox shows or hides the date range controls. On search, the chosen
 * picker items, the lead text and the date range are copied into a LeadSearchDataSendPartner, with
 * 0 or "--ALL--" meaning no choice. The page then navigates to LeadSearchBindPartner with that
 * object.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadAdvSchPartner
    {
        ObservableCollection<LeadDataOject> _LeadDataOject;
        public LeadAdvSchPartner()
        {
           
            InitializeComponent();


            // This start date is only sent when chk is checked.
            ddlfrom.Date = DateTime.Now.AddDays(-30);




            // Not awaited, so the page can appear before the pickers are filled.
            binddata();
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Lead", "Lead Advance Search Filter By Partner");
        }

        private async void chkEmployee_Checked(object sender, EventArgs e)
        {
            var a = (Checkbox) sender;



            if (a.IsChecked)
            {
                // The checkbox's BindingContext is overwritten with 1 or 0 to record its state.
                a.BindingContext = 1;
                stackdate.IsVisible = true;
            }


            else
            {
                a.BindingContext = 0;
                stackdate.IsVisible = false;
            }

        }


        HttpClient _Client = new HttpClient();

        public async void binddata()
        {
            try
            {



                string sURL = "LeadManagement/LeadAdvanceSearchFilterBind";



                // The relative sURL resolves against this base address, and the AuthToken header
                // carries the session token held in GlobalVariables.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);



                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));



                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);



                var response = await _Client.GetStringAsync(sURL);



                var json = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadAdvanceSearchObject>(response);
                // Any other status, or any exception below, leaves the pickers without items, so
                // no selection can be made in them.
                if (json.Status == "success")
                {
                    ddlvertical.ItemsSource = json.VerticalBind;
                    ddlproduct.ItemsSource = json.ProductBind;
                    ddlstatus.ItemsSource = json.StatusBind;

                }
                else
                {
                    XFToast.ShortMessage("Data not found.");
                }
               
            }



            catch (Exception e)
            {
                e.Message.ToString();
            }
        }


        private async void OnSearchClick(object sender, EventArgs args)
        {
            LeadSearchDataSendPartner _LeadSearchPartner = new LeadSearchDataSendPartner();



            // Both IDs are read as strings from application properties; a missing key or a
            // non-numeric value throws here before navigation.
            _LeadSearchPartner.UserID =Convert.ToInt32(Application.Current.Properties["UserID"].ToString());


           

            _LeadSearchPartner.UserType =Convert.ToInt32( Application.Current.Properties["UserTypeID"].ToString());

            if (ddlproduct.SelectedIndex > -1)
            {
                var itemsource = (ProductBindSearch)ddlproduct.ItemsSource[ddlproduct.SelectedIndex];
                _LeadSearchPartner.productid = itemsource.ProductID;
            }
            else
            {
                _LeadSearchPartner.productid = 0;
            }



           _LeadSearchPartner.stateid = 0;



            _LeadSearchPartner.Leadtext = txtleadinfo.Text != null ? txtleadinfo.Text : "";



            // With chk unchecked, the picker dates are ignored and the search spans from 1 January
            // 2012 up to the current moment.
            _LeadSearchPartner.FromDate = chk.IsChecked ? ddlfrom.Date : Convert.ToDateTime("1/1/2012");

          



            _LeadSearchPartner.ToDate = chk.IsChecked ? ddlto.Date : DateTime.Now;
            if (ddlvertical.SelectedIndex > -1)
            {
                var itemsource = (VerticalBindSearch)ddlvertical.ItemsSource[ddlvertical.SelectedIndex];
                _LeadSearchPartner.VerticalID = itemsource.Vertical_ID;
            }
            else
            {
                _LeadSearchPartner.VerticalID = 0;
            }
            if (ddlstatus.SelectedIndex > -1)
            {
                var itemsource = (StatusBindSearch)ddlstatus.ItemsSource[ddlstatus.SelectedIndex];
                _LeadSearchPartner.Status = itemsource.Statue_Name.ToString();
            }
            else{
                // A status left unchosen is sent as "--ALL--", while unchosen IDs are sent as 0.
                _LeadSearchPartner.Status = "--ALL--";

            }
            _LeadSearchPartner.FinalStatus = "0";

           // The filled filter object is handed to the results page pushed onto the navigation
           // stack.
           await Navigation.PushAsync(new LeadSearchBindPartner(_LeadSearchPartner));


           
        }
    }
}
