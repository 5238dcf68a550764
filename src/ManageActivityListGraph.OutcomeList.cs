/*
 * Shows the open or scheduled activities from the loaded account details in the outcome list,
 * optionally narrowed by filters, newest activity number first. When rows match, the tab title
 * shows their count; when none match, the list is cleared, the empty-state panel is shown and a
 * toast appears.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace QuadaRo
{
    public partial class ManageActivityListGraph : ContentPage
    {
        private void BindOutComeListData()
        {

            IList list;

            // An empty string means that filter is unset, so any non-empty filter takes the
            // filtered branch.
            if (SearchbyName != "" || CustomerType != "" || ActivityType != "")
            {
                // Each unset filter passes every row. ActivityType is compared against
                // ActivityStatus. The search text matches when it is a case-insensitive substring
                // of activityType, ActivityStatus, PRName or PRorganisationName, so "acme" matches
                // an organisation named "Acme Ltd". Only Open or Scheduled rows are kept in either
                // branch.
                list = objResponse.AccountDetails.Where(x =>
                      (CustomerType == "" || x.category == CustomerType) &&
                      (ActivityType == "" || x.ActivityStatus == ActivityType) &&
                       (SearchbyName == "" || x.activityType.ToUpper().Contains(SearchbyName.ToUpper()) ||
                       SearchbyName == "" || x.ActivityStatus.ToUpper().Contains(SearchbyName.ToUpper()) ||
                       SearchbyName == "" || x.PRName.ToUpper().Contains(SearchbyName.ToUpper()) ||
                       SearchbyName == "" || x.PRorganisationName.ToUpper().Contains(SearchbyName.ToUpper())) &&
                       (x.ActivityStatus == "Open" || x.ActivityStatus == "Scheduled")).
                        Select(g => new { g.activityID, g.activityNo, g.category, g.PRorganisationName, g.PRName, g.activityType, g.subActivityType, g.startDate, g.endDate, g.ActivityStatus, g.status, IsOpenVisible = g.status == "0" ? "true" : "false", IsCloseVisible = g.status == "0" ? "false" : "true" }).OrderByDescending(x => x.activityNo).ToList();
            }
            else
            {
                // Projects to anonymous objects, so the list binding works by property name;
                // status "0" shows the create icon and hides the cross.
                list = objResponse.AccountDetails.Where(x =>(x.ActivityStatus == "Open" || x.ActivityStatus == "Scheduled")).Select(g => new { g.activityID, g.activityNo, g.category, g.PRorganisationName, g.PRName, g.activityType, g.subActivityType, g.startDate, g.endDate, g.ActivityStatus, g.status, IsOpenVisible = g.status == "0" ? "true" : "false", IsCloseVisible = g.status == "0" ? "false" : "true" }).OrderByDescending(x => x.activityNo).ToList();
            }


            if (list.Count > 0)
            {
                // With three matching rows, the title reads as the outcome label followed by "
                // (3)".
                Tab_List.Title = Strings.Activity_Ouctcome + " (" + list.Count + ")";
                lvManageActivityType.ItemsSource = list;
                st_norecord.IsVisible = false;
            }
            else
            {
                Tab_List.Title = Strings.Activity_Ouctcome;
                // Clearing the source keeps rows from an earlier search from staying on screen.
                lvManageActivityType.ItemsSource = null;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No Record found");
            }

        }
    }
}
