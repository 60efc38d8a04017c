// Stand-in for SimpleToolkit.Core's safe-area extension (not served by NuGet here): off the
// device there are no insets, so the callback gets a zero Thickness.
namespace SimpleToolkit.Core;

public static class WindowExtensions
{
    public static void SubscribeToSafeAreaChanges(this Window window, Action<Thickness> safeAreaChanged)
    {
        safeAreaChanged(new Thickness(0));
    }
}
