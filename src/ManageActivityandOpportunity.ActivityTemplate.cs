/*
 * Builds the row template for an activity list: each item becomes a ViewCell holding a rounded
 * Frame card made of three stacked grids. These are a header with the activity number and start
 * date, a block of labelled detail fields, and an action row with a create icon and a cross icon.
 * Every value comes from a binding against the row's item, so items are expected to expose
 * ActivityNo, StartDate, ActivityName, OrganisationName, ContactName, UserName, Activity_ID,
 * IsOpenVisible and IsCloseVisible. Tapping the create icon passes control to this page's
 * ActivityClick handler.
 */
using QuadaRo.Interfaces;
using Syncfusion.SfChart.XForms;
using Syncfusion.SfTabView.XForms;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class ManageActivityandOpportunity : ContentPage
    {
        /// <summary>
        /// The template is built from a factory lambda, so the lambda runs for each cell the list
        /// creates; every label, layout and tap recognizer below is new per cell and none is shared
        /// between rows.
        /// </summary>
        DataTemplate CreateActivityTemplate()
        {
            return new DataTemplate(() =>
            {
                var activityNoLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // Binding paths are resolved against the cell's BindingContext, which the list
                // sets to the item for that row.
                activityNoLabel.SetBinding(Label.TextProperty, new Binding("ActivityNo"));
                var activityNoLayout = new StackLayout();
                // These attached Grid positions take effect only once the layout is added to
                // headerGrid below. Column 0 is Auto, so it is as wide as the number; column 1 is
                // Star and takes the remaining width.
                Grid.SetColumn(activityNoLayout, 0);
                Grid.SetRow(activityNoLayout, 0);
                activityNoLayout.Children.Add(activityNoLabel);

                var startDateLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.End
                };
                // End alignment on both the text and the label pushes the date to the right edge
                // of the Star column.
                startDateLabel.SetBinding(Label.TextProperty, new Binding("StartDate"));
                var startDateLayout = new StackLayout();
                Grid.SetColumn(startDateLayout, 1);
                Grid.SetRow(startDateLayout, 0);
                startDateLayout.Children.Add(startDateLabel);

                // One star row with an Auto column and a Star column; the details and action grids
                // below reuse the same shape.
                var headerGrid = new Grid();
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.Children.Add(activityNoLayout);
                headerGrid.Children.Add(startDateLayout);

                var activityNameLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                // Each detail row pairs a fixed bold caption with a bound value label laid out
                // horizontally.
                activityNameLayout.Children.Add(new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Text = "Activity Name :"
                });
                var activityNameLabel = new Label { TextColor = Color.Black, FontSize = 14 };
                activityNameLabel.SetBinding(Label.TextProperty, new Binding("ActivityName"));
                activityNameLayout.Children.Add(activityNameLabel);

                var organisationLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                organisationLayout.Children.Add(new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Text = "Organisation :"
                });
                // The 220 width request gives the organisation value a fixed width inside its row
                // instead of letting it size to its text.
                var organisationGrid = new Grid { WidthRequest = 220 };
                var organisationLabel = new Label { TextColor = Color.Black, FontSize = 14 };
                Grid.SetRow(organisationLabel, 0);
                Grid.SetColumn(organisationLabel, 0);
                organisationLabel.SetBinding(Label.TextProperty, new Binding("OrganisationName"));
                organisationGrid.Children.Add(organisationLabel);
                organisationLayout.Children.Add(organisationGrid);

                var contactLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                contactLayout.Children.Add(new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Text = "Contact Name :"
                });
                var contactLabel = new Label { TextColor = Color.Black, FontSize = 14 };
                contactLabel.SetBinding(Label.TextProperty, new Binding("ContactName"));
                contactLayout.Children.Add(contactLabel);

                var createdByLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                createdByLayout.Children.Add(new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    Text = "Created by :"
                });
                var userNameLabel = new Label { TextColor = Color.Black, FontSize = 14 };
                userNameLabel.SetBinding(Label.TextProperty, new Binding("UserName"));
                createdByLayout.Children.Add(userNameLabel);

                // The four caption/value rows are stacked vertically and placed in column 0 of
                // detailsGrid.
                var detailsLayout = new StackLayout();
                Grid.SetColumn(detailsLayout, 0);
                Grid.SetRow(detailsLayout, 0);
                detailsLayout.Children.Add(activityNameLayout);
                detailsLayout.Children.Add(organisationLayout);
                detailsLayout.Children.Add(contactLayout);
                detailsLayout.Children.Add(createdByLayout);

                var detailsGrid = new Grid();
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                detailsGrid.Children.Add(detailsLayout);

                var leftActionLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetColumn(leftActionLayout, 0);
                Grid.SetRow(leftActionLayout, 0);

                var createImage = new Image
                {
                    StyleId = "ImgCreate",
                    Source = ImageSource.FromFile("ic_create_activity.png"),
                    Margin = new Thickness(5, 0, 0, 0)
                };
                // A binding on BindingContext itself resolves against the inherited row item. The
                // image's context therefore becomes that item's Activity_ID value, and
                // ActivityClick, which receives the image as sender, sees the id rather than the
                // whole item.
                createImage.SetBinding(BindableObject.BindingContextProperty, new Binding("Activity_ID"));
                var createTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                createTap.Tapped += ActivityClick;
                createImage.GestureRecognizers.Add(createTap);

                var openLayout = new StackLayout();
                // Visibility is bound on the wrapper rather than the image, so IsOpenVisible hides
                // the create icon and its tap target together.
                openLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOpenVisible"));
                openLayout.Children.Add(createImage);

                var closeImage = new Image
                {
                    Source = ImageSource.FromFile("ic_cross.png"),
                    HeightRequest = 20,
                    WidthRequest = 20,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                // IsCloseVisible is bound separately from IsOpenVisible, so the two icons are
                // controlled independently: either, both or neither can be shown.
                closeImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCloseVisible"));

                // End alignment keeps the icons at the right edge of the Star column 1 of
                // actionGrid.
                var rightActionLayout = new StackLayout { HorizontalOptions = LayoutOptions.End };
                Grid.SetColumn(rightActionLayout, 1);
                Grid.SetRow(rightActionLayout, 0);
                rightActionLayout.Children.Add(openLayout);
                rightActionLayout.Children.Add(closeImage);

                var actionGrid = new Grid();
                actionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                actionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                actionGrid.Children.Add(leftActionLayout);
                actionGrid.Children.Add(rightActionLayout);

                // Vertical order sets the card layout: header first, then details, then actions.
                var cardLayout = new StackLayout { Orientation = StackOrientation.Vertical };
                cardLayout.Children.Add(headerGrid);
                cardLayout.Children.Add(detailsGrid);
                cardLayout.Children.Add(actionGrid);

                // The margin is 10 left and right, 5 top and 0 bottom, so the gap between
                // successive cards comes only from each card's top margin.
                var frame = new Frame
                {
                    CornerRadius = 10,
                    Margin = new Thickness(10, 5, 10, 0),
                    Content = cardLayout
                };

                // The list's item template has to produce a cell, so the card is wrapped as the
                // View of a ViewCell.
                return new ViewCell { View = frame };
            });
        }
    }
}
