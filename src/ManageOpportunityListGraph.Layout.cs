/*
 * Builds the opportunity page's view tree in code. A content AbsoluteLayout layers a busy
 * indicator bound to IsBusy, a grid cell shared by a four-tab chart view and a one-tab list view,
 * a List/Graph radio pair, and a floating add button. Named elements are registered in a name
 * scope and copied into fields, so the rest of the partial class can fill the charts and lists and
 * toggle their visibility. Chart series bind X to "Label" or "Days" and Y to "Count", "Funnel" or
 * "Quantity", so their item sources must expose those properties.
 */
using Xamarin.Forms;

namespace QuadaRo
{
    public partial class ManageOpportunityListGraph : ContentPage
    {
        ActivityIndicator indicator;
        /// <summary>
        /// Placed in row 0, column 0 of the same grid as OpportunityListView, so the two tab views
        /// overlap.
        /// </summary>
        Syncfusion.XForms.TabView.SfTabView AType;
        Syncfusion.SfChart.XForms.ColumnSeries Opt_Stages;
        /// <summary>
        /// Starts hidden; the closure chart's "No Record Found" message.
        /// </summary>
        StackLayout st_norecord_view;
        Syncfusion.SfChart.XForms.SfChart opt_closer_view;
        Syncfusion.SfChart.XForms.DoughnutSeries Opt_closer;
        Syncfusion.SfChart.XForms.DoughnutSeries Opt_Category;
        Syncfusion.SfChart.XForms.AreaSeries Opt_projection_series;
        Syncfusion.SfChart.XForms.AreaSeries Opt_projection_series1;
        Syncfusion.XForms.TabView.SfTabView OpportunityListView;
        /// <summary>
        /// Starts hidden, as does lvOpportunityList.
        /// </summary>
        StackLayout st_norecord;
        ListView lvOpportunityList;
        Plugin.InputKit.Shared.Controls.RadioButton chkList;
        Plugin.InputKit.Shared.Controls.RadioButton chkGraph;
        AbsoluteLayout floatingbutton;
        StackLayout Create_Activity;

        /// <summary>
        /// Row template of lvOpportunityList: binds the BindList projection; the create icon
        /// carries opportunityId to Create_Click.
        /// </summary>
        class OpportunityItemTemplate
        {
            /// <summary>
            /// Holds the chain of containers from the DataTemplate up to the page; LoadDataTemplate
            /// never reads it.
            /// </summary>
            public object[] parentValues;
            /// <summary>
            /// Must be set before the list creates its first cell, because LoadDataTemplate
            /// subscribes root.Create_Click.
            /// </summary>
            public ManageOpportunityListGraph root;

            public object LoadDataTemplate()
            {
                var details = new StackLayout();
                // Each pair is a caption and a binding path, and each path must match an item
                // property name exactly.
                foreach (var field in new[] {
                    ("Opportunity Id :", "opportunityIdShow"), ("Category :", "category"), ("Organisation :", "organisationName"),
                    ("Contact Name :", "Contact"), ("Order Type :", "orderType"), ("Opportunity Category :", "OppoCategory"),
                    ("Quantity :", "quantity"), ("Value :", "expectedValue"), ("Start Date :", "startDate"),
                    ("Exp. Closure Date :", "expectedClosureDate"), ("Opportunity Type :", "opportunityType"), ("Status :", "opportunitySatge_Status") })
                {
                    var value = new Label { TextColor = Color.Black, FontSize = 14 };
                    value.SetBinding(Label.TextProperty, field.Item2);
                    var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                    row.Children.Add(new Label { Text = field.Item1, TextColor = Color.Black, FontSize = 14, FontAttributes = FontAttributes.Bold });
                    row.Children.Add(value);
                    details.Children.Add(row);
                }
                var create = new Image { Source = "ic_create_activity.png", Margin = new Thickness(5, 0, 0, 0) };
                // The image's BindingContext becomes the row's opportunityId, so Create_Click can
                // read the id from the sender.
                create.SetBinding(BindableObject.BindingContextProperty, "opportunityId");
                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += root.Create_Click;
                create.GestureRecognizers.Add(tap);
                var createHolder = new StackLayout();
                // IsOpen shows the create icon and IsClosed shows the cross; each flag is bound
                // separately.
                createHolder.SetBinding(VisualElement.IsVisibleProperty, "IsOpen");
                createHolder.Children.Add(create);
                var cross = new Image { Source = "ic_cross.png", Margin = new Thickness(5, 0, 0, 0), HeightRequest = 20, WidthRequest = 20 };
                cross.SetBinding(VisualElement.IsVisibleProperty, "IsClosed");
                var actions = new StackLayout { HorizontalOptions = LayoutOptions.End };
                actions.Children.Add(createHolder);
                actions.Children.Add(cross);
                var content = new StackLayout { Orientation = StackOrientation.Vertical };
                content.Children.Add(details);
                content.Children.Add(actions);
                // ListView templates must return a Cell, so the Frame is wrapped in a ViewCell.
                return new ViewCell { View = new Frame { CornerRadius = 10, Margin = new Thickness(10, 5, 10, 0), Content = content } };
            }
        }

