/*
 * Signs the user in by phone number. The click handler checks the number and a consent switch,
 * then looks up a subscription record by the trimmed number. It saves that record as JSON in
 * SecureStorage under "abbonatoItem" and pushes SmsCodePage with it. The shell's loader serves as
 * a busy flag throughout.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Models;
using SimpleToolkit.SimpleShell;
using System.Text.Json;

namespace TalneTra.Maui.Views.Pages;

public partial class AccediPage : BaseRootContentPage
{
    /// <summary>
    /// Its IsRunning also blocks overlapping submissions, so every exit after it starts running,
    /// including the catch, turns it off again.
    /// </summary>
    ActivityIndicator loaderDallevia;
    public LocalizationResourceManager LocalizationResourceManager
		=> LocalizationResourceManager.Instance;
    /// <summary>
    /// The loader is found by name on the current AppShell, so this page assumes the shell is that
    /// type and defines "loaderDallevia".
    /// </summary>
    public AccediPage(INavigationService navigationService) : base (navigationService)
    {
        InitializeComponent();
        TalneTra.Maui.AppShell app = (TalneTra.Maui.AppShell)Shell.Current;
        loaderDallevia = app.FindByName<ActivityIndicator>("loaderDallevia");
    }

    async void btnOk_Clicked(object sender, EventArgs e)
    {
        try
        {
            // A second tap while a lookup is pending finds IsRunning true and does nothing.
            if(!loaderDallevia.IsRunning)
            {
                string cellulare = txtCell.Text;
                bool autorizzazione = switchAutorizzazione.IsToggled;
                // The checks run in order (empty, length, consent); the first one that fails shows
                // its message and returns.
                if (string.IsNullOrEmpty(cellulare))
                {
                    await DisplayAlert(LocalizationResourceManager["Attenzione"].ToString(), LocalizationResourceManager["accediMsg4"].ToString(), "ok");
                    return;
                }

                // The 9-character minimum counts the raw text, while trimming happens only at the
                // lookup call below.
                if (cellulare.Length < 9)
                {
                    await DisplayAlert(LocalizationResourceManager["Attenzione"].ToString(), LocalizationResourceManager["accediMsg5"].ToString(), "ok");
                    return;
                }

                if (autorizzazione == false)
                {
                    await DisplayAlert(LocalizationResourceManager["Attenzione"].ToString(), LocalizationResourceManager["accediMsg3"].ToString(), "ok");
                    return;
                }

                loaderDallevia.IsRunning = true;
                loaderDallevia.IsVisible = true;

                var resultmagic = await BookingHelper.GetInfoAbbonamentoByCellulare(cellulare.Trim());
                // A null result gets the generic error, while a returned record with an empty
                // CodAbbonato gets the specific accediMsg6 message.
                if (resultmagic == null)
                {
                    loaderDallevia.IsRunning = false;
                    loaderDallevia.IsVisible = false;
                    await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
                    return;
                }


                //attenzione nel caso la ricerca magic abbia restituito errore
                if (string.IsNullOrEmpty(resultmagic.CodAbbonato))
                {
                    loaderDallevia.IsRunning = false;
                    loaderDallevia.IsVisible = false;
                    await DisplayAlert(LocalizationResourceManager["Attenzione"].ToString(), LocalizationResourceManager["accediMsg6"].ToString(), "ok");
                    return;
                }

                //serialize oggetto
                string serializedObject = JsonSerializer.Serialize(resultmagic);

                //salvo in memoria
                await SecureStorage.SetAsync("abbonatoItem", serializedObject);

                loaderDallevia.IsRunning = false;
                loaderDallevia.IsVisible = false;
                // The push goes through the navigation stack of Application.Current.MainPage
                // rather than this page's own Navigation.
                await Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.PushAsync(new SmsCodePage(resultmagic));
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the lookup, SecureStorage or navigation all end here with the
            // generic error.
            loaderDallevia.IsVisible = false;
            loaderDallevia.IsRunning = false;
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
            return;
        }
    }

    private void txtCell_TextChanged(object sender, TextChangedEventArgs e)
    {
        // This uses the same 9-character threshold as the click handler: 8 characters show red, 9
        // or more show green.
        if(e.NewTextValue.Length < 9)
        {
            txtCell.TextColor = Colors.Red;
            return;
        }

        txtCell.TextColor = Colors.Green;
    }
}
