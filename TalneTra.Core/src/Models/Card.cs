/*
 * A home card with a numeric id that is 0 until set and text fields that start empty.
 */
namespace TalneTra.Core.Models
{
    public class Card
    {
        public int id { get; set; }
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        public string Image { get; set; } = "";
        public string ViewCard { get; set; } = "";

    }
}
