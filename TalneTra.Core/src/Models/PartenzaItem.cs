/*
 * One departure for display: ports, link, times, transport, status, an icon with its visibility
 * and an alert flag. PublishDate turns any parseable input into local time. Image starts as
 * Icon.png and, as in NewsItem, re-enables ShowImage whenever it is set.
 */
using System;
using System.ComponentModel;

namespace TalneTra.Core.Models
{
    public class PartenzaItem
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name. The setters here do not call it, so listeners
        /// hear of a change only when a caller invokes it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string DescriptionPortoPartenza { get; set; }
        public string DescriptionPortoArrivo { get; set; }
        public string Link { get; set; }
        private string publishDate;
        
        public string PublishDate
        {
            get => publishDate;
            // Parsing uses the current culture. A value with no offset comes out with unspecified
            // kind, which ToLocalTime treats as UTC and shifts by the device's offset. A value
            // with Z or an offset is already local and stays as it is. Null or unparseable text is
            // stored unchanged.
            set
            {
                // Converti la stringa in DateTime, se possibile
                if (DateTime.TryParse(value, out DateTime result))
                {
                    // Formatta la data nel formato desiderato
                    // il "f" è per formattare la data in "dddd d MMMM yyyy hh:mm"
                    publishDate = result.ToLocalTime().ToString("f"); 
                }
                else
                {
                    // Se la conversione fallisce, assegna il valore originale
                    publishDate = value;
                }
            }
        }  
        public string OraPartenza { get; set; }
        public string OraArrivo { get; set; }
        public string Mezzo { get; set; }
        public string Stato { get; set; }

        public string DataPartenza { get; set; }
        private bool showImage = true;
        private string image = "Icon.png";
        private bool showAlert = false;
        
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
                showImage = true;

            }
        }

        public bool ShowAlert
        {
            get { return showAlert; }
            set
            {
                showAlert = value;

            }
        }

    }
}
