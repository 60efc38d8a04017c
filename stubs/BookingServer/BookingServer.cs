// Stand-in for the ferry company's two booking services, on 127.0.0.1: the www host's
// soap/server/ProssimePartenzeMulti.php and soap/server/GetNews.php, and the booking host's
// TicketCheckIn/TicketCheckIn.asmx (operation chosen by SOAPAction). Every answer is computed
// from the request and data.json; the SMS with the verification code is printed on the console.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace BookingServer;

public sealed class BookingServer : IDisposable
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Torlero = "http://www.torlero.it/";
    static readonly XNamespace Dallevia = "http://www.dallevia.it/soap/server";

    readonly WebApplication app;
    readonly BookingData data;
    readonly ConcurrentDictionary<string, string> codiciInviati = new();

    BookingServer(WebApplication app, BookingData data)
    {
        this.app = app;
        this.data = data;
    }

    /// <summary>The address both hosts answer on, ending with "/".</summary>
    public string BaseAddress { get; private set; }

    /// <summary>The code of the last SMS sent, as its receiver reads it.</summary>
    public string LastSmsCode { get; private set; }

    /// <summary>Starts the services on 127.0.0.1; port 0 takes a free one.</summary>
    public static BookingServer Start(int port = 0)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var app = builder.Build();
        using var stream = typeof(BookingServer).Assembly.GetManifestResourceStream("BookingServer.data.json");
        var server = new BookingServer(app, JsonSerializer.Deserialize<BookingData>(stream));
        app.MapPost("/soap/server/ProssimePartenzeMulti.php", server.Answer(server.ProssimePartenzeMulti));
        app.MapPost("/soap/server/GetNews.php", server.Answer(server.GetNews));
        app.MapPost("/TicketCheckIn/TicketCheckIn.asmx", server.Answer(server.TicketCheckIn));
        app.StartAsync().GetAwaiter().GetResult();
        server.BaseAddress = app.Urls.First().TrimEnd('/') + "/";
        return server;
    }

    public void Dispose() => app.DisposeAsync().AsTask().GetAwaiter().GetResult();

    RequestDelegate Answer(Func<XElement, HttpRequest, XElement> operation) => async context =>
    {
        var request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
        var body = request.Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
        var answer = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body", operation(body, context.Request))));
        context.Response.ContentType = "text/xml; charset=utf-8";
        await context.Response.WriteAsync(answer.ToString(), context.RequestAborted);
    };

    static string Field(XElement operation, string name) =>
        operation.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value.Trim() ?? "";

    static XElement Items(string operation, IEnumerable<XElement> items) =>
        new(Dallevia + (operation + "Response"), new XElement("return", items));

    /// <summary>Today's remaining departures then tomorrow's, from every port or from the ports whose name starts with PortoPartenza.</summary>
    XElement ProssimePartenzeMulti(XElement operation, HttpRequest request)
    {
        string porto = Field(operation, "PortoPartenza");
        var now = DateTime.Now;
        var partenze = new[] { now.Date, now.Date.AddDays(1) }
            .SelectMany(giorno => data.Orario.Select(corsa => (corsa, partenza: giorno + TimeSpan.Parse(corsa.OraPartenza, CultureInfo.InvariantCulture))))
            .Where(p => p.partenza > now && p.corsa.Partenza.StartsWith(porto, StringComparison.OrdinalIgnoreCase))
            .OrderBy(p => p.partenza);
        return Items("ProssimePartenzeMulti", partenze.Select(p => new XElement("item",
            new XElement("DescriptionPortoPartenza", p.corsa.Partenza),
            new XElement("DescriptionPortoArrivo", p.corsa.Arrivo),
            new XElement("DataPartenza", p.partenza.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)),
            new XElement("OraPartenza", p.corsa.OraPartenza),
            new XElement("OraArrivo", p.corsa.OraArrivo),
            new XElement("Mezzo", p.corsa.Mezzo),
            new XElement("Stato", p.corsa.Stato),
            new XElement("Link", ""),
            new XElement("PublishDate", now.ToString("s", CultureInfo.InvariantCulture)),
            new XElement("Image", p.corsa.Image),
            new XElement("ShowAlert", p.corsa.Imbarco ? "true" : "false"))));
    }

    XElement GetNews(XElement operation, HttpRequest request) =>
        Items("GetNews", data.News.OrderByDescending(n => n.DataNews, StringComparer.Ordinal).Select(n => new XElement("item",
            new XElement("DataNews", n.DataNews),
            new XElement("Titolo", n.Titolo),
            new XElement("TitoloBreve", n.TitoloBreve),
            new XElement("Description", n.Description),
            new XElement("DescriptionBreve", n.DescriptionBreve),
            new XElement("Allegato", n.Allegato),
            new XElement("Image", n.Image))));

    XElement TicketCheckIn(XElement operation, HttpRequest request)
    {
        string action = request.Headers["SOAPAction"].ToString().Trim('"');
        string name = action.StartsWith(Torlero.NamespaceName) ? action[Torlero.NamespaceName.Length..] : action;
        var abbonato = data.Abbonati.FirstOrDefault(a => a.CodAbbonato == Field(operation, "codiceAbbonamento"));
        object result = name switch
        {
            "GetInfoAbbonato" => InfoAbbonato(data.Abbonati.FirstOrDefault(a => a.Cellulare == Field(operation, "cellulare"))),
            "IniziaVerificaAbbonato" => IniziaVerifica(abbonato, Field(operation, "telefono")),
            "ChiudiVerificaAbbonato" => ChiudiVerifica(abbonato, Field(operation, "telefono"), Field(operation, "codiceVerifica")),
            "GetCorse" => PassaggiTra(abbonato, Date(Field(operation, "dataInizio")), Date(Field(operation, "dataFine"))),
            "UltimoBigliettoEmesso" => abbonato?.Passaggi
                .OrderBy(p => p.GiorniFa).ThenByDescending(p => p.Ora, StringComparer.Ordinal).FirstOrDefault()?.Biglietto ?? "",
            "CorseCompatibiliDa" => CorseCompatibili(abbonato, Date(Field(operation, "data")), Field(operation, "portoPartenza")),
            _ => throw new BadHttpRequestException("Unknown SOAPAction " + action)
        };
        return new XElement(Torlero + (name + "Response"), new XElement(Torlero + (name + "Result"), result));
    }

    static DateTime Date(string yyyyMMdd) => DateTime.ParseExact(yyyyMMdd, "yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>The number of the subscription's passages between the two days, both included.</summary>
    static string PassaggiTra(Abbonato abbonato, DateTime inizio, DateTime fine) =>
        (abbonato?.Passaggi.Select(p => DateTime.Today.AddDays(-p.GiorniFa)).Count(giorno => giorno >= inizio && giorno <= fine) ?? 0)
            .ToString(CultureInfo.InvariantCulture);

    static IEnumerable<XElement> InfoAbbonato(Abbonato abbonato) => abbonato == null ? [] :
    [
        new XElement(Torlero + "Nome", abbonato.Nome),
        new XElement(Torlero + "Cognome", abbonato.Cognome),
        new XElement(Torlero + "CodAbbonato", abbonato.CodAbbonato),
        new XElement(Torlero + "DataInizio", abbonato.DataInizio),
        new XElement(Torlero + "DataFine", abbonato.DataFine),
        new XElement(Torlero + "Tratta", abbonato.Tratta),
        new XElement(Torlero + "TipoAbbonamento", abbonato.TipoAbbonamento)
    ];

    /// <summary>Sends a fresh six-digit code by SMS (printed here) when the phone is the subscription's.</summary>
    string IniziaVerifica(Abbonato abbonato, string telefono)
    {
        if (abbonato == null || abbonato.Cellulare != telefono)
            return "Error: il telefono non appartiene all'abbonamento";
        string codice = RandomNumberGenerator.GetInt32(1000000).ToString("D6", CultureInfo.InvariantCulture);
        codiciInviati[abbonato.CodAbbonato] = codice;
        LastSmsCode = codice;
        Console.WriteLine($"[SMS a {telefono}] Il tuo codice di verifica è {codice}");
        return "OK";
    }

    /// <summary>Empty when the code is the one last sent to the subscription, else the reason.</summary>
    string ChiudiVerifica(Abbonato abbonato, string telefono, string codice)
    {
        if (abbonato == null || abbonato.Cellulare != telefono)
            return "Abbonamento non trovato per questo telefono";
        return codiciInviati.TryGetValue(abbonato.CodAbbonato, out var inviato) && inviato == codice ? "" : "Codice di verifica errato";
    }

    /// <summary>The day's trips from the given port to the other port of the subscription's Tratta.</summary>
    IEnumerable<XElement> CorseCompatibili(Abbonato abbonato, DateTime giorno, string portoPartenza)
    {
        var porti = abbonato?.Tratta.Split('-').Select(p => p.Trim()).ToList() ?? [];
        if (porti.Count != 2 || !porti.Contains(portoPartenza, StringComparer.OrdinalIgnoreCase))
            return [];
        string portoArrivo = porti.First(p => !p.Equals(portoPartenza, StringComparison.OrdinalIgnoreCase));
        return data.Orario
            .Where(c => c.Partenza.StartsWith(portoPartenza, StringComparison.OrdinalIgnoreCase) && c.Arrivo.StartsWith(portoArrivo, StringComparison.OrdinalIgnoreCase))
            .OrderBy(c => c.OraPartenza, StringComparer.Ordinal)
            .Select(c => new XElement(Torlero + "Corsa",
                new XElement(Torlero + "PortoPartenza", c.Partenza),
                new XElement(Torlero + "PortoDestinazione", c.Arrivo),
                new XElement(Torlero + "Mezzo", c.Mezzo),
                new XElement(Torlero + "DataPartenza", giorno.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)),
                new XElement(Torlero + "oraPartenza", c.OraPartenza),
                new XElement(Torlero + "oraArrivo", c.OraArrivo),
                new XElement(Torlero + "codCorsa", c.CodCorsa),
                new XElement(Torlero + "Image", c.Image)));
    }
}
