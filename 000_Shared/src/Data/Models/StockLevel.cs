/*
 * How much of a product, in one packaging, lies in one lot; all three links are required.
 */
using Shared.Data.Entities;

namespace Shared.Data.Models
{
    public class StockLevel
    {
        public required Product Product { get; init; }
        public required ProductPackaging ProductPackaging { get; init; }
        public required Lot Lot { get; init; }
        public decimal Quantity { get; init; }
    }
}
