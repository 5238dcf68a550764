/*
 * Collects a new contact for the organisation passed to the page, checks the entries, and posts
 * them as JSON to the add-contact endpoint. The constructor stores the organisation and chains the
 * entries' Completed events so the keyboard return key moves through the form. Save_Clicked runs
 * IsValid and, only if every check passes, Submit. Submit shows a loader popup while the request
 * runs. On a success status it toasts the server message, sets Utils.Add_Contact to "ADD" and pops
 * the page; any other status or exception only toasts a generic error.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.Connectivity;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddContact : ContentPage
    {
        /// <summary>
        /// The organisation passed to the page; its Name is shown in lab_OName and its Id is copied
        /// to organationId.
        /// </summary>
        ContactData data;
        /// <summary>
        /// Sent as AccountId so the new contact is linked to this organisation.
        /// </summary>
        int organationId;
        object contactData;
        public AddContact(ContactData mdata)
        {
            InitializeComponent();
            data = mdata;
            lab_OName.Text = data.Name;
            organationId = data.Id;
            // Runs after InitializeComponent because the entries it wires up are only created
            // there.
            keyFocus();
        }

        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Add Contact", "Prime CRM Add Contact");
        }
        public async void Submit()
        {
            // Records whether the loader popup is on the stack, so the catch block pops it only
            // when it is still showing.
            bool loaderShown = false;
            try
            {
                await Navigation.PushPopupAsync(new CustomLoaderPopup());
                loaderShown = true;
                ManageContactRequest data = new ManageContactRequest();


                // A missing "UserID" property or a non-numeric value throws here and lands in the
                // catch block with the generic error toast.
                data.userID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

                data.contactName = edt_ContactName.Text;
                data.designation = edt_Designation.Text;
                data.department = edt_Department.Text;
                data.emailId = edt_emailid.Text;
                data.contactNo = edt_mobileno.Text;

                data.createdBy = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

                data.ContactId = 0;
                data.AccountId = organationId;
                data.organisationName = lab_OName.Text;
                // The primary checkbox picks the type code: checked sends "P", unchecked sends
                // "S".
                if (chk_primary.IsChecked)
                {
                    data.ContectType = "P";
                }
                else
                {
                    data.ContectType = "S";
                }
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ADD_CONTACT, httpContent);
                var result = response.Content.ReadAsStringAsync().Result;
                CommonResonse objResponse = new CommonResonse();
                objResponse = JsonConvert.DeserializeObject<CommonResonse>(result);
                // The loader is closed before the status is read, and the flag is cleared so the
                // catch block does not pop a second time.
                await Navigation.PopPopupAsync();
                loaderShown = false;
                // Both sides are upper-cased, so "Success" and "SUCCESS" match alike; a null
                // Status throws into the catch block.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    XFToast.ShortMessage(objResponse.Message);
                    Utils.Add_Contact = "ADD";
                    await Navigation.PopAsync();
                }
                else
                {
                    XFToast.ShortMessage("There is some error.Please try again.");
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                if (loaderShown)
                {
                    await Navigation.PopPopupAsync();
                }
                XFToast.ShortMessage("There is some error.Please try again.");
            }
        }

        private void Save_Clicked(object sender, EventArgs e)
        {
            if (IsValid())
            {
                // Submit is async void, so this handler returns at once; Submit's own try/catch
                // handles its failures.
                Submit();
            }
        }
        /// <summary>
        /// Stops at the first failing check, toasts its alert and focuses that entry. For example,
        /// a filled name with a null email only reports the email alert. Email and mobile count as
        /// invalid when their text colour is red.
        /// </summary>
        private bool IsValid()
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(edt_ContactName.Text))
            {
                XFToast.ShortMessage(AlertStrings.Alert_contact_name);
                edt_ContactName.Focus();
                isValid = false;
            }
            else if (edt_emailid.Text == null)
            {
                XFToast.ShortMessage(AlertStrings.Alert_emailid);
                edt_emailid.Focus();
                isValid = false;
            }
            else if (edt_emailid.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_valid_emailid);
                edt_emailid.Focus();
                isValid = false;
            }
            else if (edt_mobileno.Text == null)
            {
                XFToast.ShortMessage(AlertStrings.Alert_mobile_no);
                edt_mobileno.Focus();
                isValid = false;
            }
            else if (edt_mobileno.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_valid_mobile_no);
                edt_mobileno.Focus();
                isValid = false;
            }
            return isValid;
        }


        /// <summary>
        /// Enter moves focus from name to designation, department, email and then mobile; the
        /// mobile entry has no handler, so the form ends there.
        /// </summary>
        private void keyFocus()
        {
            edt_ContactName.Completed += (s, e) =>
            {
                edt_Designation.Focus();
            };

            edt_Designation.Completed += (s, e) =>
            {
                edt_Department.Focus();
            };

            edt_Department.Completed += (s, e) =>
            {
                edt_emailid.Focus();
            };

            edt_emailid.Completed += (s, e) =>
            {
                edt_mobileno.Focus();
            };

        }
    }
}
