/*
 * A navigator that switches app sections by PageType, asynchronously.
 */
using System.Threading.Tasks;

namespace TalneTra.Core.Interfaces.Services
{
    public interface INavigationService
    {
        Task GoTo(PageType pageType);
    }
}
