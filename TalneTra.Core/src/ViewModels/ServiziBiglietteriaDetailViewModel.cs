/*
 * Exposes a ticket office's services as an observable collection created empty in the constructor.
 * Item changes notify through the collection, while replacing the collection raises nothing.
 */
using TalneTra.Core.Models;
using System.Collections.ObjectModel;


namespace TalneTra.Core.ViewModels
{
    public class ServiziBiglietteriaDetailViewModel : BaseViewModel
    {

        public ObservableCollection<ServiziBiglietteria> serviziBiglietteria { get; set; }

        public ServiziBiglietteriaDetailViewModel()
        {
            serviziBiglietteria = new ObservableCollection<ServiziBiglietteria>();
        }

    }
}
