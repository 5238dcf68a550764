/*
 * Builds the opportunity-outcome form in code: a scrollable column of details, bound pickers,
 * follow-up dates, product, remarks and closure date, with its controls' events wired to the
 * page's handlers.
 */
using System;
using Xamarin.Forms;

namespace QuadaRo
{
    public partial class OpportunityOutcome : ContentPage
    {
		Label lbl_OID, lbl_subject_title, lbl_organisation, lbl_contactName, lbl_quantity, lbl_value, lbl_subject, lbl_remarks, lbl_more, lbl_selected, lbl_exp_date;
		ActivityIndicator indicator, indicator1;
		Picker ddl_stage, ddl_status, ddl_category, ddl_type;
		Entry edt_fstart_date, edt_fend_date, edt_remarks;
		DatePicker txt_fstart_date, txt_fend_Date, txt_expected_end_Date;
		TimePicker txt_fstart_time, txt_fend_time;
		StackLayout stc_folowup, stc_Product_Selected, stc_Add_Product;
		Button btnsave;

		/// <summary>
		/// The Submit footer fills the scroll view's 70-unit bottom margin, so its top is placed at
		/// the parent height minus 70.
		/// </summary>
		private void InitializeComponent()
		{
			Label CaptionLabel(string text) => new Label { Text = text, TextColor = Color.Black, FontSize = 15, FontAttributes = FontAttributes.Bold };
			Label FieldLabel(string text) => new Label { Text = text, TextColor = Color.Black, FontSize = 15 };
			Label ValueLabel() => new Label { TextColor = Color.Black, FontSize = 15 };
			Label RequiredMark() => new Label { Text = "*", TextColor = Color.Red, FontSize = 15 };

			StackLayout Row(params View[] views)
			{
				var row = new StackLayout { Orientation = StackOrientation.Horizontal };
				foreach (var view in views)
					row.Children.Add(view);
				return row;
			}

			void OnTap(View view, EventHandler handler)
			{
				var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
				tap.Tapped += handler;
				view.GestureRecognizers.Add(tap);
			}

			ActivityIndicator BusyIndicator()
			{
				var busy = new ActivityIndicator { HeightRequest = 20, IsVisible = false, Color = Color.Black };
				busy.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
				return busy;
			}

			Picker SelectionPicker(string title, string displayPath, string selectedPath)
			{
				var picker = new Picker { Title = title, TextColor = Color.Black, ItemDisplayBinding = new Binding(displayPath) };
				picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
				return picker;
			}

			StackLayout DropDown(Picker picker)
			{
				var grid = new Grid();
				grid.Children.Add(picker);
				grid.Children.Add(new Image { Source = "ic_dropicon.png", HorizontalOptions = LayoutOptions.End, Margin = new Thickness(5, 5, 5, 5) });
				var holder = new StackLayout();
				holder.Children.Add(grid);
				return holder;
			}

			StackLayout CalendarHolder() => new StackLayout
			{
				Margin = new Thickness(-10, 0, 0, 0),
				WidthRequest = 30,
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 30,
				HorizontalOptions = LayoutOptions.Center
			};

			StackLayout TimeCaption()
			{
				var caption = new StackLayout { WidthRequest = 120, Orientation = StackOrientation.Horizontal, Margin = new Thickness(30, 0, 0, 0) };
				caption.Children.Add(FieldLabel("Time"));
				caption.Children.Add(RequiredMark());
				return caption;
			}

			Title = "Opportunity Outcome";

			// Opportunity details
			lbl_OID = ValueLabel();
			lbl_subject_title = ValueLabel();
			lbl_organisation = ValueLabel();
			lbl_contactName = ValueLabel();
			lbl_quantity = ValueLabel();
			lbl_value = ValueLabel();
			lbl_subject = ValueLabel();
			lbl_remarks = ValueLabel();
			lbl_remarks.MaxLines = 1;
			lbl_more = new Label
			{
				Text = "Read more...",
				IsVisible = false,
				TextColor = Color.FromHex("#0A72AB"),
				TextDecorations = TextDecorations.Underline,
				FontAttributes = FontAttributes.Italic,
				FontSize = 12
			};
			OnTap(lbl_more, ReadMore_Click);

			var organisationGrid = new Grid { WidthRequest = 220 };
			Grid.SetRow(lbl_organisation, 0);
			Grid.SetColumn(lbl_organisation, 0);
			organisationGrid.Children.Add(lbl_organisation);

			var details = new StackLayout { BackgroundColor = Color.FromHex("#E0E0E0"), Padding = new Thickness(5) };
			details.Children.Add(Row(CaptionLabel("Opportunity Id :"), lbl_OID));
			details.Children.Add(Row(CaptionLabel("Subject Title :"), lbl_subject_title));
			details.Children.Add(Row(CaptionLabel("Organisation :"), organisationGrid));
			details.Children.Add(Row(CaptionLabel("Contact Name:"), lbl_contactName));
			details.Children.Add(Row(CaptionLabel("Quantity :"), lbl_quantity));
			details.Children.Add(Row(CaptionLabel("Value :"), lbl_value));
			details.Children.Add(Row(CaptionLabel("Subject :"), lbl_subject));
			details.Children.Add(Row(CaptionLabel("Remarks :"), lbl_remarks, lbl_more));

			// Selections
			indicator = BusyIndicator();
			ddl_stage = SelectionPicker("---Select Stage---", "OpportunityStageStatus", "StageId");
			ddl_stage.SelectedIndexChanged += OnStageChange;
			indicator1 = BusyIndicator();
			ddl_status = SelectionPicker("---Select Status---", "OpportunityStatus", "StatusId");
			ddl_category = SelectionPicker("---Select Category---", "Category", "CategoryId");
			ddl_type = SelectionPicker("---Select Type---", "OpportunityStatus", "A_ID");

			// Follow-up start
			edt_fstart_date = new Entry { TextColor = Color.Black, WidthRequest = 120, Placeholder = "Start Date" };
			edt_fstart_date.Focused += StartDatef_Focused;
			txt_fstart_date = new DatePicker { Opacity = 0, WidthRequest = 1, Format = "dd MMM yyyy", TextColor = Color.White };
			txt_fstart_date.Unfocused += StartDatef_Unfocused;
			txt_fstart_date.DateSelected += StartDatef_DateSelected;
			var startCalendar = new Image { Margin = new Thickness(0, 0, 0, 0), Source = "ic_calendar.png" };
			OnTap(startCalendar, Handle_Tapped_fStart_Date);
			var startPickerHolder = CalendarHolder();
			startPickerHolder.Children.Add(txt_fstart_date);
			startPickerHolder.Children.Add(startCalendar);
			txt_fstart_time = new TimePicker { Margin = new Thickness(30, 0, 0, 0), WidthRequest = 120, Format = "t", TextColor = Color.Black };

			// Follow-up end
			edt_fend_date = new Entry { TextColor = Color.Black, WidthRequest = 120, Placeholder = "End Date" };
			edt_fend_date.Focused += EndDatef_Focused;
			txt_fend_Date = new DatePicker { Opacity = 0, WidthRequest = 1, Format = "dd MMM yyyy", TextColor = Color.White };
			txt_fend_Date.Unfocused += EndDatef_Unfocused;
			txt_fend_Date.DateSelected += EndDatef_DateSelected;
			var endPickerHolder = CalendarHolder();
			OnTap(endPickerHolder, Handle_Tapped_fEnd_Date);
			endPickerHolder.Children.Add(txt_fend_Date);
			endPickerHolder.Children.Add(new Image { Source = "ic_calendar.png" });
			txt_fend_time = new TimePicker { Margin = new Thickness(30, 0, 0, 0), WidthRequest = 120, Format = "t", TextColor = Color.Black };

			stc_folowup = new StackLayout();
			stc_folowup.Children.Add(Row(Row(FieldLabel("Follow up Start Date"), RequiredMark()), TimeCaption()));
			stc_folowup.Children.Add(Row(edt_fstart_date, startPickerHolder, txt_fstart_time));
			stc_folowup.Children.Add(Row(Row(FieldLabel("Follow up End Date"), RequiredMark()), TimeCaption()));
			stc_folowup.Children.Add(Row(edt_fend_date, endPickerHolder, txt_fend_time));
			var followUpHolder = new StackLayout();
			followUpHolder.Children.Add(stc_folowup);

			// Product
			var addProductIcon = new Image { Source = "ic_create_activity.png", Margin = new Thickness(5, 0, 0, 0) };
			OnTap(addProductIcon, Add_Product_Click);
			lbl_selected = new Label { TextColor = Color.Green, FontSize = 15, FontAttributes = FontAttributes.Bold, Text = "Selected Product" };
			OnTap(lbl_selected, SelectedProduct_Click);
			stc_Product_Selected = new StackLayout { Margin = new Thickness(10, 0, 0, 0), IsVisible = false };
			stc_Product_Selected.Children.Add(Row(lbl_selected));
			stc_Add_Product = new StackLayout();
			stc_Add_Product.Children.Add(Row(FieldLabel("Add Product"), RequiredMark(), addProductIcon, stc_Product_Selected));

			// Remarks
			edt_remarks = new Entry { TextColor = Color.Black, ReturnType = ReturnType.Next, Placeholder = "Enter Remarks" };
			var remarksLength = new MaxLengthValidatorBehavior();
			remarksLength.SetValue(MaxLengthValidatorBehavior.MaxLengthProperty, 150);
			edt_remarks.Behaviors.Add(remarksLength);

			// Expected closure date
			lbl_exp_date = FieldLabel("Expected Closure Date");
			txt_expected_end_Date = new DatePicker { WidthRequest = 130, Format = "dd MMM yyyy", TextColor = Color.Black };
			var closureDateRow = Row();
			OnTap(closureDateRow, Handle_Tapped_Closure_Date);
			closureDateRow.Children.Add(txt_expected_end_Date);
			closureDateRow.Children.Add(new Image { Source = "ic_calendar.png" });

			var form = new StackLayout { Margin = new Thickness(10, 10, 10, 30), Orientation = StackOrientation.Vertical };
			form.Children.Add(details);
			form.Children.Add(Row(FieldLabel("Stage"), RequiredMark(), indicator));
			form.Children.Add(DropDown(ddl_stage));
			form.Children.Add(Row(FieldLabel("Status"), RequiredMark(), indicator1));
			form.Children.Add(DropDown(ddl_status));
			form.Children.Add(Row(FieldLabel("Category"), RequiredMark()));
			form.Children.Add(DropDown(ddl_category));
			form.Children.Add(Row(FieldLabel("Type"), RequiredMark()));
			form.Children.Add(DropDown(ddl_type));
			form.Children.Add(followUpHolder);
			form.Children.Add(stc_Add_Product);
			form.Children.Add(Row(FieldLabel("Remarks"), RequiredMark()));
			form.Children.Add(edt_remarks);
			form.Children.Add(Row(Row(lbl_exp_date, RequiredMark())));
			form.Children.Add(closureDateRow);

			var scroll = new ScrollView { Margin = new Thickness(0, 0, 0, 70), Content = form };

			btnsave = new Button
			{
				Text = "Submit",
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#005D9C"),
				TextColor = Color.White
			};
			btnsave.Clicked += Save_Clicked;
			var footer = new StackLayout { VerticalOptions = LayoutOptions.End };
			footer.Children.Add(btnsave);

			var root = new RelativeLayout();
			root.Children.Add(scroll,
				widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
				heightConstraint: Constraint.RelativeToParent(parent => parent.Height));
			root.Children.Add(footer,
				yConstraint: Constraint.RelativeToParent(parent => parent.Height - scroll.Margin.Bottom),
				widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
				heightConstraint: Constraint.Constant(scroll.Margin.Bottom));

			Content = root;
		}
	}
}
