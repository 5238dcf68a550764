/*
 * Dashboard page that shows top activities and opportunities in a carousel and sends the user on
 * to CRM list and graph pages. The constructor builds the XAML controls and then starts
 * BindManageTopAO without awaiting it, so the carousel fills after the constructor returns. Each
 * request object carries the UserID stored in Application.Current.Properties, and most handlers
 * give it a date window from 30 days before now to 60 days after. Each click handler builds its
 * own request and pushes the target page onto the navigation stack.
 */
using CarouselView.FormsPlugin.Abstractions;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrimeCRM : ContentPage
	{
		public PrimeCRM ()
		{
			InitializeComponent ();
			// This call must come after InitializeComponent, because BindManageTopAO uses
			// indicator and Carousel_Activity, which exist only once that method has run.
			BindManageTopAO();
		}

        protected async override void OnAppearing()
        {
            // Logs the screen view every time the page appears, including when the user comes back
            // from a pushed page.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Dashboard", "Prime CRM Dashboard");
            
        }

        async void Projection_Clicked(object sender, EventArgs e)
        {
            ManageActivityRequest objreq = new ManageActivityRequest();

            // UserID must already be stored as a property: the dictionary indexer throws if the
            // key is missing, and the value must parse as an integer.
            objreq.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            // The window runs from 30 days back to 60 days ahead of the moment of the click, 90
            // days in all.
            objreq.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            objreq.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            await Navigation.PushAsync(new ManageProjectionGraph(objreq));
        }

        async void FaqClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new PrimeFAQ());
        }

        async void Activity_Clicked(object sender, EventArgs e)
        {
            ManageActivityRequest objreq = new ManageActivityRequest();

            objreq.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            objreq.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            objreq.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            await Navigation.PushAsync(new ManageActivityListGraph(objreq));
        }
       
        async void Opt_Clicked(object sender, EventArgs e)
        {
            ManageActivityRequest objreq = new ManageActivityRequest();


            objreq.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            objreq.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            objreq.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            // Beyond what the activity handler sets, the opportunity request also carries stage 1.
            objreq.opportunityStages = 1;
            await Navigation.PushAsync(new ManageOpportunityListGraph(objreq));

        }

        async void Acount_Clicked(object sender, EventArgs e)
        {
            ManageActivityRequest objreq = new ManageActivityRequest();

            // No dates are set here, so the request keeps whatever StartDate and EndDate
            // ManageActivityRequest starts with.
            objreq.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            await Navigation.PushAsync(new ManageAccountListGraph(objreq));
        }

        async void Contact_Clicked(object sender, EventArgs e)
        {
            ManageActivityRequest objreq = new ManageActivityRequest();

            objreq.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            objreq.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            objreq.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            await Navigation.PushAsync(new ManageContactList(objreq));
        }

        public async void BindManageTopAO()
        {
            try
            {

                // The spinner is hidden after the try/catch, so it stops on success, on a
                // non-success status and on any exception.
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                ManageActivityRequest obj = new ManageActivityRequest();

                obj.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                obj.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
                obj.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
                HttpContent c = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.TOP_A_O, c);
                var result = response.Content.ReadAsStringAsync().Result;
                TopActivityOpportunityResponse objTopAO = new TopActivityOpportunityResponse();
                objTopAO = JsonConvert.DeserializeObject<TopActivityOpportunityResponse>(result);

                // Both sides are upper-cased, so the status match ignores case; on any other
                // status the carousel keeps its earlier items.
                if (objTopAO.Status.ToUpper() == Strings.success.ToUpper())
                {
                    Carousel_Activity.ItemsSource = objTopAO.ActivityOpportunityTop;
                }
            }
            catch (Exception ex)
            {
                // Failures in the request, in parsing, or a null Status end up here, and the page
                // stays open without carousel items.
                string message = ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        async void View_All(object sender, EventArgs args)
        {
            // The tapped Label's BindingContext holds the section code, and a value that can't
            // convert to Int16 throws here.
            Int16 Value = Convert.ToInt16(((Label)sender).BindingContext);

            ManageActivityRequest obj = new ManageActivityRequest();

            obj.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            obj.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            obj.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            obj.SearchBy = "";
            // Code 2 opens mode 2, and any other code, such as 0 or 1, opens mode 1.
            if (Convert.ToInt16(Value) == 2)
            {
                await Navigation.PushAsync(new ManageActivityandOpportunity(obj, 2));
            }
            else
            {
                await Navigation.PushAsync(new ManageActivityandOpportunity(obj, 1));
            }
        }

    }
}
