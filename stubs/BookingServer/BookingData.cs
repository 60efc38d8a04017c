// Stand-in for the ferry company's booking services: the data they answer from (data.json).
namespace BookingServer;

public record Passaggio(int GiorniFa, string Ora, string Biglietto);

public record Abbonato(string Cellulare, string Nome, string Cognome, string CodAbbonato, string DataInizio, string DataFine,
    string Tratta, string TipoAbbonamento, List<Passaggio> Passaggi);

/// <summary>A trip of the daily timetable.</summary>
public record Corsa(string Partenza, string Arrivo, string OraPartenza, string OraArrivo, string Mezzo, string Stato, bool Imbarco,
    string CodCorsa, string Image);

public record News(string DataNews, string Titolo, string TitoloBreve, string Description, string DescriptionBreve, string Allegato, string Image);

public record BookingData(List<Abbonato> Abbonati, List<Corsa> Orario, List<News> News);
