/*
 * Builds the support screen: the constructor fills a view model with a fixed, in-code list of
 * ticket offices and sets it as the page's BindingContext. The XAML event handlers then act on
 * that data or on fixed values. A button handler finds an office by Id in the bound list and
 * pushes its detail page. Phone handlers dial a fixed number, a tap opens the device map app at
 * fixed coordinates, and two link handlers open web pages through the system launcher. The lookup
 * depends on BindingContext still holding the view model set here.
 */
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Models;
using TalneTra.Core.ViewModels;
using TalneTra.Maui.Helper;
using TalneTra.Maui.Services;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace TalneTra.Maui.Views.Pages;




public partial class SupportPage : BaseRootContentPage
{

    /// <summary>
    /// Shared by both dialing handlers, which overwrite it with the same literal before every call,
    /// so it only ever holds the number last dialed.
    /// </summary>
    string phoneNumber;

    /// <summary>
    /// The link comes from the localized resource table at tap time, so the opened address follows
    /// whatever value that key has in the current resources.
    /// </summary>
    private async void OnUrlClicked(object sender, TappedEventArgs e)
    {
        await Launcher.OpenAsync(LocalizationResourceManager["indirizzoSitoWeb"].ToString());
    }


    /// <summary>
    /// Returns the shared Instance on every read rather than a copy cached by the page, so all
    /// lookups here go through the same manager.
    /// </summary>
    public LocalizationResourceManager LocalizationResourceManager
        => LocalizationResourceManager.Instance;


    public SupportPage(INavigationService navigationService) : base(navigationService)
    {
        // The XAML elements are created here; the BindingContext assignment below comes
        // afterwards, so bindings resolve against the office list once it is set.
        InitializeComponent();

        // Each page construction builds a new list. AddressTruncated is computed from its own
        // literal, not from Address, so editing one does not update the other; in some entries
        // that literal is already shorter than Address. Id is the key Button_Clicked matches
        // against.
        BiglietteriaViewModel biglietterieViewModel = new()
        {
            biglietterie = new ObservableCollection<Biglietteria>()
            {
                new Biglietteria          {
                    // Coordinates are kept as strings here. Unlike apriMappa, nothing in this file
                    // parses them.
                    Id = "NAPBV",
                    Title = "Napoli",
                    Subtitle = "Beverello",
                    Address =  "Via del Molo 1, 80133 Napoli NA",
                    AddressTruncated = SharedHelper.TruncateString("Via del Molo 1, 80133 Napoli NA", 30),
                    Tel = "+39 0810000000",
                    Image = "beverello.jpg",
                    ImageDettaglio ="beverello_dettaglio.jpg",
                    ImageMappa = "mappa_beverello.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.8376575",
                    longitudine = "14.2545409"
                },

                    new Biglietteria          {
                    Id = "NAPCM",
                    Title = "Napoli",
                    Subtitle = "Porta di Massa",
                    Address =  "Via della Banchina 2, 80133 Napoli NA",
                    AddressTruncated = SharedHelper.TruncateString("Via della Banchina 2, 80133 Napoli NA", 30),
                    Tel = "+39 0810000000",
                    Image = "napoli.jpg",
                    ImageDettaglio ="portamassa_dettaglio.jpg",
                    ImageMappa = "mappa_calata_massa.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.8432891",
                    longitudine = "14.2604824"

                },

                    new Biglietteria          {
                    Id = "CAPRI",
                    Title = "Capri",
                    Subtitle = "",
                    Address =  "Via del Porto 3, Marina Grande, 80073 Capri NA",
                    AddressTruncated = SharedHelper.TruncateString("Via del Porto 3, Marina Grande, 80073 Capri NA", 30),
                    Tel = "+39 0810000000",
                    Image = "capri.jpg",
                    ImageDettaglio ="capri_dettaglio.jpg",
                    ImageMappa = "mappa_capri.jpg",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.5559425",
                    longitudine = "14.2398262"

                },

                    new Biglietteria          {
                    Id = "ISCHC",
                    Title = "Casamicciola",
                    Subtitle = "",
                    Address =  "Biglietteria Via del Porto 4, 80074 Casamicciola Terme NA",
                    AddressTruncated = SharedHelper.TruncateString("Via del Porto 4, 80074 Casamicciola Terme NA", 30),
                    Tel = "+39 0810000000",
                    Image = "casamicciola.jpg",
                    ImageDettaglio ="casamicciola_dettaglio.jpg",
                    ImageMappa = "mappa_casamicciola.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.7495091",
                    longitudine = "13.905544"

                },

                    new Biglietteria          {
                    Id = "ISCHO",
                    Title = "Ischia",
                    Subtitle = "Olimpica",
                    Address =  "Via della Banchina 5, 80077 Ischia NA",
                    AddressTruncated = SharedHelper.TruncateString("Via della Banchina 5, 80077 Ischia NA", 30),
                    Tel = "+39 0810000000",
                    Image = "ischia_olimpica.jpg",
                    ImageDettaglio ="olimpica_dettaglio.jpg",
                    ImageMappa = "mappa_olimpica.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.7460621",
                    longitudine = "13.9388609"

                },
                    new Biglietteria          {
                    Id = "POZZ",
                    Title = "Pozzuoli",
                    Subtitle = "",
                    Address =  "Via del Molo 6, 80078 Pozzuoli NA",
                    AddressTruncated = SharedHelper.TruncateString("Via del Molo 6, 80078 Pozzuoli NA", 30),
                    Tel = "+39 0810000000",
                    Image = "pozzuoli.jpg",
                    ImageDettaglio ="pozzuoli_dettaglio.jpg",
                    ImageMappa = "mappa_pozzuoli.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.823454",
                    longitudine = "14.118024"

                },

                    new Biglietteria          {
                    Id = "PROC",
                    Title = "Procida",
                    Subtitle = "",
                    Address =  "Stazione Marittima Centrale, Via del Porto 7, 80079 Procida NA",
                    AddressTruncated = SharedHelper.TruncateString("Stazione Marittima, Via del Porto 7, 80079 Procida NA", 30),
                    Tel = "+39 0810000001 ",
                    Image = "procida.jpg",
                    ImageDettaglio ="procida_dettaglio.jpg",
                    ImageMappa = "mappa_procida.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.7657423",
                    longitudine = "14.025821"

                },

                    new Biglietteria          {
                    Id = "SORR",
                    Title = "Sorrento",
                    Subtitle = "",
                    Address =  "Porto Turistico Sorrento, Via della Marina 8, 80067 Sorrento NA",
                    AddressTruncated = SharedHelper.TruncateString("Via della Marina 8, 80067 Sorrento NA", 30),
                    Tel = "+39 0810000000",
                    Image = "sorrento.jpg",
                    ImageDettaglio ="sorrento_dettaglio.jpg",
                    ImageMappa = "mappa_sorrento.png",
                    Email = "callcenter@ferries.example",
                    latitudine = "40.6288366",
                    longitudine = "14.3752228"

                }
            }
        };
        // Button_Clicked casts BindingContext back to BiglietteriaViewModel, so assigning any
        // other type here would make that cast throw.
        BindingContext = biglietterieViewModel;




    }

