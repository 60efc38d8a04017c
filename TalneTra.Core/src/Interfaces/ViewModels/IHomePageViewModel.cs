/*
 * Home page view model contract exposing its settable list of cards.
 */
using System.Collections.Generic;
using TalneTra.Core.Models;

namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface IHomePageViewModel : IBasePageViewModel
    {
        List<Card> Cards { get; set; }
    }
}
