/*
 * Builds, in code, the card shown for each row of the activity list. The card is a ViewCell whose
 * Frame stacks a tappable activity number, a column of captioned detail rows and a row of action
 * icons. Every value comes from a binding resolved against the row's item, so the cell fills in
 * once that item becomes its BindingContext. CreateTwoColumnGrid, CreateDetailRow and
 * CreateValueLabel are the shared builders the card is assembled from.
 */
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;


namespace QuadaRo
{
    public partial class ManageActivityListGraph : ContentPage
    {
        private ViewCell CreateActivityCell()
        {
            var cell = new ViewCell();
            // Each cell gets its own name scope, so every row can register "ImgCreate" without
            // clashing, since registering the same name twice in one scope throws.
            var nameScope = new NameScope();
            NameScope.SetNameScope(cell, nameScope);

            var activityNoLabel = new Label
            {
                TextDecorations = TextDecorations.Underline,
                TextColor = Color.FromHex("#0A72AB"),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start
            };
            activityNoLabel.SetBinding(Label.TextProperty, "activityNo");
            // Binding the context to "." makes it the whole row item, so
            // ViewActivityHistory_Clicked can read the tapped item from the sender's
            // BindingContext.
            activityNoLabel.SetBinding(BindableObject.BindingContextProperty, ".");
            var historyTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            historyTap.Tapped += ViewActivityHistory_Clicked;
            activityNoLabel.GestureRecognizers.Add(historyTap);

            var headerGrid = CreateTwoColumnGrid();
            headerGrid.Children.Add(new StackLayout { Children = { activityNoLabel } }, 0, 0);
            headerGrid.Children.Add(new StackLayout(), 1, 0);

            // WidthRequest caps the organisation value at 220 units, so a long name keeps that
            // width instead of widening the row.
            var organisationGrid = new Grid { WidthRequest = 220 };
            organisationGrid.Children.Add(CreateValueLabel("PRorganisationName"), 0, 0);

            var detailsLayout = new StackLayout
            {
                Children =
                {
                    CreateDetailRow("Category :", CreateValueLabel("category")),
                    CreateDetailRow("Organisation :", organisationGrid),
                    CreateDetailRow("Contact Name :", CreateValueLabel("PRName")),
                    CreateDetailRow("Activity Type :", CreateValueLabel("activityType")),
                    CreateDetailRow("SubActivity Type :", CreateValueLabel("subActivityType")),
                    CreateDetailRow("Start Date :", CreateValueLabel("startDate")),
                    CreateDetailRow("End Date :", CreateValueLabel("endDate")),
                    CreateDetailRow("Status :", CreateValueLabel("ActivityStatus"))
                }
            };

            var detailsGrid = CreateTwoColumnGrid();
            detailsGrid.Children.Add(detailsLayout, 0, 0);

            var imgCreate = new Image
            {
                Source = "ic_create_activity.png",
                Margin = new Thickness(5, 0, 0, 0),
                StyleId = "ImgCreate"
            };
            ((INameScope)nameScope).RegisterName("ImgCreate", imgCreate);
            // The image's context becomes only the activityID, so ActivityClick sees the id, not
            // the item, as the sender's BindingContext; any further binding on this image would
            // resolve against that id.
            imgCreate.SetBinding(BindableObject.BindingContextProperty, "activityID");
            var createTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            createTap.Tapped += ActivityClick;
            imgCreate.GestureRecognizers.Add(createTap);

            var openLayout = new StackLayout { Children = { imgCreate } };
            // IsOpenVisible and IsCloseVisible on the item decide independently which icons show,
            // so both, one or neither may appear.
            openLayout.SetBinding(VisualElement.IsVisibleProperty, "IsOpenVisible");

            var closeImage = new Image
            {
                Source = "ic_cross.png",
                HeightRequest = 20,
                WidthRequest = 20,
                Margin = new Thickness(5, 0, 0, 0)
            };
            closeImage.SetBinding(VisualElement.IsVisibleProperty, "IsCloseVisible");

            var actionsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Children = { openLayout, closeImage }
            };

            var actionsGrid = CreateTwoColumnGrid();
            actionsGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal }, 0, 0);
            // The empty first cell sizes to nothing under its Auto width, so the Star column takes
            // the rest and End alignment pushes the icons to the right edge.
            actionsGrid.Children.Add(actionsLayout, 1, 0);

            var content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { headerGrid, detailsGrid, actionsGrid }
            };

            cell.View = new Frame
            {
                CornerRadius = 10,
                Margin = new Thickness(10, 5, 10, 0),
                Content = content
            };
            return cell;
        }

        /// <summary>
        /// Column 0 sizes to its content and column 1 takes the remaining width, while the single
        /// Star row fills the height.
        /// </summary>
        private static Grid CreateTwoColumnGrid()
        {
            return new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
        }

        /// <summary>
        /// Caption and value sit side by side, and the value may be any view, such as the
        /// width-limited organisation grid.
        /// </summary>
        private static StackLayout CreateDetailRow(string caption, View value)
        {
            var captionLabel = new Label
            {
                TextColor = Color.Black,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                Text = caption
            };
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { captionLabel, value }
            };
        }

        /// <summary>
        /// Text binds to the given path on the inherited BindingContext, so the label shows that
        /// property of the row's item.
        /// </summary>
        private static Label CreateValueLabel(string path)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontSize = 14
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
