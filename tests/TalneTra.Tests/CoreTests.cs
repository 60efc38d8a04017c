/*
 * Feeds hand-built SOAP responses to XMLHelper's parsers and checks every field they read back. It
 * also round-trips text through CryptoHelper's AES and checks SharedHelper.TruncateString.
 * Envelope wraps any body in a SOAP envelope, and Result nests a value inside an operation's
 * Response and Result elements, so each parser test supplies only the inner markup. The crypto
 * test rewrites the static CryptoHelper.SYMMETRICKEY, which is process-wide state.
 */
using System.Security.Cryptography;
using TalneTra.Core.Helper;
using TalneTra.Maui.Helper;

namespace TalneTra.Tests;

// In the app tests' collection: each app start sets CryptoHelper's secret.
[Collection("booking")]
public class CoreTests
{
    /// <summary>
    /// The body is inserted as raw markup, not escaped, so callers pass XML fragments and the
    /// parser sees them as child elements.
    /// </summary>
    static string Envelope(string body) =>
        "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";

    /// <summary>
    /// For operation "GetCorse" and result "3", this yields GetCorseResponse holding GetCorseResult
    /// with text 3. The response element carries a default namespace, which the parsers must
    /// accept.
    /// </summary>
    static string Result(string operation, string result) =>
        Envelope($"<{operation}Response xmlns=\"http://www.torlero.it/\"><{operation}Result>{result}</{operation}Result></{operation}Response>");

    [Fact]
    public void ParseXMLPartenze_ReadsEveryItem()
    {
        // The second item carries only a departure port and ShowAlert. This checks that missing
        // elements don't stop the parse or shift values between items.
        var xml = Envelope("<ns1:ProssimePartenzeMultiResponse xmlns:ns1=\"urn:x\"><return>" +
            "<item><DescriptionPortoPartenza>Napoli Beverello</DescriptionPortoPartenza><DescriptionPortoArrivo>Ischia Porto</DescriptionPortoArrivo>" +
            "<DataPartenza>14/12/2026</DataPartenza><OraPartenza>07:40</OraPartenza><OraArrivo>08:45</OraArrivo><Mezzo>Vega</Mezzo><Stato>In orario</Stato>" +
            "<Image>aliscafo.png</Image><ShowAlert>true</ShowAlert></item>" +
            "<item><DescriptionPortoPartenza>Capri</DescriptionPortoPartenza><ShowAlert>false</ShowAlert></item></return></ns1:ProssimePartenzeMultiResponse>");

        var partenze = XMLHelper.parseXMLPartenze(xml);

        Assert.Equal(2, partenze.Count);
        var first = partenze[0];
        // Comparing one tuple checks all nine fields in one assertion. The "true" text becomes the
        // bool ShowAlert.
        Assert.Equal(("Napoli Beverello", "Ischia Porto", "14/12/2026", "07:40", "08:45", "Vega", "In orario", "aliscafo.png", true),
            (first.DescriptionPortoPartenza, first.DescriptionPortoArrivo, first.DataPartenza, first.OraPartenza, first.OraArrivo, first.Mezzo, first.Stato, first.Image, first.ShowAlert));
        Assert.Equal("Capri", partenze[1].DescriptionPortoPartenza);
        Assert.False(partenze[1].ShowAlert);
    }

    [Fact]
    public void ParseXMLNews_ReadsEveryItem()
    {
        var xml = Envelope("<GetNewsResponse><return><item><DataNews>2026-12-01 09:30:00</DataNews><Titolo>Orari invernali</Titolo>" +
            "<TitoloBreve>Inverno</TitoloBreve><Description>Testo lungo</Description><DescriptionBreve>Breve</DescriptionBreve></item>" +
            "<item><Titolo>Seconda</Titolo></item></return></GetNewsResponse>");

        var news = XMLHelper.parseXMLNews(xml);

        Assert.Equal(2, news.Count);
        Assert.Equal(("2026-12-01 09:30:00", "Orari invernali", "Inverno", "Testo lungo", "Breve"),
            (news[0].DataNews, news[0].Titolo, news[0].TitoloBreve, news[0].Description, news[0].DescriptionBreve));
        Assert.Equal("Seconda", news[1].Titolo);
    }

