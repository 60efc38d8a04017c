/*
 * Exposes the ticket office list, created empty in the constructor so bindings start from an empty
 * list rather than null. Adding or removing items notifies through the collection itself, but
 * replacing the collection does not.
 */
using TalneTra.Core.Models;
using System.Net.Http.Json;
using System.Collections.ObjectModel;

namespace TalneTra.Core.ViewModels
{
    public class BiglietteriaViewModel : BaseViewModel
    {

        public ObservableCollection<Biglietteria> biglietterie { get; set; }

        public BiglietteriaViewModel()
        {
            biglietterie = new ObservableCollection<Biglietteria>();
        }

    }
}
