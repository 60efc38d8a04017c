/*
 * Tests BookingHelper's calls against the booking server held by the shared "booking" fixture,
 * which the constructor points BookingHelper at before each test. The assertions rest on the data
 * that server holds: departures, four news items, subscribers AB1001 and AB1002 with their
 * passages and tickets, and the SMS code it last sent. Dates are measured from the current clock,
 * so the expected counts follow from days counted back from today.
 */
using System.Globalization;
using TalneTra.Core.Helper;

namespace TalneTra.Tests;

/// <summary>
/// Tests in one xUnit collection share that collection's fixture instance and run one after
/// another, not in parallel with each other.
/// </summary>
[Collection("booking")]
public class BookingHelperTests
{
    readonly BookingServerFixture booking;

    public BookingHelperTests(BookingServerFixture booking)
    {
        this.booking = booking;
        // xUnit builds a new instance for every test, so this runs again before each one.
        booking.PointBookingHelperHere();
    }

    /// <summary>
    /// Joins DataPartenza (dd/MM/yyyy) and OraPartenza (24-hour HH:mm) into one DateTime; a field
    /// in any other format throws FormatException and fails the test.
    /// </summary>
    static DateTime Partenza(TalneTra.Core.Models.PartenzaItem p) =>
        DateTime.ParseExact(p.DataPartenza + " " + p.OraPartenza, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);

    [Fact]
    public async Task GetPartenze_GivesTheNextDeparturesOfEveryPortOrOfOne()
    {
        // An empty port name asks for the departures of every port.
        var tutte = await BookingHelper.GetPartenze("", "it");
        var capri = await BookingHelper.GetPartenze("Capri", "it");

        Assert.NotEmpty(tutte);
        // One minute of slack lets a departure that is leaving right now still pass.
        Assert.All(tutte, p => Assert.True(Partenza(p) > DateTime.Now.AddMinutes(-1)));
        // Compares the list with its own sorted copy, so the departures must already come in time
        // order.
        Assert.Equal(tutte.OrderBy(Partenza).Select(Partenza), tutte.Select(Partenza));
        Assert.Contains(tutte, p => p.DescriptionPortoPartenza != "Capri");
        Assert.NotEmpty(capri);
        Assert.All(capri, p => Assert.Equal("Capri", p.DescriptionPortoPartenza));
        // The Capri filter must give exactly the Capri departures of the full list, no more and no
        // fewer.
        Assert.Equal(tutte.Count(p => p.DescriptionPortoPartenza == "Capri"), capri.Count);
    }

    [Fact]
    public async Task GetNews_GivesTheNewsNewestFirst()
    {
        var news = await BookingHelper.GetNews("it");

        Assert.Equal(4, news.Count);
        Assert.Equal("Orario invernale in vigore", news[0].Titolo);
        // Newest first means DataNews never rises along the list.
        Assert.Equal(news.Select(n => n.DataNews).OrderDescending(), news.Select(n => n.DataNews));
    }

    [Fact]
    public async Task GetInfoAbbonamentoByCellulare_FindsTheSubscriberByPhoneOnly()
    {
        var mario = await BookingHelper.GetInfoAbbonamentoByCellulare("3331234567");
        var nessuno = await BookingHelper.GetInfoAbbonamentoByCellulare("3330000000");

        Assert.Equal(("Mario", "Rossi", "AB1001", "Napoli-Ischia", "3331234567"), (mario.Nome, mario.Cognome, mario.CodAbbonato, mario.Tratta, mario.Cellulare));
        // Reading CodAbbonato needs a non-null result, so an unknown phone must still give an
        // object, with CodAbbonato left null.
        Assert.Null(nessuno.CodAbbonato);
    }

    [Fact]
    public async Task Verifica_AcceptsOnlyTheCodeLastSentToTheSubscriptionsPhone()
    {
        // A phone that is not the subscription's gives "KO"; the matching phone gives an empty
        // string and makes the server send a code.
        Assert.Equal("KO", await BookingHelper.IniziaVerificaAbbonato("3479876543", "AB1001"));
        Assert.Equal("", await BookingHelper.IniziaVerificaAbbonato("3331234567", "AB1001"));
        string codice = booking.Server.LastSmsCode;
        // Adds one modulo a million and pads to six digits, so the wrong code is still six digits
        // but differs: 123456 gives 123457, 999999 gives 000000.
        string sbagliato = ((int.Parse(codice) + 1) % 1000000).ToString("D6");

        Assert.Matches("^[0-9]{6}$", codice);
        Assert.Equal("Codice di verifica errato", await BookingHelper.FineVerificaAbbonato("3331234567", "AB1001", sbagliato));
        Assert.Equal("", await BookingHelper.FineVerificaAbbonato("3331234567", "AB1001", codice));
    }

    [Fact]
    public async Task GetCorseAbbonato_CountsThePassagesBetweenTheDatesBothIncluded()
    {
        // Formats the day giorniFa days before today as yyyy-MM-dd; Giorno(0) is today.
        string Giorno(int giorniFa) => DateTime.Today.AddDays(-giorniFa).ToString("yyyy-MM-dd");

        Assert.Equal("1", await BookingHelper.GetCorseAbbonato("AB1001", Giorno(0), Giorno(0)));
        // Since five to two days ago holds no passages, all three here lie on the end days, six
        // and one days ago, so both ends must be counted.
        Assert.Equal("3", await BookingHelper.GetCorseAbbonato("AB1001", Giorno(6), Giorno(1)));
        Assert.Equal("0", await BookingHelper.GetCorseAbbonato("AB1001", Giorno(5), Giorno(2)));
        Assert.Equal("0", await BookingHelper.GetCorseAbbonato("AB1002", Giorno(60), Giorno(0)));
    }

    [Fact]
    public async Task UltimoBigliettoEmesso_GivesTheNewestTicketOrNothing()
    {
        Assert.Equal("TK10010045", await BookingHelper.UltimoBigliettoEmesso("AB1001"));
        Assert.Equal("", await BookingHelper.UltimoBigliettoEmesso("AB1002"));
    }

    [Fact]
    public async Task GetCorseAbbonato_GivesTodaysTripsTowardsTheOtherPortOfTheTratta()
    {
        // Today's trips from Napoli must head to Ischia, the other port of AB1001's Napoli-Ischia
        // tratta; Capri is not on it, so it gives none.
        var andata = await BookingHelper.GetCorseAbbonato("AB1001", "Napoli");

        Assert.Equal(["C101", "C107", "C113", "C119"], andata.Select(c => c.codCorsa));
        Assert.All(andata, c => Assert.StartsWith("Ischia", c.PortoDestinazione));
        Assert.All(andata, c => Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy"), c.DataPartenza));
        Assert.Empty(await BookingHelper.GetCorseAbbonato("AB1001", "Capri"));
    }
}
