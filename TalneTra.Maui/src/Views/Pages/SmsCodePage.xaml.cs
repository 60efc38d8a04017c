/*
 * Drives the SMS check that links a subscription to the app. The user requests a code
 * (richiediSMS) and then submits it (Button_Clicked); both calls send the subscriber's phone
 * number and subscription code held in _abbonatoItem. Requests are throttled by a timestamp kept
 * in SecureStorage under "dataRichiestaSMS". A successful check saves "abbonamentoAssociato" and
 * swaps the root page for the app shell. The loader's IsRunning flag doubles as a busy flag, so
 * taps made during a call are ignored.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Models;
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace TalneTra.Maui.Views.Pages;

public partial class SmsCodePage : ContentPage
{
    /// <summary>
    /// Set once in the constructor; both verification calls read its Cellulare and CodAbbonato.
    /// </summary>
    AbbonatoItem _abbonatoItem;
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;
    public SmsCodePage(AbbonatoItem abbonatoItem)
    {
        InitializeComponent();
        _abbonatoItem = abbonatoItem;

        // The title and logo are looked up inside the header view, so the header markup must
        // contain elements with exactly these names.
        ContentView headerPagina = this.FindByName<ContentView>("HeaderPagina");
        Label TitoloPagina = headerPagina.FindByName<Label>("TitoloPagina");
        Image LogoHeader = headerPagina.FindByName<Image>("LogoHeader");
        LogoHeader.Source = "ticket_office_bar.png";
        TitoloPagina.Text = "SMS";
    }

    private void ImgBackButton_Clicked(object sender, EventArgs e)
    {
        Application.Current.MainPage.Navigation.PopAsync();
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        // While the loader is running a call is in flight, so repeated taps do nothing.
        if (!loaderDallevia.IsRunning)
        {
            string codice = txtCodice.Text;

            if (string.IsNullOrEmpty(codice))
            {
                await DisplayAlert("Info", LocalizationResourceManager["smsPageMsg8"].ToString(), "ok");
                return;
            }

            // Six characters is the local minimum; for example "12345" is rejected here, while
            // "123456" is sent to the server.
            if (codice.Length < 6)
            {
                await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["CodiceNonValido"].ToString(), "ok");
                return;
            }

            loaderDallevia.IsVisible = true;
            loaderDallevia.IsRunning = true;

            // An empty or null result means the code was accepted; any returned text is treated as
            // a rejected code.
            var risultatoFineVerifica = await BookingHelper.FineVerificaAbbonato(_abbonatoItem.Cellulare, _abbonatoItem.CodAbbonato, codice);

            if (string.IsNullOrEmpty(risultatoFineVerifica))
            {
                await SecureStorage.SetAsync("abbonamentoAssociato", "SI");
                // The shell becomes the new root page, so this page leaves the screen and the
                // loader is not reset on this path.
                Application.Current.MainPage = this.Handler.MauiContext.Services.GetRequiredService<Maui.AppShell>();
            }
            else
            {
                loaderDallevia.IsVisible = false;
                loaderDallevia.IsRunning = false;
                await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["CodiceNonValido"].ToString(), "ok");
            }
        }
    }
    /// <summary>
    /// Only shows the code entry box, without requesting a new SMS, for users who already hold a
    /// code.
    /// </summary>
    private void btnHoSMS_Clicked(object sender, EventArgs e)
    {
        boxCodice.IsVisible = true;

    }

    /// <summary>
    /// Exceptions rethrown by richiediSMS end here and are shown as a generic error.
    /// </summary>
    private async void btnRichiediSMS_Clicked(object sender, EventArgs e)
    {
        try
        {
            if (!loaderDallevia.IsRunning)
            {
                await richiediSMS();
            }
        }

        catch (Exception ex)
        {
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
        }

    }

    private async Task richiediSMS()
    {
        try
        {
            loaderDallevia.IsVisible = true;
            loaderDallevia.IsRunning = true;
            DateTime lastRequest;
            bool useServices = false;

            // A missing timestamp means no earlier request, so the service is called straight
            // away.
            string messageSavedData = SecureStorage.GetAsync("dataRichiestaSMS").Result;
            if (string.IsNullOrEmpty(messageSavedData))
            { useServices = true; }
            else
            {
                lastRequest = DateTime.ParseExact(messageSavedData, "yyyy-MM-dd HH:mm", null);

                // The wait is strictly more than five minutes: after a request at 10:00, a tap at
                // 10:04 shows smsPageMsg5 and a tap at 10:06 calls the service. Seconds are not
                // stored, so a request at 10:00:59 is saved as 10:00 and the wait can be almost a
                // minute shorter.
                if ((DateTime.Now - lastRequest).TotalMinutes > 5)
                { useServices = true; }
            }

            if (useServices)
            {
                var risultatoIniziaVerifica = await BookingHelper.IniziaVerificaAbbonato(_abbonatoItem.Cellulare, _abbonatoItem.CodAbbonato);

                if (string.IsNullOrEmpty(risultatoIniziaVerifica))
                {
                    // The timestamp is written only after the service accepts the request, so a
                    // failed request does not start the wait.
                    string dateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    await SecureStorage.SetAsync("dataRichiestaSMS", dateTime);
                    loaderDallevia.IsVisible = false;
                    loaderDallevia.IsRunning = false;
                    boxCodice.IsVisible = true;
                    string messageToShow = LocalizationResourceManager["smsPageMsg3"].ToString();
                    messageToShow = messageToShow.Replace("_NEWLINE_", "\n");
                    await DisplayAlert("Info", messageToShow, "ok");
                }
                else
                {
                    loaderDallevia.IsVisible = false;
                    loaderDallevia.IsRunning = false;
                    string messaggio = LocalizationResourceManager["smsPageMsg7"].ToString();
                    await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), messaggio, "ok");
                }
            }
            else
            {
                loaderDallevia.IsVisible = false;
                loaderDallevia.IsRunning = false;
                await DisplayAlert("Info", LocalizationResourceManager["smsPageMsg5"].ToString(), "ok");
            }
        }
        catch (Exception ex)
        {
            // The loader is stopped before rethrowing so the busy flag does not block later taps;
            // the caller shows the error.
            loaderDallevia.IsVisible = false;
            loaderDallevia.IsRunning = false;
            throw;
        }
    }

    private async void ImageButton_Clicked(object sender, EventArgs e)
    {
        try
        {
            if (!loaderDallevia.IsRunning)
            {
                var result = await this.DisplayAlert(LocalizationResourceManager["richiestaCodice"].ToString(), LocalizationResourceManager["smsPageMsg6"].ToString(), "ok", LocalizationResourceManager["Annulla"].ToString().ToLower());
                // DisplayAlert returns true only when "ok" is chosen, so cancelling sends no
                // request.
                if (result)
                {
                    await richiediSMS();
                }
            }
        }

        catch (Exception ex)
        {
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
        }
    }


    private void txtCodice_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Uses the same six-character threshold as Button_Clicked: the text is red below six
        // characters and green from six on.
        if(e.NewTextValue.Length < 6)
        {
            txtCodice.TextColor = Colors.Red;
        }
        else
        {
            txtCodice.TextColor = Colors.Green;
        }
    }
}
