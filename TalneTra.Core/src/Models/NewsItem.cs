/*
 * One news entry with its date and texts as strings and an optional image.
 */
using System.ComponentModel;

namespace TalneTra.Core.Models
{
    public class NewsItem
    {			

        public string DataNews { get; set; }
        public string Description { get; set; }
        public string DescriptionBreve { get; set; }
        public string Titolo { get; set; }
        public string TitoloBreve { get; set; }
        public string Allegato { get; set; }
        private bool showImage = true;
        private string image = "";
        public bool ShowImage
        {
            get { return showImage; }
            set
            {
                showImage = value;
            }
        }
        public string Image
        {
            get { return image; }
            set
            {
                image = value;
                // Assigning Image always turns ShowImage back on. A caller that wants the image
                // hidden must set ShowImage after Image.
                showImage = true;

            }
        }
    }
}
