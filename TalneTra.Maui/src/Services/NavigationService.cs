/*
 * Maps each PageType to an absolute shell route and navigates there; any value other than Sito and
 * News, including an undefined one, goes to PartenzeTab.
 */
using TalneTra.Core.Interfaces.Services;

namespace TalneTra.Maui.Services
{
    public class NavigationService : INavigationService
    {
        public Task GoTo(PageType pageType)
        {
            string route = pageType switch
            {
                PageType.Sito => "///TicketTab",
                PageType.News => "///NewsTab",
                _ => "///PartenzeTab"
            };
            return Shell.Current.GoToAsync(route);
        }
    }
}
