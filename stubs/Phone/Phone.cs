// Stand-in for the phone the app runs on: it installs the device services, starts the booking
// services stand-in and points BookingHelper at it, starts the app as MAUI would
// (MauiProgram, App, its window), gives the window, the shell and each page it shows a handler,
// sends Appearing to the page that comes on screen, shows alerts, and carries out the commands.
using Microsoft.Maui.Controls.Internals;
using SimpleToolkit.SimpleShell;
using TalneTra.Core.Helper;
using TalneTra.Maui;

namespace Phone;

public sealed class Phone : IDisposable
{
    public const string Commands = "show | tap N | type N TEXT | toggle N | pick N I | select N I | pull N | back | offline | online | y | n | quit";

    readonly PhoneLoop loop = new();
    readonly List<string> notices = [];
    readonly PhoneScreen screen = new();
    PhoneDevice device;
    IMauiContext mauiContext;
    Window window;
    Page shownPage;
    volatile TaskCompletionSource<bool> question;
    string questionText;

    Phone()
    {
    }

    public BookingServer.BookingServer Booking { get; private set; }

    /// <summary>Every alert shown so far, as "title: message".</summary>
    public List<string> Alerts { get; } = [];

    /// <summary>What the device was asked to do (calls, e-mails, maps, links).</summary>
    public List<string> DeviceRequests { get; } = [];

    public IReadOnlyDictionary<string, string> SecureStorage => device.Stored;

    /// <summary>The page on screen.</summary>
    public Page ShownPage => shownPage;

    public Shell Shell => loop.Invoke(() => window.Page as Shell);

    public static Phone Start()
    {
        var phone = new Phone();
        phone.Booking = BookingServer.BookingServer.Start();
        BookingHelper.hostBooking = phone.Booking.BaseAddress;
        BookingHelper.hostSito = phone.Booking.BaseAddress;
        phone.loop.Invoke(phone.Boot);
        phone.Settle();
        return phone;
    }

    int Boot()
    {
        DispatcherProvider.SetCurrent(loop);
        device = new PhoneDevice(Report);
        var app = MauiProgram.CreateMauiApp();
        mauiContext = new PhoneMauiContext(new PhoneServices(app.Services, ShowAlert));
        var application = app.Services.GetRequiredService<IApplication>();
        ((Application)application).Handler = new PhoneHandler(mauiContext);
        window = (Window)application.CreateWindow(new ActivationState(mauiContext));
        window.Handler = new PhoneHandler(mauiContext);
        window.DescendantAdded += (sender, e) => Attach(e.Element as Page);
        Attach(window.Page);
        return 0;
    }

    void Attach(Page page)
    {
        if (page != null && page.Handler == null)
            page.Handler = new PhoneHandler(mauiContext);
    }

    void Report(string request)
    {
        lock (notices)
        {
            DeviceRequests.Add(request);
            notices.Add(request);
        }
    }

    Task<bool> ShowAlert(Page page, AlertArguments alert)
    {
        string text = $"{alert.Title}: {alert.Message}";
        lock (notices)
        {
            Alerts.Add(text);
            if (alert.Accept == null)
                notices.Add($"[Avviso] {text} [{alert.Cancel}]");
        }
        if (alert.Accept == null)
            return Task.FromResult(false);
        questionText = $"[Domanda] {text} [y: {alert.Accept} / n: {alert.Cancel}]";
        question = new TaskCompletionSource<bool>();
        return question.Task;
    }

    /// <summary>Carries out one command, waits until the app has done its work and gives the screen.</summary>
    public string Execute(string command)
    {
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0)
            loop.Invoke(() => Perform(words));
        Settle();
        return loop.Invoke(Render);
    }

    int Perform(string[] words)
    {
        string verb = words[0].ToLowerInvariant();
        int Number(int index) => int.Parse(words[index]);
        switch (verb)
        {
            case "show":
                break;
            case "y" or "n" when question != null:
                var answered = question;
                question = null;
                answered.SetResult(verb == "y");
                break;
            case "tap":
                PhoneScreen.Tap(screen.Target(Number(1)));
                break;
            case "type":
                ((InputView)screen.Target(Number(1))).Text = words.Length > 2 ? words[2] : "";
                break;
            case "toggle":
                var toggle = (Switch)screen.Target(Number(1));
                toggle.IsToggled = !toggle.IsToggled;
                break;
            case "pick":
                ((Picker)screen.Target(Number(1))).SelectedIndex = Number(2);
                break;
            case "select":
                var list = (CollectionView)screen.Target(Number(1));
                list.SelectedItem = PhoneScreen.Items(list)[Number(2)];
                break;
            case "pull":
                ((RefreshView)screen.Target(Number(1))).IsRefreshing = true;
                break;
            case "back":
                window.Page.SendBackButtonPressed();
                break;
            case "offline" or "online":
                device.Online = verb == "online";
                break;
            default:
                throw new ArgumentException($"Unknown command '{string.Join(' ', words)}'. Commands: {Commands}");
        }
        return 0;
    }

    /// <summary>
    /// Waits for the app, then does what the platform does when a page comes on screen: a
    /// handler for it, Disappearing for the page it covers and Appearing for it.
    /// </summary>
    void Settle()
    {
        for (int round = 0; round < 10; round++)
        {
            loop.WaitIdle(() => question != null);
            if (!loop.Invoke(ShowCurrentPage))
                return;
        }
    }

    bool ShowCurrentPage()
    {
        Attach(window.Page);
        var page = CurrentPage(window.Page);
        if (page == shownPage)
            return false;
        shownPage?.SendDisappearing();
        shownPage = page;
        Attach(page);
        page?.SendAppearing();
        return true;
    }

    static Page CurrentPage(Page root)
    {
        if (root is not SimpleShell shell)
            return root;
        var shown = PhoneScreen.Host(shell.Content)?.Content;
        return shown as Page ?? PhoneScreen.Host(shell.RootPageContainer)?.Content as Page;
    }

    string Render()
    {
        var text = new List<string>();
        lock (notices)
        {
            text.AddRange(notices);
            notices.Clear();
        }
        text.Add(new string('-', 40));
        text.AddRange(screen.Render(ScreenRoot));
        if (question != null)
            text.Add(questionText);
        return string.Join(Environment.NewLine, text);
    }

    Element ScreenRoot => (window.Page as SimpleShell)?.Content ?? (Element)window.Page;

    /// <summary>The number of the first line after line <paramref name="after"/> of the screen as it is now that holds the text, 0 if none.</summary>
    public int Line(string text, int after = 0) => loop.Invoke(() =>
    {
        screen.Render(ScreenRoot);
        return screen.Find(text, after);
    });

    /// <summary>
    /// Stops the booking services. The UI thread stays, as the shared texts' bindings of this
    /// app's views may still dispatch to it.
    /// </summary>
    public void Dispose() => Booking.Dispose();
}
