/*
 * A trade lot entity with only the inherited id; production lots may link one.
 */
namespace Shared.Data.Entities
{
    public class TradeLot : Entity
    {
    }
}
