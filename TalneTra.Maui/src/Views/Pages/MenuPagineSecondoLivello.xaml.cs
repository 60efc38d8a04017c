namespace TalneTra.Maui.Views.Pages;

/// <summary>
/// The header of the pages opened on top of a section: each page sets its own title and logo.
/// </summary>
public partial class MenuPagineSecondoLivello : ContentView
{
    public MenuPagineSecondoLivello()
    {
        InitializeComponent();
    }
}
