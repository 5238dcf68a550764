/*
 * Builds the page's UI in code: a busy indicator bound to IsBusy, above a swipeable two-tab view.
 * Each tab stacks a hidden no-record message over a list templated by CreateActivityTemplate or
 * CreateOpportunityTemplate. The constructor builds this layout, then adds a filter toolbar item.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;

namespace QuadaRo
{
    public partial class ManageActivityandOpportunity : ContentPage
    {
        private ActivityIndicator indicator;
        private SfTabView Tab_View;
        /// <summary>
        /// Starts hidden; it sits above the activity list in the same tab.
        /// </summary>
        private StackLayout st_norecord_activity;
        private ListView lvManageActivity;
        private StackLayout st_norecord_Opportunity;
        private ListView lvManageOpportunity;

        public ManageActivityandOpportunity()
        {
            InitializeComponent();
            this.Title = "Manage Dashboard";
            var FilterIcon = new ToolbarItem { Icon = "ic_filltericon.png", Priority = 0,  };
            FilterIcon.Clicked += FilterClick;

            this.ToolbarItems.Add(FilterIcon);
        }

        private void InitializeComponent()
        {
            var rootLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#F2F2F2")
            };

            indicator = new ActivityIndicator
            {
                Color = Color.Black
            };
            indicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            rootLayout.Children.Add(indicator);

            var contentLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 2, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };

            Tab_View = new SfTabView
            {
                TabHeaderBackgroundColor = Color.FromHex("#0A72AB"),
                VisibleHeaderCount = 2,
                EnableSwiping = true,
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    Color = Color.White,
                    Position = SelectionIndicatorPosition.Bottom,
                    StrokeThickness = 2
                }
            };

            // Activity tab
            var activityTab = new SfTabItem
            {
                Title = "Manage Activity",
                TitleFontColor = Color.FromHex("#CCCCCC"),
                SelectionColor = Color.White,
                TitleFontSize = 16
            };

            var activityLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            st_norecord_activity = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 50, 0, 0),
                IsVisible = false
            };
            st_norecord_activity.Children.Add(new Label
            {
                Text = "Oops !",
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center
            });
            st_norecord_activity.Children.Add(new Label
            {
                Text = "No Activity scheduled for today.\n Create your activity",
                TextColor = Color.Black,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center
            });
            activityLayout.Children.Add(st_norecord_activity);

            lvManageActivity = new ListView
            {
                Margin = new Thickness(0, 3, 0, 0),
                BackgroundColor = Color.FromHex("#F2F2F2"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = CreateActivityTemplate(),
                Footer = new StackLayout { HeightRequest = 10 }
            };
            activityLayout.Children.Add(lvManageActivity);

            activityTab.Content = activityLayout;
            Tab_View.Items.Add(activityTab);

            // Opportunity tab
            var opportunityTab = new SfTabItem
            {
                Title = "Manage Opportunity",
                TitleFontColor = Color.FromHex("#CCCCCC"),
                SelectionColor = Color.White,
                TitleFontSize = 16
            };

            var opportunityLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            st_norecord_Opportunity = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 50, 0, 0),
                IsVisible = false
            };
            st_norecord_Opportunity.Children.Add(new Label
            {
                Text = "Oops !",
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center
            });
            st_norecord_Opportunity.Children.Add(new Label
            {
                Text = "No Record Found",
                TextColor = Color.Black,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center
            });
            opportunityLayout.Children.Add(st_norecord_Opportunity);

            lvManageOpportunity = new ListView
            {
                Margin = new Thickness(0, 3, 0, 0),
                BackgroundColor = Color.FromHex("#F2F2F2"),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = CreateOpportunityTemplate(),
                Footer = new StackLayout { HeightRequest = 10 }
            };
            opportunityLayout.Children.Add(lvManageOpportunity);

            opportunityTab.Content = opportunityLayout;
            Tab_View.Items.Add(opportunityTab);

            contentLayout.Children.Add(Tab_View);
            rootLayout.Children.Add(contentLayout);

            Content = rootLayout;
        }

        public async void NewTabClick(object sender, EventArgs e)
        {
        }
    }
}
