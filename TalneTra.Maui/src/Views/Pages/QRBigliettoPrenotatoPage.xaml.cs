/*
 * Shows a booked ticket. It splits the dash-joined ticket into the day, the route and the times
 * for the labels, encodes the whole string as the QR code, and fills the shared header's logo and
 * title.
 */
namespace TalneTra.Maui.Views.Pages;

/// <summary>
/// Today's booked trip as a QR code. The ticket holds its fields joined with "-":
/// DataPartenza-PortoPartenza-oraPartenza-PortoDestinazione-oraArrivo-CodAbbonato-codCorsa.
/// </summary>
public partial class QRBigliettoPrenotatoPage : ContentPage
{
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;

    public QRBigliettoPrenotatoPage(string ticket)
    {
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, true);

        // Example: "a-b-c-d-e-f-g" gives day "a", route "b - d" and times "c - e"; a ticket with
        // fewer than five fields throws IndexOutOfRangeException.
        string[] campi = ticket.Split("-");
        lblGiorno.Text = campi[0];
        lblTratta.Text = $"{campi[1]} - {campi[3]}";
        lblOra.Text = $"{campi[2]} - {campi[4]}";
        qrBiglietto.Barcode = ticket;

        var headerPagina = this.FindByName<ContentView>("HeaderPagina");
        headerPagina.FindByName<Image>("LogoHeader").Source = "qrcode_bar.png";
        headerPagina.FindByName<Label>("TitoloPagina").Text = LocalizationResourceManager["mioViaggio"].ToString();
    }
}
