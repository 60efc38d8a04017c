/*
 * An empty interface that declares no members to implement.
 */
namespace TalneTra.Core.Interfaces.ViewModels
{
    public interface IParameters
    {
    }
}
