/*
 * A production system for eggs, shown by its Name; products refer to it by id.
 */
namespace Shared.Data.Entities
{
    public class EggProductionSystem : Entity
    {
        public string Name { get; set; } = string.Empty;
    }
}
