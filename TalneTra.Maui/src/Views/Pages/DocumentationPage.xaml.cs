/*
 * Shows the documentation page with its navigation bar, putting a fixed logo image and the
 * localized Documentazione title into a shared header view.
 */
namespace TalneTra.Maui.Views.Pages;
public partial class DocumentationPage : ContentPage
{
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;
    public DocumentationPage()
    {
        // Must run first, since the named header elements exist only after the XAML loads.
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, true);
        var headerPagina = this.FindByName<ContentView>("HeaderPagina");
        var titoloPagina = headerPagina.FindByName<Label>("TitoloPagina");
        var logoPagina = headerPagina.FindByName<Image>("LogoHeader");
        logoPagina.Source = "documentation_bar.png";
        titoloPagina.Text = this.LocalizationResourceManager["Documentazione"].ToString();
    }
}
