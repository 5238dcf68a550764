/*
 * Shows the undeleted rows of the shared opportunity product list and lets the user delete or edit
 * them. Deleting only sets IsDeleted on the shared row, so the row stays in the list. Setting
 * Utils.Add to "ADD" makes OnAppearing rebuild the list, and each appearance clears it. Editing
 * passes the chosen row to the update page through Utils.addOppotunityProductsVM.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpportunityProductModelList : ContentPage
    {
        AccountWiseActivityDetailsResponse objResponse = new AccountWiseActivityDetailsResponse();
        public OpportunityProductModelList()
        {
            InitializeComponent();
       
                lv_model.ItemsSource = Utils.UpdatedOppotunityProductsVMList.Where(x=>x.IsDeleted==false);
         
        }

        protected override async void OnAppearing()
        {
            // Rebuilds the list only when Utils.Add is "ADD". The flag is cleared below, so later
            // appearances keep the current list.
            if (Utils.Add == "ADD")
            {
                lv_model.ItemsSource = Utils.UpdatedOppotunityProductsVMList.Where(x => x.IsDeleted == false);
            }
          
            
            GlobalVariables.FirebaseScreenTrack("Prime CRM Product Model", "Prime CRM Product Model");
            Utils.Add = "";
        }

        async void Delete_Click(object sender, EventArgs e)
        {
            Utils.Add = "ADD";
            Label data = (Label)sender;
            // Each label's BindingContext holds the row Index as text. It is parsed to a short to
            // find the matching row.
            var selectedRow = Utils.UpdatedOppotunityProductsVMList.FirstOrDefault(x => x.Index == Convert.ToInt16(data.BindingContext.ToString()));

            if (selectedRow.ProductDetailsId > 0)
            {
                selectedRow.IsDeleted = true;
            }
            else
            {
                selectedRow.IsDeleted = true;

            }

            // When no undeleted rows remain, the page closes instead of showing an empty list, and
            // the toast still appears.
            if (Utils.UpdatedOppotunityProductsVMList.Any(x => x.IsDeleted == false))
            {
                lv_model.ItemsSource = Utils.UpdatedOppotunityProductsVMList.Where(x => x.IsDeleted == false);

            }
            else
            {
                await Navigation.PopAsync();
            }

            XFToast.ShortMessage("Successfully Deleted");
        }
        async void Edit_Click(object sender, EventArgs e)
        {
           
            Utils.addOppotunityProductsVM = null;
            Label data = (Label)sender;
          // The update page reads the row from this shared field, so it is set before the page is
          // pushed.
          Utils.addOppotunityProductsVM = Utils.UpdatedOppotunityProductsVMList.FirstOrDefault(x => x.Index == Convert.ToInt16(data.BindingContext.ToString()));
 


            await Navigation.PushAsync(new UpdateOpportunityProduct());

        }
    }
}
