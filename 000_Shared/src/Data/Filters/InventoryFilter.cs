/*
 * Criteria for a stock query, holding only a nullable product id.
 */
using System;

namespace Shared.Data.Filters
{
    public class InventoryFilter
    {
        public Guid? ProductId { get; set; }
    }
}
