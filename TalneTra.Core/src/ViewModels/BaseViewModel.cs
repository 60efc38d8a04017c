/*
 * Common root for view models that supplies change notification. OnPropertyChanged raises
 * PropertyChanged with the given name and does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace TalneTra.Core.ViewModels
{
    public abstract class BaseViewModel : Interfaces.ViewModels.IBaseViewModel, INotifyPropertyChanged
    {
    
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
       
    }
}
