// Stands in for the user's fingers on the phone: each command does what the platform does when a
// view is touched (a button's Clicked/Command, a tap gesture, a list row's ItemTapped/ItemSelected,
// a picker's choice, the hardware back button). Runs on the UI thread.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace PhoneStandIn
{
    internal static class Commands
    {
        /// <summary>
        /// Returned after an unknown verb; it names each verb the switch in Execute handles, with
        /// the shape of its arguments.
        /// </summary>
        public const string Help = "commands: type NAME TEXT · tap NAME-or-TEXT[#N] · tap NAME@ROW · row NAME ROW · pick NAME INDEX-or-TEXT · date NAME dd/MM/yyyy · time NAME HH:mm · check NAME on|off · menu · back · offline on|off · permissions grant|refuse · show · quit";

        // Runs one command; returns an error to show, or null.
        public static string Execute(Phone phone, Application app, string line)
        {
            // Null or blank lines, and lines starting with #, are skipped with no error.
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return null;
            string verb = First(line, out string rest);
            // A new Display is read for each command, so every command sees the screen as the
            // previous one left it.
            var screen = new Display(phone, app);
            // While an alert is open only tap, back, show and offline get through; Tap and Back
            // check Alert first, so tap picks one of the alert's buttons and back dismisses it.
            if (screen.Alert != null && verb != "tap" && verb != "back" && verb != "show" && verb != "offline")
                return "an alert is on screen: tap one of its buttons, or back";
            switch (verb)
            {
                // show changes nothing and reports no error.
                case "show":
                    return null;
                case "type":
                    {
                        string name = First(rest, out string text);
                        return Type(screen, name, text);
                    }
                case "tap":
                    return Tap(phone, screen, rest);
                case "row":
                    {
                        string name = First(rest, out string number);
                        // A non-numeric ROW is refused before any lookup.
                        return int.TryParse(number, out int n) ? RowTap(screen, name, n) : "row NAME ROW: ROW is a number";
                    }
                case "pick":
                    {
                        string name = First(rest, out string choice);
                        return Pick(screen, name, choice);
                    }
                case "date":
                    {
                        string name = First(rest, out string value);
                        // Exact day/month/year in the invariant culture, so the first field is
                        // always the day; the time is passed as null.
                        if (!DateTime.TryParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                            return "date NAME dd/MM/yyyy";
                        return DateOrTime(screen, name, date, null);
                    }
                case "time":
                    {
                        string name = First(rest, out string value);
                        // The hours field of a TimeSpan runs from 0 to 23, so 14:30 parses and
                        // 24:00 fails; the date is passed as null.
                        if (!TimeSpan.TryParseExact(value, "hh\\:mm", CultureInfo.InvariantCulture, out var time))
                            return "time NAME HH:mm";
                        return DateOrTime(screen, name, null, time);
                    }
                case "check":
                    {
                        string name = First(rest, out string value);
                        // Only the exact lowercase words work; "On" gets the usage message.
                        if (value != "on" && value != "off")
                            return "check NAME on|off";
                        return Check(screen, name, value == "on");
                    }
                case "menu":
                    {
                        // Uses the last flyout page in the screen's page chain; setting
                        // IsPresented opens its menu, as the menu button would.
                        var flyout = screen.Chain.OfType<FlyoutPage>().LastOrDefault();
                        if (flyout == null)
                            return "this page has no menu";
                        flyout.IsPresented = true;
                        return null;
                    }
                case "back":
                    return Back(phone, app, screen);
                case "offline":
                    // rest must be exactly on or off; any extra word gets the usage message.
                    if (rest != "on" && rest != "off")
                        return "offline on|off";
                    phone.Offline = rest == "on";
                    return null;
                case "permissions":
                    if (rest != "grant" && rest != "refuse")
                        return "permissions grant|refuse";
                    phone.RefusePermissions = rest == "refuse";
                    return null;
                default:
                    return "unknown command. " + Help;
            }
        }

        /// <summary>
        /// Splits at the first space after trimming the leading ones, so "type edt_name hello
        /// world" gives "type" with rest "edt_name hello world". With no space, the whole text is
        /// the word and rest is empty.
        /// </summary>
        static string First(string text, out string rest)
        {
            text = (text ?? "").TrimStart();
            int space = text.IndexOf(' ');
            rest = space < 0 ? "" : text.Substring(space + 1);
            return space < 0 ? text : text.Substring(0, space);
        }

        // A view on screen by x:Name, else a named view of the page that is not shown (a hidden picker).
        static Element Find(Display screen, string name, bool hiddenToo = false)
        {
            // The first view on screen with that name wins; hidden views are searched by StyleId,
            // and only when asked and when a page is shown.
            var seen = screen.Seen.FirstOrDefault(s => s.Name == name);
            if (seen != null)
                return seen.Element;
            if (!hiddenToo || screen.Page == null)
                return null;
            return Display.All(screen.Page).FirstOrDefault(e => e.StyleId == name);
        }

        static string NotFound(string name) => $"no [{name}] on screen";

        /// <summary>
        /// Sets IsFocused through the key a platform renderer uses, so Focused and Unfocused fire;
        /// nothing is set when the state already matches, so no duplicate event fires.
        /// </summary>
        static void Focus(VisualElement view, bool focused)
        {
            if (view.IsFocused != focused)
                ((IVisualElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        static string Type(Display screen, string name, string text)
        {
            var element = Find(screen, name);
            if (element == null)
                return NotFound(name);
            // A disabled view refuses typing, as on the phone.
            if (element is VisualElement view && !view.IsEnabled)
                return $"[{name}] is not enabled";
            switch (element)
            {
                // Entries and editors are focused, given the text, then unfocused, so Focused,
                // TextChanged and Unfocused handlers run in the order typing would cause.
                case InputView input:
                    Focus(input, true);
                    input.Text = text;
                    Focus(input, false);
                    return null;
                default:
                    // Any other view with a writable string Text property is set by reflection,
                    // with no focus events.
                    var property = element.GetType().GetProperty("Text");
                    if (property == null || !property.CanWrite || property.PropertyType != typeof(string))
                        return $"[{name}] takes no text";
                    property.SetValue(element, text);
                    return null;
            }
        }

        static string Tap(Phone phone, Display screen, string target)
        {
            target = target.Trim();
            // An open alert takes every tap: the exact button text is tried first, then a
            // case-insensitive match; any other target lists the buttons.
            if (screen.Alert != null)
            {
                string button = screen.Alert.Buttons.FirstOrDefault(b => b == target)
                    ?? screen.Alert.Buttons.FirstOrDefault(b => string.Equals(b, target, StringComparison.OrdinalIgnoreCase));
                if (button == null)
                    return "the alert's buttons: " + string.Join(", ", screen.Alert.Buttons);
                phone.CloseAlert(screen.Alert, button);
                return null;
            }
            // NAME@N taps the view named or showing NAME inside row N. The @ must not be the first
            // character, and a non-numeric suffix falls through, so text holding an @ can still be
            // tapped.
            int at = target.LastIndexOf('@');
            if (at > 0 && int.TryParse(target.Substring(at + 1), out int number))
            {
                string name = target.Substring(0, at);
                var inRow = screen.Seen.FirstOrDefault(s => s.Row != null && s.Row.Number == number && (s.Name == name || s.Text == name));
                if (inRow == null)
                    return $"no [{name}] in row {number}";
                return TapElement(inRow.Element, inRow.Row);
            }
            // Toolbar items are tried before views; Activate raises the item's Clicked and runs
            // its Command.
            var toolbar = screen.Toolbar.FirstOrDefault(t => Display.ToolbarName(t) == target || t.StyleId == target);
            if (toolbar != null)
            {
                ((IMenuItemController)toolbar).Activate();
                return null;
            }
            // TEXT#N: the Nth view showing TEXT (several labels may read "View All").
            int nth = 1;
            int hash = target.LastIndexOf('#');
            // "View All#2" taps the second view showing View All; a suffix of 0 or one that is not
            // a number keeps the whole text as the target, with N left at 1.
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out int k) && k >= 1)
            {
                nth = k;
                target = target.Substring(0, hash);
            }
            // Tries an exact name, then trimmed shown text, then the same text ignoring case, and
            // N counts within each step. So "Save#2" with one view named Save goes on to the
            // second view reading Save.
            var seen = screen.Seen.Where(s => s.Name == target).Skip(nth - 1).FirstOrDefault()
                ?? screen.Seen.Where(s => s.Text != null && s.Text.Trim() == target).Skip(nth - 1).FirstOrDefault()
                ?? screen.Seen.Where(s => s.Text != null && string.Equals(s.Text.Trim(), target, StringComparison.OrdinalIgnoreCase)).Skip(nth - 1).FirstOrDefault();
            if (seen == null)
                return $"nothing called or showing \"{target}\" on screen";
            return TapElement(seen.Element, seen.Row);
        }

        static string TapElement(Element element, Row row)
        {
            // A disabled view refuses the tap with an error.
            if (element is VisualElement visual && !visual.IsEnabled)
                return "it is not enabled";
            switch (element)
            {
                // SendClicked raises Clicked and runs the button's Command, as a real press does.
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return null;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    return null;
                // Tapping a search bar stands for its search key: SearchButtonPressed fires and
                // SearchCommand runs.
                case SearchBar search:
                    ((ISearchBarController)search).OnSearchButtonPressed();
                    return null;
                // A span's taps are sent with the Label as sender: the span's parent is the
                // FormattedString, whose parent is the Label.
                case Span span:
                    var label = span.Parent?.Parent as View;
                    foreach (var tap in span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(label);
                    return null;
                // Flipping IsToggled raises Toggled.
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
            }
            // The touched view's own tap gesture, else a check box's toggle, else the nearest
            // parent with a tap gesture, else the list row it sits in.
            if (SendTaps(element))
                return null;
            // A writable bool IsChecked is flipped by reflection; the app's Checkbox does not get
            // here, because its own tap gesture is sent just above.
            if (Display.Get(element, "IsChecked") is bool isChecked && element.GetType().GetProperty("IsChecked").CanWrite)
            {
                element.GetType().GetProperty("IsChecked").SetValue(element, !isChecked);
                return null;
            }
            // Climbs to the nearest ancestor with a tap gesture. It stops at a page or cell, stops
            // before the row's owner, whose gestures are not the row's, and stops after the row's
            // root view, so a tap in a row never reaches views outside it.
            for (var parent = element.Parent; parent != null && !(parent is Page) && !(parent is Cell); parent = parent.Parent)
            {
                if (row != null && (parent == row.Owner))
                    break;
                if (SendTaps(parent))
                    return null;
                if (row != null && parent == row.Root)
                    break;
            }
            // Nothing in the row reacted, so the row itself is tapped.
            if (row != null)
                return TapRow(row);
            return "nothing happens on that tap";
        }

        static bool SendTaps(Element element)
        {
            // True when the view has any tap gesture at all, even one that does nothing; that ends
            // the search for other handlers.
            if (!(element is View view))
                return false;
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            foreach (var tap in taps)
                tap.SendTapped(view);
            return taps.Count > 0;
        }

        static string RowTap(Display screen, string name, int number)
        {
            var owner = Find(screen, name);
            if (owner == null)
                return NotFound(name);
            // The row must belong to the named owner and carry that number.
            var row = screen.Rows.FirstOrDefault(r => r.Owner == owner && r.Number == number);
            if (row == null)
                return $"[{name}] has no row {number}";
            return TapRow(row);
        }

        static string TapRow(Row row)
        {
            if (row.Owner is ListView list)
            {
                if (!list.IsEnabled)
                    return "the list is not enabled";
                // NotifyRowTapped acts as a finger on the row, raising ItemTapped and selecting
                // the item; a Group below zero marks an ungrouped row, so the group index is left
                // out.
                if (row.Group >= 0)
                    list.NotifyRowTapped(row.Group, row.Index, row.Cell);
                else
                    list.NotifyRowTapped(row.Index, row.Cell);
                return null;
            }
            // A carousel: the swipe brings the item to the front.
            var position = row.Owner.GetType().GetProperty("Position");
            if (position != null && position.CanWrite)
            {
                position.SetValue(row.Owner, row.Index);
                return null;
            }
            return "nothing happens on that row";
        }

        static string Pick(Display screen, string name, string choice)
        {
            choice = choice.Trim();
            var element = Find(screen, name, hiddenToo: true);
            if (element == null)
            {
                // With no view of that name, the last MultiPage in the chain, such as a
                // TabbedPage, is used if its StyleId matches or the name is tabs. A tab is then
                // chosen by title or by number.
                var multi = screen.Chain.OfType<MultiPage<Page>>().LastOrDefault();
                if (multi != null && multi.StyleId == name || multi != null && name == "tabs")
                {
                    int tab = Choose(multi.Children.Select(c => c.Title).ToList(), choice);
                    if (tab < 0)
                        return "no such tab: " + choice;
                    multi.CurrentPage = multi.Children[tab];
                    return null;
                }
                return NotFound(name);
            }
            if (element is Picker picker)
            {
                if (!picker.IsEnabled)
                    return $"[{name}] is not enabled";
                // SelectedIndex is set between focus and unfocus, as a picker dialog opens and
                // closes around the choice.
                int index = Choose(picker.Items.ToList(), choice);
                if (index < 0)
                    return $"[{name}] has no item {choice} ({picker.Items.Count} items)";
                Focus(picker, true);
                picker.SelectedIndex = index;
                Focus(picker, false);
                return null;
            }
            // Other views with an Items list and a SelectedIndex, such as a tab view, are matched
            // on each item's Title, read by reflection; an item without a Title reads as null and
            // can then only be chosen by number.
            if (Display.Get(element, "Items") is IList tabs && Display.Has(element, "SelectedIndex"))
            {
                int index = Choose(tabs.Cast<object>().Select(t => Display.Get(t, "Title") as string).ToList(), choice);
                if (index < 0)
                    return $"[{name}] has no tab {choice}";
                element.GetType().GetProperty("SelectedIndex").SetValue(element, index);
                return null;
            }
            return $"[{name}] is not a picker or a tab view";
        }

        // An item by its text, else by its number (1-based, as shown).
        static int Choose(System.Collections.Generic.IList<string> items, string choice)
        {
            // Exact text first, then trimmed text ignoring case, then a number. With items "Open"
            // and "Closed", both "closed" and "2" give 1, while "3" or "0" give -1; a number that
            // is also an item's text matches that item first.
            int index = items.IndexOf(choice);
            if (index < 0)
                index = items.ToList().FindIndex(i => string.Equals(i?.Trim(), choice, StringComparison.OrdinalIgnoreCase));
            if (index < 0 && int.TryParse(choice, out int number) && number >= 1 && number <= items.Count)
                index = number - 1;
            return index;
        }

        // A date or time picker; or a field whose focus opens one (the app's hidden pickers).
        static string DateOrTime(Display screen, string name, DateTime? date, TimeSpan? time)
        {
            var element = Find(screen, name, hiddenToo: true);
            if (element == null)
                return NotFound(name);
            // A non-null date marks a date command; target is null unless the element is the
            // matching kind of picker.
            VisualElement target = date != null ? (VisualElement)(element as DatePicker) : element as TimePicker;
            // A plain field: focus it, and see which picker the app then focuses.
            if (target == null && element is VisualElement field)
            {
                // Let focus requests through as the platform does, and see which picker opens.
                VisualElement opened = null;
                // Each date picker, time picker and input view of the page gets a temporary
                // handler. When the app calls Focus() on one, the handler sets IsFocused and marks
                // the request granted, as a renderer would.
                var pickers = Display.All(screen.Page).OfType<VisualElement>().Where(v => v is DatePicker || v is TimePicker || v is InputView).ToList();
                EventHandler<VisualElement.FocusRequestArgs> grant = (s, a) =>
                {
                    Focus((VisualElement)s, a.Focus);
                    a.Result = true;
                    // Only pickers of the kind asked for count; if several of them gain focus, the
                    // last one is used.
                    if (a.Focus && (date != null ? s is DatePicker : s is TimePicker))
                        opened = (VisualElement)s;
                };
                foreach (var p in pickers)
                    p.FocusChangeRequested += grant;
                // The handlers are removed in finally, so a throwing focus handler leaves none
                // behind.
                try
                {
                    Focus(field, true);
                    Focus(field, false);
                }
                finally
                {
                    foreach (var p in pickers)
                        p.FocusChangeRequested -= grant;
                }
                target = opened;
                if (target == null)
                    return $"[{name}] opens no {(date != null ? "date" : "time")} picker";
            }
            if (target == null)
                return $"[{name}] is not a {(date != null ? "date" : "time")} picker";
            if (!target.IsEnabled)
                return $"[{name}] is not enabled";
            // The value is set between focus and unfocus, so focus-driven handlers see the picker
            // open and close around it.
            Focus(target, true);
            if (target is DatePicker datePicker)
            {
                // A date outside MinimumDate to MaximumDate is refused and the picker unfocused,
                // with Date left unchanged.
                if (date < datePicker.MinimumDate || date > datePicker.MaximumDate)
                {
                    Focus(target, false);
                    return $"the picker allows {datePicker.MinimumDate:dd/MM/yyyy} to {datePicker.MaximumDate:dd/MM/yyyy}";
                }
                datePicker.Date = date.Value;
            }
            else
                ((TimePicker)target).Time = time.Value;
            Focus(target, false);
            return null;
        }

        static string Check(Display screen, string name, bool on)
        {
            var element = Find(screen, name);
            if (element == null)
                return NotFound(name);
            if (element is VisualElement view && !view.IsEnabled)
                return $"[{name}] is not enabled";
            switch (element)
            {
                // Known toggles are set to the state asked for; their change events fire only when
                // that state really changes.
                case Switch toggle:
                    toggle.IsToggled = on;
                    return null;
                case Xamarin.Forms.CheckBox box:
                    box.IsChecked = on;
                    return null;
                case Xamarin.Forms.RadioButton radio:
                    radio.IsChecked = on;
                    return null;
            }
            // Any other view needs a writable bool IsChecked.
            var property = element.GetType().GetProperty("IsChecked");
            if (property == null || property.PropertyType != typeof(bool) || !property.CanWrite)
                return $"[{name}] is not a check box, radio button or switch";
            // A radio button is checked by a tap, as on the phone (its own gesture raises Clicked).
            if (on && !(bool)property.GetValue(element) && element.GetType().Name.Contains("Radio") && SendTaps(element))
                return null;
            // Turning an already checked view on, turning any view off, or a view with no tap
            // gesture goes to a direct set of the property.
            property.SetValue(element, on);
            return null;
        }

        static string Back(Phone phone, Application app, Display screen)
        {
            // Back with an alert open closes it with no button chosen.
            if (screen.Alert != null)
            {
                phone.CloseAlert(screen.Alert, null);
                return null;
            }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                // Rg.Plugins.Popup on Android: the top popup closes unless its back handler says no.
                var top = popups.Last();
                bool keep;
                // A throwing back handler counts as not handled, so the popup still closes; the
                // Contains check skips the pop when the handler has already removed the popup
                // itself.
                try { keep = top.SendBackButtonPressed(); }
                catch (Exception) { keep = false; }
                if (!keep && popups.Contains(top))
                    PopupNavigation.Instance.PopAsync();
                return null;
            }
            var main = app.MainPage;
            if (main == null)
                return null;
            // Modal pages come next: the top one is popped unless its back handler returns true.
            if (main.Navigation.ModalStack.Count > 0)
            {
                var modal = main.Navigation.ModalStack.Last();
                if (!modal.SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
                return null;
            }
            // With nothing else open, the main page's handler runs, and a NavigationPage pops its
            // top page this way; if back is not handled, Phone.Leave runs.
            if (!main.SendBackButtonPressed())
                phone.Leave();
            return null;
        }
    }
}
