/*
 * Drives each user-facing job of the app through a simulated phone. A test starts the phone and
 * taps, types, selects and pulls screen lines found by their text with the PhoneSteps helpers. It
 * then asserts on the returned screen text, the page type shown, and the phone's recorded alerts,
 * device requests and secure storage. Tests that need a signed-in user call LinkSubscription
 * first. That runs the SMS flow against the shared booking server and reads the code the server
 * generated.
 */
using Microsoft.Maui.Controls;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Maui.Views.Pages;

namespace TalneTra.Tests;

/// <summary>
/// One test a job of the app, driven through the phone stand-in as a person would.
/// </summary>
[Collection("booking")]
public class JobTests
{
    /// <summary>
    /// Today in the day/month/year form the app prints and stores in booked tickets, so assertions
    /// hold on any run date.
    /// </summary>
    static string Oggi => DateTime.Today.ToString("dd/MM/yyyy");

    [Fact]
    public void Home_CardsOpenTheirSectionsAndTheIconsCallAndOpenPages()
    {
        using var phone = Phone.Phone.Start();

        // "[Lista: 3" is the home card list. Indexes 0, 1 and 2 are the E-Ticket, News and
        // Partenze cards in that order.
        phone.Select("[Lista: 3", 0);
        Assert.IsType<AcquistiPage>(phone.ShownPage);
        phone.OpenSection("Home");
        phone.Select("[Lista: 3", 1);
        Assert.IsType<MyNewsPage>(phone.ShownPage);
        phone.OpenSection("Home");
        phone.Select("[Lista: 3", 2);
        Assert.IsType<PartenzePage>(phone.ShownPage);

        phone.OpenSection("Home");
        phone.Tap("[Image headset_bar.png]");
        // DeviceRequests collects every call, map, browser and e-mail request in order. At this
        // point only the headset icon's call has been made.
        Assert.Equal(["[Telefono] chiamata a +39 000.00000000"], phone.DeviceRequests);
        // Tap returns the new screen text, which shows the web view's address.
        Assert.Contains("[WebView https://shop.ferries.example/it/flotta/]", phone.Tap("[Image fleet_ferry.png]"));
        Assert.IsType<FlottaPage>(phone.ShownPage);
        // Goes back to Home so the documentation icon can be found again.
        phone.Execute("back");
        Assert.Contains("[WebView https://shop.ferries.example/it/documentazione/]", phone.Tap("[Image documentation.png]"));
        Assert.IsType<DocumentationPage>(phone.ShownPage);
    }

    [Fact]
    public void ETicketAndPmr_ShowTheirSites()
    {
        using var phone = Phone.Phone.Start();

        Assert.Contains("[WebView https://shop.ferries.example/it/acquista/]", phone.OpenSection("E-Ticket"));
        Assert.Contains("[WebView https://shop.ferries.example/it/servizi-pmr/]", phone.OpenSection("Servizi PMR"));
    }

    [Fact]
    public void News_ListsTheNewsAndOpensOne()
    {
        using var phone = Phone.Phone.Start();

        var lista = phone.OpenSection("News");
        Assert.Contains("[Lista: 4 elementi]", lista);
        // Checks the order the news items are listed in, not just that both are present.
        Assert.True(lista.IndexOf("Orario invernale") < lista.IndexOf("Avviso meteo"));

        var dettaglio = phone.Select("[Lista: 4", 0);
        // Selecting a list item opens the detail page. The returned text holds the formatted
        // insertion time, title and body.
        Assert.IsType<NewsDeatails>(phone.ShownPage);
        Assert.Contains("inserita il 10/12/2026 08:15", dettaglio);
        Assert.Contains("Orario invernale in vigore", dettaglio);
        Assert.Contains("Dal 10 dicembre è in vigore l'orario invernale", dettaglio);
    }

