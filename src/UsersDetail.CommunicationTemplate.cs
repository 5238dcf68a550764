/*
 * Builds the row template for the communications list on this detail page: each row shows a date,
 * a subject and a tappable "Read more..." label wired to ViewCommunicaton. It also holds a helper
 * that clears bExit, shows the press-again-to-exit toast and then runs the page's back-button
 * handling.
 */
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo;
using QuadaRo.Helpers;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Plugin.Connectivity;

namespace QuadaRo
{
    public partial class UsersDetail : ContentPage
    {
        /// <summary>
        /// Clears bExit and shows the toast before the bExit check, so OnBackButtonPressed runs
        /// after the message appears.
        /// </summary>
        private void ddc()
        {
            bExit = false;

            XFToast.ShortMessage(Strings.Press_again_to_exit);
            if (!bExit)
            {
                OnBackButtonPressed();
            }
        }

        private DataTemplate CreateCommunicationTemplate()
        {
            // The factory runs once for each row it builds, so every row gets its own labels and
            // tap recognizer, and UserTypeID is read then, not when the template is created.
            return new DataTemplate(() =>
            {
                var lblDate = new Label
                {
                    FontSize = 12,
                    TextColor = Color.FromRgb(113, 172, 211),
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Binding paths are plain strings, so renaming Date, EmailSubject or
                // communication_ID on the model leaves the labels empty with no compile error.
                // The employee's items carry their date as CreationDate.
                lblDate.SetBinding(Label.TextProperty, UserTypeID == 5 ? "CreationDate" : "Date");

                var lblSubject = new Label
                {
                    FontSize = 12,
                    TextColor = Color.White
                };
                lblSubject.SetBinding(Label.TextProperty, "EmailSubject");

                var lblReadMore = new Label
                {
                    Text = "Read more...",
                    FontSize = 12,
                    TextColor = Color.FromRgb(113, 172, 211),
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                // Because the label's BindingContext becomes communication_ID, the tapped label
                // hands ViewCommunicaton that ID as its context instead of the whole item.
                lblReadMore.SetBinding(BindableObject.BindingContextProperty, "communication_ID");
                var tapReadMore = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapReadMore.Tapped += ViewCommunicaton;
                lblReadMore.GestureRecognizers.Add(tapReadMore);

                var stackDate = new StackLayout();
                stackDate.Children.Add(lblDate);

                var stackSubject = new StackLayout();
                stackSubject.Children.Add(lblSubject);

                var stackReadMore = new StackLayout();
                stackReadMore.Children.Add(lblReadMore);

                // Stacks the date, subject and read-more blocks vertically in that order.
                var stackItem = new StackLayout();
                stackItem.Children.Add(stackDate);
                stackItem.Children.Add(stackSubject);
                stackItem.Children.Add(stackReadMore);
                return stackItem;
            });
        }
    }
}
