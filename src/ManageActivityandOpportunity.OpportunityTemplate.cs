/*
 * Builds the item template for a list of opportunities in code rather than XAML. Each item is a
 * ViewCell holding a rounded Frame with three grids: a header with the number and start date, a
 * details block of caption/value rows, and an action row whose icons show or hide through bound
 * flags. CreateOpportunityTemplate returns a DataTemplate whose factory lambda creates fresh
 * controls each time it runs, using the static helpers to build grids and labels. Every value
 * comes from bindings against the cell's binding context, so the helpers keep no shared state.
 */
using Xamarin.Forms;

namespace QuadaRo
{
    public partial class ManageActivityandOpportunity : ContentPage
    {
        /// <summary>
        /// The controls are created inside the factory lambda rather than once outside it, so each
        /// cell the list requests gets its own view tree and no control is shared between cells.
        /// </summary>
        private DataTemplate CreateOpportunityTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                // Each cell gets its own name scope, so registering "ImgCreate" below never
                // collides with the same name registered in another cell.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);

                var content = new StackLayout { Orientation = StackOrientation.Vertical };

                // Header: opportunity number and start date
                var headerGrid = CreateTwoColumnGrid();

                // Column 0 of the shared grid layout is Auto width, so the number takes only the
                // width its text needs. The date fills the remaining Star column and is pushed
                // right by its End alignment.
                var numberLayout = new StackLayout();
                Grid.SetColumn(numberLayout, 0);
                Grid.SetRow(numberLayout, 0);
                var numberLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                numberLabel.SetBinding(Label.TextProperty, "OpportunityNo");
                numberLayout.Children.Add(numberLabel);
                headerGrid.Children.Add(numberLayout);

                var dateLayout = new StackLayout();
                Grid.SetColumn(dateLayout, 1);
                Grid.SetRow(dateLayout, 0);
                var dateLabel = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.End
                };
                // StartDate is bound twice: here in the header and again as a detail row further
                // down.
                dateLabel.SetBinding(Label.TextProperty, "StartDate");
                dateLayout.Children.Add(dateLabel);
                headerGrid.Children.Add(dateLayout);

                content.Children.Add(headerGrid);

                // Details
                var detailsGrid = CreateTwoColumnGrid();
                var details = new StackLayout();
                Grid.SetColumn(details, 0);
                Grid.SetRow(details, 0);

                details.Children.Add(CreateFieldRow("Subject :", "Subject"));

                var organisationRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                organisationRow.Children.Add(CreateCaptionLabel("Organisation :"));
                // Unlike the rows built by CreateFieldRow, the organisation value sits inside a
                // grid with WidthRequest 220, which bounds the width given to the name label.
                var organisationGrid = new Grid { WidthRequest = 220 };
                var organisationLabel = CreateValueLabel("OrganisationName");
                Grid.SetRow(organisationLabel, 0);
                Grid.SetColumn(organisationLabel, 0);
                organisationGrid.Children.Add(organisationLabel);
                organisationRow.Children.Add(organisationGrid);
                details.Children.Add(organisationRow);

                details.Children.Add(CreateFieldRow("Contact Name :", "ContactName"));
                details.Children.Add(CreateFieldRow("Expected Quantity :", "Quantity"));
                details.Children.Add(CreateFieldRow("Expected Value :", "ExpectedValue"));
                details.Children.Add(CreateFieldRow("Start Date :", "StartDate"));
                details.Children.Add(CreateFieldRow("Expected Closure Date :", "ExpectedClosureDate"));
                details.Children.Add(CreateFieldRow("Status :", "Status"));
                details.Children.Add(CreateFieldRow("Created by :", "UserName"));

                detailsGrid.Children.Add(details);
                content.Children.Add(detailsGrid);

                // Actions
                var actionGrid = CreateTwoColumnGrid();

                // This layout is added to column 0 without any children.
                var leftActions = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetColumn(leftActions, 0);
                Grid.SetRow(leftActions, 0);
                actionGrid.Children.Add(leftActions);

                var rightActions = new StackLayout { HorizontalOptions = LayoutOptions.End };
                Grid.SetColumn(rightActions, 1);
                Grid.SetRow(rightActions, 0);

                var openLayout = new StackLayout();
                // The create icon and the cross icon below are shown by two separate flags,
                // IsOpenVisible and IsCloseVisible. Nothing here makes them exclusive, so both or
                // neither can appear.
                openLayout.SetBinding(VisualElement.IsVisibleProperty, "IsOpenVisible");
                var imgCreate = new Image
                {
                    Source = "ic_create_activity.png",
                    Margin = new Thickness(5, 0, 0, 0),
                    StyleId = "ImgCreate"
                };
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("ImgCreate", imgCreate);
                // This binding replaces the image's binding context with the item's OpportunityID
                // value. A tap therefore reaches OpportunityClick from an image whose
                // BindingContext is the id rather than the whole item.
                imgCreate.SetBinding(BindableObject.BindingContextProperty, "OpportunityID");
                var createTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The handler is attached anew to each created cell's image.
                createTap.Tapped += OpportunityClick;
                imgCreate.GestureRecognizers.Add(createTap);
                openLayout.Children.Add(imgCreate);
                rightActions.Children.Add(openLayout);

                var closedImage = new Image
                {
                    Source = "ic_cross.png",
                    HeightRequest = 20,
                    WidthRequest = 20,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                closedImage.SetBinding(VisualElement.IsVisibleProperty, "IsCloseVisible");
                rightActions.Children.Add(closedImage);

                actionGrid.Children.Add(rightActions);
                content.Children.Add(actionGrid);

                // The margin has no bottom part, so the gap between consecutive items comes only
                // from each frame's top margin of 5.
                var frame = new Frame
                {
                    CornerRadius = 10,
                    Margin = new Thickness(10, 5, 10, 0),
                    Content = content
                };

                cell.View = frame;
                return cell;
            });
        }

        /// <summary>
        /// Builds a grid with a single Star row, an Auto first column and a Star second column. For
        /// example, in a 300-wide grid whose column 0 content needs 80, column 1 gets the remaining
        /// 220.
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
        /// Builds a horizontal row with a bold caption followed by a value label bound to the given
        /// property path.
        /// </summary>
        private static StackLayout CreateFieldRow(string caption, string path)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(CreateCaptionLabel(caption));
            row.Children.Add(CreateValueLabel(path));
            return row;
        }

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
        /// The path resolves against the binding context that the label inherits from the cell,
        /// which is the list item.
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
