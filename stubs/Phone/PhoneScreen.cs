// Stand-in for the phone's screen: what is shown, as numbered text lines, and the view behind
// each line for the commands. Hidden views, and views slid left off the screen, are left out;
// the items of a CollectionView are built from its ItemTemplate, as the platform would.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Camera.MAUI;
using SimpleToolkit.SimpleShell;

namespace Phone;

sealed class PhoneScreen
{
    static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance);

    readonly List<string> lines = [];
    readonly List<Element> targets = [];
    readonly ConditionalWeakTable<CollectionView, Dictionary<object, View>> itemViews = new();

    public IEnumerable<string> Render(Element root)
    {
        lines.Clear();
        targets.Clear();
        Walk(root);
        return lines.Select((line, index) => $"{index + 1,3}  {line}");
    }

    public Element Target(int line) => line >= 1 && line <= targets.Count ? targets[line - 1] : throw new ArgumentException($"No line {line} on the screen");

    public int Find(string text, int after) => lines.FindIndex(after, line => line.Contains(text, StringComparison.Ordinal)) + 1;

    public static SimpleNavigationHost Host(IVisualTreeElement view) =>
        view?.GetVisualTreeDescendants().OfType<SimpleNavigationHost>().FirstOrDefault();

    public static IList Items(CollectionView list) => (list.ItemsSource ?? Array.Empty<object>()).Cast<object>().ToList();

    /// <summary>What a finger on the view does: a button's click, or each tap gesture of the view.</summary>
    public static void Tap(Element view)
    {
        // A button gets only its click, without the Pressed and Released events a real touch also
        // raises.
        if (view is Button button)
            button.SendClicked();
        else if (view is ImageButton imageButton)
            imageButton.SendClicked();
        else
            foreach (var tap in ((View)view).GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                SendTapped.Invoke(tap, [view, null]);
    }

    static bool Tappable(Element view) => view is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    /// <summary>
    /// Only IsVisible and a leftward translation hide a view here; opacity and clipping by parents
    /// are not checked as on a screen.
    /// </summary>
    static bool Hidden(Element element) => element is VisualElement view &&
        (!view.IsVisible || (view.TranslationX < 0 && view.TranslationX <= -view.WidthRequest));

    static string Name(ImageSource source) => (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString() ?? "";

    void Add(string line, Element target)
    {
        lines.Add(line);
        targets.Add(target);
    }

    void Walk(Element element)
    {
        if (element == null || Hidden(element))
            return;
        switch (element)
        {
            case SimpleNavigationHost host:
                Walk(host.Content);
                return;
            case ContentPage page:
                Walk(page.Content);
                return;
            case ActivityIndicator loader:
                if (loader.IsRunning)
                    Add("(caricamento...)", loader);
                return;
            case Label label:
                if (!string.IsNullOrEmpty(label.Text))
                    Add(Tappable(label) ? $"[{label.Text}]" : label.Text, label);
                return;
            case Button button:
                Add($"[Button {(string.IsNullOrEmpty(button.Text) ? Name(button.ImageSource) : button.Text)}]", button);
                return;
            case ImageButton imageButton:
                Add($"[ImageButton {Name(imageButton.Source)}]", imageButton);
                return;
            case Image image:
                if (Tappable(image))
                    Add($"[Image {Name(image.Source)}]", image);
                return;
            case Entry entry:
                Add($"[Entry {entry.Placeholder}: {entry.Text}]", entry);
                return;
            case Switch toggle:
                Add($"[Switch {(toggle.IsToggled ? "on" : "off")}]", toggle);
                return;
            case Picker picker:
                Add($"[Picker {picker.Title}: {picker.SelectedItem ?? "-"}] " + string.Join(" | ", picker.Items.Select((item, i) => $"{i}={item}")), picker);
                return;
            case WebView web:
                Add($"[WebView {(web.Source as UrlWebViewSource)?.Url}]", web);
                return;
            case BarcodeImage barcode:
                Add($"[{barcode.BarcodeFormat} {barcode.Modules?.Width}x{barcode.Modules?.Height}: {barcode.Barcode}]", barcode);
                return;
            case SkiaSharp.Extended.UI.Controls.SKLottieView animation:
                Add($"(animazione {animation.Source})", animation);
                return;
            case RefreshView refresh:
                Add("[RefreshView: pull]", refresh);
                Walk(refresh.Content);
                return;
            case CollectionView list:
                WalkList(list);
                return;
        }
        if (Tappable(element))
        {
            if (element is VisualElement { InputTransparent: true })
                return;
            var texts = element.GetVisualTreeDescendants().OfType<Label>().Where(l => !Hidden(l)).Select(l => l.Text).ToList();
            if (texts.Count == 0)
                texts = element.GetVisualTreeDescendants().OfType<Image>().Select(i => Name(i.Source)).DefaultIfEmpty(element.GetType().Name).ToList();
            Add($"[{string.Join(" ", texts)}]", element);
            return;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Walk(child);
    }

    void WalkList(CollectionView list)
    {
        Walk(list.Header as Element);
        var items = Items(list);
        Add($"[Lista: {items.Count} elementi]", list);
        var views = itemViews.GetOrCreateValue(list);
        // A view is made for every item, where the platform's CollectionView makes views only for
        // items on screen and reuses them.
        foreach (var item in items)
        {
            if (!views.TryGetValue(item, out var view))
            {
                view = (View)list.ItemTemplate.CreateContent();
                view.BindingContext = item;
                list.AddLogicalChild(view);
                views[item] = view;
            }
            Walk(view);
        }
    }
}
