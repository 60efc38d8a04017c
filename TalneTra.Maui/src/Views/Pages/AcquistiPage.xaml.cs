namespace TalneTra.Maui.Views.Pages;

using TalneTra.Core.Interfaces.Services;

public partial class AcquistiPage
{
    /// <summary>
    /// The E-Ticket section: the purchase site in a web view.
    /// </summary>
    public AcquistiPage(INavigationService navigationService) :
        base(navigationService)
    {
        InitializeComponent();
    }
}
