/*
 * Same header setup for the fleet page, using the ferry image and the localized Flotta title.
 */
namespace TalneTra.Maui.Views.Pages;

public partial class FlottaPage : ContentPage
{
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;

    public FlottaPage()
    {
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, true);
        var headerPagina = this.FindByName<ContentView>("HeaderPagina");
        // Looked up through the header view, which must contain elements named TitoloPagina and
        // LogoHeader.
        var titoloPagina = headerPagina.FindByName<Label>("TitoloPagina");
        var logoPagina = headerPagina.FindByName<Image>("LogoHeader");
        logoPagina.Source = "fleet_ferry.png";
        titoloPagina.Text = this.LocalizationResourceManager["Flotta"].ToString();
    }
}
