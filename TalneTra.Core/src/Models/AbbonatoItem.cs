/*
 * Holds one subscriber's record as plain strings, dates included. BookingHelper sets Cellulare to
 * the number used for the lookup.
 */
namespace TalneTra.Core.Models
{
    public class AbbonatoItem
    {		
        public string Nome { get; set; }
        public string Cognome { get; set; }
        public string CodAbbonato { get; set; }
        public string DataInizio { get; set; }
        public string DataFine { get; set; }
        public string Tratta { get; set; }
        public string Cellulare { get; set; }
        public string TipoAbbonamento { get; set; }
    }
}
