/*
 * Shows a subscriber's profile. The constructor reads a cached subscription record from secure
 * storage, fills the name, type, route and validity labels, and takes the loading indicator from
 * the shell. Each time the page appears, OnAppearing asks BookingHelper for today's ride count,
 * this month's ride count and the last issued ticket. It shows the spinner during these calls and
 * an alert if any of them throws. OnAppearing relies on the abbonatoItem and indicator fields that
 * the constructor sets.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Models;
using System.Text.Json;

namespace TalneTra.Maui.Views.Pages;

public partial class ProfilePage : BaseRootContentPage
{
    private AbbonatoItem abbonatoItem;
    private ActivityIndicator indicator;
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;
    public ProfilePage(INavigationService navigationService) : base(navigationService)
    {
        InitializeComponent();
        // Blocks on the async read with Result, so the constructor waits for the stored JSON
        // before deserializing it.
        string cachedAbbonamento = SecureStorage.GetAsync("abbonatoItem").Result;
        abbonatoItem = JsonSerializer.Deserialize<AbbonatoItem>(cachedAbbonamento);
        lblNomeAbbonato.Text = abbonatoItem.Nome + " " + abbonatoItem.Cognome;
        lblTipoAbbonamento.Text = abbonatoItem.TipoAbbonamento;
        lblTratta.Text = abbonatoItem.Tratta;


        // Splits a year-month-day string on dashes and rebuilds it as day/month/year from parts 2,
        // 1 and 0.
        string formattedDateInizio = abbonatoItem.DataInizio.Split("-")[2] + "/" + abbonatoItem.DataInizio.Split("-")[1] + "/" + abbonatoItem.DataInizio.Split("-")[0];
        string formattedDateFine = abbonatoItem.DataFine.Split("-")[2] + "/" + abbonatoItem.DataFine.Split("-")[1] + "/" + abbonatoItem.DataFine.Split("-")[0];
        lblScadenza.Text = formattedDateInizio+" - "+formattedDateFine;


        
        AppShell shell = (AppShell)Shell.Current;
        // The indicator belongs to the shell, not this page, so its visibility is shared with
        // anything else that uses it.
        indicator = shell.FindByName<ActivityIndicator>("loaderDallevia");

        //Pagina Labels
        ContentView headerPagina = this.FindByName<ContentView>("HeaderPagina");
        Label headerPaginaTitoloPag = headerPagina.FindByName<Label>("TitoloPagina");
        Image headerPaginaLogo = headerPagina.FindByName<Image>("LogoHeader");

        headerPaginaLogo.Source = "avatar_arancione.png";
        headerPaginaTitoloPag.Text = LocalizationResourceManager["Profilo"].ToString();
    }

    private void ImgBackButton_Clicked(object sender, EventArgs e)
    {
        Application.Current.MainPage.Navigation.PopAsync();

    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        indicator.IsRunning = true;
        indicator.IsVisible = true;
        try
        {

            string dataString = DateTime.Today.ToString("yyyy-MM-dd");
            // The same date is used for start and end, so the range covers only today.
            lblPassGiorn.Text = await BookingHelper.GetCorseAbbonato(abbonatoItem.CodAbbonato, dataString, dataString);
            

            string startDateMonth = DateTime.Today.ToString("yyyy-MM") + "-01";
            // For example, February of a non-leap year gives 28, so the range ends on day 28.
            int daysMonth = DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);
            string endDateMonth = DateTime.Today.ToString("yyyy-MM") + "-"+daysMonth.ToString().PadLeft(2, '0');
            lblPassMens.Text = await BookingHelper.GetCorseAbbonato(abbonatoItem.CodAbbonato, startDateMonth, endDateMonth);

            var lastTicket = await BookingHelper.UltimoBigliettoEmesso(abbonatoItem.CodAbbonato);
        
            // A null or empty result shows placeholders instead of a barcode.
            if (!String.IsNullOrEmpty(lastTicket))
            {
                barcodeImg.Barcode = lastTicket.ToUpper();
                lblUltimoTicket.Text = lastTicket.ToUpper();
            }
            else
            {
                barcodeImg.Barcode = "NO TICKET";
                lblUltimoTicket.Text = "-";
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        catch (Exception)
        {
            // The spinner is hidden before the alert is shown.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
        }
        
    }




}
