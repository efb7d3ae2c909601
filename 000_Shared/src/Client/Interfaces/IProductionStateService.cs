/*
 * A service contract with no members, implemented by InMemoryApi.
 */
namespace Shared.Client.Interfaces
{
    public interface IProductionStateService
    {
    }
}
