/*
 * Drives the home dashboard page. On construction it sets the carousel templates and loads a
 * senior-contact card. It then reads the stored user type and shows either the employee layout or
 * the partner layout, fetching that layout's lead counts and carousel data, plus the business
 * trend charts for partners. All loaders share one HttpClient, configured by whichever runs first;
 * each posts JSON built from Application.Current.Properties values and binds the deserialized
 * reply to named controls. Tap handlers check the ModuleAssign and per-module flags before
 * navigating, and OnAppearing refreshes the notification badge and handles a pending notification
 * type exactly once.
 */
using Plugin.Connectivity;
using QuadaRo.viewModel;
using QuadaRo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Text;
using System;
using Rg.Plugins.Popup.Services;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsersDetail : ContentPage
    {
        /// <summary>
        /// Static reference to the most recently constructed instance, set in the constructor, so
        /// other code can reach the live page through the class.
        /// </summary>
        public static UsersDetail MUserDetails;
        private UsersDetail context;
        bool bExit = true;
        public int UserTypeID;
        /// <summary>
        /// One client shared by every loader on this page; its base address and headers are set by
        /// whichever loader runs first, guarded by the BaseAddress null check.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Last replies from the employee, partner and senior-details endpoints; each loader
        /// replaces its own object on every call.
        /// </summary>
        DashboardEmployeeObject placeobject = new DashboardEmployeeObject();
        DasBoardObject placeobject1 = new DasBoardObject();
        SeniourPersonDetailsObject placeobject2 = new SeniourPersonDetailsObject();

        /// <summary>
        /// The loaders are async void and not awaited, so each returns to the constructor at its
        /// first await and the requests run side by side while setup continues. Properties must
        /// hold UserTypeID and ModuleAssign; a missing key throws KeyNotFoundException out of the
        /// constructor, whereas the loaders catch their own errors.
        /// </summary>
        public UsersDetail()
        {
            InitializeComponent();
            // Templates are assigned before any loader can set ItemsSource, so the carousels
            // already have a template when their data arrives.
            CarouselConversion.ItemTemplate = CreateConversationItemTemplate();
            CarouselCommunication.ItemTemplate = CreateCommunicationTemplate();
            context = this;
            SeniourDetailsBind();
            MUserDetails = this;
            UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
            // User type 5 gets the employee layout (employee lead block, prime stack, CRM
            // binding); every other value gets the partner layout with the business-trend block.
            // The two branches set opposite visibility on the same controls, so a change to one
            // branch usually needs the mirror change in the other.
            if (UserTypeID == 5)
            {
                StackEmployeeLead.IsVisible = true;
                StackPartnerLead.IsVisible = false;
                StackBusinessTrend.IsVisible = false;
                lblMySM.IsVisible = true;
                lblMyBM.IsVisible = false;
                Stack_Prime.IsVisible = true;
                DashBoardBindEmployee();
                BindCRM();
            }
            else
            {
                StackPartnerLead.IsVisible = true;
                StackEmployeeLead.IsVisible = false;
                StackBusinessTrend.IsVisible = true;
                lblMySM.IsVisible = false;
                lblMyBM.IsVisible = true;
                DashBoardBind();
            }
            // ModuleVisibilty runs only when ModuleAssign is not "0"; with "0" the visibility set
            // above stands, matching the tap handlers, which skip per-module checks in that case.
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {
                ModuleVisibilty();
            }
           AppVersionUpdate();
        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from pages pushed from
        /// here, so the badge is refreshed and a pending notification is handled on every return.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (!string.IsNullOrEmpty(Utils.NotificationToken))
            {
                PushRegistration();
            }
            bExit = true;
            GlobalVariables.FirebaseScreenTrack("Home", "Home Dashboard View");
            // The badge rule uses the string length of the stored count: any non-empty value shows
            // the badge, one or two characters are shown as they are, and longer values become
            // "99+". For example "7" and "42" display unchanged while "150" displays "99+".
            var count = Application.Current.Properties["Notification"].ToString();
            if (count.Length > 0)
            {
                stc_notification.IsVisible = true;
                if (count.Length > 2)
                {
                    lbl_notification.Text = "99+";
                }
                else
                {
                    lbl_notification.Text = count;
                }
            }
            // A notification type left in Utils picks the page to open. "9" opens the activity
            // list for today through isTodayNotification, with start and end both now. "11" opens
            // the opportunity list from one month back to two months ahead, with today as expected
            // closure in "dd MMM yyyy" form. Other values open nothing.
            if (!string.IsNullOrEmpty(Utils.NotificationType))
            {
                if (Utils.NotificationType == "9")
                {
                    ManageActivityRequest activityrequest = new ManageActivityRequest();
                    activityrequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    activityrequest.StartDate = Convert.ToDateTime(DateTime.Now);
                    activityrequest.EndDate = Convert.ToDateTime(DateTime.Now);
                    activityrequest.isTodayNotification = true;
                    await Navigation.PushAsync(new ManageActivityListGraph(activityrequest));
                }
                if (Utils.NotificationType == "11")
                {
                    ManageActivityRequest opportunityrequest = new ManageActivityRequest();
                    opportunityrequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    opportunityrequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
                    opportunityrequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
                    opportunityrequest.opportunityStages = 1;
                    opportunityrequest.Title = "2";
                    opportunityrequest.expectedClosureDate = Convert.ToDateTime(DateTime.Now).ToString("dd MMM yyyy");
                    await Navigation.PushAsync(new OpportunityList(opportunityrequest));
                }
            }
            // Clearing the type after handling makes the navigation happen once; without it,
            // returning to this page would push the same list again.
            Utils.NotificationType = "";
        }

        /// <summary>
        /// Posts the current user's ID and type to the senior-details endpoint and fills the
        /// contact card. A successful reply with a null Result hides the card; a failed or throwing
        /// call leaves the card's visibility as it was. The photo URL is the MarketingImages prefix
        /// followed by the returned Photo value.
        /// </summary>
        public async void SeniourDetailsBind()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string api = "EmployeeDashboard/SeniourPersonDetailsBind";
                // For RoleID 22 this renames the three employee buttons. DashBoardBindEmployee
                // does the same, so the button texts and the handlers AllocationEmployee,
                // ExecutionEmployee and ClosedEmployee must stay in step for role 22.
                if (Application.Current.Properties["RoleID"].ToString() == "22") { btnEmployeeopen.Text = "Open"; btnEmployeeinprogress.Text = "Allocation"; btnEmployeeclosed.Text = "Execution"; }
                // The null check makes configuration happen once per client. HttpClient throws
                // InvalidOperationException if BaseAddress is set after it has sent a request, and
                // adding AuthToken again would duplicate the header.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                SeniourPersonDetailsSendParamerets bstr = new SeniourPersonDetailsSendParamerets();
                bstr.From_UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                bstr.UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                string jsondata = JsonConvert.SerializeObject(bstr);
                HttpContent content = new StringContent(jsondata, Encoding.UTF8, "application/json");
                HttpResponseMessage httpResponseMessages = await _Client.PostAsync(api, content);
                // The HTTP status code is not read here. A body that fails to deserialize, or
                // yields null, ends in the catch, so only the body's Status field decides whether
                // controls update.
                string res = httpResponseMessages.Content.ReadAsStringAsync().Result;
                placeobject2 = JsonConvert.DeserializeObject<SeniourPersonDetailsObject>(res);
                if (placeobject2.Status == "success")
                {
                    // Calling ToString on a null Photo, UserName, EmailID or Phone throws, which
                    // skips the remaining assignments for the card but not the indicator reset
                    // below.
                    if ( placeobject2.Result!=null)
                    {
                        stackSeniour.IsVisible = true;
                        bgimage.Source = ImageSource.FromUri(new Uri(GlobalVariables.MarketingImages + placeobject2.Result.Photo.ToString()));
                        lnkUserName.Text = placeobject2.Result.UserName.ToString();
                        lblEmailID.Text = placeobject2.Result.EmailID.ToString();
                        LabelPhone.Text = placeobject2.Result.Phone.ToString();
                    }
                    else
                    {
                        stackSeniour.IsVisible=false;
                    }
                }
            }
            catch(Exception ex)
            {
                var error = ex.Message.ToString();
            }
            // The indicator is shared by all loaders, and this reset runs after success or a
            // caught exception. It therefore hides as soon as the first loader finishes, even
            // while others are still waiting.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Loads the employee dashboard. Role 22 switches to the HO endpoint and relabels the
        /// buttons; the request carries UserID and PartnerID. A "success" reply fills the three
        /// lead counters and then the two carousels. Because the counters are set before the
        /// cleaning loop, an exception while cleaning carousel text still leaves the counts shown.
        /// </summary>
        public async void DashBoardBindEmployee()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string api = "EmployeeDashboard/EmployeeHomeDashboard";
                if (Application.Current.Properties["RoleID"].ToString() == "22") { api = "EmployeeDashboard/HOHomeDashboard"; btnEmployeeopen.Text = "Open"; btnEmployeeinprogress.Text = "Allocation"; btnEmployeeclosed.Text = "Execution"; }
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                DashboardEmployeeSendParameter bstr = new DashboardEmployeeSendParameter();
                bstr.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                bstr.PartnerID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                string jsondata = JsonConvert.SerializeObject(bstr);
                HttpContent content = new StringContent(jsondata, Encoding.UTF8, "application/json");
                HttpResponseMessage httpResponseMessages = await _Client.PostAsync(api, content);
                string res = httpResponseMessages.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<DashboardEmployeeObject>(res);
                if (placeobject.Status == "success")
                {
                    lblEmployeeOpen.Text = placeobject.LeadDetails.OpenLead.ToString();
                    lblEmployeeInProcess.Text = placeobject.LeadDetails.InProcessLead.ToString();
                    lblEmployeeClosed.Text = placeobject.LeadDetails.CloseLead.ToString();
                    if (placeobject.Status == "success")
                    {
                        foreach (var _Item in placeobject.ChannelSpeakDetails)
                        {
                            // This pattern strips HTML tags and entities so the carousel shows
                            // plain text. For example, "<b>Hi</b>&nbsp;there" becomes "Hithere",
                            // because entities are removed rather than decoded. A null Q_Text or
                            // ANSWER makes Regex.Replace throw, which abandons the carousel
                            // binding.
                            _Item.Q_Text = System.Text.RegularExpressions.Regex.Replace(_Item.Q_Text, "<.*?>|&.*?;", string.Empty);
                            _Item.ANSWER = System.Text.RegularExpressions.Regex.Replace(_Item.ANSWER, "<.*?>|&.*?;", string.Empty);
                        }
                    }
                    // Sources are assigned only after every item has been cleaned, so the carousel
                    // shows the stripped text; if cleaning throws, neither carousel gets new data.
                    CarouselConversion.ItemsSource = placeobject.ChannelSpeakDetails;
                    CarouselCommunication.ItemsSource = placeobject.CommunicationDetails;
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// This permission gate is shared in shape by the tap handlers below. When ModuleAssign is
        /// "0", navigation goes ahead without checking a sub-flag. Otherwise the named sub-flag,
        /// here subMarcom, must differ from "0"; if it does not, a toast is shown and nothing is
        /// pushed.
        /// </summary>
        private async void SearchCommandBinding(object sender, EventArgs e)
        {
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {
                if (Application.Current.Properties["subMarcom"].ToString() != "0")
                {
                    await Navigation.PushAsync(new SearchMarcom());
                }
                else
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
            }
            else
            {
                await Navigation.PushAsync(new SearchMarcom());
            }
        }
        /// <summary>
        /// Same gate as search, keyed on subLead, before opening AddLead.
        /// </summary>
        private async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {
                if (Application.Current.Properties["subLead"].ToString() != "0")
                {

                    await Navigation.PushAsync(new AddLead());
                }
                else
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
            }
            else
            {
                await Navigation.PushAsync(new AddLead());
            }
        }

        /// <summary>
        /// Gated on subPriceList. Both branches open the price list for the last 90 days up to now
        /// with an empty subject, so the two request-building blocks must be kept identical.
        /// </summary>
        private async void OnTapGestureRecognizerPriceList(object sender, EventArgs args)
        {
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {
                if (Application.Current.Properties["subPriceList"].ToString() != "0")
                {
                    PriceListViewSendParameter request=new PriceListViewSendParameter();
                    request.fromdate =DateTime.Now.AddDays(-90);
                    request.todate = DateTime.Now;
                    request.subject = "";
                    await Navigation.PushAsync(new PriceListViewAdmin(request));
                }
                else
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
            }
            else
            {
                PriceListViewSendParameter request = new PriceListViewSendParameter();
                request.fromdate = DateTime.Now.AddDays(-90);
                request.todate = DateTime.Now;
                request.subject = "";
                await Navigation.PushAsync(new PriceListViewAdmin(request));
            }
        }

        /// <summary>
        /// Reuses the subMarcom flag, the same one search checks, so granting or removing it
        /// affects both pages; the request passes zero for every ID field.
        /// </summary>
        private async void TrainingVideos(object sender, EventArgs args)
        {
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {
                if (Application.Current.Properties["subMarcom"].ToString() != "0")
                {
                    VideoPostData _pData = new VideoPostData();
                    _pData.ModelID = 0;
                    _pData.ProductID = 0;
                    _pData.Specification = 0;
                    _pData.VideoID = 0;
                    await Navigation.PushAsync(new TrainingVideosList(_pData));
                }
                else
                {
                    XFToast.ShortMessage("Permission not Allowed.");
                    return;
                }
            }
            else
            {
                VideoPostData _pData = new VideoPostData();
                _pData.ModelID = 0;
                _pData.ProductID = 0;
                _pData.Specification = 0;
                _pData.VideoID = 0;
                await Navigation.PushAsync(new TrainingVideosList(_pData));
            }
        }
        /// <summary>
        /// Blocks only user type 3, read fresh from Properties rather than from the UserTypeID
        /// field; every other type may open the question form.
        /// </summary>
        private async void AddQuestions(object sender, EventArgs args)
        {
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                XFToast.ShortMessage("Permission not Allowed.");
                return;
            }
            await Navigation.PushAsync(new AskQuestionsCS());
        }



        private async void ViewAllLeadTapper(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new LeadDashBoard());
        }

        /// <summary>
        /// Builds a partner lead search over the last 1200 days up to now, with product, state and
        /// vertical left at 0 and no search text. It filters by a status label and a FinalStatus
        /// code list, and the three partner handlers below differ only in these two arguments.
        /// </summary>
        private async void LeadNavigationPartner(string Status, string StatusType)
        {
            LeadSearchDataSendPartner bstr = new LeadSearchDataSendPartner();
            bstr.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            bstr.productid = 0;
            bstr.stateid = 0;
            bstr.UserType = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
            bstr.VerticalID = 0;
            bstr.Status = Status;
            bstr.Leadtext = "";
            bstr.FinalStatus = StatusType;
            bstr.FromDate = DateTime.Now.AddDays(-1200);
            bstr.ToDate = DateTime.Now;
            await Navigation.PushAsync(new LeadSearchBindPartner(bstr));
        }

        /// <summary>
        /// "IN Process" pairs with FinalStatus "1", Open with "0", and Closed with the comma list
        /// "2,3,4", so a closed search covers three codes at once.
        /// </summary>
        private async void Inprocess(object sender, EventArgs e)
        {
            LeadNavigationPartner("IN Process", "1");
        }
        private async void Open(object sender, EventArgs e)
        {
            LeadNavigationPartner("Open", "0");

        }
        private async void Closed(object sender, EventArgs e)
        {
            LeadNavigationPartner("Closed", "2,3,4");
        }
        /// <summary>
        /// Employee counterpart of the partner search. It takes a numeric status and a FinalStatus
        /// string, uses the current user ID both as uid (string) and as EMPID (int), leaves
        /// PartnerID empty and searches the last 1200 days.
        /// </summary>
        private async void LeadNavigationEmployee(int Status, string StatusType)
        {
            LeadSearchDataSend bstr = new LeadSearchDataSend();
            bstr.uid = Application.Current.Properties["UserID"].ToString();
            bstr.productid = 0;
            bstr.VerticalID = 0;
            bstr.Status = Status;
            bstr.LeadNo = "";
            bstr.FinalStatus = StatusType;
            bstr.FromDate = DateTime.Now.AddDays(-1200);
            bstr.ToDate = DateTime.Now;
            bstr.PartnerID = "";
            bstr.EMPID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            await Navigation.PushAsync(new LeadSearchBind(bstr));
        }
        /// <summary>
        /// Status numbers depend on role. For role 22, Allocation sends 4, Execution sends 2 and
        /// Closed sends 3, all with FinalStatus "0". For other roles they send 2, 3 and 3, with
        /// Closed widened to "2,3,4". These pairs must stay in line with the role-22 button
        /// relabelling done in the loaders.
        /// </summary>
        private void AllocationEmployee(object sender, EventArgs e)
        {
            if (Application.Current.Properties["RoleID"].ToString() == "22") { LeadNavigationEmployee(4, "0"); }
            else LeadNavigationEmployee(2, "0");
        }
        /// <summary>
        /// Role 22 sends status 2 here, which other roles send from AllocationEmployee; other roles
        /// send 3.
        /// </summary>
        private void ExecutionEmployee(object sender, EventArgs e)
        {
            if (Application.Current.Properties["RoleID"].ToString() == "22") { LeadNavigationEmployee(2, "0"); }
            else LeadNavigationEmployee(3, "0");
        }
        /// <summary>
        /// Both roles send status 3, so for other roles this differs from ExecutionEmployee only by
        /// the wider FinalStatus list "2,3,4".
        /// </summary>
        private void ClosedEmployee(object sender, EventArgs e)
        {
            if (Application.Current.Properties["RoleID"].ToString() == "22") { LeadNavigationEmployee(3, "0"); }
            else LeadNavigationEmployee(3, "2,3,4");
        }

        /// <summary>
        /// Partner counterpart of the employee loader. It posts IDs and a fixed FinancialYear
        /// string, fills the three partner counters and binds one BusinessTrendDetails list to both
        /// chart series. It then cleans and binds the carousels in the same way as the employee
        /// loader.
        /// </summary>
        public async void DashBoardBind()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string api = "PartnerDashboard/PartnerHomeDashboard";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                DashBoardPostData bstr = new DashBoardPostData();
                // User type 3 sends the SubUserUserID and SubUserPID keys instead of the user's
                // own UserID and PartnerID, so those keys must be present for such users.
                if (UserTypeID == 3)
                {
                    bstr.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                    bstr.PartnerID = Convert.ToInt32(Application.Current.Properties["SubUserPID"].ToString());
                }
                else
                {
                    bstr.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    bstr.PartnerID = Convert.ToInt32(Application.Current.Properties["PartnerID"].ToString());
                }
                bstr.FinancialYear = "2018-2019";
                string jsondata = JsonConvert.SerializeObject(bstr);
                HttpContent content = new StringContent(jsondata, Encoding.UTF8, "application/json");
                HttpResponseMessage httpResponseMessages = await _Client.PostAsync(api, content);
                string res = httpResponseMessages.Content.ReadAsStringAsync().Result;
                placeobject1 = JsonConvert.DeserializeObject<DasBoardObject>(res);
                if (placeobject1.Status == "success")
                {
                    lblOpen.Text = placeobject1.LeadDetails.OpenLead.ToString();
                    lblInProcess.Text = placeobject1.LeadDetails.InProcessLead.ToString();
                    lblClosed.Text = placeobject1.LeadDetails.CloseLead.ToString();
                    // Both series share one list, so replacing BusinessTrendDetails updates both
                    // charts together.
                    series.ItemsSource = placeobject1.BusinessTrendDetails;
                    series1.ItemsSource = placeobject1.BusinessTrendDetails;
                    if (placeobject1.Status == "success")
                    {
                        foreach (var _Item in placeobject1.ChannelSpeakDetails)
                        {
                            _Item.Q_Text = System.Text.RegularExpressions.Regex.Replace(_Item.Q_Text, "<.*?>|&.*?;", string.Empty);
                            _Item.ANSWER = System.Text.RegularExpressions.Regex.Replace(_Item.ANSWER, "<.*?>|&.*?;", string.Empty);
                        }
                    }
                    CarouselConversion.ItemsSource = placeobject1.ChannelSpeakDetails;
                    CarouselCommunication.ItemsSource = placeobject1.CommunicationDetails;
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Opens the activity list from one month before now to two months after, whereas the
        /// notification path in OnAppearing limits it to today.
        /// </summary>
        private async void Activity_Tapper(object sender, EventArgs args)
        {
            ManageActivityRequest activityrequest = new ManageActivityRequest();
            activityrequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            activityrequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            activityrequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            await Navigation.PushAsync(new ManageActivityListGraph(activityrequest));
        }

        /// <summary>
        /// Uses the same window and stage 1 as the notification path, but sets no Title or
        /// expectedClosureDate and opens ManageOpportunityListGraph rather than OpportunityList.
        /// </summary>
        private async void Opportunity_Tapper(object sender, EventArgs args)
        {
            ManageActivityRequest request=new ManageActivityRequest();
            request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            request.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            request.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            request.opportunityStages = 1;
            await Navigation.PushAsync(new ManageOpportunityListGraph(request));

        }

    }
}
