/*
 * Shows a user's activities and opportunities in two tabbed lists, both filled from one JSON POST
 * to the manage-activity API. The constructor loads the first result set. OnAppearing reloads with
 * a fixed window, one month back to two months ahead, only when Utils.Add_Outcome is "ADD". The
 * latest parsed response stays in objResponse so the tap handlers can find the tapped activity.
 * ClearValue resets the shared Utils filter values after the first load starts.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityandOpportunity : ContentPage
    {
        /// <summary>
        /// One client serves the page for its whole lifetime; its base address and headers are set
        /// on the first request only.
        /// </summary>
        private HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds this page so it can be handed to the filter popup.
        /// </summary>
        ManageActivityandOpportunity context;
        /// <summary>
        /// Latest parsed response; ActivityClick looks up tapped items in its ActivityDetails, so
        /// it must match what the activity list shows.
        /// </summary>
        ManageActivityResponse objResponse = new ManageActivityResponse(); 
        public ManageActivityandOpportunity(ManageActivityRequest searchRequest,int Type) : this()
        {
            context = this;

            // BindManageActivity is async void, so the constructor does not wait for it: the tab
            // selection and ClearValue below run before the lists are filled.
            BindManageActivity(searchRequest);

            // Type 2 opens the page on the opportunity tab (index 1).
            if (Type == 2)
            {
                Tab_View.SelectedIndex = 1;
            }

            // Resets the Utils filters to the last 30 days through the next 60 days, with no user
            // and no search text.
            ClearValue();
        }
        protected override void OnAppearing()
        {
            // Reloads only when Add_Outcome is "ADD"; the flag is cleared at the end of every
            // appearance, so the next return does not reload.
            if (Utils.Add_Outcome == "ADD")
            {
                ManageActivityRequest searchRequest = new ManageActivityRequest();
                // Requires the "UserID" application property to hold an integer string.
                searchRequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
                // This window, one month back to two months ahead, differs from ClearValue's 30
                // and 60 days.
                searchRequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
                searchRequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
                searchRequest.SearchBy = "";

                BindManageActivity(searchRequest);
            }

            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity and Opportunity", "Prime CRM Manage Activity and Opportunity");
            Utils.Add_Outcome = "";
        }
        async private void FilterClick(object sender, EventArgs args)
        {
            // Passes this page so the popup has a reference back to it.
            FilterMethod(new ManageActivityOptPopup(context));
        }
        async void FilterMethod(ManageActivityOptPopup page)
        {
            await Navigation.PushPopupAsync(page, true);
        }
        /// <summary>
        /// Posts the request, then binds both lists from the response. Any exception shows a
        /// generic toast. The indicator is hidden in every case, because those lines follow the
        /// catch block.
        /// </summary>
        public async void BindManageActivity(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                // Copies the request, round-tripping the dates through their string form in the
                // current culture, which drops fractional seconds.
                ManageActivityRequest request1 = new ManageActivityRequest();
                request1.UserID = searchRequest.UserID;
                request1.StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString());
                request1.EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString());
                request1.SearchBy = searchRequest.SearchBy;
               
                // Without this check, each call would append another Accept and AuthToken header,
                // and setting BaseAddress after the first request throws
                // InvalidOperationException.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                HttpContent searchinfo = new StringContent(JsonConvert.SerializeObject(request1), Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(GlobalAPIURL.MANAGE_ACTIVITY, searchinfo);
                string responsedata = response.Content.ReadAsStringAsync().Result;               
                objResponse = JsonConvert.DeserializeObject<ManageActivityResponse>(responsedata);
                // Compares case-insensitively with Strings.success; a null Status throws and ends
                // in the catch block.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    
                    if (objResponse.ActivityDetails.Count > 0)
                    {
                        // Null organisation and contact names show as "NA". IsOpenVisible and
                        // IsCloseVisible are the strings "true" and "false" for the item template,
                        // always opposite to each other. IsOpenVisible is "true" only for status
                        // "0" rows that the requesting user created.
                        var sortByTextAscending = objResponse.ActivityDetails.Select(x => new
                        {
                            ActivityNo = x.ActivityNo,
                            StartDate = x.StartDate,
                            CreatedDate = x.CreatedDate,
                            Activity_ID = x.Activity_ID,
                            ActivityName = x.ActivityName,
                            OrganisationName = x.OrganisationName == null ? "NA" : x.OrganisationName,
                            ContactName = x.ContactName == null ? "NA" : x.ContactName,
                            EmailId = x.EmailId,
                            UserName = x.UserName,
                            Status = x.Status,
                            remarks = x.remarks,
                            IsOpenVisible = x.Status == "0" && x.CreatedBY == searchRequest.UserID ? "true" : "false",
                            IsCloseVisible = x.Status == "0" && x.CreatedBY == searchRequest.UserID ? "false" : "true",
                         }).OrderByDescending(x => x.ActivityNo).ToList();
                        // The list binds to the projected rows, while objResponse keeps the
                        // original items for lookup by Activity_ID.
                        lvManageActivity.ItemsSource = sortByTextAscending;
                        st_norecord_activity.IsVisible = false;
                    }
                    else
                    {
                        objResponse.ActivityDetails.Clear();
                        lvManageActivity.ItemsSource = objResponse.ActivityDetails;
                        // Shows the empty-state panel for the activity tab only; the opportunity
                        // tab is decided separately below.
                        st_norecord_activity.IsVisible = true;
                        XFToast.ShortMessage("No Record found in Manage Activity.");
                    }
                    // Opportunity rows show IsOpenVisible as "true" when the status is "Open" or
                    // "In Process" and the row was created by the requesting user. IsCloseVisible
                    // is always the opposite string.
                    if (objResponse.OpportunityDetails.Count > 0)
                    {
                        var sortByTextAscending = objResponse.OpportunityDetails.Select(x => new
                        {
                            OpportunityNo = x.OpportunityNo,
                            Quantity = x.Quantity,
                            ExpectedValue = x.ExpectedValue,
                            StartDate = x.StartDate,
                            ExpectedClosureDate = x.ExpectedClosureDate,
                            ActivityNo = x.ActivityNo,
                            CreatedDate = x.CreatedDate,
                            OpportunityID = x.OpportunityID,
                            ActivityName = x.ActivityName,
                            OrganisationName = x.OrganisationName == null ? "NA" : x.OrganisationName,
                            ContactName = x.ContactName == null ? "NA" : x.ContactName,
                            UserName = x.UserName,
                            Status = x.Status,
                            remarks = x.remarks,
                            Subject = x.Subject,                            
                            IsOpenVisible = ((x.Status == "Open" || x.Status == "In Process") && x.CreatedBY == searchRequest.UserID ? "true" : "false"),
                            IsCloseVisible = ((x.Status == "Open" || x.Status == "In Process") && x.CreatedBY == searchRequest.UserID ? "false" : "true"),
                        }).OrderByDescending(x => x.ActivityNo).ToList();
                        lvManageOpportunity.ItemsSource = sortByTextAscending;
                        st_norecord_Opportunity.IsVisible = false;
                    }
                    else
                    {
                        objResponse.OpportunityDetails.Clear();
                        lvManageOpportunity.ItemsSource = objResponse.OpportunityDetails;
                        st_norecord_Opportunity.IsVisible = true;
                        XFToast.ShortMessage("No Record found in Manage Opportunity.");
                    }
                }
                else
                {
                    // A non-success status leaves both lists bound to their previous contents.
                    XFToast.ShortMessage("No Record found");
                }
            }
            catch (Exception ex)
            {
                // The message is captured, but only the generic toast reaches the user.
                string msg = ex.Message.ToString();
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        async private void ActivityClick(object sender, EventArgs args)
        {            
            Image img = (Image)sender;            
            // The image's BindingContext is compared as text with Activity_ID. FirstOrDefault
            // yields null when nothing matches, and that null is passed on to ActivityOutcome.
            ManageActivityandResult activity = objResponse.ActivityDetails.FirstOrDefault(x => x.Activity_ID == Convert.ToString(img.BindingContext.ToString()));
            await Navigation.PushAsync(new ActivityOutcome(activity, null));
        }
        async private void OpportunityClick(object sender, EventArgs args)
        {
            Image img = (Image)sender;
            // The BindingContext is parsed as an integer opportunity id; non-numeric text throws
            // FormatException from this async void handler.
            await Navigation.PushAsync(new OpportunityOutcome(Convert.ToInt32((img.BindingContext.ToString()))));
        }
        void ClearValue()
        {
            // Zero and empty text mean no user filter and no search text.
            Utils.UserId = 0;
            Utils.SearchFilterValue = "";
            Utils.StartDate = DateTime.Now.AddDays(-30);
            Utils.EndDate = DateTime.Now.AddDays(60);
        }
    }
}
