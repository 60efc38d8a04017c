// Stand-in for SimpleToolkit.Core's ContentButton (not served by NuGet here): a ContentView that
// raises Clicked when tapped.
namespace SimpleToolkit.Core;

public class ContentButton : ContentView
{
    public event EventHandler<EventArgs> Clicked;

    public ContentButton()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (sender, e) => Clicked?.Invoke(this, EventArgs.Empty);
        GestureRecognizers.Add(tap);
    }
}
