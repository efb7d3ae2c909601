/*
 * A stock lot entity, holding only the inherited id.
 */
namespace Shared.Data.Entities
{
    public class Lot : Entity
    {
    }
}
