/*
 * Shows the signed-in user's notifications and opens the page each one refers to. The constructor
 * starts NotificationData, which posts the user's ID and binds the returned list to
 * LVOldNotification. Itemselected first reports the tapped notification as read and, if the server
 * answers "success", uses its NotificationCategoryID to push a page or a popup. ItemselectedNewer
 * does the same kind of routing with no server call. Both request paths share one HttpClient,
 * whose base address and headers are set by whichever path configures it first.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationShow : ContentPage
	{
        NotificationShow context;
        /// <summary>
        /// One client for both requests. Itemselected adds its headers only when BaseAddress is
        /// still null, so after NotificationData has run the AuthToken and Accept headers are not
        /// added a second time.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the last list response. Itemselected declares a local with the same name, so its
        /// read response never replaces this list.
        /// </summary>
        NotificationObject placeobject = new NotificationObject();

        public NotificationShow()
		{
			InitializeComponent();
            context = this;

            // NotificationData is async void, so it runs only until its first await and then
            // returns. The title below is set while the request is still pending.
            NotificationData();
            // The count in the title comes from the "Notification" application property, not from
            // the list that is loaded. For example, "5" gives "Notification (5)".
            Title = "Notification ("+ Application.Current.Properties["Notification"].ToString()+")";

            

        }

        /// <summary>
        /// Runs each time the page becomes visible. It only passes a screen name and a class name
        /// to GlobalVariables.FirebaseScreenTrack.
        /// </summary>
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Notification", "Notification List");
        }

        /// <summary>
        /// Loads the user's notifications into the list. Any exception is caught, the indicator
        /// is hidden and the exception message is shown as a short toast.
        /// </summary>
        public async void NotificationData()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string uri = "Authentication/UserNotification";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                SendDataForSearch sendDataForSearch = new SendDataForSearch();
                // UserTypeID 3 uses SubUserUserID instead of UserID. For example, UserTypeID "3"
                // with SubUserUserID "57" sends UserID 57. A non-numeric property makes
                // Convert.ToInt32 throw, and the catch below shows that error as a toast.
                if(Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    sendDataForSearch.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                }
                else
                {
                    sendDataForSearch.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
               
                HttpContent theContent = new StringContent(JsonConvert.SerializeObject(sendDataForSearch), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(uri, theContent);

                // The body is read whatever the HTTP status code is, so an error page also reaches
                // the deserializer. A body that deserializes to null makes the Status check throw,
                // and that error ends in the catch below.
                var result = response.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<NotificationObject>(result);
                // The match is exact and case-sensitive. Any other value, including "Success",
                // shows the server's Message and leaves the previous list in place.
                if(placeobject.Status == "success")
                {
                    LVOldNotification.ItemsSource = placeobject.Result;
                }
                else
                {
                    XFToast.ShortMessage(placeobject.Message);
                }
                


                indicator.IsRunning = false;
                indicator.IsVisible = false;

            }
            catch (Exception ie)
            {

                var abb = ie.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(abb);
              
            }
        }
        public async void Itemselected(object sender, SelectedItemChangedEventArgs e)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            // The selected item is cast directly to NewerNotification, so the list must be bound
            // to items of that type.
            NewerNotification DataObject = (NewerNotification)e.SelectedItem;
            // The category is read before the network call. It alone picks the destination further
            // down.
            int NotificationCategoryID = DataObject.NotificationCategoryID;
            string uri = "Authentication/UserReadNotification";
            // The client is configured here only when NotificationData has not already done so.
            // This keeps the default headers from being duplicated.
            if (_Client.BaseAddress == null)
            {
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
            }
            SendDataForReadNotification sendParameters = new SendDataForReadNotification();
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                sendParameters.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
            }
            else
            {
                sendParameters.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            }
            // The server is told which notification was opened, by its NotificationID, together
            // with the same user ID rule as the list request.
            sendParameters.NotificationID = DataObject.NotificationID;
            HttpContent theContent = new StringContent(JsonConvert.SerializeObject(sendParameters), Encoding.UTF8, "application/json");
            NotificationReadObject placeobject = new NotificationReadObject();
            try
            {
                HttpResponseMessage response = await _Client.PostAsync(uri, theContent);

                var result = response.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<NotificationReadObject>(result);
                // Json.NET returns null for an empty body. Throwing here sends that case through
                // the same catch, which shows "Empty response." instead of failing later on
                // placeobject.Status.
                if (placeobject == null)
                {
                    throw new JsonException("Empty response.");
                }
            }
            catch (Exception ie)
            {
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(ie.Message);
                // On any failure in the read call, no navigation happens and the page stays as it
                // was.
                return;
            }
            // Navigation happens only after the server confirms the read with "success".
            if(placeobject.Status == "success")
            {
                if (NotificationCategoryID == 1)
                {
                    
                        // When ModuleAssign is "0", the lead dashboard opens directly. Otherwise
                        // it opens only if subLead is not "0"; if subLead is "0", a toast is shown
                        // instead.
                        if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
                        {
                            if (Application.Current.Properties["subLead"].ToString() != "0")
                            {
                                await Navigation.PushAsync(new LeadDashBoard());
                            }
                            else
                            {
                                XFToast.ShortMessage("Permission not Allowed.");
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new LeadDashBoard());
                        }

                    
                }
                else if (NotificationCategoryID == 2)
                {
                    EventPostData placeObject = new EventPostData();
                    // Events are requested for a window of the last 365 days up to now.
                    placeObject.FromDate = DateTime.Now.AddDays(-365);
                    placeObject.ToDate = DateTime.Now;
                    if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                    {
                        placeObject.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                    }
                    else
                    {
                        placeObject.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    }
                    placeObject.ActivityNo = "";
                    // User types "2" and "3" get the partner event view with Status 4. Every other
                    // type gets the employee view with Status 0.
                    if (Application.Current.Properties["UserTypeID"].ToString() == "2" || Application.Current.Properties["UserTypeID"].ToString() == "3")
                    {
                        placeObject.Status = 4;
                        // This push goes through Application.Current.MainPage rather than this
                        // page's Navigation, so MainPage must be a NavigationPage. If it is not,
                        // the as cast yields null and the call throws.
                        await (Application.Current.MainPage as NavigationPage).PushAsync(new EventViewForPartner(placeObject));
                    }
                    else
                    {
                        placeObject.Status = 0;
                        await (Application.Current.MainPage as NavigationPage).PushAsync(new EventViewForEmployee(placeObject));
                    }
                   
                }
                else if (NotificationCategoryID == 3)
                {
                    await Navigation.PushAsync(new MarcomDashBoardAdmin(""));
                    
                }
                else if (NotificationCategoryID == 4)
                {
                    await Navigation.PushAsync(new ChannelSpeak());
                }
                else if(NotificationCategoryID == 6)
                {
                    // Unlike the other branches, this one always sends the UserID property as a
                    // string, even for UserTypeID 3. The fileType is "ALL" and the date window is
                    // the last 365 days.
                    string UserID = "";
                    UserID = Application.Current.Properties["UserID"].ToString();
                    PriceListViewSendParameter _param = new PriceListViewSendParameter();
                    _param.fromdate = DateTime.Now.AddDays(-365);
                    _param.todate = DateTime.Now;
                    _param.UserID = UserID;
                    _param.fileType = "ALL";
                    _param.subject = "";
                    _param.projectId = "";
                    await Navigation.PushAsync(new PriceListViewAdmin(_param));
                }
                else if(NotificationCategoryID == 7)
                {
                    // Reference_ID from the notification is passed to LeadHistory.
                    await Navigation.PushAsync(new LeadHistory(DataObject.Reference_ID));
                }
                else if(NotificationCategoryID == 8)
                {
                    await Navigation.PushAsync(new NotificationView(DataObject.NotificationID));
                }
                else if(NotificationCategoryID == 9)
                {
                    // Categories 9 and 11 pass their own number to NotificationPopup. Categories
                    // 10, 12, 13 and 14 pass 0. Each popup is shown with animation on.
                    await Navigation.PushPopupAsync(new NotificationPopup(DataObject.NotificationText, DataObject.NotificationMessage, 9, DataObject.NotificationDate), true);
                }
                else if (NotificationCategoryID == 11)
                {
                    await Navigation.PushPopupAsync(new NotificationPopup(DataObject.NotificationText, DataObject.NotificationMessage, 11, DataObject.NotificationDate), true);
                }
                else if (NotificationCategoryID == 10 || NotificationCategoryID == 12 || NotificationCategoryID == 13 || NotificationCategoryID == 14)
                {
                    await Navigation.PushPopupAsync(new NotificationPopup(DataObject.NotificationText, DataObject.NotificationMessage, 0, DataObject.NotificationDate), true);
                }
                else
                {
                    // Any category not matched above, such as 0 or 5, opens SchemeAdmin. It uses
                    // the last 365 days, Product 0 and an empty subject.
                    SchemeFilterObject sendData = new SchemeFilterObject();
                    sendData.FromDate = DateTime.Now.AddDays(-365);
                    sendData.ToDate = DateTime.Now;
                    sendData.Product = 0;
                    sendData.Subject = "";
                    await Navigation.PushAsync(new SchemeAdmin(sendData));
                }
            }
            else
            {
                XFToast.ShortMessage(placeobject.Message);

            }

            // The indicator is hidden on normal completion or a failed call; an exception during
            // the navigation leaves it running.
            indicator.IsRunning = false;
            indicator.IsVisible = false;

        }

        /// <summary>
        /// Routes a tapped notification without telling the server it was read. The user ID always
        /// comes from UserID, even for UserTypeID 3, and category 1 opens the lead dashboard with
        /// no ModuleAssign check.
        /// </summary>
        public async void ItemselectedNewer(object sender, SelectedItemChangedEventArgs e)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            NewerNotification DataObject = (NewerNotification)e.SelectedItem;
            int NotificationCategoryID = DataObject.NotificationCategoryID;
            
            if (NotificationCategoryID == 1)
            {
                await Navigation.PushAsync(new LeadDashBoard());
            }
            else if (NotificationCategoryID == 2)
            {
                EventPostData placeObject = new EventPostData();
                placeObject.FromDate = DateTime.Now.AddDays(-365);
                placeObject.ToDate = DateTime.Now;
                placeObject.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                placeObject.ActivityNo = "";
                // Only UserTypeID "2" gets the partner event view here. Type "3" falls to the
                // employee view.
                if (Application.Current.Properties["UserTypeID"].ToString() == "2")
                {
                    placeObject.Status = 4;
                    await (Application.Current.MainPage as NavigationPage).PushAsync(new EventViewForPartner(placeObject));
                }
                else
                {
                    placeObject.Status = 0;
                    await (Application.Current.MainPage as NavigationPage).PushAsync(new EventViewForEmployee(placeObject));
                }

            }
            else if (NotificationCategoryID == 3)
            {
                await Navigation.PushAsync(new MarcomDashBoardAdmin(""));

            }
            else if (NotificationCategoryID == 4)
            {
                await Navigation.PushAsync(new ChannelSpeak());
            }
            else if (NotificationCategoryID == 7)
            {
                await Navigation.PushAsync(new LeadHistory(DataObject.Reference_ID));
            }
            else if (NotificationCategoryID == 8)
            {

                await Navigation.PushAsync(new NotificationView(DataObject.NotificationID));
            }
            else if(NotificationCategoryID == 6)
            {
                string UserID = "";
                UserID = Application.Current.Properties["UserID"].ToString();
                PriceListViewSendParameter _param = new PriceListViewSendParameter();
                _param.fromdate = DateTime.Now.AddDays(-365);
                _param.todate = DateTime.Now;
                _param.UserID = UserID;
                _param.fileType = "ALL";
                _param.subject = "";
                _param.projectId = "";
                await Navigation.PushAsync(new PriceListViewAdmin(_param));
            }
            else
            {
                SchemeFilterObject sendData = new SchemeFilterObject();
                sendData.FromDate = DateTime.Now.AddDays(-365);
                sendData.ToDate = DateTime.Now;
                sendData.Product = 0;
                sendData.Subject = "";
                await Navigation.PushAsync(new SchemeAdmin(sendData));
            }

            // The indicator is hidden only after the pushed page's task finishes. An exception
            // during navigation leaves it showing.
            indicator.IsRunning = false;
            indicator.IsVisible = false;

        }

    }

}
