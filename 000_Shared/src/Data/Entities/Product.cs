/*
 * A product, linked by id to the egg production system it belongs to.
 */
using System;

namespace Shared.Data.Entities
{
    public class Product : Entity
    {
        public Guid? EggProductionSystemId { get; set; }
    }
}
