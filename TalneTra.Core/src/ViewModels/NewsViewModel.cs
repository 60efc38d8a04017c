/*
 * Page view model holding the news list. Like HomePageViewModel, it declares its own event and
 * raiser, separate from those in BaseViewModel. Assigning listaNews notifies nobody, so listeners
 * only see a list that is set before they read it.
 */
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalneTra.Core.ViewModels
{
    public class NewsViewModel : BasePageViewModel, Interfaces.ViewModels.INewsViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public List<NewsItem> listaNews { get; set; }
    
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public NewsViewModel() : base()
        {

        }


    }
}
