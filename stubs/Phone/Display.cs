// Stands in for the phone's display: reads what the app shows (the top alert, else the top popup,
// else the current page) and writes it as text, one visible view a line, with [x:Name] where the
// view has one. Commands.cs finds the views to act on through the same walk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace PhoneStandIn
{
    // A list row (ListView cell or carousel item) as numbered on screen.
    internal sealed class Row
    {
        public View Owner;
        public int Number;          // 1-based, across groups
        public int Group = -1;      // ListView group, -1 when not grouped
        public int Index;           // index in the group (or list)
        public object Item;
        public Cell Cell;
        public Element Root;        // the row's own view
    }

    // A view seen on screen: what `tap`, `type` and the others act on.
    internal sealed class Seen
    {
        public Element Element;
        public string Name;         // x:Name (StyleId)
        public string Text;         // the text shown, for `tap TEXT`
        public Row Row;
    }

    internal sealed class Display
    {
        static readonly ConditionalWeakTable<View, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<View, Dictionary<object, View>>();

        readonly Phone _phone;
        List<string> _lines = new List<string>();
        public readonly List<Seen> Seen = new List<Seen>();
        public readonly List<Row> Rows = new List<Row>();
        public readonly List<ToolbarItem> Toolbar = new List<ToolbarItem>();
        public readonly List<Page> Chain = new List<Page>();
        public Phone.Alert Alert;
        public Page Page;               // the page or popup shown
        // Views of pages built in code, named by the page's field that holds them (x:Name's part).
        readonly Dictionary<Element, string> _fieldNames = new Dictionary<Element, string>();

        public Display(Phone phone, Application app)
        {
            _phone = phone;
            Build(app);
        }

        public string Render() => string.Join("\n", _lines) + "\n";

        // The pages from the main page (or top modal page) down to the one the user sees.
        public static List<Page> PageChain(Application app)
        {
            var chain = new List<Page>();
            Page page = app?.MainPage;
            if (page != null && page.Navigation.ModalStack.Count > 0)
                page = page.Navigation.ModalStack.Last();
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                page = page switch
                {
                    NavigationPage nav => nav.CurrentPage,
                    FlyoutPage flyout => flyout.IsPresented ? flyout.Flyout : flyout.Detail,
                    TabbedPage tabs => tabs.CurrentPage,
                    CarouselPage carousel => carousel.CurrentPage,
                    _ => null,
                };
            }
            return chain;
        }

        public static Page TopPage(Application app) => PageChain(app).LastOrDefault();

        void Build(Application app)
        {
            if (_phone.Alerts.Count > 0)
            {
                Alert = _phone.Alerts.Last();
                _lines.Add($"--- alert {Q(Alert.Title)} ---");
                if (!string.IsNullOrEmpty(Alert.Message))
                    _lines.Add(Alert.Message);
                _lines.Add("buttons: " + string.Join(" ", Alert.Buttons.Select(b => "[" + b + "]")));
                _lines.Add("---");
                return;
            }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                Page = popups.Last();
                _lines.Add($"--- popup {Page.GetType().Name}{TitleOf(Page)} ---");
                Walk(Page, null);
                _lines.Add("---");
                return;
            }
            Chain.AddRange(PageChain(app));
            Page = Chain.LastOrDefault();
            if (Page == null)
            {
                _lines.Add("--- (nothing on screen) ---");
                return;
            }
            bool inMenu = Chain.OfType<FlyoutPage>().Any(f => f.IsPresented && Chain.Contains(f.Flyout));
            var marks = new List<string>();
            if (Chain.OfType<FlyoutPage>().Any() && !inMenu)
                marks.Add("menu");
            if (Chain.OfType<NavigationPage>().Any(n => n.StackDepth > 1))
                marks.Add("back");
            _lines.Add($"--- {(inMenu ? "menu " : "")}{Page.GetType().Name}{TitleOf(Page)}{(marks.Count > 0 ? " (" + string.Join(", ", marks) + ")" : "")} ---");
            foreach (var multi in Chain.OfType<MultiPage<Page>>())
                _lines.Add("tabs: " + string.Join(" | ", multi.Children.Select((c, i) => (i + 1) + " " + (c == multi.CurrentPage ? "*" + c.Title + "*" : c.Title))));
            foreach (var carousel in Chain.OfType<CarouselPage>())
                _lines.Add($"pages: {carousel.Children.IndexOf(carousel.CurrentPage) + 1} of {carousel.Children.Count}");
            foreach (var page in Chain)
                foreach (var item in page.ToolbarItems)
                    Toolbar.Add(item);
            if (Toolbar.Count > 0)
                _lines.Add("toolbar: " + string.Join(" ", Toolbar.Select(t => "[" + ToolbarName(t) + "]")));
            Walk(Page, null);
            _lines.Add("---");
        }

        // A toolbar item by its text, else its x:Name, else its icon's file.
        internal static string ToolbarName(ToolbarItem item) =>
            !string.IsNullOrEmpty(item.Text) ? item.Text
            : !string.IsNullOrEmpty(item.StyleId) ? item.StyleId
            : (item.IconImageSource as FileImageSource)?.File ?? "icon";

        static string TitleOf(Page page) => string.IsNullOrEmpty(page.Title) ? "" : " " + Q(page.Title);

        void Add(Element e, Row row, string line, string text = null)
        {
            if (line != null)
                _lines.Add(line);
            Seen.Add(new Seen { Element = e, Name = Named(e), Text = text, Row = row });
        }

        string Named(Element e) => !string.IsNullOrEmpty(e.StyleId) ? e.StyleId : _fieldNames.TryGetValue(e, out var name) ? name : null;

        string NameOf(Element e) => Named(e) is string name ? " [" + name + "]" : "";

        static bool Tappable(Element e) =>
            e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        void Walk(Element e, Row row)
        {
            if (e == null || (e is VisualElement ve && !ve.IsVisible))
                return;
            string n = NameOf(e);
            string t = Tappable(e) ? " (tap)" : "";
            string off = e is VisualElement v2 && !v2.IsEnabled ? " (disabled)" : "";
            switch (e)
            {
                case Page page:
                    foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (field.GetValue(page) is Element view && !(view is Page) && !_fieldNames.ContainsKey(view))
                            _fieldNames[view] = field.Name;
                    if (page.IsBusy)
                        _lines.Add("busy");
                    if (page is ContentPage content)
                        Walk(content.Content, row);
                    return;
                case Label label:
                    {
                        string text = LabelText(label);
                        // An empty label shows nothing; it is listed when it has a name or a tap.
                        Add(e, row, string.IsNullOrEmpty(text) && n == "" && t == "" ? null : $"label{n} {Q(text)}{t}", text);
                        if (label.FormattedText != null)
                            foreach (var span in label.FormattedText.Spans.Where(s => s.GestureRecognizers.Count > 0))
                                Add(span, row, $"  span {Q(span.Text)} (tap)", span.Text);
                        return;
                    }
                case SearchBar search:
                    Add(e, row, $"search{n} {TextOr(search.Text, search.Placeholder, false)}{off}");
                    return;
                case Entry entry:
                    Add(e, row, $"entry{n} {TextOr(entry.Text, entry.Placeholder, entry.IsPassword)}{off}");
                    return;
                case Editor editor:
                    Add(e, row, $"editor{n} {TextOr(editor.Text, editor.Placeholder, false)}{off}");
                    return;
                case Button button:
                    Add(e, row, $"button{n} {Q(button.Text)}{off}", button.Text);
                    return;
                case ImageButton imageButton:
                    Add(e, row, $"button{n} (image) {ImageName(imageButton.Source)}{off}", ImageName(imageButton.Source));
                    return;
                case Picker picker:
                    {
                        var items = picker.Items;
                        string selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? Q(items[picker.SelectedIndex]) : "(" + (picker.Title ?? "none") + ")";
                        // Only the first 25 items are listed, followed by "..." when there are
                        // more. The items are numbered from 1 for picking. Xamarin.Forms' Picker
                        // dialog offers every item.
                        string list = string.Join(" | ", items.Take(25).Select((s, i) => (i + 1) + " " + s)) + (items.Count > 25 ? " | ..." : "");
                        Add(e, row, $"picker{n} {selected}, {items.Count} items{(items.Count > 0 ? ": " + list : "")}{off}");
                        return;
                    }
                case DatePicker date:
                    // The date is always written as day/month/year in the invariant culture, and
                    // the picker's Format property is ignored. Xamarin.Forms' DatePicker shows the
                    // date in the pattern its Format property gives.
                    Add(e, row, $"date{n} {date.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)}{off}");
                    return;
                case TimePicker time:
                    // The time is always written as 24-hour hours and minutes, padded to two
                    // digits, and the picker's Format property is ignored. For example, 9:05 PM
                    // gives 21:05. Xamarin.Forms' TimePicker shows the time in the pattern its
                    // Format property gives.
                    Add(e, row, $"time{n} {time.Time.Hours:00}:{time.Time.Minutes:00}{off}");
                    return;
                case Switch toggle:
                    Add(e, row, $"switch{n} {OnOff(toggle.IsToggled)}{off}");
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Add(e, row, $"busy{n}");
                    return;
                case WebView web:
                    Add(e, row, $"web{n} {WebText(web.Source)}");
                    return;
                case ListView list:
                    WalkList(list, n, row);
                    return;
                case Image image:
                    if (t != "" || n != "" || ImageName(image.Source) != null)
                        Add(e, row, $"image{n} {ImageName(image.Source)}{t}", ImageName(image.Source));
                    return;
            }

            // The plugin stand-ins and the app's own controls, by the properties they have.
            if (Get(e, "IsChecked") is bool isChecked)
            {
                string text = Get(e, "Text") as string ?? (e as Xamarin.Forms.RadioButton)?.Content?.ToString();
                string kind = e.GetType().Name.Contains("Radio") ? "radio" : "check";
                // One with no name and no text answers to its kind: tap check@ROW, tap check#N.
                Add(e, row, $"{kind}{n} {(text != null ? Q(text) + " " : "")}{OnOff(isChecked)}{off}", text ?? (n == "" ? kind : null));
                return;
            }
            if (Get(e, "Series") is IEnumerable series)
            {
                Chart(e, n, series, row);
                return;
            }
            if (Get(e, "Items") is IList tabs && Has(e, "SelectedIndex"))
            {
                Tabs(e, n, tabs, row);
                return;
            }
            if (Has(e, "ItemsSource") && Get(e, "ItemTemplate") is DataTemplate template)
            {
                Carousel((View)e, n, template, row);
                return;
            }
            if (e.GetType().Name.Contains("Video"))
            {
                Add(e, row, $"video{n} {Get(e, "Source")}");
                return;
            }

            if (t != "")
                Add(e, row, $"area{n}{t}");
            else if (n != "")
                Add(e, row, null);
            foreach (var child in Children(e))
                Walk(child, row);
        }

        internal static IEnumerable<Element> Children(Element e)
        {
            if (e is ContentPage page)
                return new Element[] { page.Content };
            if (e is ListView list)
                return new[] { list.HeaderElement, list.FooterElement }.Where(x => x != null);
            if (Get(e, "Items") is IList items && Has(e, "SelectedIndex"))
                return items.OfType<Element>().Select(i => Get(i, "Content") as Element).Where(c => c != null);
            return ((IElementController)e).LogicalChildren.ToList();
        }

        // Every element under root, shown or not (to find a hidden picker that a field opens).
        internal static IEnumerable<Element> All(Element root)
        {
            if (root == null)
                yield break;
            yield return root;
            foreach (var child in Children(root))
                foreach (var x in All(child))
                    yield return x;
        }

        void WalkList(ListView list, string n, Row row)
        {
            var cells = list.TemplatedItems;
            int count = 0;
            if (list.IsGroupingEnabled)
                for (int g = 0; g < cells.Count; g++)
                    count += ((ITemplatedItemsList<Cell>)cells).GetGroup(g).Count;
            else
                count = cells.Count;
            Add(list, row, $"list{n} {count} rows{(list.IsRefreshing ? ", refreshing" : "")}");
            Walk(list.HeaderElement, row);
            int number = 0;
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < cells.Count; i++)
                {
                    var cell = cells[i];
                    RowLine(new Row { Owner = list, Number = ++number, Index = i, Item = cell.BindingContext, Cell = cell }, cell, cell.BindingContext == list.SelectedItem && list.SelectedItem != null);
                }
            }
            else
            {
                for (int g = 0; g < cells.Count; g++)
                {
                    _lines.Add("  group " + Q(CellText(cells[g])));
                    var group = ((ITemplatedItemsList<Cell>)cells).GetGroup(g);
                    for (int i = 0; i < group.Count; i++)
                    {
                        var cell = group[i];
                        RowLine(new Row { Owner = list, Number = ++number, Group = g, Index = i, Item = cell.BindingContext, Cell = cell }, cell, cell.BindingContext == list.SelectedItem && list.SelectedItem != null);
                    }
                }
            }
            Walk(list.FooterElement, row);
        }

        // One numbered line for a row: its views' lines joined.
        void RowLine(Row row, Element content, bool selected)
        {
            Rows.Add(row);
            var outer = _lines;
            _lines = new List<string>();
            switch (content)
            {
                case ViewCell viewCell:
                    row.Root = viewCell.View;
                    Walk(viewCell.View, row);
                    break;
                case Cell cell:
                    row.Root = cell;
                    Add(cell, row, CellText(cell), CellText(cell));
                    break;
                default:
                    row.Root = content;
                    Walk(content, row);
                    break;
            }
            var parts = _lines.Select(l => l.Trim()).ToList();
            _lines = outer;
            _lines.Add($"  {row.Number}.{(selected ? "*" : "")} {string.Join(" · ", parts)}");
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell text: return string.IsNullOrEmpty(text.Detail) ? text.Text : text.Text + " / " + text.Detail;
                case SwitchCell toggle: return toggle.Text + " " + OnOff(toggle.On);
                case EntryCell entry: return entry.Label + " " + TextOr(entry.Text, entry.Placeholder, false);
                case ViewCell view: return string.Join(" ", All(view.View).OfType<Label>().Select(LabelText));
                default: return cell?.BindingContext?.ToString();
            }
        }

        void Carousel(View carousel, string n, DataTemplate template, Row row)
        {
            var items = (Get(carousel, "ItemsSource") as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            int position = Get(carousel, "Position") is int p ? p : -1;
            Add(carousel, row, $"carousel{n} {items.Count} items");
            var views = ItemViews.GetOrCreateValue(carousel);
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (item == null)
                    continue;
                if (!views.TryGetValue(item, out var view))
                {
                    var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, carousel) : template;
                    var made = chosen.CreateContent();
                    view = made is ViewCell cell ? cell.View : made as View;
                    if (view == null)
                        continue;
                    view.BindingContext = item;
                    view.Parent = carousel;
                    views[item] = view;
                }
                RowLine(new Row { Owner = carousel, Number = i + 1, Index = i, Item = item }, view, i == position);
            }
        }

        void Chart(Element chart, string n, IEnumerable series, Row row)
        {
            Add(chart, row, $"chart{n}");
            foreach (var s in series.Cast<object>())
            {
                if (s is VisualElement sv && !sv.IsVisible)
                    continue;
                string x = Get(s, "XBindingPath") as string, y = Get(s, "YBindingPath") as string;
                var points = (Get(s, "ItemsSource") as IEnumerable)?.Cast<object>()
                    .Select(item => $"{Value(item, x)} {Value(item, y)}").ToList();
                string label = Get(s, "Label") as string;
                _lines.Add($"  series{(label != null ? " " + Q(label) : "")} ({s.GetType().Name} {x}/{y}): "
                    + (points == null || points.Count == 0 ? "no points" : string.Join(" · ", points)));
            }
        }

        void Tabs(Element tabView, string n, IList tabs, Row row)
        {
            int selected = Get(tabView, "SelectedIndex") is int i ? i : 0;
            Add(tabView, row, $"tabs{n}: " + string.Join(" | ", tabs.Cast<object>().Select((tab, k) =>
            {
                string title = Get(tab, "Title") as string ?? "tab";
                return (k + 1) + " " + (k == selected ? "*" + title + "*" : title);
            })));
            if (selected >= 0 && selected < tabs.Count)
                Walk(Get(tabs[selected], "Content") as Element, row);
        }

        // ---- text helpers ----

        internal static object Get(object o, string property)
        {
            var p = o?.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance);
            if (p == null || p.GetIndexParameters().Length > 0)
                return null;
            try { return p.GetValue(o); } catch { return null; }
        }

        internal static bool Has(object o, string property) =>
            o?.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance) != null;

        // A point's value by binding path (a.b.c), read by reflection.
        static string Value(object item, string path)
        {
            object v = item;
            foreach (var part in (path ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries))
                v = v is IDictionary d ? d[part] : Get(v, part);
            return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "-";
        }

        internal static string LabelText(Label label)
        {
            string text = label.FormattedText != null
                ? string.Concat(label.FormattedText.Spans.Select(s => s.Text))
                : label.Text;
            // An HTML label is reduced to plain text by HtmlText rather than drawn as HTML the way
            // Xamarin.Forms draws a label whose TextType is Html. Tags vanish, entities are
            // decoded, and block ends become line breaks. Q later writes those line breaks as " /
            // ".
            return label.TextType == TextType.Html ? HtmlText(text) : text;
        }

        static string WebText(WebViewSource source)
        {
            switch (source)
            {
                case UrlWebViewSource url: return url.Url;
                // An HTML source is shown as its text only, passed through HtmlText and quoted,
                // instead of being rendered as a page the way a real WebView renders it. Links,
                // images and scripts leave no trace on the line.
                case HtmlWebViewSource html: return Q(HtmlText(html.Html));
                default: return "(empty)";
            }
        }

        static string HtmlText(string html)
        {
            if (html == null)
                return null;
            // Script and style blocks are cut out with their contents before the other tags are
            // removed. Without this step, their code would appear as visible text. The
            // back-reference \1 makes a block end only at the closing tag that matches its opening
            // tag.
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // These closing tags and br become line breaks, so block content lands on separate
            // lines. For example, "<p>a</p><p>b</p>" ends as "a\nb" after the later passes.
            text = Regex.Replace(text, "<br\\s*/?>|</p>|</div>|</li>|</h\\d>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", " ");
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, "[ \\t\\r]+", " ");
            // Spaces around each line break are dropped, and runs of them shrink to a single
            // break, so indentation and blank lines in the markup leave no gaps.
            return Regex.Replace(text, "\\s*\\n\\s*", "\n").Trim();
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case null: return "(none)";
                default: return "(" + source.GetType().Name + ")";
            }
        }

        static string TextOr(string text, string placeholder, bool password)
        {
            if (string.IsNullOrEmpty(text))
                return "(" + (placeholder ?? "empty") + ")";
            return password ? Q(new string('•', text.Length)) : Q(text);
        }

        static string OnOff(bool on) => on ? "on" : "off";

        internal static string Q(string text) => "\"" + (text ?? "").Replace("\r", "").Replace("\n", " / ") + "\"";
    }
}
