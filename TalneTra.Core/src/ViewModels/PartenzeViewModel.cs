/*
 * Page view model holding the departures list. Replacing the list raises a change through this
 * class's own event, which is separate from the one in BaseViewModel.
 */
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalneTra.Core.ViewModels
{
    public class PartenzeViewModel : BasePageViewModel, Interfaces.ViewModels.IPartenzeViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private List<PartenzaItem> _partenze;
        public List<PartenzaItem> partenze
        {
            get { return _partenze; }
            set
            {
                // The comparison is by reference. Assigning the same list again, even after
                // changing its items, raises nothing, and only a different instance or null
                // notifies.
                if(_partenze != value) { 
                    _partenze = value;
                    // This call reaches the class's own OnPropertyChanged and event, not the ones
                    // in BaseViewModel.
                    OnPropertyChanged(nameof(partenze));
                }
            }
        }
        

    
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public PartenzeViewModel() : base()
        {

        }


    }
}