    [Fact]
    public void Partenze_ListsTheNextDeparturesAndReloads()
    {
        using var phone = Phone.Phone.Start();

        var partenze = phone.OpenSection("Partenze");
        // The list is read from the page's view model so the count and first port can be compared
        // with what the screen shows.
        var viewModel = (IPartenzeViewModel)phone.ShownPage.BindingContext;
        var caricate = viewModel.partenze;
        Assert.NotEmpty(caricate);
        Assert.Contains($"[Lista: {caricate.Count} elementi]", partenze);
        Assert.Contains($"{caricate[0].DescriptionPortoPartenza}", partenze);

        phone.Tap("[Image refresh.svg]");
        // NotSame shows that a reload assigns a new list rather than changing the old one in
        // place, for both the refresh icon and the pull gesture.
        Assert.NotSame(caricate, viewModel.partenze);
        caricate = viewModel.partenze;
        // "pull" on the RefreshView's line performs the pull-to-refresh gesture.
        phone.Execute($"pull {phone.LineOf("[RefreshView")}");
        Assert.NotSame(caricate, viewModel.partenze);
        // Neither reload may raise an alert.
        Assert.Empty(phone.Alerts);
    }

    [Fact]
    public void Contatti_ListsTheOfficesOpensTheirDetailsAndTheLinks()
    {
        using var phone = Phone.Phone.Start();

        var contatti = phone.OpenSection("Contatti");
        Assert.Contains("[Lista: 8 elementi]", contatti);
        phone.Tap("[ImageButton timeline_dallevia.png]");
        phone.Tap("[Image maps_color]");
        phone.Tap("[https://shop.ferries.example/it/]");
        phone.Tap("[Whisteblowing]");
        // Four requests in tap order: the office's call, its map, the site link and the
        // whistleblowing page.
        Assert.Equal(["[Telefono] chiamata a +39 081.0000000", "[Mappa]  Sede Dallevia  (40.8464686, 14.2647111)",
            "[Browser] https://shop.ferries.example/it/", "[Browser] https://whistleblowing.example/?lang=it"], phone.DeviceRequests);

        // Taps the Dettagli button below a given office's address line, not the first Dettagli on
        // screen.
        var dettagli = phone.TapBelow("Via della Banchina 2", "[Button Dettagli]");
        Assert.IsType<BiglietteriaDetails>(phone.ShownPage);
        Assert.Contains("Napoli - Porta di Massa", dettagli);
        Assert.Contains("Totem", dettagli);
        Assert.Contains("Farmacia", dettagli);
        phone.Tap("[Button telefono.png]");
        phone.Tap("[callcenter@ferries.example]");
        phone.Tap("[Image mappa_calata_massa.png]");
        // Skip(4) drops the four requests asserted above, because the list keeps growing for the
        // whole test.
        Assert.Equal(["[Telefono] chiamata a +39 000.0000000", "[E-mail] a callcenter@ferry.example: Informazioni da App",
            "[Mappa] Napoli Porta di Massa (40.8432891, 14.2604824)"], phone.DeviceRequests.Skip(4));

        phone.Execute("back");
        var capri = phone.TapBelow("Via del Porto 3", "[Button Dettagli]");
        Assert.Contains("Capri", capri);
        // The second office's details must not show the extra services the first one lists.
        Assert.DoesNotContain("Totem", capri);
        Assert.DoesNotContain("Farmacia", capri);
    }

    [Fact]
    public void SignIn_FindsTheSubscriberAndAsksForTheSmsCode()
    {
        using var phone = Phone.Phone.Start();

        var sms = phone.SignIn();

        Assert.IsType<SmsCodePage>(phone.ShownPage);
        Assert.Contains("[Button Richiedi SMS]", sms);
        // The found subscriber is kept as JSON under "abbonatoItem" before the SMS step.
        Assert.Contains("\"CodAbbonato\":\"AB1001\"", phone.SecureStorage["abbonatoItem"]);
        Assert.Empty(phone.Alerts);
    }

    [Fact]
    public void SmsCode_LinksTheSubscriptionAndShowsMyArea()
    {
        using var phone = Phone.Phone.Start();
        // Kept to check that linking the subscription replaces the whole shell.
        var firstShell = phone.Shell;
        phone.SignIn();

        Assert.Contains("[Entry Codice: ]", phone.Tap("[Button Richiedi SMS]"));
        Assert.Equal(["Info: SMS inviato.\nInserisci il codice ricevuto per associare l'abbonamento."], phone.Alerts);
        // The code is read from the booking server, which records the last one it sent.
        phone.Type("[Entry Codice", phone.Booking.LastSmsCode);
        phone.Tap("[Button Invia]");

        // A successful link stores "SI" under "abbonamentoAssociato".
        Assert.Equal("SI", phone.SecureStorage["abbonamentoAssociato"]);
        Assert.NotSame(firstShell, phone.Shell);
        var flyout = phone.Tap("[menu.png]");
        // The rebuilt flyout shows the subscriber's name and a Logout entry.
        Assert.Contains("[Mario Rossi]", flyout);
        Assert.Contains("[Logout]", flyout);
        Assert.Contains("[Button Napoli - Ischia]", phone.Tap("[My Area]"));
        Assert.IsType<MyAreaPage>(phone.ShownPage);
    }

    [Fact]
    public void MyArea_ListsTodaysTripsBooksOneAndShowsItsQrCode()
    {
        using var phone = Phone.Phone.Start();
        phone.LinkSubscription();
        phone.OpenSection("My Area");

        // The direction buttons reload the list with today's departures for that route.
        var corse = phone.Tap("[Button Napoli - Ischia]");
        Assert.Contains($"Partenze del {Oggi}", corse);
        Assert.Contains("[Lista: 4 elementi]", corse);
        var ritorno = phone.Tap("[Button Ischia - Napoli]");
        Assert.Contains("[Lista: 4 elementi]", ritorno);
        Assert.Contains("21:00", ritorno);
        // The return list shows a late departure and none at the outbound time, so it is not the
        // same list as before.
        Assert.DoesNotContain("06:50", ritorno);

        // Switches back to the outbound list so the 06:50 departure can be booked.
        phone.Tap("[Button Napoli - Ischia]");
        // The anchor picks the Prenota button of the 06:50 departure among the four rows.
        var domanda = phone.TapBelow("06:50", "[Button Prenota]");
        Assert.Contains("[Domanda] Conferma viaggio: Vuoi predisporre questo viaggio?\nNapoli Beverello - Ischia Porto 06:50 - 07:55", domanda);
        // "y" answers the confirmation question.
        phone.Execute("y");
        // The stored ticket joins date, departure port, departure time, arrival port, arrival
        // time, subscriber code and trip code with dashes.
        string biglietto = $"{Oggi}-Napoli Beverello-06:50-Ischia Porto-07:55-AB1001-C101";
        Assert.Equal(biglietto, phone.SecureStorage["ticketPrenotato"]);
        Assert.Contains("Info: Viaggio predisposto.\nMostra il QR code da Il mio viaggio al momento dell'imbarco.", phone.Alerts);

        var qr = phone.Tap("[Button Il mio viaggio]");
        Assert.IsType<QRBigliettoPrenotatoPage>(phone.ShownPage);
        Assert.Contains("Napoli Beverello - Ischia Porto", qr);
        Assert.Contains("06:50 - 07:55", qr);
        // The QR code must encode exactly the stored ticket string. Its size in pixels may be
        // anything.
        Assert.Matches(@"\[QR_CODE \d+x\d+: " + System.Text.RegularExpressions.Regex.Escape(biglietto) + @"\]", qr);

        phone.Execute("back");
        phone.Tap("[Image info_prenota.png]");
        // Alerts[^1] is the newest alert, the one raised by the info icon.
        Assert.StartsWith("Info: Scegli la direzione", phone.Alerts[^1]);
    }

    [Fact]
    public void Profile_ShowsTheSubscriptionItsPassagesAndTheLastTicket()
    {
        using var phone = Phone.Phone.Start();
        phone.LinkSubscription();
        // Counts how many of these day offsets fall in the current month. The month starts at
        // Today.AddDays(1 - Day). On the 5th it starts 4 days back, so offsets 0, 1 and 1 count
        // and 6 and 45 don't, giving 3. The single 0 matches the today count of 1 asserted below.
        int mese = new[] { 0, 1, 1, 6, 45 }.Count(giorni => DateTime.Today.AddDays(-giorni) >= DateTime.Today.AddDays(1 - DateTime.Today.Day));

        phone.Tap("[menu.png]");
        var profilo = phone.Tap("[Mario Rossi]");

        Assert.IsType<ProfilePage>(phone.ShownPage);
        foreach (var riga in new[] { "Mario Rossi", "Annuale studenti", "Napoli-Ischia", "01/01/2026 - 31/12/2027", "Passaggi di oggi:", "[CODE_128 ", ": TK10010045]" })
            Assert.Contains(riga, profilo);
        var righe = profilo.Split(Environment.NewLine);
        // Each count sits on the line after its label and ends with two spaces and the number.
        Assert.EndsWith("  1", righe[Array.FindIndex(righe, r => r.Contains("Passaggi di oggi:")) + 1]);
        Assert.EndsWith("  " + mese, righe[Array.FindIndex(righe, r => r.Contains("Passaggi del mese:")) + 1]);
    }

    [Fact]
    public void Logout_ForgetsTheSubscriptionAndBringsBackTheSignIn()
    {
        using var phone = Phone.Phone.Start();
        phone.LinkSubscription();
        phone.Tap("[menu.png]");

        // The logout question offers y for yes and n for no.
        Assert.Contains("[Domanda] Attenzione: Vuoi scollegare l'abbonamento da questo dispositivo?\nPer accedere di nuovo servirà un nuovo codice SMS. [y: SÌ / n: NO]", phone.Tap("[Logout]"));
        // Answering no keeps the link in storage.
        phone.Execute("n");
        Assert.Equal("SI", phone.SecureStorage["abbonamentoAssociato"]);
        phone.Tap("[Logout]");
        phone.Execute("y");

        // A confirmed logout removes both the link flag and the stored subscriber.
        Assert.False(phone.SecureStorage.ContainsKey("abbonamentoAssociato"));
        Assert.False(phone.SecureStorage.ContainsKey("abbonatoItem"));
        var flyout = phone.Tap("[menu.png]");
        Assert.DoesNotContain("[Logout]", flyout);
        Assert.DoesNotContain("Mario Rossi", flyout);
        phone.Tap("[My Area]");
        // With no link, My Area opens the sign-in page again.
        Assert.IsType<AccediPage>(phone.ShownPage);
    }
}
