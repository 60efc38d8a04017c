/*
 * Root view model contract: only property change notification, for bindings.
 */
using System.ComponentModel;

namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface IBaseViewModel : INotifyPropertyChanged
    {
    }
}
