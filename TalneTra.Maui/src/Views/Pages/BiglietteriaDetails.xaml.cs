/*
 * Shows the details of one ticket office passed in at construction: it fills the labels and
 * images, builds the list of on-site services as the page's binding context, and wires the map,
 * email and phone taps. The constructor stores the office in a field, and apriMappa later reads
 * its coordinates from that field. Email and phone actions go through MauiEssentialsServices.
 */
using System.Globalization;
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;
using TalneTra.Core.ViewModels;
using TalneTra.Maui.Services;
using System.Net.Mail;
using SimpleToolkit.SimpleShell;
using Microsoft.Maui.ApplicationModel;
using Location = Microsoft.Maui.Devices.Sensors.Location;
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;

namespace TalneTra.Maui.Views.Pages;

public partial class BiglietteriaDetails : ContentPage
{
    private Biglietteria myBiglietteria;
    private ServiziBiglietteria myService;
    private string phoneNumber;
    private string emailTo;



    public LocalizationResourceManager LocalizationResourceManager { get { return LocalizationResourceManager.Instance; } }

    public BiglietteriaDetails(Biglietteria biglietteria)
    {

        // Runs before InitializeComponent, so the services view model is already the
        // BindingContext when the XAML bindings are created.
        GetServiziBiglietteria(biglietteria);
        InitializeComponent();

        NavigationPage.SetHasNavigationBar(this, true);

        // The subtitle is appended only when it is non-empty, for example "Porto" plus "Molo A"
        // gives "Porto - Molo A", and "Porto" alone stays "Porto".
        Titolo.Text = biglietteria.Title + (!string.IsNullOrEmpty(biglietteria.Subtitle) ? " - " + biglietteria.Subtitle : "");
        Indirizzo.Text = biglietteria.Address;
        Descrizione.Text = biglietteria.Descrizione;
        Telefono.Text = biglietteria.Tel;
        Email.Text = biglietteria.Email;
        Immagine.Source = biglietteria.ImageDettaglio;
        imgMappa.Source = biglietteria.ImageMappa;

        // The XAML must define HeaderPagina containing TitoloPagina and LogoHeader, because the
        // results are used without null checks.
        var headerPagina = this.FindByName<ContentView>("HeaderPagina");
        var titoloPagina = headerPagina.FindByName<Label>("TitoloPagina");
        var logoPagina = headerPagina.FindByName<Image>("LogoHeader");

        logoPagina.Source = "ticket_office_bar.png";
        titoloPagina.Text = Titolo.Text;

        myBiglietteria = biglietteria;
    }


    public void GetServiziBiglietteria(Biglietteria biglietteria)
    {
        ServiziBiglietteriaDetailViewModel bvm = new ServiziBiglietteriaDetailViewModel();
        bvm.serviziBiglietteria = new ObservableCollection<ServiziBiglietteria>();
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "1", Title = "Bar", Image = "bar.png" });
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "2", Title = "ATM", Image = "atm.png" });
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "3", Title = "Taxi", Image = "taxi.png" });
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "4", Title = "Edicola", Image = "edicola.png" });
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "5", Title = "Pensilina", Image = "pensilina.png" });
        bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "6", Title = "Biglietteria", Image = "biglietteria.png" });
        // Every office gets the six base services. These four ids also get Totem, and NAPCM
        // additionally gets Farmacia, giving eight entries in total.
        if (biglietteria.Id == "NAPCM" || biglietteria.Id == "NAPBV" || biglietteria.Id == "ISCHO" || biglietteria.Id == "PROC")
        {
            bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "6", Title = "Totem", Image = "totem.png" });
            if (biglietteria.Id == "NAPCM")
                bvm.serviziBiglietteria.Add(new ServiziBiglietteria() { Id = "7", Title = "Farmacia", Image = "farmacia.png" });

        }
        BindingContext = bvm;

    }
    void Button_Clicked(object sender, EventArgs e)
    {
        apriMappa();
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        apriMappa();
    }

    /// <summary>
    /// Shared by the button and the tap gesture handlers.
    /// </summary>
    private async void apriMappa()
    {
        // A decimal comma is turned into a point before parsing with the invariant culture, so
        // "40,85" and "40.85" both become 40.85.
        double latitudine = Convert.ToDouble(myBiglietteria.latitudine.Replace(",", "."), CultureInfo.InvariantCulture);
        double longitudine = Convert.ToDouble(myBiglietteria.longitudine.Replace(",", "."), CultureInfo.InvariantCulture);
        Location location = new Location(latitudine, longitudine);
        MapLaunchOptions options = new MapLaunchOptions { Name = myBiglietteria.Title +" "+ myBiglietteria.Subtitle };

        try
        {
            // When no map app can handle the request, the exception is caught and a localized
            // message is shown instead.
            await Map.OpenAsync(location, options);
        }
        catch (Exception ex)
        {
            await DisplayAlert("Info", LocalizationResourceManager["NessunaAppMsg"].ToString(), "OK");

        }
    }
    private void SendEmailClicked(object sender, TappedEventArgs e)
    {

        // The recipient is a fixed address, not the office's Email value shown on the page.
        emailTo = "callcenter@ferry.example";
        MauiEssentialsServices.SendEmail(emailTo);

    }


    private void Tel_Clicked(object sender, EventArgs e)
    {
        // The number dialled is fixed, not the office's Tel value shown on the page.
        phoneNumber = "+39 000.0000000";
        MauiEssentialsServices.CallNumberPhone(phoneNumber);

    }

}
