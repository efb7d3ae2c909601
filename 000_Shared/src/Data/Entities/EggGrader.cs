/*
 * An egg grader entity, which may be placed at a Location.
 */
namespace Shared.Data.Entities
{
    public class EggGrader : Entity
    {
        public Location? Location { get; set; }
    }
}
