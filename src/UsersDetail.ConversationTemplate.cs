/*
 * Builds the row template for a list of conversation entries. Each generated item is a vertical
 * stack: a header row (user name, parenthesised description, date), then the question text, then
 * the answer text. Every label gets its text through a binding on the item's BindingContext, and a
 * tap anywhere on the item goes to ViewAllConversionTapper.
 */
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class UsersDetail : ContentPage
    {
        private DataTemplate CreateConversationItemTemplate()
        {
            // The lambda runs once for each view the list creates, so every item gets fresh labels
            // and its own tap recognizer; a view can have only one parent, so these could not be
            // shared.
            return new DataTemplate(() =>
            {
                var itemLayout = new StackLayout();

                var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The handler receives this item's StackLayout as sender, and its BindingContext
                // is the entry that was tapped.
                tapGesture.Tapped += ViewAllConversionTapper;
                itemLayout.GestureRecognizers.Add(tapGesture);

                var headerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var userNameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Binding paths are matched by exact property name, so "UserName", "USERDESC",
                // "Q_Text" and "ANSWER" must keep this casing to fill their labels.
                userNameLabel.SetBinding(Label.TextProperty, "UserName");
                headerLayout.Children.Add(userNameLabel);

                headerLayout.Children.Add(new Label
                {
                    Text = "(",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                });

                var userDescLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                userDescLabel.SetBinding(Label.TextProperty, "USERDESC");
                headerLayout.Children.Add(userDescLabel);

                headerLayout.Children.Add(new Label
                {
                    Text = ")",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                });

                // The date uses a fixed RGB colour and bold type to stand apart from the white
                // text, and EndAndExpand pushes it toward the right of the header row.
                var dateLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Color.FromRgb(252, 213, 40),
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                dateLabel.SetBinding(Label.TextProperty, "Date");
                headerLayout.Children.Add(dateLabel);

                itemLayout.Children.Add(headerLayout);

                var questionLayout = new StackLayout();
                var questionLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 12,
                    TextColor = Color.White
                };
                questionLabel.SetBinding(Label.TextProperty, "Q_Text");
                questionLayout.Children.Add(questionLabel);
                itemLayout.Children.Add(questionLayout);

                var answerLayout = new StackLayout();
                var answerLabel = new Label
                {
                    FontSize = 12,
                    TextColor = Color.White
                };
                answerLabel.SetBinding(Label.TextProperty, "ANSWER");
                answerLayout.Children.Add(answerLabel);
                itemLayout.Children.Add(answerLayout);

                return itemLayout;
            });
        }
    }
}
