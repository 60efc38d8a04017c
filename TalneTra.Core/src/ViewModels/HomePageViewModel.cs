/*
 * Page view model carrying the list of home cards. It declares its own PropertyChanged and
 * OnPropertyChanged, separate from those in BaseViewModel. Setting Cards raises no notification,
 * so the list should be in place before binding.
 */
using TalneTra.Core.Interfaces.Services;
using System.Collections.Generic;
using System.ComponentModel;
using TalneTra.Core.Models;

namespace TalneTra.Core.ViewModels
{
    public class HomePageViewModel : BasePageViewModel, Interfaces.ViewModels.IHomePageViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public List<Card> Cards { get; set; }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public HomePageViewModel() : base () {
        }
          

    }
}
