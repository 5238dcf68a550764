/*
 * Builds, in code, the row template for lead history entries: each row is a padded frame around a
 * two-column grid. The left stack holds fixed bold captions and the right stack holds labels bound
 * to the row item's properties. Captions and values line up only because both stacks list them in
 * the same order at the same font size.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class LeadHistory : ContentPage
    {
        private static DataTemplate CreateHistoryItemTemplate()
        {
            // The factory runs for each cell created, so no views are shared between rows.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Auto width makes the caption column as wide as its widest caption, and the star
                // column takes the rest.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var captions = new StackLayout();
                Grid.SetColumn(captions, 0);
                Grid.SetRow(captions, 0);
                // The empty caption fills the top slot so that the date, first in the value stack,
                // leaves the captions below aligned with their values.
                captions.Children.Add(CreateCaptionLabel(""));
                captions.Children.Add(CreateCaptionLabel("Assign By: "));
                captions.Children.Add(CreateCaptionLabel("Assign To: "));
                captions.Children.Add(CreateCaptionLabel("Status: "));
                grid.Children.Add(captions);

                var values = new StackLayout();
                Grid.SetColumn(values, 1);
                Grid.SetRow(values, 0);

                var dateLabel = CreateValueLabel("CreatedDate");
                dateLabel.HorizontalTextAlignment = TextAlignment.End;
                dateLabel.HorizontalOptions = LayoutOptions.End;
                dateLabel.FontAttributes = FontAttributes.Bold;
                values.Children.Add(dateLabel);
                values.Children.Add(CreateValueLabel("ASSBY_USER"));
                values.Children.Add(CreateValueLabel("ASSTO_USER"));
                values.Children.Add(CreateValueLabel("LEAD_STATUS"));
                grid.Children.Add(values);

                var content = new StackLayout();
                content.Children.Add(grid);

                var frame = new Frame
                {
                    Padding = new Thickness(5),
                    Content = content
                };

                return new ViewCell { View = frame };
            });
        }

        private static Label CreateCaptionLabel(string text)
        {
            return new Label
            {
                TextColor = Color.Black,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                Text = text
            };
        }

        private static Label CreateValueLabel(string path)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                FontSize = 14
            };
            // The path is resolved against the cell's BindingContext, the item shown in that row.
            label.SetBinding(Label.TextProperty, new Binding(path));
            return label;
        }
    }
}
