/*
 * Shows one lead's details and lets the user assign that lead to either an allocator or an
 * executor, then saves the assignment through a web API. The constructor stores the lead, state
 * and product IDs, then picks the starting panel and starts the detail and executor-role requests.
 * Each of these async void calls runs on its own, and each fills its labels or pickers when its
 * response arrives. The hidden label lblradiostatus holds the current mode: "2" for allocator and
 * "3" for executor. The radio handler flips this value, the role pickers trigger the name lookups,
 * and SaveClick reads the mode to choose which pair of pickers to submit. All requests share one
 * HttpClient, and whichever method runs first sets it up.
 */
using System;
using System.Text;
using System.Net.Http;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using QuadaRo.Helpers;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadManagemntLeadAssignForAllocationExecution : ContentPage
    {
        private ObservableCollection<LeadManagementLeadDetailsBindsForAllocationExecutionObject> _post;
        /// <summary>
        /// Set once by the constructor. LeadID is sent to the detail and insert endpoints, StateID
        /// only to the executor-name lookup, and ProductID to both name lookups.
        /// </summary>
        int LeadID, StateID, ProductID;
        /// <summary>
        /// One client serves every request on this page. Base address, Accept header and AuthToken
        /// are added only when BaseAddress is still null, so the headers are added once.
        /// </summary>
        HttpClient _Client = new HttpClient();
        private bool _isBusy;
        /// <summary>
        /// The order matters. SetButton may start the region and allocator-role requests, then
        /// LoadData and ExecutorRoleBind start theirs. Each async void runs synchronously up to its
        /// first await, so the first one to run sets up the shared client and the later ones find
        /// BaseAddress already set.
        /// </summary>
        public LeadManagemntLeadAssignForAllocationExecution(int leadID, int stateID, int productID)
        {
            InitializeComponent();
            LeadID = leadID;
            StateID = stateID;
            ProductID = productID;
            SetButton();
            LoadData(LeadID);
            ExecutorRoleBind();
        }
        /// <summary>
        /// Keeps its own backing field and raises a change notification, so bindings to IsBusy
        /// refresh when it is set.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        /// <summary>
        /// Records a screen-view event under the "Lead" category each time the page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            viewModel.GlobalVariables.FirebaseScreenTrack("Lead", "Lead Assign for allocation or execution");
        }

        /// <summary>
        /// Posts the lead ID and, if the reply's Status is "success", copies seven fields of the
        /// result into the labels. Any other status shows the server's Message as a toast. The
        /// activity indicator stays on for the whole request.
        /// </summary>
        public async void LoadData(int LeadID)
        {
            try
            {
                string url = "LeadManagement/BindingLeadDetailsAssignForAllocationExecution";
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                // The request is made relative to GlobalVariables.BaseAddress. AuthToken is read
                // only at this point, so a token that changes later is not picked up by this
                // page's client.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadManagementSendParameterForAllocationExecution offermsg = new LeadManagementSendParameterForAllocationExecution()
                {
                    LeadID = LeadID.ToString()
                };

                HttpContent httpContentreg = new StringContent(JsonConvert.SerializeObject(offermsg), Encoding.UTF8, "application/json");
                HttpResponseMessage _responseregis6 = await _Client.PostAsync(url, httpContentreg);
                var _contentregis6 = _responseregis6.Content.ReadAsStringAsync();
                // The content read has already been started, so Result here waits for the body
                // string before it is deserialized.
                var _resultregis6 = _contentregis6.Result;
                LeadManagementLeadDetailsBindsForAllocationExecutionObject _deserialized_postregis6 = new LeadManagementLeadDetailsBindsForAllocationExecutionObject();


                _deserialized_postregis6 = JsonConvert.DeserializeObject<LeadManagementLeadDetailsBindsForAllocationExecutionObject>(_resultregis6);
                // The indicator is hidden before the status check, so both the success branch and
                // the toast branch end with it off.
                indicator.IsRunning = false;
                indicator.IsVisible = false;

                if (_deserialized_postregis6.Status == "success")
                {
                    lblLeadNo.Text = _deserialized_postregis6.Result.Lead_No;
                    lblEntryDate.Text = (_deserialized_postregis6.Result.EntryDate);
                    lblCustomerName.Text = (_deserialized_postregis6.Result.CompanyCustomerName);
                    lblProductInterested.Text = (_deserialized_postregis6.Result.ProductName);
                    lblState.Text = (_deserialized_postregis6.Result.Statename);
                    lblCity.Text = (_deserialized_postregis6.Result.Cityname);
                    lblcustomerRemark.Text = (_deserialized_postregis6.Result.CustomerRemarks);

                }
                else
                {
                    XFToast.ShortMessage(_deserialized_postregis6.Message);
                }
            }
            catch (Exception)
            {
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }

        }
        /// <summary>
        /// Radio tap handler. It has the same body as SetButton: it reads the mode label and
        /// switches to the other mode. Example: with "2" it sets "3", marks the executor image, and
        /// shows only the executor panel.
        /// </summary>
        public void SetradioButton(Object sender, EventArgs e)
        {

            if (lblradiostatus.Text == "2")
            {
                lblradiostatus.Text = "3";
                imgExecutor.Source = "ic_radiobuttonon.png";
                imgAllocator.Source = "ic_radiobuttonof.png";
                stackExecutor.IsVisible = true;
                stackAllocator.IsVisible = false;
            }
            else
            {
                lblradiostatus.Text = "2";
                imgAllocator.Source = "ic_radiobuttonon.png";
                imgExecutor.Source = "ic_radiobuttonof.png";
                // The region and allocator-role pickers are fetched again every time the user
                // switches to allocator mode, but the executor roles are fetched only once, in the
                // constructor.
                RegionBind();
                AllocatorRole();
                stackAllocator.IsVisible = true;
                stackExecutor.IsVisible = false;
            }
        }
        /// <summary>
        /// Called once from the constructor, so the starting panel depends on the text that
        /// lblradiostatus has when InitializeComponent finishes. Any value other than "2",
        /// including empty, leads to allocator mode and starts its two lookups.
        /// </summary>
        public void SetButton()
        {
            if (lblradiostatus.Text == "2")
            {
                lblradiostatus.Text = "3";
                imgExecutor.Source = "ic_radiobuttonon.png";
                imgAllocator.Source = "ic_radiobuttonof.png";
                stackExecutor.IsVisible = true;
                stackAllocator.IsVisible = false;
            }
            else
            {
                lblradiostatus.Text = "2";
                imgAllocator.Source = "ic_radiobuttonon.png";
                imgExecutor.Source = "ic_radiobuttonof.png";
                RegionBind();
                AllocatorRole();
                stackAllocator.IsVisible = true;
                stackExecutor.IsVisible = false;
            }
        }

        /// <summary>
        /// Gets the list of executor roles and binds it to ddlExecutorRole. If the status is not
        /// "success", or an exception occurs, the picker keeps its previous items and the user sees
        /// no message.
        /// </summary>
        public async void ExecutorRoleBind()
        {
            try
            {
                string url = "LeadManagement/ExecutorTypeRoleBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var response = await _Client.GetStringAsync(url);
                var listcat = JsonConvert.DeserializeObject<ExecutorRoleObject>(response);
                if (listcat.Status == "success")
                {
                    ddlExecutorRole.ItemsSource = listcat.Result;
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
                return;
            }
        }

        /// <summary>
        /// Runs when an executor role is picked. It posts the role ID with the page's ProductID and
        /// StateID, plus the fixed AssignForID 3, and binds the returned users to ddlExecutorName.
        /// </summary>
        public async void OnExecutorRoleChange(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var index = picker.SelectedIndex;
                // If SelectedIndex is -1, this indexing fails and the catch leaves the name picker
                // unchanged.
                ExecutorRoleResult rol = (ExecutorRoleResult)(picker.ItemsSource[index]);

                string url = "LeadManagement/ExecutorNameBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadExecutorNameSendParameter obj = new LeadExecutorNameSendParameter()
                {

                    AssignForID = 3,
                    EXECUTORTypeID = rol.RoleID,
                    PRODUCTID= ProductID,
                    StateID=StateID
                };

                HttpContent httpContentreg = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                HttpResponseMessage _responseregis6 = await _Client.PostAsync(url, httpContentreg);
                var _contentregis6 = _responseregis6.Content.ReadAsStringAsync();
                var _resultregis6 = _contentregis6.Result;
                LeadExecutorNameObject _deserialized_postregis6 = new LeadExecutorNameObject();
                _deserialized_postregis6 = JsonConvert.DeserializeObject<LeadExecutorNameObject>(_resultregis6);

                if (_deserialized_postregis6.Status == "success")
                {
                    ddlExecutorName.ItemsSource = _deserialized_postregis6.Result;
                }
            }
            catch (Exception r)
            {
                r.Message.ToString();
                return;
            }
      }

        /// <summary>
        /// Gets the regions that can be chosen for allocation and binds them to ddlRegion.
        /// OnAllocatorRoleChange reads from this picker later.
        /// </summary>
        public async void RegionBind()
        {
            try
                {
                    string url = "LeadManagement/BindingRegionAssignForAllocationExecution";
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    var response = await _Client.GetStringAsync(url);
                    var listcat = JsonConvert.DeserializeObject<LeadAllocatorRegionObject>(response);
                    if (listcat.Status == "success")
                    {
                        ddlRegion.ItemsSource = listcat.Result;
                    }
                }
                catch (Exception e)
                {
                    e.Message.ToString();
                    return;
                }
        }

        /// <summary>
        /// Gets the allocator roles and binds them to ddlAllocatorRole. Like the other binders, it
        /// shows nothing to the user on a failed status or an exception.
        /// </summary>
        public async void AllocatorRole()
        {
            try
            {
                string url = "LeadManagement/AllocatorRoleBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var response = await _Client.GetStringAsync(url);
                var listcat = JsonConvert.DeserializeObject<LeadAllocatorRoleObject>(response);
                if (listcat.Status == "success")
                {
                    ddlAllocatorRole.ItemsSource = listcat.Result;
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
                return;
            }
        }

        /// <summary>
        /// Runs when an allocator role is picked. It needs a region to be selected already: with
        /// ddlRegion at index -1 the lookup below fails, the catch returns, and ddlAllocatorName is
        /// not filled.
        /// </summary>
        public async void OnAllocatorRoleChange(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var index = picker.SelectedIndex;
                LeadAllocatorRoleResult rol = (LeadAllocatorRoleResult)(picker.ItemsSource[index]);
                // The region ID chosen here is what goes out as StateID for the allocator lookup,
                // converted to a string. The page's own StateID is not used for this request.
                LeadAllocatorRegionResult reg = (LeadAllocatorRegionResult)(ddlRegion.ItemsSource[ddlRegion.SelectedIndex]);

                string url = "LeadManagement/AllocatorNameBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                // The current user's ID and role come from Application.Current.Properties. If
                // either key is missing, or its value is not an integer, the conversion throws and
                // no names are bound.
                LeadAllocatorNameSend obj = new LeadAllocatorNameSend()
                {

                    AssignToRoleId = rol.RoleID,
                    AssignFromUserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString()),
                    AssignFromRoleID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["RoleID"].ToString()),
                    ProductId = ProductID,
                    StateID = Convert.ToString(reg.RegionID)
                };

                HttpContent httpContentreg = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                HttpResponseMessage _responseregis6 = await _Client.PostAsync(url, httpContentreg);
                var _contentregis6 = _responseregis6.Content.ReadAsStringAsync();
                var _resultregis6 = _contentregis6.Result;
                LeadAllocatorNameObject _deserialized_postregis6 = new LeadAllocatorNameObject();
                _deserialized_postregis6 = JsonConvert.DeserializeObject<LeadAllocatorNameObject>(_resultregis6);

                if (_deserialized_postregis6.Status == "success")
                {
                    ddlAllocatorName.ItemsSource = _deserialized_postregis6.Result;
                }
            }
            catch (Exception r)
            {
                r.Message.ToString();
                return;
            }
        }

        /// <summary>
        /// Saves the assignment. It fills the fields shared by both modes, then the branch for the
        /// current mode checks its two pickers and adds the target role, user and user type before
        /// posting. It goes to ThankYouPage only when the reply's Status is "success". Any other
        /// status leaves the user on this page without a message.
        /// </summary>
        private async void SaveClick(object sender, EventArgs e)
        {
            try
            {
                string url = "LeadManagement/AssignLeadForAllocationExectionInsert";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadAssignForAllocationExecuyionInsertSend obj = new LeadAssignForAllocationExecuyionInsertSend();
                // The mode label becomes the process ID in the request, so "2" (allocator) sends 2
                // and "3" (executor) sends 3.
                obj.LWFProcess_ID = Convert.ToInt32(lblradiostatus.Text);
                obj.Lead_ID = LeadID.ToString();
                // Reads the RoleID, UserID and UserTypeID session properties. If a key is missing
                // or not numeric, this throws and the catch shows the "Please Enter valid data"
                // alert.
                obj.AssignbyRoleID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["RoleID"].ToString());
                obj.AssignBy = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
                obj.AssignbyUserType = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserTypeID"].ToString());
                obj.CreatedBy = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
                // Both From_date and To_date are set to the device's current local time.
                obj.From_date = DateTime.Now;
                obj.To_date = DateTime.Now;
                obj.Remarks = "";
                obj.Status = 0;
                obj.Statusup = 1;
                if (lblradiostatus.Text == "2")
                {
                    // Sends the request only when both the allocator role and the allocator name
                    // are selected. Otherwise the else branch reports the first missing one.
                    if (ddlAllocatorRole.SelectedIndex > -1 && ddlAllocatorName.SelectedIndex > -1)
                    {
                        LeadAllocatorRoleResult rol = (LeadAllocatorRoleResult)(ddlAllocatorRole.ItemsSource[ddlAllocatorRole.SelectedIndex]);
                        obj.AssigntoRole = rol.RoleID;
                        LeadAllocatorNameResult nam = (LeadAllocatorNameResult)(ddlAllocatorName.ItemsSource[ddlAllocatorName.SelectedIndex]);
                        obj.AssignTo = nam.UserID;
                        // The user type follows only from the role ID. Role 21 sends 2, and any
                        // other role sends 5. The executor branch uses the same rule.
                        if(rol.RoleID==21)
                        {
                            obj.Assigntousertype = 2;
                        }
                        else
                        {
                            obj.Assigntousertype = 5;
                        }
                        HttpContent httpContentreg = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                        HttpResponseMessage _responseregis6 = await _Client.PostAsync(url, httpContentreg);
                        var _contentregis6 = _responseregis6.Content.ReadAsStringAsync();
                        var _resultregis6 = _contentregis6.Result;
                        LeadAllocationExecutionResult _deserialized_postregis6 = new LeadAllocationExecutionResult();
                        _deserialized_postregis6 = JsonConvert.DeserializeObject<LeadAllocationExecutionResult>(_resultregis6);

                        if (_deserialized_postregis6.Status == "success")
                        {
                            await Navigation.PushAsync(new ThankYouPage("2"));
                        }

                    }
                    else
                    {
                        // If neither picker is selected, only the role message appears, because
                        // the role check comes first.
                        if(ddlAllocatorRole.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please Select Allocator Role");
                            return;
                        }
                        else if(ddlAllocatorName.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please Select Allocator Name");
                            return;
                        }
                    } 
                }
                else
                {
                    // Executor mode covers every label value except "2". It follows the same steps
                    // as the allocator branch but reads the executor pickers and the executor
                    // result types.
                    if (ddlExecutorRole.SelectedIndex > -1 && ddlExecutorName.SelectedIndex > -1)
                    {
                        ExecutorRoleResult rol = (ExecutorRoleResult)(ddlExecutorRole.ItemsSource[ddlExecutorRole.SelectedIndex]);
                        obj.AssigntoRole = rol.RoleID;
                        LeadExecutorNameResult nam = (LeadExecutorNameResult)(ddlExecutorName.ItemsSource[ddlExecutorName.SelectedIndex]);
                        obj.AssignTo = nam.UserID;
                        if (rol.RoleID == 21)
                        {
                            obj.Assigntousertype = 2;
                        }
                        else
                        {
                            obj.Assigntousertype = 5;
                        }
                        HttpContent httpContentreg = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                        HttpResponseMessage _responseregis6 = await _Client.PostAsync(url, httpContentreg);
                        var _contentregis6 = _responseregis6.Content.ReadAsStringAsync();
                        var _resultregis6 = _contentregis6.Result;
                        LeadAllocationExecutionResult _deserialized_postregis6 = new LeadAllocationExecutionResult();
                        _deserialized_postregis6 = JsonConvert.DeserializeObject<LeadAllocationExecutionResult>(_resultregis6);

                        if (_deserialized_postregis6.Status == "success")
                        {
                            await Navigation.PushAsync(new ThankYouPage("2"));
                        }

                    }
                    else
                    {
                        // Same order as the allocator check: a missing role is reported before a
                        // missing name.
                        if (ddlExecutorRole.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please Select Executor Role");
                            return;
                        }
                        else if (ddlExecutorName.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please Select Executor Name");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var aaa = ex;
                await this.DisplayAlert("", "Please Enter valid data", "Okay");
                return;
            }

        }
    }
}
