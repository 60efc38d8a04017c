/*
 * Marker interface for page view models; it adds nothing to IBaseViewModel.
 */
namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface IBasePageViewModel : IBaseViewModel
    {
    }
}