    /// <summary>
    /// Assumes the sender is a Button whose CommandParameter is a string. Another sender type or a
    /// non-string parameter throws InvalidCastException, while a null parameter passes through and
    /// matches no office.
    /// </summary>
    private void Button_Clicked(object sender, EventArgs e)
    {
        Button button = (Button)sender;
        string buttonId = (string)button.CommandParameter;
        // The first office whose Id equals the tapped button's CommandParameter is taken, so Ids
        // in the list must stay unique. If nothing matches, biglietteria is null and that null is
        // what the detail page receives.
        var biglietteria = ((BiglietteriaViewModel)BindingContext).biglietterie.FirstOrDefault(X => X.Id == buttonId);
        // The push goes through the application's main page navigation stack and is not awaited,
        // so the handler returns before the navigation finishes.
        Application.Current.MainPage.Navigation.PushAsync(new BiglietteriaDetails(biglietteria));


    }
    /// <summary>
    /// Same fixed number and call as ImageButton_Clicked. One handler serves a tap gesture and the
    /// other an image button, so a number change must be made in both.
    /// </summary>
    private void OnCallNumber(object sender, TappedEventArgs e)
    {
        phoneNumber = "+39 081.0000000";
        MauiEssentialsServices.CallNumberPhone(phoneNumber);
    }
    private void ImageButton_Clicked(object sender, EventArgs e)
    {
        phoneNumber = "+39 081.0000000";
        MauiEssentialsServices.CallNumberPhone(phoneNumber);
    }
    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Kept separate so the async map launch and its error handling live in one method.
        apriMappa();
    }

    private async void apriMappa()
    {
        var latitude = Convert.ToDouble("40.8464686", CultureInfo.InvariantCulture);
        var longitude = Convert.ToDouble("14.2647111", CultureInfo.InvariantCulture);

        var location = new Microsoft.Maui.Devices.Sensors.Location(latitude, longitude);
        // The label passed to the map app is shown as the pin name. The surrounding spaces are
        // part of the string.
        var options = new MapLaunchOptions { Name = " Sede Dallevia " };

        // Any exception from the map launch, such as having no app able to open it, is caught here
        // and shown as an alert with the localized text instead of escaping the async void method.
        try
        {
            await Map.Default.OpenAsync(location, options);
        }
        catch (Exception)
        {
            await DisplayAlert("Info", LocalizationResourceManager["NessunaAppMsg"].ToString(), "OK");
        }
    }


    /// <summary>
    /// The link is a fixed literal, unlike OnUrlClicked, so it does not follow the localized
    /// resources, and its language is chosen by the query string.
    /// </summary>
    private async void OnUrlClickedWhisteblowing(object sender, TappedEventArgs e)
    {
        await Launcher.OpenAsync("https://whistleblowing.example/?lang=it");
    }

}
