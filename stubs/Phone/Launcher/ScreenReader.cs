// Part of the stand-in phone (no Android here): reads what the user sees (dialog, popup or page) as lines of text,
// and the elements a user can tap, type into or toggle. Runs on the main thread only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Phone
{
    /// <summary>One thing on the screen: its printed line, the texts it is found by and what the user can do with it.</summary>
    sealed class ScreenNode
    {
        public string Kind, Text, Line, Caption, Placeholder;
        public Element Element;
        public Action Tap, Completed;
        public bool Printed = true, Disabled;
        public IEnumerable<string> Keys => new[] { Text, Placeholder, Caption }.Where(k => !string.IsNullOrWhiteSpace(k));
        public string RowPart => Kind == "Label" || Kind == "Image" ? Text : Line;
    }

    sealed class ScreenReader
    {
        static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        public readonly List<ScreenNode> Nodes = new List<ScreenNode>();
        public readonly List<ListView> Lists = new List<ListView>();
        public string Title;
        string caption; // the last label: what a field, switch or date picker below it is called

        /// <summary>Reads the newest dialog, else the top popup, else the top modal page, else the page the main page shows.</summary>
        public ScreenReader Read()
        {
            // While any dialog is open, only the newest one is read, so the page beneath prints
            // nothing and none of its elements can be tapped.
            var dialog = PhoneDevice.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                Title = "Dialog: " + dialog.Title;
                foreach (var line in new[] { dialog.Message, string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")) }.Where(l => !string.IsNullOrEmpty(l)))
                    Add("Dialog", line, line, null);
                return this;
            }
            var main = Application.Current?.MainPage;
            Page page = PopupNavigation.Instance.PopupStack.LastOrDefault(), modal = main?.Navigation.ModalStack.LastOrDefault();
            var kind = page != null ? "Popup: " : modal != null ? "Modal: " : "";
            page = page ?? Shown(modal ?? main);
            if (page == null) { Title = "(nothing shown)"; return this; }
            Title = kind + (string.IsNullOrEmpty(page.Title) ? "" : page.Title + " ") + "(" + page.GetType().Name + ")";
            Walk(page, false);
            return this;
        }

        static Page Shown(Page page) => page switch
        {
            FlyoutPage flyout => Shown(flyout.IsPresented ? flyout.Flyout : flyout.Detail),
            NavigationPage navigation => Shown(navigation.CurrentPage),
            _ => page
        };

        public string Render() => "== " + Title + " ==\n" + string.Concat(Nodes.Where(n => n.Printed).Select(n => n.Line + (n.Disabled ? " (disabled)" : "") + "\n"));

        ScreenNode Add(string kind, string text, string line, Action tap, Element element = null, bool enabled = true)
        {
            var node = new ScreenNode { Kind = kind, Text = text ?? "", Line = line, Tap = enabled ? tap : null, Disabled = !enabled, Element = element };
            if (kind == "Field" || kind == "Switch" || kind == "Date")
                node.Caption = caption;
            Nodes.Add(node);
            if (kind == "Label")
                caption = text;
            return node;
        }

        void Walk(Element element, bool insideTappable)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var enabled = !(element is VisualElement ve) || ve.IsEnabled;
            var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            switch (element)
            {
                case Button button: Add("Button", button.Text, "[" + button.Text + "]", () => Click(button), button, enabled); return;
                case ImageButton image: Add("Button", FileOf(image.Source), "[" + FileOf(image.Source) + "]", () => Click(image), image, enabled); return;
                case Entry entry: Field("Entry", entry, entry.Placeholder, entry.SendCompleted); return;
                case Editor editor: Field("Editor", editor, editor.Placeholder, editor.SendCompleted); return;
                case SearchBar search: Field("SearchBar", search, search.Placeholder, search.OnSearchButtonPressed); return;
                case Switch toggle: Add("Switch", "", "Switch " + (toggle.IsToggled ? "on" : "off"), () => toggle.IsToggled = !toggle.IsToggled, toggle, enabled); return;
                // The date is always printed as dd.MM.yyyy, whatever the picker's Format is set
                // to, whereas Xamarin.Forms shows the date in that Format.
                case DatePicker date: Add("Date", date.Date.ToString("dd.MM.yyyy"), "DatePicker: " + date.Date.ToString("dd.MM.yyyy"), null, date, enabled); return;
                // No page is loaded: a URL source prints the URL, and an HTML source prints its
                // text with tags, scripts and styles removed, cut to 300 characters.
                case WebView web: Add("WebView", WebText(web.Source), ("WebView: " + WebText(web.Source)).TrimEnd(' ', ':'), null, web); return;
                case ActivityIndicator indicator: if (indicator.IsRunning) Add("Busy", "", "(loading...)", null, indicator); return;
                case ListView list: ListRows(list); return;
            }
            if (taps.Count > 0)
            {
                var text = OwnText(element) ?? string.Join(" ", Texts(Children(element)));
                if (string.IsNullOrEmpty(text) && element is Image tapImage)
                    text = FileOf(tapImage.Source);
                // Each tap gesture recognizer is fired through its non-public SendTapped with one
                // simulated tap, without checking NumberOfTapsRequired, so a recognizer needing
                // two taps also fires, unlike on a device.
                Add("Tappable", text, "[" + text + "]" + (element is VisualElement drawable ? Drawn(drawable) : ""), () => taps.ForEach(tap => sendTapped.Invoke(tap, new object[] { element })), element, enabled);
                if (element is Label || element is Image)
                    return;
                insideTappable = true; // its labels are in its text already
            }
            else if (element is Label label)
            {
                if (!insideTappable && !string.IsNullOrEmpty(TextOf(label)))
                    Add("Label", TextOf(label), "Label: " + TextOf(label), null, label);
                return;
            }
            else if (element is Image image)
            {
                if (element is ZXing.Net.Mobile.Forms.ZXingBarcodeImageView barcode && barcode.Matrix != null)
                    Add("Image", barcode.BarcodeValue, $"Barcode: {barcode.BarcodeValue} ({barcode.BarcodeFormat} {barcode.Matrix.Width}x{barcode.Matrix.Height})", null, image);
                else if (!insideTappable && image.Source != null)
                    Add("Image", FileOf(image.Source), "Image: " + FileOf(image.Source) + Drawn(image), null, image);
                return;
            }
            foreach (var child in Children(element))
                Walk(child, insideTappable);
        }

        void Field(string kind, InputView input, string placeholder, Action completed)
        {
            var line = !string.IsNullOrEmpty(input.Text) ? kind + ": " + input.Text : string.IsNullOrEmpty(placeholder) ? kind : kind + " (" + placeholder + ")";
            var node = Add("Field", input.Text, line, null, input, input.IsEnabled && !input.IsReadOnly);
            node.Placeholder = placeholder;
            node.Completed = completed;
        }

        static IEnumerable<Element> Children(Element element)
        {
            var children = ((IElementController)element).LogicalChildren;
            var content = (element as ContentView)?.Content ?? (element as ScrollView)?.Content ?? (element as ContentPage)?.Content;
            return children.Count > 0 ? children.ToList() : content != null ? new Element[] { content } : Enumerable.Empty<Element>();
        }

        static string OwnText(Element element)
        {
            foreach (var name in new[] { "Title", "Text" })
                if (element.GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.PropertyType == typeof(string))?.GetValue(element) is string text && text.Length > 0)
                    return text;
            return element is Label label ? TextOf(label) : null;
        }

        /// <summary>The texts of the elements' visible labels, buttons and fields, in tree order.</summary>
        static List<string> Texts(IEnumerable<Element> elements)
        {
            var reader = new ScreenReader();
            foreach (var element in elements)
                reader.Walk(element, false);
            return reader.Nodes.Select(n => n.RowPart).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
        }

        /// <summary>
        /// Only Text is read, so a label set through FormattedText reads as empty here, while
        /// Xamarin.Forms shows its spans.
        /// </summary>
        static string TextOf(Label label) => label.Text;

        /// <summary>
        /// An element with a renderer of the app's own is drawn by it, at its requested size, on a
        /// canvas that records what was drawn.
        /// </summary>
        static string Drawn(VisualElement element)
        {
            var renderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(element, global::Android.App.Application.Instance) as global::Android.Views.View;
            if (renderer == null || renderer.GetType().Assembly == typeof(Xamarin.Forms.Platform.Android.ImageRenderer).Assembly)
                return "";
            // A size that was never requested (-1 in Xamarin.Forms) is raised to 1, so such an
            // element is laid out as 1 by 1.
            renderer.Layout(0, 0, (int)Math.Max(element.WidthRequest, 1), (int)Math.Max(element.HeightRequest, 1));
            var canvas = new global::Android.Graphics.Canvas();
            renderer.Draw(canvas);
            return " (drawn: " + string.Join("; ", canvas.Operations) + ")";
        }

        static string FileOf(ImageSource source) => source switch
        {
            FileImageSource file => Path.GetFileName(file.File),
            UriImageSource uri => uri.Uri?.ToString(),
            null => "",
            _ => "(" + source.GetType().Name + ")"
        };

        static string WebText(WebViewSource source)
        {
            if (source is UrlWebViewSource url)
                return url.Url;
            var text = Regex.Replace((source as HtmlWebViewSource)?.Html ?? "", "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " ")), "\\s+", " ").Trim();
            return text.Length > 300 ? text.Substring(0, 300) + "..." : text;
        }

        /// <summary>
        /// Pressed and Released are raised before Clicked, so handlers on all three events run, as
        /// they do for a real tap.
        /// </summary>
        static void Click(IButtonController button) { button.SendPressed(); button.SendReleased(); button.SendClicked(); }

        /// <summary>A row: its texts on one line; its own buttons and fields stay usable without being printed.</summary>
        void Row(Element content, object item, Action tap)
        {
            var reader = new ScreenReader();
            if (content != null)
                reader.Walk(content, false);
            var text = string.Join(" | ", reader.Nodes.Select(n => n.RowPart).Where(t => !string.IsNullOrWhiteSpace(t)).DefaultIfEmpty(item?.ToString() ?? ""));
            Add("Row", text, "- " + text, tap, content);
            foreach (var node in reader.Nodes.Where(n => n.Tap != null || n.Completed != null))
            {
                node.Printed = false;
                Nodes.Add(node);
            }
        }

        void ListRows(ListView list)
        {
            Lists.Add(list);
            ITemplatedItemsList<Cell> rows = list.TemplatedItems;
            for (var index = 0; index < rows.Count; index++)
            {
                int i = index;
                var cell = rows[index];
                Row((cell as ViewCell)?.View, cell.BindingContext, () => list.NotifyRowTapped(0, i, cell));
            }
        }
    }
}
