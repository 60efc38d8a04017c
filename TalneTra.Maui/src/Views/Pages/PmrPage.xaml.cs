/*
 * Page code-behind that forwards navigation to its base and loads compiled XAML.
 */
namespace TalneTra.Maui.Views.Pages;

using TalneTra.Core.Interfaces.Services;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PmrPage
{
    public PmrPage(INavigationService navigationService) : 
        base(navigationService)
    {
        // Builds the controls declared in this page's XAML.
        InitializeComponent();
    }
}
