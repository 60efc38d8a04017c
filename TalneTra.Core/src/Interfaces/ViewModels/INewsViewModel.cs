/*
 * News view model contract exposing its settable list of NewsItem.
 */
using System.Collections.Generic;
using TalneTra.Core.Models;

namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface INewsViewModel : IBasePageViewModel
    {
        List<NewsItem> listaNews { get; set; }
    }
}
