/*
 * View model contract exposing a settable list of PartenzaItem entries.
 */
using System.Collections.Generic;
using TalneTra.Core.Models;

namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface IPartenzeViewModel : IBasePageViewModel
    {
        List<PartenzaItem> partenze { get; set; }
    }
}
