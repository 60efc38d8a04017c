// Stand-in for SimpleToolkit.SimpleShell's SimpleNavigationHost (not served by NuGet here): the
// place in the shell's views where SimpleShell puts what is shown.
namespace SimpleToolkit.SimpleShell;

public class SimpleNavigationHost : View
{
    /// <summary>The page, or the root page container, shown here.</summary>
    public VisualElement Content { get; internal set; }
}
