// Stand-in for SimpleToolkit.SimpleShell's SimpleShell (not served by NuGet here): a Shell whose
// look is its own Content view. When it navigates it creates the current section's page and
// puts it in the SimpleNavigationHost of RootPageContainer, with RootPageContainer in the
// Content's host; a page pushed on top goes in the Content's host instead.
using System.Collections.Specialized;

namespace SimpleToolkit.SimpleShell;

public class SimpleShell : Shell
{
    public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SimpleShell), propertyChanged: OnViewChanged);
    public static readonly BindableProperty RootPageContainerProperty = BindableProperty.Create(nameof(RootPageContainer), typeof(View), typeof(SimpleShell), propertyChanged: OnViewChanged);
    public static readonly BindableProperty CurrentShellSectionProperty = BindableProperty.Create(nameof(CurrentShellSection), typeof(ShellSection), typeof(SimpleShell));

    public SimpleShell()
    {
        // Tabs declared one after the other share one ShellItem, so its own Items change too.
        ((INotifyCollectionChanged)Items).CollectionChanged += (sender, e) =>
        {
            foreach (ShellItem item in e.NewItems ?? Array.Empty<ShellItem>())
                ((INotifyCollectionChanged)item.Items).CollectionChanged += (s, args) => OnPropertyChanged(nameof(ShellSections));
            OnPropertyChanged(nameof(ShellSections));
        };
    }

    public View Content
    {
        get => (View)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public View RootPageContainer
    {
        get => (View)GetValue(RootPageContainerProperty);
        set => SetValue(RootPageContainerProperty, value);
    }

    public ShellSection CurrentShellSection
    {
        get => (ShellSection)GetValue(CurrentShellSectionProperty);
        private set => SetValue(CurrentShellSectionProperty, value);
    }

    public IReadOnlyList<ShellSection> ShellSections => Items.SelectMany(item => item.Items).ToList();

    static void OnViewChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var shell = (SimpleShell)bindable;
        if (oldValue is Element oldView)
            shell.RemoveLogicalChild(oldView);
        if (newValue is Element newView)
            shell.AddLogicalChild(newView);
    }

    protected override void OnHandlerChanged()
    {
        base.OnHandlerChanged();
        ShowCurrentPage();
    }

    /// <summary>
    /// The shell tells that it has navigated only once the new page exists, so the page is made
    /// as soon as the shell's current item or state changes.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == CurrentItemProperty.PropertyName || propertyName == CurrentStateProperty.PropertyName)
            ShowCurrentPage();
    }

    void ShowCurrentPage()
    {
        CurrentShellSection = CurrentItem?.CurrentItem;
        if (Handler == null || CurrentShellSection?.CurrentItem is not IShellContentController content)
            return;
        var rootPage = content.GetOrCreateContent();
        var stack = CurrentShellSection.Navigation.NavigationStack;
        var shownPage = stack.Count > 1 ? stack[^1] : rootPage;
        var rootHost = FindHost(RootPageContainer);
        if (rootHost != null)
            rootHost.Content = rootPage;
        var contentHost = FindHost(Content);
        if (contentHost != null)
            contentHost.Content = shownPage == rootPage && RootPageContainer != null ? RootPageContainer : shownPage;
    }

    static SimpleNavigationHost FindHost(IVisualTreeElement view) =>
        view?.GetVisualTreeDescendants().OfType<SimpleNavigationHost>().FirstOrDefault();
}
