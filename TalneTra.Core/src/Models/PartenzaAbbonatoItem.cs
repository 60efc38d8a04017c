/*
 * One departure as returned by the list overload of BookingHelper.GetCorseAbbonato. Every field is
 * a string and stays null until set.
 */
namespace TalneTra.Core.Models
{
    public class PartenzaAbbonatoItem  
    {
        public string PortoPartenza { get; set; }
        public string PortoDestinazione { get; set; }
        public string Mezzo { get; set; }
        public string DataPartenzaOrario { get; set; }
        public string DataArrivoOrario { get; set; }
        public string DataPartenza { get; set; }
        public string Image { get; set; }
        public string oraPartenza { get; set; }
        public string oraArrivo { get; set; }
        public string codCorsa { get; set; }
        
        
    }
}
