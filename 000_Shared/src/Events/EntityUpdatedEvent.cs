/*
 * Carries the entity that an update event is about, fixed at construction.
 */
namespace Shared.Events
{
    public class EntityUpdatedEvent<T>
    {
        public EntityUpdatedEvent(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; }
    }
}
