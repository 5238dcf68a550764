/*
 * Checks the opportunity outcome form's fields in a fixed order and stops at the first problem,
 * moving focus to the offending control where there is one and showing a short toast message. The
 * checks cover the stage, status, category and type pickers, the product count, the follow-up
 * dates when that section is visible, and the remarks.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class OpportunityOutcome : ContentPage
    {
        /// <summary>
        /// Returns true only if every check passes; otherwise the first failing check decides which
        /// message the user sees.
        /// </summary>
        private bool IsValid()
        {
            bool Valid = true;
            // A SelectedIndex of -1 means nothing has been picked yet.
            if (ddl_stage.SelectedIndex == -1)
            {
                ddl_stage.Focus();
                XFToast.ShortMessage(AlertStrings.Alert_stage);
                Valid = false;
                return Valid;
            }
            if (ddl_status.SelectedIndex == -1)
            {
                ddl_status.Focus();
                XFToast.ShortMessage(AlertStrings.Alert_status);
                Valid = false;
                return Valid;
            }
            if (ddl_category.SelectedIndex == -1)
            {
                ddl_category.Focus();
                XFToast.ShortMessage(AlertStrings.Alert_category);
                Valid = false;
                return Valid;
            }
            if (ddl_type.SelectedIndex == -1)
            {
                ddl_type.Focus();
                XFToast.ShortMessage(AlertStrings.Alert_type);
                Valid = false;
                return Valid;
            }
            // No control gets focus here, because the failure is a missing product rather than an
            // empty field.
            if (ProductCount == 0)
            {
                XFToast.ShortMessage(AlertStrings.Alert_add_product);
                Valid = false;
                return Valid;
            }
            // Both follow-up dates are required only while the follow-up section is shown; a
            // hidden section skips them.
            if (stc_folowup.IsVisible)
            {
                if (string.IsNullOrEmpty(edt_fstart_date.Text))
                {
                    XFToast.ShortMessage(AlertStrings.Alert_follow_up_start_date);
                    edt_fstart_date.Focus();
                    Valid = false;
                    return Valid;
                }
                if (string.IsNullOrEmpty(edt_fend_date.Text))
                {
                    XFToast.ShortMessage(AlertStrings.Alert_follow_up_end_date);
                    edt_fend_date.Focus();
                    Valid = false;
                    return Valid;
                }
            }
            // Remarks are checked last, so if stage and remarks are both empty only the stage
            // message appears.
            if (string.IsNullOrEmpty(edt_remarks.Text))
            {
                edt_remarks.Focus();
                XFToast.ShortMessage(AlertStrings.Alert_remarks);
                Valid = false;
                return Valid;
            }
            return Valid;
        }

        private void keyFocus()
        {

        }
    }
   
}
