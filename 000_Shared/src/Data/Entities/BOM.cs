/*
 * An entity with only the inherited id; a document may link one.
 */
namespace Shared.Data.Entities
{
    public class BOM : Entity
    {
    }
}
