/*
 * The three app sections that INavigationService.GoTo can open.
 */
namespace TalneTra.Core.Interfaces.Services
{
    public enum PageType
    {
        Sito,
        News,
        Partenze
    }
}
