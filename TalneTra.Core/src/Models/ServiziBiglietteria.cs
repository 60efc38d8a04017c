/*
 * One service entry for a ticket office with its own Id, an IdBiglietteria and display texts and
 * image, all starting as empty strings.
 */
namespace TalneTra.Core.Models
{
    public class ServiziBiglietteria  
    {

        public string Id { get; set; } = "";
        public string IdBiglietteria { get; set; } = "";
        public string Title { get; set; } = "";
        public string Subtitle { get; set; } = "";
        public string Image { get; set; } = "";

    }
}
