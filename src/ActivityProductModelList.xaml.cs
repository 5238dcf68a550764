/*
 * Shows the product list held in static Utils members and lets the user delete or edit its
 * entries. Delete removes the tapped entry from that list and leaves the page once the list is
 * empty. Edit stores the tapped entry in Utils.addOppotunityProductsVM, then opens
 * AddActivityProduct.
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
    public partial class ActivityProductModelList : ContentPage
    {
        AccountWiseActivityDetailsResponse objResponse = new AccountWiseActivityDetailsResponse();
        public ActivityProductModelList()
        {
            InitializeComponent();
            lv_model.ItemsSource = Utils.UpdatedOppotunityProductsVMList;
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Product Model", "Prime CRM Product Model");
        }
        private async void Delete_Click(object sender, EventArgs e)
        {
            Utils.Add = "ADD";
            Label data = (Label)sender;
            // The tapped label's BindingContext holds the entry's Index as text. For example, "3"
            // is parsed to 3, and the first entry with Index 3 is taken.
            AddOppotunityProductsVM obj = Utils.UpdatedOppotunityProductsVMList.Where(x => x.Index == Convert.ToInt16(data.BindingContext.ToString())).FirstOrDefault();
            obj.IsDeleted = true;
            Utils.UpdatedOppotunityProductsVMList.Remove(obj);
            if (Utils.UpdatedOppotunityProductsVMList.Count > 0)
            {
                lv_model.ItemsSource = Utils.UpdatedOppotunityProductsVMList;                
            }
            else
            {
                // With no entries left, the stored entry is cleared and the page is closed. The
                // toast below still shows afterward.
                Utils.addOppotunityProductsVM = null;
                await Navigation.PopAsync();
            }

            XFToast.ShortMessage("Successfully Deleted");
        }

        private async void Edit_Click(object sender, EventArgs e)
        {
            Utils.addOppotunityProductsVM = null;
            Label data = (Label)sender;
            Utils.addOppotunityProductsVM = Utils.UpdatedOppotunityProductsVMList.Where(x => x.Index == Convert.ToInt16(data.BindingContext.ToString())).FirstOrDefault();
            await Navigation.PushAsync(new AddActivityProduct());
        }
    }
}
