/*
 * Loads attendees from a web endpoint into a checkbox list, lets the user search it, and keeps the
 * chosen attendees in the shared Utils.UpdatedVMLists collection, which persists after the page
 * closes. The constructor clears the search filter, starts BindList without awaiting it, and
 * labels the button from any earlier selections. BindList replaces objResponse, and both the
 * checkbox handler and Searchbind read it; Searchbind rebuilds the visible list from it on each
 * search. Add_Clicked sets Utils.Add_Attendees and closes the page, but only when something is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAttendeesList : ContentPage
    {
        /// <summary>
        /// Holds the last downloaded response; until BindList completes, it is the instance created
        /// here.
        /// </summary>
        AttendeesResponse objResponse = new AttendeesResponse();
        int filterType;
        /// <summary>
        /// Handed to the filter popup so the popup holds a reference to this page.
        /// </summary>
        AddAttendeesList context;
        public AddAttendeesList()
        {
            InitializeComponent();
            context = this;
            Utils.SearchFilterValue = "";
            // BindList is async void, so the constructor carries on before any data arrives, and
            // the label below reflects only selections made before this page opened.
            BindList();
            // For example, two attendees selected on an earlier visit give the label "Add(2)".
            if (Utils.UpdatedVMLists.Count > 0)
            {
                btnsave.Text = "Add(" + Utils.UpdatedVMLists.Count + ")";
            }
            else
            {
                btnsave.Text = "Add";
            }
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Attendees", "Prime CRM Attendees");
        }
        async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new AttendeesFilterPopup(context));
        }
        async void FilterMethod(AttendeesFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }

        void Handle_CheckChanged(object sender, EventArgs e)
        {
            var check = (Checkbox)sender;
            if (check.IsChecked)
            {
                // Reads AttendeeID and AttendeeTypeID from the row's binding context by
                // reflection. An attendee is identified by that pair, so the same ID under two
                // types counts as two attendees. The matching response record is copied into the
                // selection type.
                AdditionalAttendeesVMNewList vMAttendees = objResponse.AdditionalAttendee.Where(x => x.AttendeeID == Convert.ToInt32(check.BindingContext.GetType().GetProperty("AttendeeID").GetValue(check.BindingContext, null)) && x.AttendeeTypeID == Convert.ToInt32(check.BindingContext.GetType().GetProperty("AttendeeTypeID").GetValue(check.BindingContext, null))).Select(x => new AdditionalAttendeesVMNewList
                {
                    attendeeID = x.AttendeeID,
                    attendeeTypeId = x.AttendeeTypeID,
                    attendeeName = x.AttendeeName,
                    attendeeType = x.AttendeeType,
                    emailID = x.EmailID,
                    phone = x.Phone,
                    Is_Checked = x.Is_Checked
                }).FirstOrDefault();
                var attendees = Utils.UpdatedVMLists.Count(x => x.attendeeID == vMAttendees.attendeeID && x.attendeeTypeId == vMAttendees.attendeeTypeId);
                // Adds the attendee only if the pair is not already selected, so repeated checked
                // events for one row leave a single entry.
                if (attendees == 0)
                {
                    vMAttendees.Is_Checked = true;
                    Utils.UpdatedVMLists.Add(vMAttendees);
                }
            }
            else
            {
                // Unchecking removes the first selection with the same ID and type pair.
                var vMAttendees = Utils.UpdatedVMLists.FirstOrDefault(x => x.attendeeID == Convert.ToInt32(check.BindingContext.GetType().GetProperty("AttendeeID").GetValue(check.BindingContext, null)) && x.attendeeTypeId == Convert.ToInt32(check.BindingContext.GetType().GetProperty("AttendeeTypeID").GetValue(check.BindingContext, null)));
                Utils.UpdatedVMLists.Remove(vMAttendees);
            }
            if (Utils.UpdatedVMLists.Count > 0)
            {
                btnsave.Text = "Add(" + Utils.UpdatedVMLists.Count + ")";
            }
            else
            {
                btnsave.Text = "Add";
            }
            // Set on every change, whether the box was checked or unchecked.
            Utils.Add_Attendees = "ADD";
        }

        async void Add_Clicked(object sender, System.EventArgs e)
        {
            // With no selection, only a toast is shown and the page stays open.
            if (Utils.UpdatedVMLists.Count > 0)
            {
                Utils.Add_Attendees = "ADD";
                await Navigation.PopAsync();
            }
            else
            {
                XFToast.ShortMessage(QuadaRo.viewModel.AlertStrings.Alert_please_select);
            }
        }

        public async void SearchReasultBind(string search)
        {
            Searchbind(search);
        }

        public async void BindList()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var cycletask = await GlobalVariables.Client().GetAsync(GlobalAPIURL.ADD_ATTENDEES);
                // After the await for the response, the body is read by blocking on .Result.
                var getresponse = cycletask.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<AttendeesResponse>(getresponse);
                // Compares the status to the success string without regard to case; any other
                // status clears the list and shows the no-record panel.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    var attendeeList = objResponse.AdditionalAttendee.Select(x => new Attendees
                    {
                        AttendeeID = x.AttendeeID,
                        AttendeeName = x.AttendeeName,
                        AttendeeType = x.AttendeeType,
                        AttendeeTypeID = x.AttendeeTypeID,
                        EmailID = x.EmailID,
                        Phone = x.Phone,
                        Is_Checked = x.Is_Checked
                    }).ToList();
                    // Marks rows that are already in the shared selection, so checks survive
                    // leaving and reopening the page.
                    if (Utils.UpdatedVMLists != null)
                    {
                        foreach (var attendee in Utils.UpdatedVMLists)
                        {
                            var selAttendees = attendeeList.FirstOrDefault(x => x.AttendeeID == attendee.attendeeID && x.AttendeeTypeID == attendee.attendeeTypeId);
                            if (selAttendees != null)
                            {
                                selAttendees.Is_Checked = true;
                            }
                        }
                    }
                    lv_attendees.ItemsSource = attendeeList;
                    st_norecord.IsVisible = false;
                }
                else
                {
                    lv_attendees.ItemsSource = null;
                    st_norecord.IsVisible = true;
                    XFToast.ShortMessage("No Record found");
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(message);
            }
        }

        void Searchbind(string search)
        {
            // Each search starts again from the full response rather than the current filtered
            // rows. A null name, type or phone becomes "NA" so that the ToUpper calls below cannot
            // fail on null.
            var objResponse1 = objResponse.AdditionalAttendee.Select(x => new Attendees
            {
                AttendeeID = x.AttendeeID,
                AttendeeName = x.AttendeeName != null ? x.AttendeeName : "NA",
                AttendeeType = x.AttendeeType != null ? x.AttendeeType : "NA",
                AttendeeTypeID = x.AttendeeTypeID,
                EmailID = x.EmailID,
                Phone = x.Phone != null ? x.Phone : "NA",
                Is_Checked = x.Is_Checked
            }).ToList();
            // A blank or whitespace-only search shows every attendee.
            if (!string.IsNullOrWhiteSpace(search))
            {
                // Name matches on a substring, while type and phone must match the whole value,
                // all ignoring case. For example, "ann" matches the name "Joanna", but "555" does
                // not match the phone "5551234".
                objResponse1 = objResponse1.Where(x => (x.AttendeeName.ToUpper().Contains(search.ToUpper()) || x.AttendeeType.ToUpper() == search.ToUpper() || x.Phone.ToUpper() == search.ToUpper())).Select(x => new Attendees
                {
                    AttendeeID = x.AttendeeID,
                    AttendeeName = x.AttendeeName,
                    AttendeeType = x.AttendeeType,
                    AttendeeTypeID = x.AttendeeTypeID,
                    EmailID = x.EmailID,
                    Phone = x.Phone,
                    Is_Checked = x.Is_Checked
                }).ToList();
            }

            // The copies take Is_Checked from the response, so current selections are applied
            // again here.
            if (Utils.UpdatedVMLists != null)
            {
                foreach (var attendee in Utils.UpdatedVMLists)
                {
                    var selAttendees = objResponse1.FirstOrDefault(x => x.AttendeeID == attendee.attendeeID && x.AttendeeTypeID == attendee.attendeeTypeId);
                    if (selAttendees != null)
                    {
                        selAttendees.Is_Checked = true;
                    }
                }
            }
            // An empty result clears the list, shows the no-record panel and raises a toast.
            if (objResponse1.Count > 0)
            {
                lv_attendees.ItemsSource = objResponse1;
                st_norecord.IsVisible = false;
            }
            else
            {
                lv_attendees.ItemsSource = null;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No record found in your search.");
            }
        }
    }
}
