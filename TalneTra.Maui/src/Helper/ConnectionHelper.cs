/*
 * Checks for internet access before network work; when there is none, it shows a localized warning
 * on the main page and returns false.
 */
using TalneTra.Maui.Resources.Languages;

namespace TalneTra.Maui.Helper
{
    public static class ConnectionHelper
    {
        public static LocalizationResourceManager LocalizationResourceManager
                    => LocalizationResourceManager.Instance;
        /// <summary>
        /// Returns true only for NetworkAccess.Internet, so any other state counts as offline and
        /// brings up the alert.
        /// </summary>
        public static async Task<bool> CheckConnection()
        {
            try
            {
                // Controlla se c'è una connessione internet.
                if (Connectivity.Current.NetworkAccess == NetworkAccess.Internet)
                {
                    return true;
                }

                // Mostra un avviso in base alla mancanza di connessione.
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert(
                    LocalizationResourceManager["Attenzione"].ToString(),
                    LocalizationResourceManager["ConnessioneAssente"].ToString(),
                    "OK");
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
