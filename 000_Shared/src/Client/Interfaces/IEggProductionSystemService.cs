/*
 * Contract for fetching all egg production systems, to which products refer by id.
 */
using Shared.Data.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface IEggProductionSystemService
    {
        Task<IEnumerable<EggProductionSystem>> GetAllAsync();
    }
}
