/*
 * Builds a page that shows a 100% stacked horizontal bar chart and a card list of the current
 * user's opportunities, with tap handlers that switch which of the two is visible. The constructor
 * first fills twelve hard-coded two-point series into the chart, then runs one SQL query against
 * the local store and binds the returned JObject rows to the list. Each card's row holds its own
 * bindings, so the create-activity and open-activity handlers read the tapped image's JObject
 * context to build an OpportunityActivityViewModel. Three tap handlers share the IsVisible flags
 * of oggg, listList and graphGraph, so the screen shown depends on the order they fire in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.ViewModels;
using Syncfusion.XForms.TabView;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageOpportunityListGraph : ContentPage
    {
        /// <summary>
        /// The chart and the query sit in separate try blocks, so a failing query leaves the chart
        /// in place. A failure in InitializeComponent or while building the chart skips everything
        /// after it, including the query.
        /// </summary>
        public ManageOpportunityListGraph()
        {
            try
            {
                InitializeComponent();

                // This collects the series so they can be added to graph1 in one loop. The chart
                // stacks them in the order they appear in this list.
                List<HorizontalStacked100Series> stackedColumn100Series = new List<HorizontalStacked100Series>();
                // This view model is local and only supplies the twelve collections that become
                // ItemsSource values. Nothing binds to it afterwards.
                ViewModelOpportunity _viewModel = new ViewModelOpportunity();
 
                //prospecting
                _viewModel.StackedColumn100Series1 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 0),
                    new ChartDataModel("User2", 25),

                };

                // Qualification 
                _viewModel.StackedColumn100Series2 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 0),
                    new ChartDataModel("User2",75),

                };

                //01% 
                _viewModel.StackedColumn100Series3 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 25),
                    new ChartDataModel("User2",25),
                    
                };


                //proposal
                _viewModel.StackedColumn100Series4 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 30),
                    new ChartDataModel("User2",30),
                    
                };


                //30%
                _viewModel.StackedColumn100Series5 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 5),
                    new ChartDataModel("User2",50),

                };
     

                //50%
                _viewModel.StackedColumn100Series6 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1",20),
                    new ChartDataModel("User2",10),
                    
                };

                //75%
                _viewModel.StackedColumn100Series7 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1", 6),
                    new ChartDataModel("User2", 45),

                };

                //90%
                _viewModel.StackedColumn100Series8 = new ObservableCollection<ChartDataModel>
                {

                    new ChartDataModel("User1", 16),
                    new ChartDataModel("User2",30),

                };

                //closed
                _viewModel.StackedColumn100Series9 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1",30),
                   
                    new ChartDataModel("User2",20),
                    
                };
              

                //Closed Won 
                _viewModel.StackedColumn100Series10 = new ObservableCollection<ChartDataModel>
                {
                    new ChartDataModel("User1",20),

                    new ChartDataModel("User2",50),
                    
                };

                //Closed Lost
                _viewModel.StackedColumn100Series11 = new ObservableCollection<ChartDataModel>
                {

                    new ChartDataModel("User1",10),

                    new ChartDataModel("User2",25),
                 
                };

                //Closed Campaign
                _viewModel.StackedColumn100Series12 = new ObservableCollection<ChartDataModel>
                {

                    new ChartDataModel("User1",19),

                    new ChartDataModel("User2",20),
                
                };

                // In a 100% stacked series, points that share an x value are scaled to fill the
                // whole bar. For example, if both User1 points line up, User1's twelve values add
                // up to 181, so the 30 in the fourth series fills about 16.6% of that bar. User2's
                // values add up to 405.
                stackedColumn100Series.AddRange(new[] {
                    new HorizontalStacked100Series
                    {
                        // Only the first two series set ShowTooltip, so tapping the other ten
                        // segments shows no tooltip.
                        ShowTooltip = true,
                        ItemsSource = _viewModel.StackedColumn100Series1,
                        XBindingPath = "Week",
                        YBindingPath = "Value1",
                        
                    },
                   new HorizontalStacked100Series
                   {

                       ItemsSource = _viewModel.StackedColumn100Series2,
                       XBindingPath = "Week",
                       YBindingPath = "Value1",
                       ShowTooltip = true,
                    
                   },
                    
                   new HorizontalStacked100Series
                   {

                       ItemsSource = _viewModel.StackedColumn100Series3,
                       XBindingPath = "Week",
                       YBindingPath = "Value1",
                       
                   },
                   new HorizontalStacked100Series
                   {

                       ItemsSource = _viewModel.StackedColumn100Series4,
                       XBindingPath = "Week",
                       YBindingPath = "Value1",
                    
                   },
                    new HorizontalStacked100Series
                    {
                        ItemsSource = _viewModel.StackedColumn100Series5,
                        XBindingPath = "Week",
                        YBindingPath = "Value1",
                        
                    },
                    new HorizontalStacked100Series
                    {
                        ItemsSource = _viewModel.StackedColumn100Series6,
                        XBindingPath = "Week",
                        YBindingPath = "Value1",
                        
                    },
                    new HorizontalStacked100Series
                    {
                        ItemsSource = _viewModel.StackedColumn100Series7,
                        XBindingPath = "Week",
                        YBindingPath = "Value1",
                        
                    },
                     new HorizontalStacked100Series
                     {
                         ItemsSource = _viewModel.StackedColumn100Series8,
                         XBindingPath = "Week",
                         YBindingPath = "Value1",
               
                     },
                      new HorizontalStacked100Series
                      {
                          ItemsSource = _viewModel.StackedColumn100Series9,
                          XBindingPath = "Week",
                          YBindingPath = "Value1",
           
                      },
                      new HorizontalStacked100Series
                      {
                          ItemsSource = _viewModel.StackedColumn100Series10,
                          XBindingPath = "Week",
                          YBindingPath = "Value1",           
                      },
                      new HorizontalStacked100Series
                      {
                          ItemsSource = _viewModel.StackedColumn100Series11,
                          XBindingPath = "Week",
                          YBindingPath = "Value1",
                      },
                       new HorizontalStacked100Series
                       {
                           ItemsSource = _viewModel.StackedColumn100Series12,
                           XBindingPath = "Week",
                           YBindingPath = "Value1",
                       }
                 });
                // The series are added one by one to the chart's existing Series collection, so
                // any series declared in XAML stay ahead of these.
                foreach (var series in stackedColumn100Series)
                {
                    graph1.Series.Add(series);
                }

                // This inner catch only logs, so if the query or the read fails, opportunityList
                // keeps whatever ItemsSource it had before.
                try
                {
                    // The owner filter uses the first entry of UserViewModel.UserList; an empty
                    // list throws here and lands in the catch below. Single quotes in the id are
                    // doubled before it is spliced in, and a null id leaves the quoted literal
                    // empty. The CASE branches turn category and workflow codes into display text.
                    // The two visibility columns become the strings 'true' or 'false' depending on
                    // whether activityId is null. The self-join adds one row for each opportunity
                    // row with the same id. Its state test sits in WHERE, so rows with no oc match
                    // are dropped, because comparing null to '000' is not true.
                    string query = @"select ko.OpportunityId_SVMXC__c as opportunityIdShow,ko.Contact__c as Contact,case when upper(ko.Category__c) = 'A' then 'Active' when upper(ko.Category__c) = 'B' then 'Lost' when upper(ko.Category__c) = 'C' then 'Campaign' else ko.Category__c end Category,ko.Name as organisationName,ko.ExpectedValue_SVMXC__c as expectedValue,ko.StartDate_SVMXC__c as startDate,ko.ExpectedClosureDate_SVMXC__c as expectedClosureDate,ko.OrderType__c as orderType,ko.OpportunityType_SVMXC__c as opportunityType,case when upper(ko.ActiveSWorkflowState__c) = '001' then 'In Definition' when upper(ko.ActiveSWorkflowState__c) = '002' then 'Open' when upper(ko.ActiveSWorkflowState__c) = '003' then 'Order Confirmed' when upper(ko.ActiveSWorkflowState__c) = '004' then 'Won' when upper(ko.ActiveSWorkflowState__c) = '005' then 'Lost' else ko.ActiveSWorkflowState__c end opportunitySatge_Status,ko.Quantity_SVMXC__c as quantity,ko.opporatunityCat__c as OppoCategory, us.name as oppownername,us.SVMXC__Country__c as ownercountry,ko.onetask,ko.activityId,case when ko.activityId is null then 'true' else 'false' end IsCloseVisible,case when ko.activityId is null then 'false' else 'true' end IsOpenVisible,ko.upsaleAmount from opportunity as ko left join opportunity as oc on  ko.OpportunityId_SVMXC__c = oc.OpportunityId_SVMXC__c left join user us on ko.OwnerId = us.UserId where ko.Owner_SVMXC__c = '" + UserViewModel.UserList[0].UserId?.Replace("'", "''") + @"' and ko.OpportunityType_SVMXC__c is not null and ko.Category__c is not null and  ko.Category__c != '' and oc.ActiveSWorkflowState__c != '000'";
                    
                    // The second argument passes no parameters; the whole filter is already inside
                    // the query string.
                    var result = SaferSql.SelectData(query, null);
                    // Each row comes back as a JObject whose keys are the column aliases above.
                    // The card bindings and the click handlers use those same keys.
                    var rows = result.Read<JObject>();

                    // Assigning the list here, inside the constructor, fills it before the page
                    // first appears.
                    opportunityList.ItemsSource = rows;
                }
                catch (Exception Ex)
                {
                    // The exception is only written to the console; the page stays up with the
                    // chart but no list rows.
                    Console.WriteLine(Ex);
                }
            }
            catch (Exception ex)
            {
                // The outer catch also only logs, so a page that failed partway through its build
                // is still shown.
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// Handler for tapping an image whose binding context is a list row. It opens the activity
        /// view for that row's activityId.
        /// </summary>
        void Open_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Navigation goes through this page's own navigation stack, whatever page is
                // currently Application.Current.MainPage.
                var root = this;
                // If the sender is not an Image, the cast throws and the catch below logs it.
                var senderIMG = (Image)sender;
                OpportunityActivityViewModel _viewMo = new OpportunityActivityViewModel();
                // If the context is not a JObject, item is null and the next line throws into the
                // catch.
                var item = senderIMG.BindingContext as JObject;
                _viewMo.ActivityId = (string)item["activityId"];

                // PushAsync is not awaited, so this catch only sees errors raised before the call
                // returns its task.
                root.Navigation.PushAsync(new AccountActivityViewComponent(_viewMo));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Handler for the create-activity image in each card. The image's binding context is set
        /// to the whole row, so the row's fields can be copied into a new view model for the popup.
        /// </summary>
        void Create_Click(object sender, System.EventArgs e)
        {
            try
            {
                var senderIMG = (Image)sender;
                OpportunityActivityViewModel _viewMo = new OpportunityActivityViewModel();
                var item = senderIMG.BindingContext as JObject;
                // The keys here must match the aliases opportunityIdShow, organisationName and
                // Contact in the constructor's query.
                _viewMo.OpportunityId = (string)item["opportunityIdShow"];
                _viewMo.OpporunityName = (string)item["organisationName"];
                _viewMo.Contact = (string)item["Contact"];

                // The form opens as a popup through Rg.Plugins.Popup, not by pushing onto the
                // page's own navigation stack.
                PopupNavigation.Instance.PushAsync(new OpportunityActivityComponentPage(_viewMo));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// When oggg is visible, this shows the graph and hides oggg; otherwise it shows both the
        /// list and oggg. Neither branch hides listList or graphGraph, so the two can end up
        /// visible together.
        /// </summary>
        void list_item_Tapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // The branch depends only on oggg, whatever state the other two views are in.
            if (oggg.IsVisible)
            {
                graphGraph.IsVisible = true;
                oggg.IsVisible = false;
            }
            else
            {
              
                    // graphGraph is left untouched here, so if it was visible it stays visible
                    // beside the list.
                    listList.IsVisible = true;
                    oggg.IsVisible = true;
                

            }
        }
        /// <summary>
        /// This works like list_item_Tapped but keys on listList. A visible list is swapped for the
        /// graph; otherwise the list and oggg are both shown.
        /// </summary>
        void list_item_Taedpped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // oggg is not changed in this branch, so it keeps its earlier visibility while the
            // graph is shown.
            if (listList.IsVisible)
            {
                graphGraph.IsVisible = true;
                listList.IsVisible = false;
            }
            else
            {
                // This branch also leaves graphGraph as it was.
                listList.IsVisible = true;
                oggg.IsVisible = true;
            }
        }
        /// <summary>
        /// This only acts when the graph is visible: it hides the graph and shows the list. If the
        /// graph is already hidden, a tap does nothing.
        /// </summary>
        void list_item_Tapd(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // With no else branch, repeated taps after the first one leave the views unchanged.
            if (graphGraph.IsVisible)
            {
                graphGraph.IsVisible = false;
                listList.IsVisible = true;
            }
        }

        // Item template of the opportunity list.
        private ViewCell CreateOpportunityCell()
        {
            // The card has three stacked parts: a header with the underlined opportunity id, a
            // block of caption and value rows, and an action row on the right with the create and
            // close icons.
            var opportunityIdLabel = new Label
            {
                TextDecorations = TextDecorations.Underline,
                TextColor = Color.FromHex("#0A72AB"),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // The binding paths in this template are the column aliases from the constructor's
            // query, so renaming an alias there means changing the path here too.
            opportunityIdLabel.SetBinding(Label.TextProperty, "opportunityIdShow");

            var idStack = new StackLayout();
            idStack.Children.Add(opportunityIdLabel);

            // The id goes in the auto-width column, and an empty StackLayout fills the star
            // column.
            var headerGrid = CreateTwoColumnGrid();
            headerGrid.Children.Add(idStack, 0, 0);
            headerGrid.Children.Add(new StackLayout(), 1, 0);

            var organisationValue = CreateValueLabel("organisationName");
            organisationValue.HorizontalTextAlignment = TextAlignment.Start;
            // The organisation value goes in its own grid with a width request of 220, unlike the
            // other detail rows, which hold their value label directly.
            var organisationGrid = new Grid { WidthRequest = 220 };
            organisationGrid.Children.Add(organisationValue, 0, 0);
            var organisationRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            organisationRow.Children.Add(CreateCaptionLabel("Organisation :"));
            organisationRow.Children.Add(organisationGrid);

            var detailsStack = new StackLayout();
            detailsStack.Children.Add(CreateDetailRow("Category :", "Category"));
            detailsStack.Children.Add(organisationRow);
            detailsStack.Children.Add(CreateDetailRow("Contact Name :", "Contact"));
            detailsStack.Children.Add(CreateDetailRow("Order Type :", "orderType"));
            detailsStack.Children.Add(CreateDetailRow("Opportunity Category :", "OppoCategory"));
            detailsStack.Children.Add(CreateDetailRow("Quantity :", "quantity"));
            detailsStack.Children.Add(CreateDetailRow("Value :", "expectedValue"));
            detailsStack.Children.Add(CreateDetailRow("Start Date :", "startDate"));
            detailsStack.Children.Add(CreateDetailRow("Exp. Closure Date :", "expectedClosureDate"));
            detailsStack.Children.Add(CreateDetailRow("Opportunity Type :", "opportunityType"));
            detailsStack.Children.Add(CreateDetailRow("Status :", "opportunitySatge_Status"));

            var detailsGrid = CreateTwoColumnGrid();
            detailsGrid.Children.Add(detailsStack, 0, 0);

            var createImage = new Image
            {
                Source = "ic_create_activity.png",
                Margin = new Thickness(5, 0, 0, 0)
            };
            // This keeps the whole row as the image's binding context, so
            // Create_Click reads its sender's context after this binding is applied.
            createImage.SetBinding(BindableObject.BindingContextProperty, ".");
            var createTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            createTap.Tapped += Create_Click;
            createImage.GestureRecognizers.Add(createTap);

            var createStack = new StackLayout();
            // The create icon is shown or hidden through the IsOpenVisible column, which the query
            // sets to 'true' only when activityId is not null.
            createStack.SetBinding(VisualElement.IsVisibleProperty, "IsOpenVisible");
            createStack.Children.Add(createImage);

            var closeImage = new Image
            {
                Source = "ic_cross.png",
                Margin = new Thickness(5, 0, 0, 0),
                HeightRequest = 20,
                WidthRequest = 20
            };
            // The close icon uses IsCloseVisible, the opposite of IsOpenVisible, so for each row
            // the query makes exactly one of the two icons visible.
            closeImage.SetBinding(VisualElement.IsVisibleProperty, "IsCloseVisible");

            // End alignment inside the star column of actionGrid pushes the icons to the right
            // edge of the card.
            var actionStack = new StackLayout { HorizontalOptions = LayoutOptions.End };
            actionStack.Children.Add(createStack);
            actionStack.Children.Add(closeImage);

            // The empty horizontal StackLayout takes the auto column, so the star column holding
            // the actions gets the rest of the width.
            var actionGrid = CreateTwoColumnGrid();
            actionGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal }, 0, 0);
            actionGrid.Children.Add(actionStack, 1, 0);

            var content = new StackLayout { Orientation = StackOrientation.Vertical };
            content.Children.Add(headerGrid);
            content.Children.Add(detailsGrid);
            content.Children.Add(actionGrid);

            // The Frame gives each card rounded corners and a side margin of 10 with a top margin
            // of 5, so neighbouring cards are spaced apart.
            return new ViewCell
            {
                View = new Frame
                {
                    CornerRadius = 10,
                    Margin = new Thickness(10, 5, 10, 0),
                    Content = content
                }
            };
        }

        /// <summary>
        /// Returns a one-row grid whose first column sizes to its content and whose second column
        /// takes the remaining width. The header, details and action sections each use a new one.
        /// </summary>
        private static Grid CreateTwoColumnGrid()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            return grid;
        }

        /// <summary>
        /// Builds one horizontal caption and value pair. The caption is fixed text, and the value
        /// is bound to the given path on the row.
        /// </summary>
        private static StackLayout CreateDetailRow(string caption, string path)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(CreateCaptionLabel(caption));
            row.Children.Add(CreateValueLabel(path));
            return row;
        }

        /// <summary>
        /// Caption labels are bold black text at size 14 with no binding.
        /// </summary>
        private static Label CreateCaptionLabel(string caption)
        {
            return new Label
            {
                TextColor = Color.Black,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                Text = caption
            };
        }

        /// <summary>
        /// Value labels use the same colour and size as captions but are not bold, and their text
        /// comes from a binding.
        /// </summary>
        private static Label CreateValueLabel(string path)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontSize = 14
            };
            // The binding resolves against the label's inherited binding context, which is the
            // list row for the card.
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
