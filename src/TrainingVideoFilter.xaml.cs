/*
 * Drives a cascading filter page for training videos: product, category, specification and video
 * pickers are each filled from a JSON POST endpoint. The constructor loads products, and the
 * category, specification and video handlers each read the previous picker's current selection to
 * fetch the next list. All requests share one HttpClient, which is given its base address and
 * headers on first use. Each loader shows the activity indicator, fills the next picker on status
 * "success", otherwise shows the server message as a toast, and turns any exception into a network
 * toast. Search collects whatever selections exist, using 0 for empty pickers, and opens the video
 * list page.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingVideoFilter : ContentPage
    {
        /// <summary>
        /// Shared by all four loaders; its base address and headers are set once, by whichever
        /// request runs first, so the AuthToken value in force at that moment is the one this page
        /// keeps sending.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public TrainingVideoFilter()
        {
            InitializeComponent();
            // ProductBind is async void and is not awaited, so construction finishes while the
            // product request is still in flight; its errors are handled inside it.
            ProductBind();
        }
        protected override async void OnAppearing()
        {
            // Runs on every appearance of the page, so returning from the list page logs the
            // screen again.
            GlobalVariables.FirebaseScreenTrack("Training", "Training Video Filter");
        }

        private async void ProductBind()
        {
            try
            {
                indicator.IsRunning = true; indicator.IsVisible = true;
                string url = "TrainingVideo/TrainingVideoProductBind";
                // HttpClient rejects BaseAddress changes after its first request, and a repeated
                // Add would append a second AuthToken value; the null check limits setup to one
                // time.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                // UserID and UserTypeID come from the application property store; a missing key or
                // non-numeric value throws here and ends in the catch's network toast. CategoryID
                // is fixed at 3, matching catid in CategoryBind.
                var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new ProductPostData()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    UserType = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                    CategoryID =   3
                }), Encoding.UTF8, "application/json");
                // The HTTP status code is not examined; an error body that is not a matching JSON
                // object either fails to deserialize or leaves fields empty, and both paths end in
                // a toast.
                var result = (await _Client.PostAsync(url, content)).Content.ReadAsStringAsync().Result;
                ProductObject lst = new ProductObject();
                lst = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductObject>(result);
                // The comparison is exact and case-sensitive, so only the literal "success" fills
                // the picker; a null result from the deserializer throws here and is caught.
                if (lst.Status == "success")
                {
                    ddlProduct.ItemsSource = lst.Result;
                }
                else
                {
                    XFToast.ShortMessage(lst.Message);
                }
            }
            catch
            {
                XFToast.ShortMessage("No Netword found");
            }
            // Placed after the try/catch so the indicator is hidden on success, server failure and
            // exception alike.
            indicator.IsRunning = false; indicator.IsVisible = false;
        }

        /// <summary>
        /// Fetches categories for the chosen product; with no product selected it only shows a
        /// prompt and leaves the indicator untouched.
        /// </summary>
        private async void CategoryBind(object sender, EventArgs e)
        {
            try
            {
                if (ddlProduct.SelectedIndex > -1)
                {
                    indicator.IsRunning = true; indicator.IsVisible = true;
                    // ItemsSource holds the ProductResult list set by ProductBind, so
                    // SelectedIndex maps straight to the chosen entry.
                    ProductResult prd = (ProductResult)ddlProduct.ItemsSource[ddlProduct.SelectedIndex];
                    string url = "TrainingVideo/TrainingVideoCategoryBind";
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    // UserID is sent here as a string, while ProductBind sends it as an int; catid
                    // repeats the fixed 3, Product is a fixed list of five IDs and the remaining
                    // filter fields are empty strings.
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new CategoryPostData()
                    {
                        catid = 3,
                        prodid = prd.product_id,
                        modid = "",
                        specid = "",
                        var1 = "",
                        var2 = "",
                        var3 = "",
                        var4 = "",
                        UserID = Application.Current.Properties["UserID"].ToString(),
                        UserTypeID = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                        Product = "1,2,3,4,5"
                    }), Encoding.UTF8, "application/json");
                    var result = (await _Client.PostAsync(url, content)).Content.ReadAsStringAsync().Result;
                    CategoryObject lst = new CategoryObject();
                    lst = Newtonsoft.Json.JsonConvert.DeserializeObject<CategoryObject>(result);
                    if (lst.Status == "success")
                    {
                        ddlCategory.ItemsSource = lst.Result;
                    }
                    else
                    {
                        XFToast.ShortMessage(lst.Message);
                    }
                }
                else
                {
                    XFToast.ShortMessage("Please Select Product");
                }
            }
            catch
            {
                XFToast.ShortMessage("No Netword found");
            }
            indicator.IsRunning = false; indicator.IsVisible = false;
        }

        /// <summary>
        /// Fetches specifications for the chosen category, keyed only by its model_id.
        /// </summary>
        private async void SpecificationBind(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is chosen, which yields the prompt instead of a
                // request.
                if (ddlCategory.SelectedIndex > -1)
                {
                    indicator.IsRunning = true; indicator.IsVisible = true;
                    CategoryResult cat = (CategoryResult)ddlCategory.ItemsSource[ddlCategory.SelectedIndex];

                    string url = "TrainingVideo/TrainingVideoSpecificationBind";
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new SpecificationPostData()
                    {
                        Model_ID = cat.model_id
                    }), Encoding.UTF8, "application/json");
                    var result = (await _Client.PostAsync(url, content)).Content.ReadAsStringAsync().Result;
                    SpecificationObject lst = new SpecificationObject();
                    lst = Newtonsoft.Json.JsonConvert.DeserializeObject<SpecificationObject>(result);
                    if (lst.Status == "success")
                    {
                        ddlSpecification.ItemsSource = lst.Result;
                    }
                    else
                    {
                        XFToast.ShortMessage(lst.Message);
                    }
                }
                else
                {
                    XFToast.ShortMessage("Please Select Categoty");
                }
            }
            catch
            {
                XFToast.ShortMessage("No Netword found");
            }
            indicator.IsRunning = false; indicator.IsVisible = false;
        }
        /// <summary>
        /// Fetches the videos that match the product, category and specification selections.
        /// </summary>
        private async void VideoBind(object sender, EventArgs e)
        {
            try
            {
                // Only the specification choice is checked here; the product and category lookups
                // below rely on those pickers having a selection, and an index of -1 there throws
                // and is reported by the catch as a network toast.
                if (ddlSpecification.SelectedIndex > -1)
                {
                    indicator.IsRunning = true; indicator.IsVisible = true;
                    ProductResult prd = (ProductResult)ddlProduct.ItemsSource[ddlProduct.SelectedIndex];
                    CategoryResult cat = (CategoryResult)ddlCategory.ItemsSource[ddlCategory.SelectedIndex];
                    SpecificationResult spc = (SpecificationResult)ddlSpecification.ItemsSource[ddlSpecification.SelectedIndex];

                    string url = "TrainingVideo/TrainingVideo";
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    // VideoID 0 asks for the list rather than one video.
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new VideoPostData()
                    {
                        ProductID=prd.product_id,
                        ModelID=cat.model_id,
                        Specification=spc.specification_id,
                        VideoID=0
                    }), Encoding.UTF8, "application/json");
                    var result = (await _Client.PostAsync(url, content)).Content.ReadAsStringAsync().Result;
                    VideoObject lst = new VideoObject();
                    lst = Newtonsoft.Json.JsonConvert.DeserializeObject<VideoObject>(result);
                    if (lst.Status == "success")
                    {
                        ddlVideo.ItemsSource = lst.Result;
                    }
                    else
                    {
                        XFToast.ShortMessage(lst.Message);
                    }
                }
                else
                {
                    XFToast.ShortMessage("Please Select Model");
                }
            }
            catch
            {
                XFToast.ShortMessage("No Netword found");
            }
            indicator.IsRunning = false; indicator.IsVisible = false;
        }
        /// <summary>
        /// Runs without a try/catch and needs no selections, so Search works with any subset of
        /// pickers filled.
        /// </summary>
        private async void Search_Clicked(object sender, EventArgs args)
        {
            // Each missing selection becomes 0: for example, choosing product 7 and nothing else
            // posts ProductID 7 with ModelID, Specification and VideoID all 0.
            VideoPostData post = new VideoPostData();
            if (ddlSpecification.SelectedIndex > -1)
            {
                SpecificationResult spc = (SpecificationResult)ddlSpecification.ItemsSource[ddlSpecification.SelectedIndex];
                post.Specification = spc.specification_id;
            }
            else
            {
                post.Specification = 0;
            }
            if (ddlProduct.SelectedIndex > -1)
            {
                ProductResult prd = (ProductResult)ddlProduct.ItemsSource[ddlProduct.SelectedIndex];
                post.ProductID = prd.product_id;
            }
            else
            {
                post.ProductID = 0;
            }
            if (ddlCategory.SelectedIndex > -1)
            {
                CategoryResult cat = (CategoryResult)ddlCategory.ItemsSource[ddlCategory.SelectedIndex];
                post.ModelID = cat.model_id;
            }
            else
            {
                post.ModelID = 0;
            }
            // A chosen video narrows the request to its VTID; otherwise VideoID stays 0, as in
            // VideoBind.
            if (ddlVideo.SelectedIndex > -1)
            {
                VideoResult vid = (VideoResult)ddlVideo.ItemsSource[ddlVideo.SelectedIndex];
                post.VideoID = vid.VTID;
            }
            else
            {
                post.VideoID = 0;
            }
            // The list page receives the filter object and is pushed onto this page's navigation
            // stack, so back navigation returns here with the pickers unchanged.
            await Navigation.PushAsync(new TrainingVideosList(post));
        }
    }
}
