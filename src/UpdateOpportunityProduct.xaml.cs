/*
 * Adds or edits one opportunity product line in the shared Utils.UpdatedOppotunityProductsVMList.
 * The constructor loads the product picker with a GET request. When Utils.addOppotunityProductsVM
 * is set, it also fills in quantity and value and loads the models for the stored product.
 * Choosing a product posts its ID to fetch that product's models. Save runs IsValid, then Submit
 * either rewrites the list entry with the same Index or appends a new one, clears the edit entry
 * and pops the page.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateOpportunityProduct : ContentPage
    {
        /// <summary>
        /// Holds the last product response. BindProduct replaces it.
        /// </summary>
        ProductResponse objResponse = new ProductResponse();
        
        /// <summary>
        /// Holds the model list for the current product. Each BindModel call replaces it.
        /// </summary>
        ModelResponse model = new ModelResponse();
        public UpdateOpportunityProduct()
        {
            InitializeComponent();
            keyFocus();
            BindProduct();
           
            // A non-null Utils.addOppotunityProductsVM puts the page in edit mode. BindModel
            // starts here with the stored productId so the model picker can preselect the stored
            // ModelNumberId.
            if (Utils.addOppotunityProductsVM != null)
            {
                edt_exp_qty.Text = Convert.ToString(Utils.addOppotunityProductsVM.quantity);
                edt_exp_value.Text = Convert.ToString(Utils.addOppotunityProductsVM.expectedValue);
                btnsave.Text = "Update";
                BindModel(Convert.ToInt16(Utils.addOppotunityProductsVM.productId));
            }
            else
                btnsave.Text = "Add";
        }
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Add Product", "Prime CRM Add Product");
        }

        /// <summary>
        /// The method is async void, so the constructor goes on before the product list arrives.
        /// Any exception, such as a network error, bad JSON or a null Status, is caught and
        /// dropped, and the picker stays empty.
        /// </summary>
        public async void BindProduct()
        {
            try
            {
                var content = await GlobalVariables.Client().GetAsync(GlobalAPIURL.PRODUCT);
                var jsonData = content.Content.ReadAsStringAsync().Result;
                objResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductResponse>(jsonData);
                // Both sides are upper-cased, so the status match ignores case.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_product.ItemsSource = objResponse.Details;
                    if(Utils.addOppotunityProductsVM!=null)
                    {
                        // FirstOrDefault gives null when no product has the stored ID, and the
                        // picker is then left with no selection.
                        ddl_product.SelectedItem = objResponse.Details.FirstOrDefault(x => x.ProductID == Utils.addOppotunityProductsVM.productId);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        private void OnProductChange(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected. Models are fetched only for a real
            // selection.
            if (selectedIndex != -1)
            {
                Product selectedItem = (Product)picker.ItemsSource[selectedIndex];
                BindModel(selectedItem.ProductID);
            }
        }

        public async void BindModel(int ProductID)
        {
            // When offline, the page shows a toast and sends no request, so the model picker keeps
            // its previous items.
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var httpContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new Product { ProductID = ProductID }), Encoding.UTF8, "application/json");
                    var content = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MODEL, httpContent);
                    var jsonModelData = content.Content.ReadAsStringAsync().Result;
                    this.model = Newtonsoft.Json.JsonConvert.DeserializeObject<ModelResponse>(jsonModelData);
                    if (model.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_model.ItemsSource = model.Details;
                        if (Utils.addOppotunityProductsVM != null)
                        {
                            // In edit mode this always looks for the stored ModelNumberId. After
                            // the user switches products, it selects nothing unless a model in the
                            // new list has that ID.
                            ddl_model.SelectedItem = model.Details.FirstOrDefault(x => x.Id == Utils.addOppotunityProductsVM.ModelNumberId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        public async void Submit()
        {
            try
            {
                // On the Save path, IsValid has already made sure neither index is -1.
                Product selectedProduct = (Product)ddl_product.ItemsSource[ddl_product.SelectedIndex];

                Model selectedModel = (Model)ddl_model.ItemsSource[ddl_model.SelectedIndex];
                // Both texts are converted before any list entry changes. A failed conversion
                // therefore leaves the list as it was.
                int expValue = Convert.ToInt32(edt_exp_value.Text);
                int qty = Convert.ToInt32(edt_exp_qty.Text);
                if (Utils.addOppotunityProductsVM != null)
                {
                    // The edited entry is found by Index. If none matches, the variable is null,
                    // the next line throws, and the catch shows the save toast.
                    var addOppotunityProductsVM = Utils.UpdatedOppotunityProductsVMList.FirstOrDefault(x => x.Index == Convert.ToInt16(Utils.addOppotunityProductsVM.Index));

                    // Both branches assign the same values, so the result does not depend on
                    // ProductDetailsId.
                    if (addOppotunityProductsVM.ProductDetailsId > 0)
                    {
                        addOppotunityProductsVM.productId = selectedProduct.ProductID;
                        addOppotunityProductsVM.productName = selectedProduct.ProductName;
                        addOppotunityProductsVM.ModelNumberId = selectedModel.Id;
                        addOppotunityProductsVM.modelNumberName = selectedModel.Material_description;
                        // Convert.ToInt32 throws on text outside the Int32 range, and the
                        // ten-character limit allows such text. The catch below keeps the page
                        // open. The text is converted above, before any field is assigned.
                        addOppotunityProductsVM.expectedValue = expValue;
                        addOppotunityProductsVM.quantity = qty;
                        addOppotunityProductsVM.IsDeleted = false;
                        
                    }
                    else
                    {
                        addOppotunityProductsVM.productId = selectedProduct.ProductID;
                        addOppotunityProductsVM.productName = selectedProduct.ProductName;
                        addOppotunityProductsVM.ModelNumberId = selectedModel.Id;
                        addOppotunityProductsVM.modelNumberName = selectedModel.Material_description;
                        addOppotunityProductsVM.expectedValue = expValue;
                        addOppotunityProductsVM.quantity = qty;
                        addOppotunityProductsVM.IsDeleted = false;
                    }
                }
                else
                {
                    // The new Index is the list count before adding. For example, with three
                    // entries the new one gets Index 3.
                    AddOppotunityProductsVM addOppotunityProductsVM = new AddOppotunityProductsVM
                    {
                        Index= Utils.UpdatedOppotunityProductsVMList.Count,

                        productId = selectedProduct.ProductID,
                        productName = selectedProduct.ProductName,
                        ModelNumberId = selectedModel.Id,
                        modelNumberName = selectedModel.Material_description,
                        expectedValue = expValue,
                        quantity = qty,
                        IsDeleted= false
                    };
                    Utils.UpdatedOppotunityProductsVMList.Add(addOppotunityProductsVM);
                    
                }
                // The edit entry is cleared before popping so that the next time the page opens it
                // starts in Add mode.
                Utils.Add = "ADD";
                Utils.addOppotunityProductsVM = null;
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // Any failure, such as a parse error or a missing entry, keeps the page open with
                // this toast.
                XFToast.ShortMessage("Unable to save the product. Please check the entered values.");
            }
        }
        private void Save_Clicked(object sender, EventArgs e)
        {
            if (IsValid())
            {
                // Submit is async void, so this handler returns before the save finishes.
                Submit();
            }
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, which is reported with a toast and
        /// gets focus. An entry field whose TextColor is red counts as invalid even when it holds
        /// text.
        /// </summary>
        private bool IsValid()
        {
            bool valid = true;
            if (ddl_product.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Product);
                ddl_product.Focus();
                valid = false;
            }
            else if (ddl_model.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_model);
                ddl_model.Focus();
                valid = false;
            }
            else if (string.IsNullOrEmpty(edt_exp_qty.Text) || edt_exp_qty.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Expected_qty);
                edt_exp_qty.Focus();
                valid = false;
            }
            else if (string.IsNullOrEmpty(edt_exp_value.Text) || edt_exp_value.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Expected_value);
                edt_exp_value.Focus();
                valid = false;
            }

            return valid;
        }
        private void keyFocus()
        {
        }
    }
}
