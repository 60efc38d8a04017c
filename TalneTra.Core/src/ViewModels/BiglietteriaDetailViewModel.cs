/*
 * Holds no state and, unlike the other view models here, does not derive from BaseViewModel.
 */
using TalneTra.Core.Models;

namespace TalneTra.Core.ViewModels
{
    public class BiglietteriaDetailViewModel
    {
        public BiglietteriaDetailViewModel()
        {

        }
    }
}