        private void InitializeComponent()
        {
            global::Xamarin.Forms.ToolbarItem ToolbarItem_1 = new global::Xamarin.Forms.ToolbarItem();
            global::Xamarin.Forms.Xaml.BindingExtension BindingExtension_1 = new global::Xamarin.Forms.Xaml.BindingExtension();
            global::Xamarin.Forms.Xaml.BindingExtension BindingExtension_2 = new global::Xamarin.Forms.Xaml.BindingExtension();
            global::Xamarin.Forms.ActivityIndicator ActivityIndicator_indicator = new global::Xamarin.Forms.ActivityIndicator();
            global::Xamarin.Forms.StackLayout StackLayout_1 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.RowDefinition RowDefinition_1 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition ColumnDefinition_1 = new global::Xamarin.Forms.ColumnDefinition();
            global::Syncfusion.XForms.TabView.SelectionIndicatorSettings SelectionIndicatorSettingsAType = new global::Syncfusion.XForms.TabView.SelectionIndicatorSettings();
            global::Xamarin.Forms.RowDefinition RowDefinition_2 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition ColumnDefinition_2 = new global::Xamarin.Forms.ColumnDefinition();
            global::Syncfusion.SfChart.XForms.ChartLegend ChartLegend_Opt_Stages = new global::Syncfusion.SfChart.XForms.ChartLegend();
            global::Syncfusion.SfChart.XForms.ChartAxisTitle ChartAxisTitle_Opt_Stages = new global::Syncfusion.SfChart.XForms.ChartAxisTitle();
            global::Syncfusion.SfChart.XForms.CategoryAxis CategoryAxis_Opt_Stages = new global::Syncfusion.SfChart.XForms.CategoryAxis();
            global::Syncfusion.SfChart.XForms.ChartAxisTitle ChartAxisTitle_Opt_Stages1 = new global::Syncfusion.SfChart.XForms.ChartAxisTitle();
            global::Syncfusion.SfChart.XForms.NumericalAxis NumericalAxis_Opt_Stages = new global::Syncfusion.SfChart.XForms.NumericalAxis();
            global::Syncfusion.SfChart.XForms.ChartDataMarker ChartDataMarker_Opt_Stages = new global::Syncfusion.SfChart.XForms.ChartDataMarker();
            global::Syncfusion.SfChart.XForms.ColumnSeries ColumnSeries_Opt_Stages = new global::Syncfusion.SfChart.XForms.ColumnSeries();
            global::Syncfusion.SfChart.XForms.SfChart SfChart_Opt_Stages = new global::Syncfusion.SfChart.XForms.SfChart();
            global::Xamarin.Forms.StackLayout StackLayout_Opt_Stages = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid Grid_2 = new global::Xamarin.Forms.Grid();
            global::Syncfusion.XForms.TabView.SfTabItem SfTabItem_Opt_Stages = new global::Syncfusion.XForms.TabView.SfTabItem();
            global::Xamarin.Forms.RowDefinition RowDefinition_3 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition ColumnDefinition_3 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.Label Label_1 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label Label_2 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout StackLayout_st_norecord_view = new global::Xamarin.Forms.StackLayout();
            global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle ChartLegendLabelStyle_Opt_closer = new global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle();
            global::Syncfusion.SfChart.XForms.ChartLegend ChartLegend_Opt_closer = new global::Syncfusion.SfChart.XForms.ChartLegend();
            global::Syncfusion.SfChart.XForms.ChartDataMarker ChartDataMarker_Opt_closer = new global::Syncfusion.SfChart.XForms.ChartDataMarker();
            global::Syncfusion.SfChart.XForms.DoughnutSeries DoughnutSeries_Opt_closer = new global::Syncfusion.SfChart.XForms.DoughnutSeries();
            global::Syncfusion.SfChart.XForms.SfChart SfChart_opt_closer_view = new global::Syncfusion.SfChart.XForms.SfChart();
            global::Xamarin.Forms.StackLayout StackLayout_Opt_closer = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid Grid_3 = new global::Xamarin.Forms.Grid();
            global::Syncfusion.XForms.TabView.SfTabItem SfTabItem_Opt_closer = new global::Syncfusion.XForms.TabView.SfTabItem();
            global::Xamarin.Forms.RowDefinition RowDefinition_4 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition ColumnDefinition_4 = new global::Xamarin.Forms.ColumnDefinition();
            global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle ChartLegendLabelStyle_Opt_Category = new global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle();
            global::Syncfusion.SfChart.XForms.ChartLegend ChartLegend_Opt_Category = new global::Syncfusion.SfChart.XForms.ChartLegend();
            global::Syncfusion.SfChart.XForms.ChartDataMarker ChartDataMarker_Opt_Category = new global::Syncfusion.SfChart.XForms.ChartDataMarker();
            global::Syncfusion.SfChart.XForms.DoughnutSeries DoughnutSeries_Opt_Category = new global::Syncfusion.SfChart.XForms.DoughnutSeries();
            global::Syncfusion.SfChart.XForms.SfChart SfChart_Opt_Category = new global::Syncfusion.SfChart.XForms.SfChart();
            global::Xamarin.Forms.StackLayout StackLayout_Opt_Category = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid Grid_4 = new global::Xamarin.Forms.Grid();
            global::Syncfusion.XForms.TabView.SfTabItem SfTabItem_Opt_Category = new global::Syncfusion.XForms.TabView.SfTabItem();
            global::Xamarin.Forms.RowDefinition RowDefinition_5 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition ColumnDefinition_5 = new global::Xamarin.Forms.ColumnDefinition();
            global::Syncfusion.SfChart.XForms.ChartLegend ChartLegend_Opt_projection = new global::Syncfusion.SfChart.XForms.ChartLegend();
            global::Syncfusion.SfChart.XForms.ChartAxisTitle ChartAxisTitle_Opt_projection = new global::Syncfusion.SfChart.XForms.ChartAxisTitle();
            global::Syncfusion.SfChart.XForms.CategoryAxis CategoryAxis_Opt_projection = new global::Syncfusion.SfChart.XForms.CategoryAxis();
            global::Syncfusion.SfChart.XForms.ChartAxisTitle ChartAxisTitle_Opt_projection1 = new global::Syncfusion.SfChart.XForms.ChartAxisTitle();
            global::Syncfusion.SfChart.XForms.NumericalAxis NumericalAxis_Opt_projection = new global::Syncfusion.SfChart.XForms.NumericalAxis();
            global::Syncfusion.SfChart.XForms.ChartDataMarker ChartDataMarker_Opt_projection_series = new global::Syncfusion.SfChart.XForms.ChartDataMarker();
            global::Syncfusion.SfChart.XForms.AreaSeries AreaSeries_Opt_projection_series = new global::Syncfusion.SfChart.XForms.AreaSeries();
            global::Syncfusion.SfChart.XForms.ChartDataMarker ChartDataMarker_Opt_projection_series1 = new global::Syncfusion.SfChart.XForms.ChartDataMarker();
            global::Syncfusion.SfChart.XForms.AreaSeries AreaSeries_Opt_projection_series1 = new global::Syncfusion.SfChart.XForms.AreaSeries();
            global::Syncfusion.SfChart.XForms.SfChart SfChart_Opt_projection = new global::Syncfusion.SfChart.XForms.SfChart();
            global::Xamarin.Forms.StackLayout StackLayout_Opt_projection = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid Grid_5 = new global::Xamarin.Forms.Grid();
            global::Syncfusion.XForms.TabView.SfTabItem SfTabItem_Opt_projection = new global::Syncfusion.XForms.TabView.SfTabItem();
            global::Syncfusion.XForms.TabView.SfTabView SfTabView_AType = new global::Syncfusion.XForms.TabView.SfTabView();
            global::Xamarin.Forms.Label Label_3 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label Label_4 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout StackLayout_st_norecord = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.DataTemplate DataTemplate_1 = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.StackLayout StackLayout_3 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.ListView ListView_lvOpportunityList = new global::Xamarin.Forms.ListView();
            global::Xamarin.Forms.StackLayout StackLayout_4 = new global::Xamarin.Forms.StackLayout();
            global::Syncfusion.XForms.TabView.SfTabItem SfTabItem_3 = new global::Syncfusion.XForms.TabView.SfTabItem();
            global::Syncfusion.XForms.TabView.SfTabView SfTabView_OpportunityListView = new global::Syncfusion.XForms.TabView.SfTabView();
            global::Xamarin.Forms.Grid Grid_6 = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.StackLayout StackLayout_6 = new global::Xamarin.Forms.StackLayout();
            global::Plugin.InputKit.Shared.Controls.RadioButton RadioButton_chkList = new global::Plugin.InputKit.Shared.Controls.RadioButton();
            global::Plugin.InputKit.Shared.Controls.RadioButton RadioButton_chkGraph = new global::Plugin.InputKit.Shared.Controls.RadioButton();
            global::Plugin.InputKit.Shared.Controls.RadioButtonGroupView RadioButtonGroupView_1 = new global::Plugin.InputKit.Shared.Controls.RadioButtonGroupView();
            global::Xamarin.Forms.StackLayout StackLayout_5 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.AbsoluteLayout AbsoluteLayout_1 = new global::Xamarin.Forms.AbsoluteLayout();
            global::Xamarin.Forms.TapGestureRecognizer TapGestureRecognizer_1 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image Image_1 = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.StackLayout StackLayout_Create_Activity = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.AbsoluteLayout AbsoluteLayout_floatingbutton = new global::Xamarin.Forms.AbsoluteLayout();
            global::Xamarin.Forms.AbsoluteLayout AbsoluteLayout_Content = new global::Xamarin.Forms.AbsoluteLayout();
            global::Xamarin.Forms.Internals.NameScope __namescope = new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, __namescope);
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("indicator", (object) ActivityIndicator_indicator);
            if (ActivityIndicator_indicator.StyleId == (string)null) {
                (ActivityIndicator_indicator).StyleId = ("indicator");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("AType", (object) SfTabView_AType);
            if (SfTabView_AType.StyleId == (string)null) {
                (SfTabView_AType).StyleId = ("AType");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Opt_Stages", (object) ColumnSeries_Opt_Stages);
            if (ColumnSeries_Opt_Stages.StyleId == (string)null) {
                (ColumnSeries_Opt_Stages).StyleId = ("Opt_Stages");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("st_norecord_view", (object) StackLayout_st_norecord_view);
            if (StackLayout_st_norecord_view.StyleId == (string)null) {
                (StackLayout_st_norecord_view).StyleId = ("st_norecord_view");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("opt_closer_view", (object) SfChart_opt_closer_view);
            if (SfChart_opt_closer_view.StyleId == (string)null) {
                (SfChart_opt_closer_view).StyleId = ("opt_closer_view");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Opt_closer", (object) DoughnutSeries_Opt_closer);
            if (DoughnutSeries_Opt_closer.StyleId == (string)null) {
                (DoughnutSeries_Opt_closer).StyleId = ("Opt_closer");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Opt_Category", (object) DoughnutSeries_Opt_Category);
            if (DoughnutSeries_Opt_Category.StyleId == (string)null) {
                (DoughnutSeries_Opt_Category).StyleId = ("Opt_Category");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Opt_projection_series", (object) AreaSeries_Opt_projection_series);
            if (AreaSeries_Opt_projection_series.StyleId == (string)null) {
                (AreaSeries_Opt_projection_series).StyleId = ("Opt_projection_series");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Opt_projection_series1", (object) AreaSeries_Opt_projection_series1);
            if (AreaSeries_Opt_projection_series1.StyleId == (string)null) {
                (AreaSeries_Opt_projection_series1).StyleId = ("Opt_projection_series1");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("OpportunityListView", (object) SfTabView_OpportunityListView);
            if (SfTabView_OpportunityListView.StyleId == (string)null) {
                (SfTabView_OpportunityListView).StyleId = ("OpportunityListView");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("st_norecord", (object) StackLayout_st_norecord);
            if (StackLayout_st_norecord.StyleId == (string)null) {
                (StackLayout_st_norecord).StyleId = ("st_norecord");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("lvOpportunityList", (object) ListView_lvOpportunityList);
            if (ListView_lvOpportunityList.StyleId == (string)null) {
                (ListView_lvOpportunityList).StyleId = ("lvOpportunityList");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("chkList", (object) RadioButton_chkList);
            if (RadioButton_chkList.StyleId == (string)null) {
                (RadioButton_chkList).StyleId = ("chkList");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("chkGraph", (object) RadioButton_chkGraph);
            if (RadioButton_chkGraph.StyleId == (string)null) {
                (RadioButton_chkGraph).StyleId = ("chkGraph");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("floatingbutton", (object) AbsoluteLayout_floatingbutton);
            if (AbsoluteLayout_floatingbutton.StyleId == (string)null) {
                (AbsoluteLayout_floatingbutton).StyleId = ("floatingbutton");
            }
            ((global::Xamarin.Forms.Internals.INameScope)__namescope).RegisterName("Create_Activity", (object) StackLayout_Create_Activity);
            if (StackLayout_Create_Activity.StyleId == (string)null) {
                (StackLayout_Create_Activity).StyleId = ("Create_Activity");
            }
            indicator = ActivityIndicator_indicator;
            AType = SfTabView_AType;
            Opt_Stages = ColumnSeries_Opt_Stages;
            st_norecord_view = StackLayout_st_norecord_view;
            opt_closer_view = SfChart_opt_closer_view;
            Opt_closer = DoughnutSeries_Opt_closer;
            Opt_Category = DoughnutSeries_Opt_Category;
            Opt_projection_series = AreaSeries_Opt_projection_series;
            Opt_projection_series1 = AreaSeries_Opt_projection_series1;
            OpportunityListView = SfTabView_OpportunityListView;
            st_norecord = StackLayout_st_norecord;
            lvOpportunityList = ListView_lvOpportunityList;
            chkList = RadioButton_chkList;
            chkGraph = RadioButton_chkGraph;
            floatingbutton = AbsoluteLayout_floatingbutton;
            Create_Activity = StackLayout_Create_Activity;
            (this).SetValue(global::Xamarin.Forms.Page.TitleProperty, "Manage Opportunity");
            (ToolbarItem_1).Priority = (0);
            (ToolbarItem_1).SetValue(global::Xamarin.Forms.MenuItem.IconProperty, new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("ic_filltericon.png"));
            (ToolbarItem_1).Clicked += this.FilterClick;
            (this.ToolbarItems).Add(ToolbarItem_1);
            (AbsoluteLayout_Content).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (StackLayout_1).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (StackLayout_1).SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            (StackLayout_1).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (ActivityIndicator_indicator).SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new global::Xamarin.Forms.Rectangle(1.5D, 1.5D, 1D, 0.5D));
            (ActivityIndicator_indicator).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(150D, 250D, 0D, 0D));
            (ActivityIndicator_indicator).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (ActivityIndicator_indicator).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (BindingExtension_1).Path = "IsBusy";
            var __Binding1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)BindingExtension_1).ProvideValue(null);
            (ActivityIndicator_indicator).SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __Binding1);
            (BindingExtension_2).Path = "IsBusy";
            var __Binding2 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)BindingExtension_2).ProvideValue(null);
            (ActivityIndicator_indicator).SetBinding(global::Xamarin.Forms.ActivityIndicator.IsRunningProperty, __Binding2);
            (ActivityIndicator_indicator).SetValue(global::Xamarin.Forms.ActivityIndicator.ColorProperty, global::Xamarin.Forms.Color.Black);
            (StackLayout_1.Children).Add(ActivityIndicator_indicator);
            (AbsoluteLayout_Content.Children).Add(StackLayout_1);
            (StackLayout_6).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_6).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_6).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 2D, 0D, 0D));
            (StackLayout_6).SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            (RowDefinition_1).SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)Grid_6.GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(RowDefinition_1);
            (ColumnDefinition_1).SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)Grid_6.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(ColumnDefinition_1);
            (AType).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (AType).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (AType).SetValue(global::Syncfusion.XForms.TabView.SfTabView.TabHeaderBackgroundColorProperty, new global::Xamarin.Forms.Color(0.039215687662363052D, 0.44705882668495178D, 0.67058825492858887D, 1D));
            (AType).SetValue(global::Syncfusion.XForms.TabView.SfTabView.VisibleHeaderCountProperty, 2);
            (AType).SetValue(global::Syncfusion.XForms.TabView.SfTabView.EnableSwipingProperty, true);
            (SelectionIndicatorSettingsAType).SetValue(global::Syncfusion.XForms.TabView.SelectionIndicatorSettings.ColorProperty, global::Xamarin.Forms.Color.White);
            (SelectionIndicatorSettingsAType).SetValue(global::Syncfusion.XForms.TabView.SelectionIndicatorSettings.PositionProperty, global::Syncfusion.XForms.TabView.SelectionIndicatorPosition.Bottom);
            (SelectionIndicatorSettingsAType).SetValue(global::Syncfusion.XForms.TabView.SelectionIndicatorSettings.StrokeThicknessProperty, 2D);
            (AType).SetValue(global::Syncfusion.XForms.TabView.SfTabView.SelectionIndicatorSettingsProperty, SelectionIndicatorSettingsAType);
            (SfTabItem_Opt_Stages).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleProperty, "Opportunity Stages");
            (SfTabItem_Opt_Stages).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontColorProperty, new global::Xamarin.Forms.Color(0.80000001192092896D, 0.80000001192092896D, 0.80000001192092896D, 1D));
            (SfTabItem_Opt_Stages).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.SelectionColorProperty, global::Xamarin.Forms.Color.White);
            (SfTabItem_Opt_Stages).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
            (RowDefinition_2).SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("450"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)Grid_2.GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(RowDefinition_2);
            (ColumnDefinition_2).SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)Grid_2.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(ColumnDefinition_2);
            (StackLayout_Opt_Stages).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (StackLayout_Opt_Stages).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (StackLayout_Opt_Stages).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 450D);
            (StackLayout_Opt_Stages).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_Opt_Stages).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_Stages).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (SfChart_Opt_Stages).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 2D, 0D, 0D));
            (SfChart_Opt_Stages).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_Stages).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.SfChart.LegendProperty, ChartLegend_Opt_Stages);
            (CategoryAxis_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.LabelRotationAngleProperty, -70D);
            (CategoryAxis_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.TitleProperty, ChartAxisTitle_Opt_Stages);
            (SfChart_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.SfChart.PrimaryAxisProperty, CategoryAxis_Opt_Stages);
            (ChartAxisTitle_Opt_Stages1).SetValue(global::Syncfusion.SfChart.XForms.ChartAxisTitle.TextProperty, "Total Funnel (in lacs)");
            (NumericalAxis_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.TitleProperty, ChartAxisTitle_Opt_Stages1);
            (SfChart_Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.SfChart.SecondaryAxisProperty, NumericalAxis_Opt_Stages);
            (Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.LabelProperty, "Funnel");
            (Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.XBindingPathProperty, "Label");
            (Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.XyDataSeries.YBindingPathProperty, "Count");
            (Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.EnableTooltipProperty, true);
            (Opt_Stages).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.DataMarkerProperty, ChartDataMarker_Opt_Stages);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.SfChart.XForms.ChartSeries>)SfChart_Opt_Stages.GetValue(global::Syncfusion.SfChart.XForms.SfChart.SeriesProperty)).Add(Opt_Stages);
            (StackLayout_Opt_Stages).Children.Add(SfChart_Opt_Stages);
            (Grid_2.Children).Add(StackLayout_Opt_Stages);
            (SfTabItem_Opt_Stages).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.ContentProperty, Grid_2);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.XForms.TabView.SfTabItem>)AType.GetValue(global::Syncfusion.XForms.TabView.SfTabView.ItemsProperty)).Add(SfTabItem_Opt_Stages);
            (SfTabItem_Opt_closer).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleProperty, "Opportunity Closure");
            (SfTabItem_Opt_closer).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontColorProperty, new global::Xamarin.Forms.Color(0.80000001192092896D, 0.80000001192092896D, 0.80000001192092896D, 1D));
            (SfTabItem_Opt_closer).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.SelectionColorProperty, global::Xamarin.Forms.Color.White);
            (SfTabItem_Opt_closer).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
            (RowDefinition_3).SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("500"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)Grid_3.GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(RowDefinition_3);
            (ColumnDefinition_3).SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)Grid_3.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(ColumnDefinition_3);
            (StackLayout_Opt_closer).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (StackLayout_Opt_closer).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (StackLayout_Opt_closer).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 480D);
            (StackLayout_Opt_closer).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_Opt_closer).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (st_norecord_view).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (st_norecord_view).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 50D, 0D, 0D));
            (st_norecord_view).SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            (Label_1).SetValue(global::Xamarin.Forms.Label.TextProperty, "Oops !");
            (Label_1).SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, new global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
            (Label_1).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("20"));
            (Label_1).SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (Label_1).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (st_norecord_view.Children).Add(Label_1);
            (Label_2).SetValue(global::Xamarin.Forms.Label.TextProperty, "No Record Found");
            (Label_2).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("15"));
            (Label_2).SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (Label_2).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (st_norecord_view.Children).Add(Label_2);
            (StackLayout_Opt_closer.Children).Add(st_norecord_view);
            (opt_closer_view).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (opt_closer_view).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 2D, 0D, 0D));
            (opt_closer_view).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (opt_closer_view).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (ChartLegend_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.DockPositionProperty, global::Syncfusion.SfChart.XForms.LegendPlacement.Bottom);
            (ChartLegend_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.ToggleSeriesVisibilityProperty, true);
            (ChartLegend_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.OverflowModeProperty, global::Syncfusion.SfChart.XForms.ChartLegendOverflowMode.Scroll);
            (ChartLegendLabelStyle_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (ChartLegendLabelStyle_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.MarginProperty, new global::Xamarin.Forms.Thickness(2D));
            (ChartLegendLabelStyle_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("14"));
            (ChartLegend_Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.LabelStyleProperty, ChartLegendLabelStyle_Opt_closer);
            (opt_closer_view).SetValue(global::Syncfusion.SfChart.XForms.SfChart.LegendProperty, ChartLegend_Opt_closer);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.AccumulationSeries.ExplodeOnTouchProperty, true);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.ConnectorLinePositionProperty, global::Syncfusion.SfChart.XForms.ConnectorLinePosition.Center);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.CircularCoefficientProperty, 0.7D);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.DoughnutSeries.DoughnutCoefficientProperty, 0.5D);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.EnableSmartLabelsProperty, true);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.DataMarkerPositionProperty, global::Syncfusion.SfChart.XForms.CircularSeriesDataMarkerPosition.OutsideExtended);
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.XBindingPathProperty, "Label");
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.AccumulationSeries.YBindingPathProperty, "Count");
            (Opt_closer).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.DataMarkerProperty, ChartDataMarker_Opt_closer);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.SfChart.XForms.ChartSeries>)opt_closer_view.GetValue(global::Syncfusion.SfChart.XForms.SfChart.SeriesProperty)).Add(Opt_closer);
            (StackLayout_Opt_closer.Children).Add(opt_closer_view);
            (Grid_3.Children).Add(StackLayout_Opt_closer);
            (SfTabItem_Opt_closer).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.ContentProperty, Grid_3);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.XForms.TabView.SfTabItem>)AType.GetValue(global::Syncfusion.XForms.TabView.SfTabView.ItemsProperty)).Add(SfTabItem_Opt_closer);
            (SfTabItem_Opt_Category).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleProperty, "Opportunity Category");
            (SfTabItem_Opt_Category).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontColorProperty, new global::Xamarin.Forms.Color(0.80000001192092896D, 0.80000001192092896D, 0.80000001192092896D, 1D));
            (SfTabItem_Opt_Category).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.SelectionColorProperty, global::Xamarin.Forms.Color.White);
            (SfTabItem_Opt_Category).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
            (RowDefinition_4).SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("500"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)Grid_4.GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(RowDefinition_4);
            (ColumnDefinition_4).SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)Grid_4.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(ColumnDefinition_4);
            (StackLayout_Opt_Category).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (StackLayout_Opt_Category).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (StackLayout_Opt_Category).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 480D);
            (StackLayout_Opt_Category).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_Opt_Category).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_Category).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (SfChart_Opt_Category).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 2D, 0D, 0D));
            (SfChart_Opt_Category).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_Category).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (ChartLegend_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.DockPositionProperty, global::Syncfusion.SfChart.XForms.LegendPlacement.Bottom);
            (ChartLegend_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.ToggleSeriesVisibilityProperty, true);
            (ChartLegend_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.OverflowModeProperty, global::Syncfusion.SfChart.XForms.ChartLegendOverflowMode.Scroll);
            (ChartLegendLabelStyle_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (ChartLegendLabelStyle_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.MarginProperty, new global::Xamarin.Forms.Thickness(2D));
            (ChartLegendLabelStyle_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegendLabelStyle.FontProperty, new global::Xamarin.Forms.FontTypeConverter().ConvertFromInvariantString("14"));
            (ChartLegend_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.LabelStyleProperty, ChartLegendLabelStyle_Opt_Category);
            (SfChart_Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.SfChart.LegendProperty, ChartLegend_Opt_Category);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.LabelProperty, "Category (in lacs)");
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.AccumulationSeries.ExplodeOnTouchProperty, true);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.ConnectorLinePositionProperty, global::Syncfusion.SfChart.XForms.ConnectorLinePosition.Center);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.CircularCoefficientProperty, 0.7D);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.DoughnutSeries.DoughnutCoefficientProperty, 0.5D);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.EnableSmartLabelsProperty, true);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.CircularSeries.DataMarkerPositionProperty, global::Syncfusion.SfChart.XForms.CircularSeriesDataMarkerPosition.OutsideExtended);
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.XBindingPathProperty, "Label");
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.AccumulationSeries.YBindingPathProperty, "Count");
            (Opt_Category).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.DataMarkerProperty, ChartDataMarker_Opt_Category);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.SfChart.XForms.ChartSeries>)SfChart_Opt_Category.GetValue(global::Syncfusion.SfChart.XForms.SfChart.SeriesProperty)).Add(Opt_Category);
            (StackLayout_Opt_Category.Children).Add(SfChart_Opt_Category);
            (Grid_4.Children).Add(StackLayout_Opt_Category);
            (SfTabItem_Opt_Category).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.ContentProperty, Grid_4);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.XForms.TabView.SfTabItem>)AType.GetValue(global::Syncfusion.XForms.TabView.SfTabView.ItemsProperty)).Add(SfTabItem_Opt_Category);
            (SfTabItem_Opt_projection).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleProperty, "Opportunity Projection");
            (SfTabItem_Opt_projection).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontColorProperty, new global::Xamarin.Forms.Color(0.80000001192092896D, 0.80000001192092896D, 0.80000001192092896D, 1D));
            (SfTabItem_Opt_projection).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.SelectionColorProperty, global::Xamarin.Forms.Color.White);
            (SfTabItem_Opt_projection).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
            (RowDefinition_5).SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("460"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)Grid_5.GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(RowDefinition_5);
            (ColumnDefinition_5).SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)Grid_5.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(ColumnDefinition_5);
            (StackLayout_Opt_projection).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (StackLayout_Opt_projection).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (StackLayout_Opt_projection).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 460D);
            (StackLayout_Opt_projection).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_Opt_projection).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_projection).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (SfChart_Opt_projection).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 2D, 0D, 0D));
            (SfChart_Opt_projection).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (SfChart_Opt_projection).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (ChartLegend_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.ChartLegend.ToggleSeriesVisibilityProperty, true);
            (SfChart_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.SfChart.LegendProperty, ChartLegend_Opt_projection);
            (CategoryAxis_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.LabelRotationAngleProperty, -70D);
            (CategoryAxis_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.TitleProperty, ChartAxisTitle_Opt_projection);
            (SfChart_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.SfChart.PrimaryAxisProperty, CategoryAxis_Opt_projection);
            (ChartAxisTitle_Opt_projection1).SetValue(global::Syncfusion.SfChart.XForms.ChartAxisTitle.TextProperty, "Funnel Value (in lacs)");
            (NumericalAxis_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.ChartAxis.TitleProperty, ChartAxisTitle_Opt_projection1);
            (SfChart_Opt_projection).SetValue(global::Syncfusion.SfChart.XForms.SfChart.SecondaryAxisProperty, NumericalAxis_Opt_projection);
            (Opt_projection_series).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.LabelProperty, "Funnel Value (in lacs)");
            (Opt_projection_series).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.XBindingPathProperty, "Days");
            (Opt_projection_series).SetValue(global::Syncfusion.SfChart.XForms.XyDataSeries.YBindingPathProperty, "Funnel");
            (Opt_projection_series).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.EnableTooltipProperty, true);
            (Opt_projection_series).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.DataMarkerProperty, ChartDataMarker_Opt_projection_series);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.SfChart.XForms.ChartSeries>)SfChart_Opt_projection.GetValue(global::Syncfusion.SfChart.XForms.SfChart.SeriesProperty)).Add(Opt_projection_series);
            (Opt_projection_series1).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.LabelProperty, "Quantity");
            (Opt_projection_series1).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.XBindingPathProperty, "Days");
            (Opt_projection_series1).SetValue(global::Syncfusion.SfChart.XForms.XyDataSeries.YBindingPathProperty, "Quantity");
            (Opt_projection_series1).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.EnableTooltipProperty, true);
            (Opt_projection_series1).SetValue(global::Syncfusion.SfChart.XForms.ChartSeries.DataMarkerProperty, ChartDataMarker_Opt_projection_series1);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.SfChart.XForms.ChartSeries>)SfChart_Opt_projection.GetValue(global::Syncfusion.SfChart.XForms.SfChart.SeriesProperty)).Add(Opt_projection_series1);
            (StackLayout_Opt_projection.Children).Add(SfChart_Opt_projection);
            (Grid_5.Children).Add(StackLayout_Opt_projection);
            (SfTabItem_Opt_projection).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.ContentProperty, Grid_5);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.XForms.TabView.SfTabItem>)AType.GetValue(global::Syncfusion.XForms.TabView.SfTabView.ItemsProperty)).Add(SfTabItem_Opt_projection);
            (Grid_6.Children).Add(AType);
            (OpportunityListView).SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            (OpportunityListView).SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            (OpportunityListView).SetValue(global::Syncfusion.XForms.TabView.SfTabView.TabHeaderBackgroundColorProperty, new global::Xamarin.Forms.Color(0.039215687662363052D, 0.44705882668495178D, 0.67058825492858887D, 1D));
            (OpportunityListView).SetValue(global::Syncfusion.XForms.TabView.SfTabView.VisibleHeaderCountProperty, 1);
            (SfTabItem_3).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleProperty, "Opportunity List");
            (SfTabItem_3).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontColorProperty, new global::Xamarin.Forms.Color(0.80000001192092896D, 0.80000001192092896D, 0.80000001192092896D, 1D));
            (SfTabItem_3).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.SelectionColorProperty, global::Xamarin.Forms.Color.White);
            (SfTabItem_3).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.TitleFontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
            (StackLayout_4).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_4).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (st_norecord).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (st_norecord).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 50D, 0D, 0D));
            (st_norecord).SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            (Label_3).SetValue(global::Xamarin.Forms.Label.TextProperty, "Oops !");
            (Label_3).SetValue(global::Xamarin.Forms.Label.FontAttributesProperty, new global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
            (Label_3).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("20"));
            (Label_3).SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (Label_3).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (st_norecord.Children).Add(Label_3);
            (Label_4).SetValue(global::Xamarin.Forms.Label.TextProperty, "No Record Found");
            (Label_4).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("15"));
            (Label_4).SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (Label_4).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            (st_norecord.Children).Add(Label_4);
            (StackLayout_4.Children).Add(st_norecord);
            (lvOpportunityList).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 3D, 0D, 0D));
            (lvOpportunityList).SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("false"));
            (lvOpportunityList).SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1D));
            (lvOpportunityList).SetValue(global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
            (lvOpportunityList).SetValue(global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.None);
            OpportunityItemTemplate opportunityItemTemplate = new OpportunityItemTemplate();
            opportunityItemTemplate.parentValues = new object[]
            {
                DataTemplate_1, lvOpportunityList, StackLayout_4, SfTabItem_3,
                OpportunityListView, Grid_6, StackLayout_6, AbsoluteLayout_Content,
                this,
            };
            opportunityItemTemplate.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)DataTemplate_1).LoadTemplate = new global::System.Func<object>(opportunityItemTemplate.LoadDataTemplate);
            (lvOpportunityList).SetValue(global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, DataTemplate_1);
            (StackLayout_3).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 150D);
            (lvOpportunityList).SetValue(global::Xamarin.Forms.ListView.FooterProperty, StackLayout_3);
            (StackLayout_4.Children).Add(lvOpportunityList);
            (SfTabItem_3).SetValue(global::Syncfusion.XForms.TabView.SfTabItem.ContentProperty, StackLayout_4);
            ((global::System.Collections.ObjectModel.Collection<global::Syncfusion.XForms.TabView.SfTabItem>)OpportunityListView.GetValue(global::Syncfusion.XForms.TabView.SfTabView.ItemsProperty)).Add(SfTabItem_3);
            (Grid_6.Children).Add(OpportunityListView);
            (StackLayout_6.Children).Add(Grid_6);
            (AbsoluteLayout_Content.Children).Add(StackLayout_6);
            (AbsoluteLayout_1).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(200D, 80D, 0D, 0D));
            (AbsoluteLayout_1).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (StackLayout_5).SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            (StackLayout_5).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            (RadioButtonGroupView_1).SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            (chkList).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextProperty, "List");
            (chkList).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (chkList).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextFontSizeProperty, 15D);
            chkList.Value = "1";
            chkList.Clicked += new System.EventHandler(this.chkList_Checked);
            (RadioButtonGroupView_1.Children).Add(chkList);
            (chkGraph).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextProperty, "Graph");
            (chkGraph).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextColorProperty, global::Xamarin.Forms.Color.Black);
            (chkGraph).SetValue(global::Plugin.InputKit.Shared.Controls.RadioButton.TextFontSizeProperty, 15D);
            chkGraph.Value = "2";
            chkGraph.Clicked += new System.EventHandler(this.chkGraph_Checked);
            (RadioButtonGroupView_1.Children).Add(chkGraph);
            (StackLayout_5.Children).Add(RadioButtonGroupView_1);
            (AbsoluteLayout_1.Children).Add(StackLayout_5);
            (AbsoluteLayout_Content.Children).Add(AbsoluteLayout_1);
            (floatingbutton).SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 0D, 15D, 60D));
            (floatingbutton).SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutBoundsProperty, new global::Xamarin.Forms.Rectangle(1.5D, 1.5D, 1D, 0.5D));
            (floatingbutton).SetValue(global::Xamarin.Forms.AbsoluteLayout.LayoutFlagsProperty, global::Xamarin.Forms.AbsoluteLayoutFlags.All);
            (floatingbutton).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            (floatingbutton).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
            (Create_Activity).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.EndAndExpand);
            (Create_Activity).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.EndAndExpand);
            TapGestureRecognizer_1.Tapped += new System.EventHandler(this.Handle_Tapped);
            (Create_Activity.GestureRecognizers).Add(TapGestureRecognizer_1);
            (Image_1).SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("ic_addon_button.png"));
            (Image_1).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 50D);
            (Create_Activity.Children).Add(Image_1);
            (floatingbutton.Children).Add(Create_Activity);
            (AbsoluteLayout_Content.Children).Add(floatingbutton);
            (this).SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, AbsoluteLayout_Content);
        }
    }
}
