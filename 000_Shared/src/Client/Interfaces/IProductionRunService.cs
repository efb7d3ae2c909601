using Shared.Data.Entities;
using System;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface IProductionRunService
    {
        /// <summary>
        /// Adds one package to the production run of the egg grader and GTIN and returns that run.
        /// </summary>
        Task<ProductionRun> IncrementProductionRunProductQuantityByEggGraderIdAsync(Guid eggGraderId, string gtin);
    }
}
