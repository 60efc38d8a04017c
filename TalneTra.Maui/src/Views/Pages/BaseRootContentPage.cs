using TalneTra.Core.Interfaces.Services;

namespace TalneTra.Maui.Views.Pages;

/// <summary>
/// A page shown as the root of a shell section; it keeps the navigation service for its code.
/// </summary>
public class BaseRootContentPage : ContentPage
{
    protected readonly INavigationService navigationService;

    public BaseRootContentPage(INavigationService navigationService)
    {
        this.navigationService = navigationService;
    }
}
