/*
 * Builds the lead history page in code: a list of customer rows whose header holds the close date,
 * lead number, customer and status panels, and a nested engagement-history list.
 */
using System;
using Xamarin.Forms;
using Plugin.Connectivity;
using System.Net.Http;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;

namespace QuadaRo
{
    public partial class LeadHistory : ContentPage
    {
        ActivityIndicator indicator;
        Label lblclosedate, lblleadno, lbldate, lblCustomerName, lblCompanyName, lblproduct, lblMobileNo, lblEmailID, lblState, lblCity, lblvertical, lblcustomertype, lblCustomerRemark;
        Label lblleadstatustext, lblunittext, lblamounttext, lblcommenttext, lblcompetitortest, lblleadstatusdata, lblunitdata, lblamountdata, lblcommentdata, lblcompetitordata;
        /// <summary>
        /// lvfollowuphistory sits inside lvfollowup's header and uses the status-row template.
        /// </summary>
        ListView lvfollowuphistory, lvfollowup;

        private void InitializeComponent()
        {
            Title = "Lead History";
            indicator = new ActivityIndicator();
            indicator.SetBinding(IsVisibleProperty, "IsBusy");
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            indicator.Color = Color.Black;
            DataTemplate dt = new DataTemplate(() =>
            {
                Label lblcname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Name :", FontAttributes = FontAttributes.Bold };
                Label lblcompaneyname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Company Name :", FontAttributes = FontAttributes.Bold };
                Label lblproductname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Product Name :", FontAttributes = FontAttributes.Bold };
                Label lblmobileno = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Mobile No: ", FontAttributes = FontAttributes.Bold };
                Label lblemailid = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Email ID: ", FontAttributes = FontAttributes.Bold };
                Label lblstate = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "State: ", FontAttributes = FontAttributes.Bold };
                Label lblcity = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "City: ", FontAttributes = FontAttributes.Bold };
                Label lblvertical = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Vertical: ", FontAttributes = FontAttributes.Bold };
                Label lblcustomertype = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Customer Type: ", FontAttributes = FontAttributes.Bold };
                Label lblcustomerremark = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Customer Remark: ", FontAttributes = FontAttributes.Bold };

                Label lblenqname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqname.SetBinding(Label.TextProperty, "CustomerName");
                Label lblenqcompanyname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqcompanyname.SetBinding(Label.TextProperty, "CompanyName");
                Label lblenqproductname = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqproductname.SetBinding(Label.TextProperty, "piMaster.ProductDescription");
                Label lblenqmobileno = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqmobileno.SetBinding(Label.TextProperty, "CustomerMobile");
                Label lblenqemailid = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqemailid.SetBinding(Label.TextProperty, "CustomerEmailId");
                Label lblenqstate = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqstate.SetBinding(Label.TextProperty, "piMaster.StateName");
                Label lblenqcity = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqcity.SetBinding(Label.TextProperty, "piMaster.CityName");
                Label lblenqvertical = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqvertical.SetBinding(Label.TextProperty, "piMaster.VerticalDescription");
                Label lblenqcustomertype = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqcustomertype.SetBinding(Label.TextProperty, "piMaster.CustomerCategoryDescription");
                Label lblenqcustomerremark = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblenqcustomerremark.SetBinding(Label.TextProperty, "Remarks");

                TapGestureRecognizer tapcallitem = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapcallitem.Tapped += CallClick;
                TapGestureRecognizer tapmailitem = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapmailitem.Tapped += MailClick;

                return new ViewCell
                {
                    View = new ContentView
                    {
                        Content = new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            Children =
                            {
                                new Grid
                                {
                                    Padding = new Thickness(10,0,0,20),
                                    RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) }, new RowDefinition { Height = GridLength.Auto } },
                                    ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                                    Children =
                                    {
                                        { new StackLayout { Children= { lblcname,lblcompaneyname,lblproductname,lblmobileno,lblemailid,lblstate,lblcity,lblvertical,lblcustomertype,lblcustomerremark},Orientation= StackOrientation.Vertical }, 0, 0 },
                                        { new StackLayout { Children= { lblenqname,lblenqcompanyname,lblenqproductname,lblenqmobileno,lblenqemailid,lblenqstate,lblenqcity,lblenqvertical,lblenqcustomertype,lblenqcustomerremark},Orientation= StackOrientation.Vertical }, 1, 0 },
                                        { new StackLayout
                                        {
                                            Orientation = StackOrientation.Horizontal,
                                            Children =
                                            {
                                                  new Image {Source=ImageSource.FromFile("ic_callicon.png"),GestureRecognizers={ tapcallitem } },
                                                  new Image { Source=ImageSource.FromFile("ic_emailicon.png"), BindingContext="EmailID",Margin = new Thickness(10,0,0,0), GestureRecognizers={ tapmailitem } },
                                            }
                                        }, 0, 1 }
                                    }
                                },
                            }
                        }
                    }
                };
            });
            DataTemplate dt2 = new DataTemplate(() =>
            {
                Label lblleadstatus = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Lead Status: ", FontAttributes = FontAttributes.Bold };
                Label lblunit = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "No of Units: ", FontAttributes = FontAttributes.Bold };
                Label lblamount = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Amount: ", FontAttributes = FontAttributes.Bold };
                Label lblcomment = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Comment: ", FontAttributes = FontAttributes.Bold };
                Label lblcompetitor = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Competitor: ", FontAttributes = FontAttributes.Bold };
                

                Label lblleadstatusdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblleadstatusdata.SetBinding(Label.TextProperty, "LeadResultData");
                Label lblunitdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblunitdata.SetBinding(Label.TextProperty, "UnitsRetailed");
                Label lblamountdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblamountdata.SetBinding(Label.TextProperty, "Amount");
                Label lblcommentdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblcommentdata.SetBinding(Label.TextProperty, "Comments");
                Label lblcompetitordata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 }; lblcompetitordata.SetBinding(Label.TextProperty, "Competitor");
               
                return new ViewCell
                {

                    View = new ContentView
                    {
                        Padding=new Thickness(5),
                        
                        Content = new Grid
                        {
                            
                            Padding=new Thickness(5),
                            RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) }, },
                            ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                            Children = {
                                { new StackLayout { Children= {lblleadstatus, lblunit, lblamount,lblcomment,lblcompetitor},Orientation= StackOrientation.Vertical }, 0, 0 },
                                { new StackLayout { Children= { lblleadstatusdata, lblunitdata, lblamountdata,lblcommentdata,lblcompetitordata},Orientation= StackOrientation.Vertical }, 1, 0 },
                            }

                        }
                    }
                };
            });

            Label lblclosedatetext = new Label { Text = "Lead Close Date: ", FontAttributes = FontAttributes.Bold, FontSize = 18, TextColor = Color.Green };
            lblclosedate = new Label { FontSize = 15 };
            StackLayout sclosedate = new StackLayout { Orientation = StackOrientation.Horizontal, IsVisible = false, Children = { lblclosedatetext, lblclosedate } };

            lblleadno = new Label { TextColor = Color.Green, FontSize = 16, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Start };
            lbldate = new Label { TextColor = Color.Green, FontSize = 16, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.End, HorizontalOptions = LayoutOptions.End };
            StackLayout sleadno = new StackLayout
            {
                Children =
                {
                    new Grid
                    {
                        RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) } },
                        ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                        Children =
                        {
                            { new StackLayout { Children = { lblleadno } }, 0, 0 },
                            { new StackLayout { Children = { lbldate } }, 1, 0 },
                        }
                    }
                }
            };

            Label lblnametext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Name :", FontAttributes = FontAttributes.Bold };
            Label lblcompanynametext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Company Name :", FontAttributes = FontAttributes.Bold };
            Label lblproductnametext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Product Name :", FontAttributes = FontAttributes.Bold };
            Label lblmobilenotext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Mobile No: ", FontAttributes = FontAttributes.Bold };
            Label lblemailidtext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Email ID: ", FontAttributes = FontAttributes.Bold };
            Label lblstatetext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "State: ", FontAttributes = FontAttributes.Bold };
            Label lblcitytext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "City: ", FontAttributes = FontAttributes.Bold };
            Label lblverticaltext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Vertical: ", FontAttributes = FontAttributes.Bold };
            Label lblcustomertypetext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Customer Type: ", FontAttributes = FontAttributes.Bold };
            Label lblcustomerremarktext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Customer Remark: ", FontAttributes = FontAttributes.Bold };

            lblCustomerName = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblCompanyName = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblproduct = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblMobileNo = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblEmailID = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblState = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblCity = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblvertical = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblcustomertype = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblCustomerRemark = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };

            TapGestureRecognizer tapcall = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapcall.Tapped += CallClick;
            TapGestureRecognizer tapmail = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapmail.Tapped += MailClick;
            Image imgcall = new Image { Source = ImageSource.FromFile("ic_callicon.png"), GestureRecognizers = { tapcall } };
            Image imgemail = new Image { Source = ImageSource.FromFile("ic_emailicon.png"), Margin = new Thickness(10, 0, 0, 0), GestureRecognizers = { tapmail } };
            imgemail.SetBinding(BindingContextProperty, "EmailID");

            Frame fcustomerdetails = new Frame
            {
                CornerRadius = 10,
                Margin = new Thickness(0, 5, 0, 0),
                Padding = new Thickness(0),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new Grid
                        {
                            RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) } },
                            ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                            Children =
                            {
                                { new StackLayout { Children= { lblnametext,lblcompanynametext,lblproductnametext,lblmobilenotext,lblemailidtext,lblstatetext,lblcitytext,lblverticaltext,lblcustomertypetext,lblcustomerremarktext} }, 0, 0 },
                                { new StackLayout { Children= { lblCustomerName,lblCompanyName,lblproduct,lblMobileNo,lblEmailID,lblState,lblCity,lblvertical,lblcustomertype,lblCustomerRemark} }, 1, 0 },
                            }
                        },
                        new Grid
                        {
                            Padding = new Thickness(10,0,0,20),
                            RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) } },
                            ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                            Children =
                            {
                                { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { imgcall, imgemail } }, 0, 0 },
                            }
                        },
                    }
                }
            };

            StackLayout sempty = new StackLayout
            {
                Children =
                {
                    new Grid
                    {
                        RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) } },
                        ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                    }
                }
            };

            lblleadstatustext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Lead Status: ", FontAttributes = FontAttributes.Bold };
            lblunittext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "No of Units: ", FontAttributes = FontAttributes.Bold };
            lblamounttext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Amount: ", FontAttributes = FontAttributes.Bold };
            lblcommenttext = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Comment: ", FontAttributes = FontAttributes.Bold };
            lblcompetitortest = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14, Text = "Competitor: ", FontAttributes = FontAttributes.Bold };

            lblleadstatusdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblunitdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblamountdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblcommentdata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };
            lblcompetitordata = new Label() { TextColor = new Color(0, 0, 0, 1), FontSize = 14 };

            Frame fleadstatus = new Frame
            {
                Padding = 5,
                CornerRadius = 5,
                Content = new Grid
                {
                    RowDefinitions = { new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) } },
                    ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Auto) }, new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) } },
                    Children =
                    {
                        { new StackLayout { Children= { lblleadstatustext,lblunittext,lblamounttext,lblcommenttext,lblcompetitortest} }, 0, 0 },
                        { new StackLayout { Children= { lblleadstatusdata,lblunitdata,lblamountdata,lblcommentdata,lblcompetitordata} }, 1, 0 },
                    }
                }
            };

            StackLayout sleaddetails = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { sleadno, fcustomerdetails, sempty, fleadstatus }
            };

            Label lbllead = new Label { Text = "Lead Engagement History" }; lbllead.FontAttributes = FontAttributes.Bold; lbllead.FontSize = 18; lbllead.TextColor = Color.Green;
            StackLayout sleadhistory = new StackLayout
            {
                Children = { lbllead, (lvfollowuphistory = new ListView {RowHeight=100,ItemTemplate=dt2,SeparatorColor=Color.Black }) }
            };
            Frame fleadhistory = new Frame { CornerRadius = 5, Padding = 5, Content = sleadhistory, Margin = new Thickness(0, 5, 0, 5) };
            Label lblallocation = new Label { Text = "Lead Allocation History" }; lblallocation.FontAttributes = FontAttributes.Bold; lblallocation.FontSize = 18; lblallocation.TextColor = Color.Green;
            StackLayout sallocationhistory = new StackLayout
            {
                Children = { lblallocation, }
            };

            StackLayout sdetails = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { sclosedate, new StackLayout { Children = { sleaddetails } }, fleadhistory, sallocationhistory, }
            };

            lvfollowup = new ListView { HasUnevenRows = true, SeparatorVisibility = SeparatorVisibility.Default, SeparatorColor = Color.Black, Header = sdetails, ItemTemplate = dt };
            
            Content = new StackLayout { Padding = new Thickness(10), Children= { indicator, lvfollowup } };
        }
    }
}
