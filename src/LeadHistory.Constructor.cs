/*
 * Builds, when the page is constructed, a row template that turns each lead-history item into a
 * two-column cell: a bound status and captions on the left, bound values on the right. The
 * template is kept in a field for the rest of the partial class, and nothing here attaches it to a
 * list. The left and right labels sit in separate stacks. They line up only because both stacks
 * show the same number of same-sized labels in matching order.
 */
using Plugin.DeviceInfo;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using QuadaRo.Code;
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using Plugin.FirebaseAnalytics;
using Newtonsoft.Json.Linq;

namespace QuadaRo
{
    public partial class LeadHistory : ContentPage
    {
        /// <summary>
        /// Created once per page instance. The factory inside it runs once for each cell requested,
        /// so every row gets its own grid and labels.
        /// </summary>
        DataTemplate LoadDataTemplate;

        public LeadHistory()
        {
            InitializeComponent();

            LoadDataTemplate = new DataTemplate(() =>
            {
                // There is a single star-height row. Column 0 is Auto so it sizes to the left-hand
                // labels, and column 1 takes whatever width remains. The margin adds 5 units above
                // and below each row.
                Grid grid = new Grid
                {
                    RowDefinitions = {
                     new RowDefinition { Height=new GridLength(1,GridUnitType.Star)},
                    },
                    ColumnDefinitions = {
                     new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                     new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    },
                    Margin = new Thickness(0, 5, 0, 5),
                };

                // The first label shows the item's Lead_status value itself, and the rest are
                // fixed captions. Three of them (units, amount, remark) are hidden, which leaves
                // three visible labels.
                StackLayout stLeft = new StackLayout
                {
                    Children = {
                       new Label{
                           // FromRgba with components 0, 0, 0 and alpha 1 gives opaque black, and
                           // every label in both stacks repeats it.
                           TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0)
                       }.Bind(Label.TextProperty, "Lead_status"),
                       new Label{
                           Text="Lead Status: ", TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0)
                       },
                       new Label{
                           Text="No of Units: ", TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0),IsVisible=false
                       },
                       new Label{
                           Text="Amount: ", TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0),IsVisible=false
                       },
                       new Label{
                           Text="Comment: ", TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0)
                       },
                       new Label{
                           Text="Lead Remark: ", TextColor=Color.FromRgba(0d,0d,0d,1d),
                           FontSize=14,FontAttributes=FontAttributes.Bold,
                           Margin=new Thickness(0,0),IsVisible=false
                       },
                    },
                };
                // The left stack is placed explicitly at row 0, column 0, so its widest visible
                // label decides the Auto column width.
                Grid.SetColumn(stLeft, 0);
                Grid.SetRow(stLeft, 0);

                // This stack mirrors the left one label for label. Date sits beside Lead_status,
                // Status beside "Lead Status: " and Comment beside "Comment: ". The hidden units,
                // amount and follow-up labels match the hidden captions, so both sides keep three
                // visible rows. Showing one without its partner would shift every value below it
                // out of line.
                StackLayout stRight = new StackLayout
                {
                    Children = {
                        new Label{
                            // End alignment and EndAndExpand push the date to the cell's right
                            // edge, while the other values stay at the start of the column.
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14, HorizontalTextAlignment= TextAlignment.End, HorizontalOptions=LayoutOptions.EndAndExpand,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0),
                        }.Bind(Label.TextProperty, "Date"),
                        new Label{
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0),
                        }.Bind(Label.TextProperty, "Status"),
                        new Label{
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0),IsVisible=false
                        }.Bind(Label.TextProperty, "No_of_Units"),
                        new Label{
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0),IsVisible=false
                        }.Bind(Label.TextProperty, "Amount"),
                        new Label{
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0)
                        }.Bind(Label.TextProperty, "Comment"),
                        new Label{
                            TextColor=Color.FromRgba(0d,0d,0d,1d),
                            FontSize=14,FontAttributes=FontAttributes.Bold,
                            Margin=new Thickness(0,0),IsVisible=false
                        }.Bind(Label.TextProperty, "LeadFollowup"),
                    },
                };
                Grid.SetColumn(stRight, 1);
                Grid.SetRow(stRight, 0);

                grid.Children.Add(stLeft);
                grid.Children.Add(stRight);

                // ViewCell lets an arbitrary view act as a list cell. A new cell and grid are
                // returned on each factory call, so cells never share views.
                var viewCell = new ViewCell();
                viewCell.View = grid;

                return viewCell;
            });
        }
    }
}
