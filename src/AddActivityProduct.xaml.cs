/*
 * Lets the user pick a product and a model and enter an expected quantity and value, then adds
 * that line to the shared list Utils.UpdatedOppotunityProductsVMList. When
 * Utils.addOppotunityProductsVM is not null the page edits that line instead: it fills in the
 * fields, loads models for the stored product, and selects the stored product and model once each
 * list arrives. Products come from a GET request, and models from a POST keyed by product ID,
 * which runs again whenever the product picker changes. Saving validates the fields, removes the
 * edited line, appends the new one, clears the edit marker, sets Utils.Add and closes the page.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddActivityProduct : ContentPage
    {
        /// <summary>
        /// Holds the latest product response and is replaced on each call to BindProduct.
        /// </summary>
        ProductResponse objResponse = new ProductResponse();
        /// <summary>
        /// Holds the latest model response and is replaced on each call to BindModel.
        /// </summary>
        ModelResponse model = new ModelResponse();
        /// <summary>
        /// BindProduct and BindModel are async void, so the constructor starts both without
        /// waiting, and their responses may arrive in either order.
        /// </summary>
        public AddActivityProduct()
        {
            InitializeComponent();
            keyFocus();
            BindProduct();
            if (Utils.addOppotunityProductsVM != null)
            {
                edt_exp_qty.Text = Convert.ToString(Utils.addOppotunityProductsVM.quantity);
                edt_exp_value.Text = Convert.ToString(Utils.addOppotunityProductsVM.expectedValue);
                btnsave.Text = "Update";
                // In edit mode the models are requested straight away with the stored product ID
                // rather than waiting for the product picker to be filled.
                BindModel(Convert.ToInt16(Utils.addOppotunityProductsVM.productId));
            }
            else
                btnsave.Text = "Add";
        }

        /// <summary>
        /// Only reports a screen view each time the page appears.
        /// </summary>
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Add Product", "Prime CRM Add Product");
        }

        /// <summary>
        /// Shows the indicator and fills the product picker only when the response status equals
        /// the success string, compared without regard to case.
        /// </summary>
        public async void BindProduct()
        {
            try
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
                var client = GlobalVariables.Client();
                HttpResponseMessage response = await client.GetAsync(GlobalAPIURL.PRODUCT);
                var responseContent = response.Content;
                string responseString = responseContent.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<ProductResponse>(responseString);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_product.ItemsSource = objResponse.Details;
                    if (Utils.addOppotunityProductsVM != null)
                    {
                        // Reselects the edited line's product by ID; FirstOrDefault gives null
                        // when no product matches.
                        ddl_product.SelectedItem = objResponse.Details.FirstOrDefault(x => x.ProductID == Utils.addOppotunityProductsVM.productId);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // These lines sit after the try/catch, so the indicator is hidden whether the request
            // succeeded or threw.
            indicator.IsVisible = false;
            indicator.IsRunning = false;
        }

        /// <summary>
        /// An index of -1 means nothing is selected, and no models are loaded then; otherwise the
        /// product is read from ItemsSource at that index.
        /// </summary>
        void OnProductChange(object sender, EventArgs e)
        {
            Picker pc = (Picker)sender;
            int selectedIndex = pc.SelectedIndex;
            if (selectedIndex != -1)
            {
                Product objSelProduct = (Product)pc.ItemsSource[selectedIndex];

                BindModel(objSelProduct.ProductID);
            }
        }

        /// <summary>
        /// Runs only when the device reports a connection; offline it shows a toast and leaves the
        /// model picker as it is.
        /// </summary>
        public async void BindModel(int ProductID)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator1.IsVisible = true;
                    indicator1.IsRunning = true;
                    // The request body is a Product with only ProductID set, serialized to JSON.
                    Product obj = new Product();
                    obj.ProductID = ProductID;
                    var client = GlobalVariables.Client();
                    string jsonObject = JsonConvert.SerializeObject(obj);
                    HttpContent content = new StringContent(jsonObject, Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync(GlobalAPIURL.MODEL, content);
                    var responseContent = response.Content;
                    string responseString = responseContent.ReadAsStringAsync().Result;

                    model = JsonConvert.DeserializeObject<ModelResponse>(responseString);
                    if (model.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_model.ItemsSource = model.Details;
                        if (Utils.addOppotunityProductsVM != null)
                        {
                            // In edit mode, selects the model whose Id matches the stored
                            // ModelNumberId.
                            ddl_model.SelectedItem = model.Details.FirstOrDefault(x => x.Id == Utils.addOppotunityProductsVM.ModelNumberId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator1.IsVisible = false;
                indicator1.IsRunning = false;
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }

        /// <summary>
        /// Builds the new line from the selected product and model and from the entry texts, which
        /// IsValid has already checked for emptiness and red text.
        /// </summary>
        async public void Submit()
        {
            try
            {
                AddOppotunityProductsVM obj = new AddOppotunityProductsVM();
                Product objSelProduct = (Product)ddl_product.ItemsSource[ddl_product.SelectedIndex];
                Model objSelModel = (Model)ddl_model.ItemsSource[ddl_model.SelectedIndex];
                obj.IsDeleted = false;
                obj.productId = objSelProduct.ProductID;
                obj.productName = objSelProduct.ProductName;
                obj.ModelNumberId = objSelModel.Id;
                obj.modelNumberName = objSelModel.Material_description;
                obj.expectedValue = Convert.ToInt32(edt_exp_value.Text);
                obj.quantity = Convert.ToInt32(edt_exp_qty.Text);
                // Index is set one past the highest existing index before any removal, so on update
                // the replacement line gets a fresh index past the old ones rather than reusing the
                // edited line's index.
                if (Utils.UpdatedOppotunityProductsVMList.Count > 0)
                    obj.Index = Utils.UpdatedOppotunityProductsVMList.Max(x => x.Index) + 1;
                else
                    obj.Index = 0;
                if (Utils.addOppotunityProductsVM != null)
                {
                    var objRemove = Utils.UpdatedOppotunityProductsVMList.FirstOrDefault(x => x.Index == Convert.ToInt16(Utils.addOppotunityProductsVM.Index));
                    objRemove.IsDeleted = true;
                    Utils.UpdatedOppotunityProductsVMList.Remove(objRemove);
                    Utils.addOppotunityProductsVM = null;
                }
                Utils.UpdatedOppotunityProductsVMList.Add(obj);
                // Sets the shared Utils.Add flag to "ADD" before the page is popped off the
                // navigation stack.
                Utils.Add = "ADD";
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }



        /// <summary>
        /// Submit runs only when every check in IsValid passes.
        /// </summary>
        private void Save_Clicked(object sender, EventArgs e)
        {
            if (IsValid())
            {
                Submit();
            }
        }

        /// <summary>
        /// Checks product, model, quantity and value in that order and stops at the first failure,
        /// showing that field's alert and focusing its control. An entry whose text is coloured red
        /// counts as invalid, even when it is not empty.
        /// </summary>
        bool IsValid()
        {
            bool IsAllow = true;
            if (ddl_product.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Product);
                ddl_product.Focus();
                IsAllow = false;
            }
            else if (ddl_model.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_model);
                ddl_model.Focus();
                IsAllow = false;
            }
            else if (string.IsNullOrEmpty(edt_exp_qty.Text) || edt_exp_qty.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Expected_qty);
                edt_exp_qty.Focus();
                IsAllow = false;
            }
            else if (string.IsNullOrEmpty(edt_exp_value.Text) || edt_exp_value.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Expected_value);
                edt_exp_value.Focus();
                IsAllow = false;
            }
            return IsAllow;
        }

        void keyFocus()
        {
        }

    }
}
