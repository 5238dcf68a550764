/*
 * Loads the choices for a lead search filter from the server, then turns the user's selections
 * into a LeadSearchDataSend and opens LeadSearchBind with it. The constructor sets the start date
 * 30 days back and calls SearchDataBind. SearchDataBind posts the current UserID and, when the
 * reply's Status is "success", fills five pickers from the lists in the reply. OnSearchClick reads
 * each picker by SelectedIndex and casts the chosen item to the type that SearchDataBind put in
 * it, so a picker that was never filled simply falls back to a default.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LeadAdvSchEmployee : ContentPage
	{
		ObservableCollection<MarcomDashBoardObject> _LeadDataOject;
		/// <summary>
		/// SearchDataBind adds the base address and headers to this client once, and they are sent
		/// with every request it makes.
		/// </summary>
		HttpClient _Client = new HttpClient();

		public LeadAdvSchEmployee()
		{
			InitializeComponent();
			ddlfrom.Date = DateTime.Now.AddDays(-30);
			// This call is not awaited, so the page appears before the pickers are filled and they
			// fill in when the reply arrives.
			SearchDataBind();
		}

		protected override async void OnAppearing()
		{
			GlobalVariables.FirebaseScreenTrack("Lead", "Lead Advance Search Filter By Employee");
		}

		async void chkEmployee_Checked(object sender, EventArgs e)
		{
			Checkbox cic = (Checkbox)sender;
			if (cic.IsChecked)
			{
				// The checkbox shows or hides the date pickers, and OnSearchClick decides which
				// dates to use from chk.IsChecked.
				cic.BindingContext = 1;
				stackdate.IsVisible = true;
			}
			else
			{
				cic.BindingContext = 0;
				stackdate.IsVisible = false;
			}
		}

		public async void SearchDataBind()
		{
			try
			{
				indicator.IsRunning = true;
				indicator.IsVisible = true;
				String APINAme = "LeadManagement/LeadAdvanceSearchFilterBindForEmployee";
				_Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);

				_Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
				_Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
				// If UserID is missing or not a number, this throws inside the try, and the
				// indicator is still hidden.
				var uid = new SendDataForSearch() { UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()) };

				var content = new StringContent(JsonConvert.SerializeObject(uid), Encoding.UTF8, "application/json");

				var response1 = await _Client.PostAsync(APINAme, content);
				var ResponseString = response1.Content.ReadAsStringAsync().Result;
				LeadAdvanceEmployeeSearchObject data = new LeadAdvanceEmployeeSearchObject();
				data = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadAdvanceEmployeeSearchObject>(ResponseString);

				// For any other status the pickers stay empty, so their SelectedIndex stays -1 and
				// the search uses the defaults.
				if (data.Status == "success")
				{
					ddlvertical.ItemsSource = data.VerticalBind;
					ddlproduct.ItemsSource = data.ProductBind;
					ddlstatus.ItemsSource = data.StatusBind;
					ddlemployee.ItemsSource = data.EmployeeBind;
					ddlpartner.ItemsSource = data.PartnerBInd;
				}
			}
			catch (Exception ex)
			{
				var message = ex.Message.ToString();
			}
			// These lines run after the try/catch, so the indicator stops whether the request
			// succeeded or failed.
			indicator.IsRunning = false;
			indicator.IsVisible = false;
		}

		private async void OnSearchClick(object sender, EventArgs args)
		{
			LeadSearchDataSend obj = new LeadSearchDataSend();
			// An index of -1 means nothing was chosen, and the search then uses the signed-in
			// user's ID.
			if (ddlemployee.SelectedIndex > -1)
			{
				EmployeeSearchBind SData = (EmployeeSearchBind)ddlemployee.ItemsSource[ddlemployee.SelectedIndex];
				obj.uid = SData.UserID.ToString();
			}
			else
			{
				obj.uid = Application.Current.Properties["UserID"].ToString();
			}
			obj.PartnerID = "";

			if (ddlpartner.SelectedIndex > -1)
			{
				PartnerSearchBInd PSatus = (PartnerSearchBInd)ddlpartner.ItemsSource[ddlpartner.SelectedIndex];
				obj.PartnerID = PSatus.UserID.ToString();
			}
			else
			{
				obj.PartnerID = "";
			}
			if (ddlproduct.SelectedIndex > -1)
			{
				ProductBindEmployeeSearch SData = (ProductBindEmployeeSearch)ddlproduct.ItemsSource[ddlproduct.SelectedIndex];
				obj.productid = SData.ProductID;
			}
			else
			{
				obj.productid = 0;
			}
			obj.LeadNo = txtleadinfo.Text != null ? txtleadinfo.Text : "";
			// When the box is unchecked, the search runs from 1/1/2012 to now; when it is checked,
			// it uses the two picker dates.
			obj.FromDate = !chk.IsChecked ? Convert.ToDateTime("1/1/2012") : ddlfrom.Date != null ? ddlfrom.Date : DateTime.Now;
			obj.ToDate = !chk.IsChecked ? DateTime.Now : ddlto.Date != null ? ddlto.Date : DateTime.Now;
			if (ddlvertical.SelectedIndex > -1)
			{
				VerticalBindEmployeeSearch SData = (VerticalBindEmployeeSearch)ddlvertical.ItemsSource[ddlvertical.SelectedIndex];
				obj.VerticalID = SData.Vertical_ID;
			}
			else
			{
				obj.VerticalID = 0;
			}
			if (ddlstatus.SelectedIndex > -1)
			{
				StatusBindEmployeeSearch SData = (StatusBindEmployeeSearch)ddlstatus.ItemsSource[ddlstatus.SelectedIndex];
				obj.Status = SData.Status_Value;
				// A status named "Closed" gives "2,3,4", "Execution" gives "0", and any other name
				// gives "5", which is also the value used when no status is chosen.
				obj.FinalStatus = SData.Statue_Name == "Closed" ? "2,3,4" : SData.Statue_Name == "Execution" ? "0" : "5";

			}
			else
			{
				obj.FinalStatus = "5";
				obj.Status = 0;
			}
			// EMPID is always the signed-in user, even when uid holds another chosen employee.
			obj.EMPID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
			// No request is sent here; the next page receives the filled object.
			await Navigation.PushAsync(new LeadSearchBind(obj));
		}
	}
}
