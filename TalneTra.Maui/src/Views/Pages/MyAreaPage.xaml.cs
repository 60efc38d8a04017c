/*
 * Loads a subscription record stored as JSON in secure storage, labels two direction buttons from
 * its route string, and on tap fetches that direction's departures through BookingHelper into a
 * list. Confirming a listed departure writes a dash-joined booking string to secure storage under
 * "ticketPrenotato". Another button reads that string back, compares its date with today and opens
 * a QR page with it. An activity indicator taken from the shell is shown during loads, and its
 * IsRunning flag makes the departure handlers ignore taps while a load is running.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Models;
using TalneTra.Maui.Views.Pages;

namespace TalneTra.Maui.Views.Pages;

public partial class MyAreaPage : BaseRootContentPage
{
    /// <summary>
    /// Deserialized once in the constructor; every handler reads CodAbbonato or Tratta from it.
    /// </summary>
    AbbonatoItem abbonatoItem;
    /// <summary>
    /// Looked up on the shell rather than on this page.
    /// </summary>
    ActivityIndicator indicator;
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;

    public MyAreaPage(TalneTra.Core.Interfaces.Services.INavigationService navigationService) : base(navigationService)
	{
		InitializeComponent();

        // Result blocks the constructor until storage answers; a missing entry yields null, which
        // makes Deserialize throw, so the page cannot be built without a stored subscription.
        string abbonatoJson = SecureStorage.GetAsync("abbonatoItem").Result;
        abbonatoItem  = System.Text.Json.JsonSerializer.Deserialize<AbbonatoItem>(abbonatoJson);

        indicator = AppShell.Current.FindByName<ActivityIndicator>("loaderDallevia");

        // Tratta must hold two ends split by "-", or index 1 throws; "A-B" gives "A - B" here and
        // "B - A" below. Segments are not trimmed here, unlike in the handlers.
        btnBtratta1.Text = abbonatoItem.Tratta.Split("-")[0] + " - " + abbonatoItem.Tratta.Split("-")[1];
        btnBtratta2.Text = abbonatoItem.Tratta.Split("-")[1] + " - " + abbonatoItem.Tratta.Split("-")[0];
        // Gives the list an empty source before the first load.
        collectionPartenze.ItemsSource = new List<PartenzaAbbonatoItem>();
     }
    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        string msg = LocalizationResourceManager["infoMyAreaMsg"].ToString();
        // Resource strings mark line breaks with "_NewLine_", swapped for real newlines before
        // display.
        msg = msg.Replace("_NewLine_", "\n");
        await DisplayAlert("Info", msg, "OK");
    }

    private async void btnBtratta1_Clicked(object sender, EventArgs e)
    {
        try
        {
            // A tap during a running load is ignored without any message.
            if (!indicator.IsRunning)
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;



                // The first Tratta segment, trimmed, is the departure end; btnBtratta2 differs
                // only by using the second segment.
                var result = await BookingHelper.GetCorseAbbonato(abbonatoItem.CodAbbonato, abbonatoItem.Tratta.Split("-")[0].Trim());
                // Null means the call failed and gets the error alert; an empty list means no
                // departures and gets the info message.
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        lblpartenzeDel.Text = $"{LocalizationResourceManager["partenzeDel"].ToString()} {DateTime.Today.ToString("dd/MM/yyyy")}";
                        stackPartenze.IsVisible = true;
                        collectionPartenze.ItemsSource = result;

                    }
                    else
                    {
                        lblpartenzeDel.Text = "";
                        stackPartenze.IsVisible = false;
                        // The resource is expected to hold a {0} placeholder, filled with today's
                        // date as dd/MM/yyyy.
                        string msg = string.Format(LocalizationResourceManager["nessunaPartenzaMyArea"].ToString(), DateTime.Today.ToString("dd/MM/yyyy"));
                        await DisplayAlert("Info", msg, "ok");
                    }
                }
                else
                {
                    lblpartenzeDel.Text = "";
                    stackPartenze.IsVisible = false;
                    await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
                }
                // Reached only on the normal path; the catch block resets the indicator when an
                // exception is thrown.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
        }
        catch (Exception ex)
        {
            indicator.IsRunning = false;
            indicator.IsVisible = false;
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
        }
    }


    private async void btnBtratta2_Clicked(object sender, EventArgs e)
    {
        try
        {
            if (!indicator.IsRunning)
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;



                // The second segment, matching the reversed label set on btnBtratta2.
                var result = await BookingHelper.GetCorseAbbonato(abbonatoItem.CodAbbonato, abbonatoItem.Tratta.Split("-")[1].Trim());
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        lblpartenzeDel.Text = $"{LocalizationResourceManager["partenzeDel"].ToString()} {DateTime.Today.ToString("dd/MM/yyyy")}";
                        stackPartenze.IsVisible = true;
                        collectionPartenze.ItemsSource = result;

                    }
                    else
                    {
                        lblpartenzeDel.Text = "";
                        stackPartenze.IsVisible = false;
                        string msg = string.Format(LocalizationResourceManager["nessunaPartenzaMyArea"].ToString(), DateTime.Today.ToString("dd/MM/yyyy"));
                        await DisplayAlert("Info", msg, "ok");
                    }
                }
                else
                {
                    lblpartenzeDel.Text = "";
                    stackPartenze.IsVisible = false;
                    await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
        }
        catch (Exception ex)
        {
            indicator.IsRunning = false;
            indicator.IsVisible = false;
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
        }

    }
    private async void btnPrenotaClicked(object sender, EventArgs e)
    {
        try
        {
            var btn = sender as Button;

            if (btn != null)
            {
                // The row's BindingContext is expected to be a PartenzaAbbonatoItem; any other
                // type throws here and reaches the catch block.
                var item = (PartenzaAbbonatoItem)btn.BindingContext;

                string confermaMsg = LocalizationResourceManager["confermaViaggioMsg"].ToString();
                // For example "X - Y 08:00 - 09:00" replaces _TRATTA_ in the confirmation text.
                string tratta = $"{item.PortoPartenza} - {item.PortoDestinazione} {item.oraPartenza} - {item.oraArrivo}";
                confermaMsg = confermaMsg.Replace("_TRATTA_", tratta);
                confermaMsg = confermaMsg.Replace("_NewLine_", "\n");

                // True only when the user taps "OK"; cancelling leaves storage untouched.
                bool confirm = await this.DisplayAlert(LocalizationResourceManager["confermaViaggio"].ToString(), confermaMsg, "OK", LocalizationResourceManager["Annulla"].ToString().ToUpper());

                if (confirm)
                {
                    indicator.IsRunning = true;
                    indicator.IsVisible = true;

                    // DataPartenza must come first, because btnIlMioViaggio_Clicked parses only
                    // the part before the first dash as the date.
                    string ticket = $"{item.DataPartenza}-{item.PortoPartenza}-{item.oraPartenza}-{item.PortoDestinazione}-{item.oraArrivo}-{abbonatoItem.CodAbbonato}-{item.codCorsa}";

                    // Replaces any earlier booking, so only one is kept at a time.
                    await SecureStorage.SetAsync("ticketPrenotato", ticket);

                    string succesMsg = LocalizationResourceManager["viaggioPredispostoMsg"].ToString();
                    succesMsg = succesMsg.Replace("_NewLine_", "\n");

                    indicator.IsRunning = false;
                    indicator.IsVisible = false;

                    await DisplayAlert("Info", succesMsg, "OK");


                }

            }

        }
        catch (Exception ex)
        {
             indicator.IsRunning = false;
            indicator.IsVisible = false;
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");

        }
    }


    private async void btnIlMioViaggio_Clicked(object sender, EventArgs e)
    {
        try
        {
            string prenotazioneDatiResult = SecureStorage.GetAsync("ticketPrenotato").Result;
            if (!string.IsNullOrEmpty(prenotazioneDatiResult))
            {
                // With a null provider the current culture is used; if parsing fails dataPartenza
                // stays DateTime.MinValue, which never equals today, so the "no trips today" alert
                // shows.
                DateTime.TryParseExact(prenotazioneDatiResult.Split("-")[0], "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out DateTime dataPartenza);
                if (dataPartenza.Date != DateTime.Today)
                {
                    await DisplayAlert("Info", LocalizationResourceManager["noViaggiPredispostiOggi"].ToString(), "OK");
                }
                else
                {
                    // Passes the full stored string to the QR page and pushes it on MainPage's
                    // stack instead of using the injected navigation service.
                    await Application.Current.MainPage.Navigation.PushAsync(new QRBigliettoPrenotatoPage(prenotazioneDatiResult));
                }
            }
            else
            {
                await DisplayAlert("Info", LocalizationResourceManager["noViaggiPredisposti"].ToString(), "OK");
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from the blocking storage read, ends in this generic
            // error alert.
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
        }
    }
}
