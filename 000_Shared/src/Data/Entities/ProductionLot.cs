/*
 * A production lot entity, which may be tied to a TradeLot.
 */
namespace Shared.Data.Entities
{
    public class ProductionLot : Entity
    {
        public TradeLot? TradeLot { get; set; }
    }
}
