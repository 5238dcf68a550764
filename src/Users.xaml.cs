/*
 * Builds a master-detail menu page whose list selections open other pages, gated by per-module
 * access flags kept in Application.Current.Properties. The constructor first derives those flags
 * from "UserTypeID" and the comma-separated "ModuleAssign" value, then loads the XAML and
 * subscribes to the master list's ItemSelected event. The handler dispatches on the selected
 * item's Id: most ids push a new page onto the NavigationPage held in App.Current.MainPage, id 8
 * clears session keys and swaps in the Login page, and any other id builds the detail page from
 * the item's TargetType. Each branch clears the list selection so the same item can be chosen
 * again.
 */
using QuadaRo.viewModel;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Users : MasterDetailPage
    {
        /// <summary>
        /// The flags are written before the XAML loads, and MasterPage is read only after
        /// InitializeComponent has run. "UserTypeID" and "ModuleAssign" must already be in
        /// Properties, because the dictionary indexer throws KeyNotFoundException for a missing
        /// key.
        /// </summary>
        public Users()
        {
            SubUserAccess();
            // Hides the bar that an enclosing NavigationPage would show for this page, so only the
            // master-detail layout is visible.
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
        }

        /// <summary>
        /// Each id branch ends with a return, so exactly one action runs per selection, and the
        /// final block handles ids 9 and up as well as negative ones. Being async void, an
        /// exception from an awaited push is not returned to the caller of this handler.
        /// </summary>
        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
         
            var item = e.SelectedItem as UsersMenuItem;
            // Setting SelectedItem to null in the branches below raises ItemSelected again with a
            // null item, and this check ends that second call.
            if (item == null)
                return;
            // Pushes a fresh Users page, whose constructor runs SubUserAccess again and so
            // recomputes every flag from the current Properties.
            if (item.Id == 0)
            {
                this.IsPresented = false;
                MasterPage.ListView.SelectedItem = null;
                await ((NavigationPage)App.Current.MainPage).PushAsync(new Users());
                return;
            }

            if (item.Id == 1)
            {
                // The flags hold the ints 0 or 1, so they are compared through ToString against
                // "0". subPrimeCRM is 1 only when UserTypeID is 5, and ModuleAssign has no effect
                // on it.
                if (Application.Current.Properties["subPrimeCRM"].ToString() != "0")
                {
                    if (Application.Current.MainPage is NavigationPage)
                    {
                        this.IsPresented = false;
                    }
                    MasterPage.ListView.SelectedItem = null;
                    await ((NavigationPage)App.Current.MainPage).PushAsync(new PrimeCRM());
                }
                else
                {
                    QuadaRo.Helpers.XFToast.ShortMessage("Permission not Allowed.");
                }
                return;

            }
            if (item.Id == 2)
            {
                // A ModuleAssign of "0" leaves the user unrestricted, so the else branch opens the
                // page without checking the flag. Otherwise subLead decides: for "1,6" it is 1 and
                // LeadDashBoard opens, while for "1,4" it stays 0 and the toast is shown.
                if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
                {
                    if (Application.Current.Properties["subLead"].ToString() != "0")
                    {
                        if (Application.Current.MainPage is NavigationPage)
                        {
                            this.IsPresented = false;
                        }
                        MasterPage.ListView.SelectedItem = null;
                        await ((NavigationPage)App.Current.MainPage).PushAsync(new LeadDashBoard());
                    }
                    else
                    {
                        QuadaRo.Helpers.XFToast.ShortMessage("Permission not Allowed.");
                    }

                }
                else
                {
                    if (Application.Current.MainPage is NavigationPage)
                    {
                        this.IsPresented = false;
                    }
                    MasterPage.ListView.SelectedItem = null;
                    await ((NavigationPage)App.Current.MainPage).PushAsync(new LeadDashBoard());
                }
                return;

            }
            if (item.Id == 3)
            {
                // Same gate as the lead entry, but the flag is subMarcom, which module number 1
                // sets.
                if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
                {
                    if (Application.Current.Properties["subMarcom"].ToString() != "0")
                    {
                        if (Application.Current.MainPage is NavigationPage)
                        {
                            this.IsPresented = false;
                        }
                        MasterPage.ListView.SelectedItem = null;
                        await ((NavigationPage)App.Current.MainPage).PushAsync(new SearchMarcom());
                    }
                    else
                    {
                        QuadaRo.Helpers.XFToast.ShortMessage("Permission not Allowed.");
                    }
                }
                else
                {
                    if (Application.Current.MainPage is NavigationPage)
                    {
                        this.IsPresented = false;
                    }
                    MasterPage.ListView.SelectedItem = null;
                    await ((NavigationPage)App.Current.MainPage).PushAsync(new SearchMarcom());
                }
                return;
            }
            if (item.Id == 4)
            {
                // The scheme search starts from the last six months up to now, with Product 0 and
                // an empty Subject.
                SchemeFilterObject sf = new SchemeFilterObject();
                sf.FromDate = System.DateTime.Now.AddMonths(-6);
                sf.ToDate = System.DateTime.Now;
                sf.Product = 0;
                sf.Subject = "";
                this.IsPresented = false;
                MasterPage.ListView.SelectedItem = null;
                // Pushes through this page's own Navigation rather than the main NavigationPage,
                // and closes the master pane without the NavigationPage check the other branches
                // use.
                await this.Navigation.PushAsync(new SchemeAdmin(sf));
                return;

            }
            if (item.Id == 5)
            {
                if (Application.Current.MainPage is NavigationPage)
                {
                    this.IsPresented = false;
                }
                MasterPage.ListView.SelectedItem = null;
                await ((NavigationPage)App.Current.MainPage).PushAsync(new ChannelSpeak());
                return;

            }
            if (item.Id == 6)
            {
                // Module number 4 in ModuleAssign sets subEvents. When ModuleAssign is "0", the
                // else branch builds the same request with no flag check.
                if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
                {
                    if (Application.Current.Properties["subEvents"].ToString() != "0")
                    {
                        // The event query spans the last 365 days. For UserTypeID 3 the user id
                        // comes from "SubUserUserID", and for every other type it comes from
                        // "UserID". Convert.ToInt32 throws FormatException if the stored text is
                        // not a number.
                        EventPostData edata = new EventPostData();
                        edata.FromDate = System.DateTime.Now.AddDays(-365);
                        edata.ToDate = System.DateTime.Now;
                        if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                        {
                            edata.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                        }
                        else
                        {
                            edata.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                        }
                        edata.ActivityNo = "";
                        this.IsPresented = false;
                        MasterPage.ListView.SelectedItem = null;
                        // User types 2 and 3 get the partner view with Status 4, and all other
                        // types get the employee view with Status -1.
                        if (Application.Current.Properties["UserTypeID"].ToString() == "2" || Application.Current.Properties["UserTypeID"].ToString() == "3")
                        {
                            edata.Status = 4;
                            await ((NavigationPage)App.Current.MainPage).PushAsync(new EventViewForPartner(edata));
                        }
                        else
                        {
                            edata.Status = -1;
                            await ((NavigationPage)App.Current.MainPage).PushAsync(new EventViewForEmployee(edata));
                        }

                    }
                    else
                    {
                        QuadaRo.Helpers.XFToast.ShortMessage("Permission not Allowed.");
                    }
                }
                else
                {
                    // Same request construction and view choice as the permitted branch above,
                    // used when no module list is assigned.
                    EventPostData edata = new EventPostData();
                    edata.FromDate = System.DateTime.Now.AddDays(-365);
                    edata.ToDate = System.DateTime.Now;
                    if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                    {
                        edata.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());
                    }
                    else
                    {
                        edata.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    }
                    edata.ActivityNo = "";
                    this.IsPresented = false;
                    MasterPage.ListView.SelectedItem = null;
                    if (Application.Current.Properties["UserTypeID"].ToString() == "2" || Application.Current.Properties["UserTypeID"].ToString() == "3")
                    {
                        edata.Status = 4;
                        await ((NavigationPage)App.Current.MainPage).PushAsync(new EventViewForPartner(edata));
                    }
                    else
                    {
                        edata.Status = -1;
                        await ((NavigationPage)App.Current.MainPage).PushAsync(new EventViewForEmployee(edata));
                    }

                }
                return;

            }
            if (item.Id == 7)
            {
                if (Application.Current.MainPage is NavigationPage)
                {
                    this.IsPresented = false;
                }
                MasterPage.ListView.SelectedItem = null;
                await ((NavigationPage)App.Current.MainPage).PushAsync(new NotificationShow());
                return;

            }
            if (item.Id == 8)
            {
                if (Application.Current.MainPage is NavigationPage)
                {
                    this.IsPresented = false;
                }
                MasterPage.ListView.SelectedItem = null;
                // Removes the identity keys only when they exist, so a partly filled session logs
                // out without error. "password" and "loginname" are blanked rather than removed,
                // so those keys stay present afterwards.
                if (Application.Current.Properties.ContainsKey("UserID"))
                {
                    Application.Current.Properties.Remove("UserID");
                }

                if (Application.Current.Properties.ContainsKey("UserTypeID"))
                {
                    Application.Current.Properties.Remove("UserTypeID");
                }

                if (Application.Current.Properties.ContainsKey("PartnerID"))
                {
                    Application.Current.Properties.Remove("PartnerID");
                }
                if (Application.Current.Properties.ContainsKey("password"))
                {
                    Application.Current.Properties["password"] = "";
                }
                if (Application.Current.Properties.ContainsKey("LID"))
                {
                    Application.Current.Properties.Remove("LID");
                }
                if (Application.Current.Properties.ContainsKey("RoleID"))
                {
                    Application.Current.Properties.Remove("RoleID");
                }
                if (Application.Current.Properties.ContainsKey("loginname"))
                {
                    Application.Current.Properties["loginname"] = "";
                }
                if (Application.Current.Properties.ContainsKey("Notification"))
                {
                    Application.Current.Properties.Remove("Notification");
                }

                if (Application.Current.Properties.ContainsKey("EmailID"))
                {
                    Application.Current.Properties.Remove("EmailID");
                }
                if (Application.Current.Properties.ContainsKey("Phone"))
                {
                    Application.Current.Properties.Remove("Phone");
                }
                if (Application.Current.Properties.ContainsKey("UserName"))
                {
                    Application.Current.Properties.Remove("UserName");
                }
                // Replacing MainPage discards the whole navigation stack instead of pushing, so
                // Back cannot return to this menu.
                Application.Current.MainPage = new Login();
                return;

            }

            {
                // TargetType must be a Page type with a public parameterless constructor,
                // otherwise Activator.CreateInstance or the cast throws. The new page becomes the
                // detail, wrapped in its own NavigationPage, instead of being pushed.
                var page = (Page)Activator.CreateInstance(item.TargetType);
                page.Title = item.Title;

                Detail = new NavigationPage(page);
                IsPresented = false;
                MasterPage.ListView.SelectedItem = null;
            }
        }

        /// <summary>
        /// Resets every flag to 0 and then raises the ones that match the user type or an assigned
        /// module number, so flags left over from an earlier call never carry over. For example,
        /// ModuleAssign "1,4,8" sets subMarcom, subEvents and subPriceList to 1 and leaves the rest
        /// at 0.
        /// </summary>
        private void SubUserAccess()
        {
            Application.Current.Properties["subMarcom"] = 0;
            Application.Current.Properties["subCommunication"] = 0;
            Application.Current.Properties["subBusinessTrend"] = 0;
            Application.Current.Properties["subBusinessTrend"] = 0;
            Application.Current.Properties["subEvents"] =0;
            Application.Current.Properties["subClaim"] =0;
            Application.Current.Properties["subLead"] = 0;
            Application.Current.Properties["subPriceList"] =0;
            Application.Current.Properties["subReseller"] = 0;
            Application.Current.Properties["subPrimeCRM"] = 0;
            // User type 5 is the only case that turns on subPrimeCRM, and it does so regardless of
            // ModuleAssign.
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString())==5)
            {
                Application.Current.Properties["subPrimeCRM"] = 1;
            }

            // "0" means no module list, so every module flag stays 0. The menu handler does not
            // read these flags when ModuleAssign is "0".
            if (Application.Current.Properties["ModuleAssign"].ToString() != "0")
            {

                // Each comma-separated entry is parsed separately, and surrounding spaces such as
                // " 4" still parse. An empty entry, as in "1,,4", makes Convert.ToInt32 throw
                // FormatException.
                string[] moduleAssign = Convert.ToString(Application.Current.Properties["ModuleAssign"]).Split(',');
                for (int i = 0; i < moduleAssign.Length; i++)
                {
                    // Numbers outside 1 to 8 match none of the checks and are ignored, and a
                    // repeated number just sets the same flag to 1 again.
                    if (Convert.ToInt32(moduleAssign[i]) == 1)
                    {
                        Application.Current.Properties["subMarcom"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 2)
                    {
                        Application.Current.Properties["subCommunication"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 3)
                    {
                        Application.Current.Properties["subBusinessTrend"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 4)
                    {
                        Application.Current.Properties["subEvents"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 5)
                    {
                        Application.Current.Properties["subClaim"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 6)
                    {
                        Application.Current.Properties["subLead"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 7)
                    {
                        Application.Current.Properties["subReseller"] = 1;
                    }
                    if (Convert.ToInt32(moduleAssign[i]) == 8)
                    {
                        Application.Current.Properties["subPriceList"] = 1;
                    }
                }
            }
        }
    }
}