    [Fact]
    public void ParseXmlGetInfoAbbonato_ReadsTheSubscriberOrNothing()
    {
        var abbonato = XMLHelper.parseXmlGetInfoAbbonato(Result("GetInfoAbbonato",
            "<Nome>Mario</Nome><Cognome>Rossi</Cognome><CodAbbonato>AB1001</CodAbbonato><DataInizio>2026-01-01</DataInizio>" +
            "<DataFine>2027-12-31</DataFine><Tratta>Napoli-Ischia</Tratta><TipoAbbonamento>Annuale</TipoAbbonamento>"));

        Assert.Equal(("Mario", "Rossi", "AB1001", "2026-01-01", "2027-12-31", "Napoli-Ischia", "Annuale"),
            (abbonato.Nome, abbonato.Cognome, abbonato.CodAbbonato, abbonato.DataInizio, abbonato.DataFine, abbonato.Tratta, abbonato.TipoAbbonamento));
        // An empty result still yields a subscriber object rather than null, with CodAbbonato left
        // null.
        Assert.Null(XMLHelper.parseXmlGetInfoAbbonato(Result("GetInfoAbbonato", "")).CodAbbonato);
    }

    [Fact]
    public void ParseXmlFineVerificaAbbonato_GivesTheReasonOrEmpty()
    {
        Assert.Equal("Codice errato", XMLHelper.parseXmlFineVerificaAbbonato(Result("ChiudiVerificaAbbonato", "Codice errato")));
        // An empty result gives an empty string, not null.
        Assert.Equal("", XMLHelper.parseXmlFineVerificaAbbonato(Result("ChiudiVerificaAbbonato", "")));
    }

    [Fact]
    public void ParseXMLGetCorseAbbonato_GivesTheCount()
    {
        Assert.Equal("3", XMLHelper.parseXMLGetCorseAbbonato(Result("GetCorse", "3")));
    }

    [Fact]
    public void ParseXmlUltimoBigliettoEmesso_GivesTheCode()
    {
        Assert.Equal("TK100045", XMLHelper.parseXmlUltimoBigliettoEmesso(Result("UltimoBigliettoEmesso", "TK100045")));
    }

    [Fact]
    public void ParseXmlGetCorseAbbonato_ReadsEveryCorsa()
    {
        // Here the time and trip-code elements start with a lowercase letter, matching the
        // property names the parser fills.
        var corse = XMLHelper.parseXmlGetCorseAbbonato(Result("CorseCompatibiliDa",
            "<Corsa><PortoPartenza>Napoli Beverello</PortoPartenza><PortoDestinazione>Ischia Porto</PortoDestinazione><Mezzo>Vega</Mezzo>" +
            "<DataPartenza>14/12/2026</DataPartenza><oraPartenza>07:40</oraPartenza><oraArrivo>08:45</oraArrivo><codCorsa>C101</codCorsa></Corsa>" +
            "<Corsa><PortoPartenza>Napoli Beverello</PortoPartenza><codCorsa>C103</codCorsa></Corsa>"));

        Assert.Equal(2, corse.Count);
        Assert.Equal(("Napoli Beverello", "Ischia Porto", "Vega", "14/12/2026", "07:40", "08:45", "C101"),
            (corse[0].PortoPartenza, corse[0].PortoDestinazione, corse[0].Mezzo, corse[0].DataPartenza, corse[0].oraPartenza, corse[0].oraArrivo, corse[0].codCorsa));
        Assert.Equal("C103", corse[1].codCorsa);
    }

    [Fact]
    public void CryptoHelper_DecryptsWithTheSameSaltAndSecretOnly()
    {
        // The key is static, so it is set first. It also stays changed for any later test in this
        // collection.
        CryptoHelper.SYMMETRICKEY = "segreto di questo telefono";
        // Sixteen bytes, 1 through 16. otherSalt holds 2 through 17, which differs in every
        // position.
        byte[] salt = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
        byte[] otherSalt = Enumerable.Range(2, 16).Select(i => (byte)i).ToArray();

        var encrypted = CryptoHelper.EncryptAes("abbonamento AB1001", salt);

        Assert.NotEqual("abbonamento AB1001", encrypted);
        Assert.Equal("abbonamento AB1001", CryptoHelper.DecryptAes(encrypted, salt));
        // A different salt must make decryption fail with CryptographicException, not return
        // garbage text.
        Assert.Throws<CryptographicException>(() => CryptoHelper.DecryptAes(encrypted, otherSalt));
        // Only the secret changes here, with the same salt, and decryption must fail again.
        CryptoHelper.SYMMETRICKEY = "segreto di un altro telefono";
        Assert.Throws<CryptographicException>(() => CryptoHelper.DecryptAes(encrypted, salt));
    }

    [Fact]
    public void TruncateString_KeepsShortTextAndCutsLongTextAtASpace()
    {
        Assert.Equal("Capri", SharedHelper.TruncateString("Capri", 30));
        // With a limit of 5, "ferry leaves now" is cut at the space after "ferry" and gets "...".
        // "Casamicciola" has no space, so it is cut hard at 8 characters.
        Assert.Equal("ferry...", SharedHelper.TruncateString("ferry leaves now", 5));
        Assert.Equal("Casamicc...", SharedHelper.TruncateString("Casamicciola", 8));
    }
}
