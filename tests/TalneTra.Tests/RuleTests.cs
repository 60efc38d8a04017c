/*
 * Checks the validation rules and failure paths behind the jobs: sign-in input checks, SMS code
 * limits, the port filter, unreachable booking services, a stale booked trip, and offline
 * navigation. Each test drives the simulated phone as JobTests does and asserts on its alert list,
 * page and storage. The error tests point BookingHelper at a port nobody listens on, or switch the
 * phone offline.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Maui.Storage;
using TalneTra.Core.Helper;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Maui.Views.Pages;

namespace TalneTra.Tests;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
[Collection("booking")]
public class RuleTests
{
    /// <summary>
    /// The generic error alert the app shows when a booking call fails.
    /// </summary>
    const string Errore = "Errore: Si è verificato un errore imprevisto. Riprova più tardi.";

    /// <summary>
    /// Binds port 0 so the system picks a free port, then stops listening. Connections to the
    /// returned address are then refused instead of timing out.
    /// </summary>
    static string ClosedAddress()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    [Fact]
    public void SignIn_ChecksThePhoneTheConsentAndTheSubscriber()
    {
        using var phone = Phone.Phone.Start();
        phone.OpenSection("My Area");

        // Four attempts map to the four alerts below in order: empty number, eight digits, a valid
        // number without consent, then consent given with a number that has no subscriber.
        phone.Tap("[Button OK]");
        phone.Type("[Entry Cellulare", "33312345");
        phone.Tap("[Button OK]");
        phone.Type("[Entry Cellulare", "3331234567");
        phone.Tap("[Button OK]");
        phone.Execute($"toggle {phone.LineOf("[Switch")}");
        phone.Type("[Entry Cellulare", "3330000000");
        phone.Tap("[Button OK]");

        Assert.Equal(["Attenzione: Inserisci il numero di cellulare.", "Attenzione: Il numero di cellulare deve avere almeno 9 cifre.",
            "Attenzione: Per proseguire è necessario autorizzare il trattamento dei dati personali.",
            "Attenzione: Nessun abbonamento è associato a questo numero di cellulare."], phone.Alerts);
        Assert.IsType<AccediPage>(phone.ShownPage);
        Assert.False(phone.SecureStorage.ContainsKey("abbonatoItem"));
    }

    [Fact]
    public void SmsCode_RefusesAShortOrWrongCodeAndASecondRequestWithinFiveMinutes()
    {
        using var phone = Phone.Phone.Start();
        var shell = phone.Shell;
        phone.SignIn();
        phone.Tap("[Button Richiedi SMS]");
        string codice = phone.Booking.LastSmsCode;

        // A second request right after the first must be refused. So must the one confirmed
        // through the refresh icon.
        phone.Tap("[Button Richiedi SMS]");
        Assert.Contains("[Domanda] Richiesta codice: Vuoi richiedere un nuovo codice?", phone.Tap("[ImageButton refresh.png]"));
        phone.Execute("y");
        // The first five characters, one short of a six-digit code.
        phone.Type("[Entry Codice", codice[..5]);
        phone.Tap("[Button Invia]");
        // A valid-looking six-digit code that differs from the real one. The modulo and D6 keep it
        // six digits, so 999999 becomes 000000.
        phone.Type("[Entry Codice", ((int.Parse(codice) + 1) % 1000000).ToString("D6"));
        phone.Tap("[Button Invia]");

        string attendi = "Info: Hai già richiesto un codice negli ultimi cinque minuti: attendi prima di richiederne un altro.";
        // Skip(1) drops the "SMS inviato" alert from the first request. The confirmation question
        // is also recorded in the alert list.
        Assert.Equal([attendi, "Richiesta codice: Vuoi richiedere un nuovo codice?", attendi,
            "Errore: Il codice inserito non è valido.", "Errore: Il codice inserito non è valido."], phone.Alerts.Skip(1));
        // No new code was sent, so the server's last code is unchanged.
        Assert.Equal(codice, phone.Booking.LastSmsCode);
        Assert.Same(shell, phone.Shell);
        Assert.False(phone.SecureStorage.ContainsKey("abbonamentoAssociato"));
    }

    [Fact]
    public void Partenze_PortPickerFiltersAndItsLastEntryMeansEveryPort()
    {
        using var phone = Phone.Phone.Start();
        phone.OpenSection("Partenze");
        var page = (PartenzePage)phone.ShownPage;
        // Reads the departure ports from the view model after each pick.
        List<string> Porti() => ((IPartenzeViewModel)page.BindingContext).partenze.Select(p => p.DescriptionPortoPartenza).ToList();
        int totale = Porti().Count;

        // Entry 0 filters to one port.
        var capri = phone.Execute($"pick {phone.LineOf("[Picker Filtra per porto")} 0");
        Assert.Contains($"[Lista: {Porti().Count} elementi]", capri);
        Assert.All(Porti(), porto => Assert.Equal("Capri", porto));
        Assert.True(Porti().Count < totale);

        phone.Execute($"pick {phone.LineOf("[Picker")} 1");
        Assert.All(Porti(), porto => Assert.StartsWith("Napoli", porto));
        // A reload keeps the chosen port filter.
        Assert.Contains($"[Lista: {Porti().Count} elementi]", phone.Tap("[Image refresh.svg]"));
        Assert.All(Porti(), porto => Assert.StartsWith("Napoli", porto));

        // Entry 6 is the last one and brings back the full list.
        phone.Execute($"pick {phone.LineOf("[Picker")} 6");
        Assert.Equal(totale, Porti().Count);
        Assert.Empty(phone.Alerts);
    }

    [Fact]
    public void NewsAndPartenze_WithoutTheBookingServicesShowTheError()
    {
        using var phone = Phone.Phone.Start();
        // Set after the phone starts, so the News and Partenze loads that follow hit the closed
        // port.
        BookingHelper.hostSito = ClosedAddress();

        phone.OpenSection("News");
        Assert.Equal([Errore], phone.Alerts);
        phone.OpenSection("Partenze");
        Assert.Equal([Errore, Errore], phone.Alerts);
        // After the failure the departures list is empty.
        Assert.Contains("[Lista: 0 elementi]", phone.Execute("show"));
    }

    [Fact]
    public async Task IlMioViaggio_OpensTheQrCodeOnlyForTodaysTrip()
    {
        using var phone = Phone.Phone.Start();
        phone.LinkSubscription();
        phone.OpenSection("My Area");

        phone.Tap("[Button Il mio viaggio]");
        // Stores a booked trip dated yesterday, in the same dash-separated format the booking flow
        // writes.
        await SecureStorage.Default.SetAsync("ticketPrenotato", $"{DateTime.Today.AddDays(-1):dd/MM/yyyy}-Napoli Beverello-06:50-Ischia Porto-07:55-AB1001-C101");
        phone.Tap("[Button Il mio viaggio]");

        // Skip(1) drops the alert left by linking. Then come no booked trip at all, and a trip
        // that is not for today.
        Assert.Equal(["Info: Non hai viaggi predisposti.", "Info: Non hai viaggi predisposti per oggi."], phone.Alerts.Skip(1));
        Assert.IsType<MyAreaPage>(phone.ShownPage);
    }

    [Fact]
    public void SectionsAndCards_OfflineShowTheConnectionAlertAndStayPut()
    {
        using var phone = Phone.Phone.Start();
        // From here on, connection checks fail.
        phone.Execute("offline");

        phone.OpenSection("Partenze");
        // Closes the flyout so the home cards can be tapped.
        phone.Tap("[Button Chiudi]");
        phone.Select("[Lista: 3", 1);

        string assente = "Attenzione: Connessione a Internet assente. Controlla la connessione e riprova.";
        // One alert for the section and one for the card. Neither navigates away from Home.
        Assert.Equal([assente, assente], phone.Alerts);
        Assert.IsType<HomePage>(phone.ShownPage);
        phone.Execute("online");
        phone.Select("[Lista: 3", 1);
        Assert.IsType<MyNewsPage>(phone.ShownPage);
    }
}
