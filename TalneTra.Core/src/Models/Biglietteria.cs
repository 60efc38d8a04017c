/*
 * Describes one ticket office for display: texts, images, a full and a shortened address, contacts
 * and map coordinates kept as text. Every property starts as an empty string, so a field that is
 * never filled reads as empty rather than null.
 */
namespace TalneTra.Core.Models
{
    public class Biglietteria  
    {

        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public string Subtitle { get; set; } = "";
        public string Text { get; set; } = "";

        public string Image { get; set; } = "";
        public string ImageDettaglio { get; set; } = "";
        public string Descrizione { get; set; } = "";
        public string Address { get; set; } = "";
        public string AddressTruncated { get; set; } = "";

        public string Tel { get; set; } = "";
        public string Email { get; set; } = "";

        public string ImageMappa { get; set; } = "";
        public string latitudine { get; set; } = "";
        public string longitudine { get; set; } = "";

    }
}
