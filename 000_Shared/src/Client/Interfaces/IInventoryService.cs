/*
 * Contract for reading the stock rows of product, packaging and lot that match an InventoryFilter.
 */
using Shared.Data.Filters;
using Shared.Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface IInventoryService
    {
        Task<IEnumerable<StockLevel>> GetStockLevelsAsync(InventoryFilter filter);
    }
}
