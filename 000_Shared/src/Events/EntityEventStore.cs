/*
 * Routes events by the generic type they are raised as, not their runtime type: RegisterHandler
 * adds a delegate to that type's list and Raise casts each back to Action<TEvent> and runs it
 * synchronously, then returns a completed task.
 */
using Shared.Events.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Events
{
    /// <summary>
    /// Calls, in the order they were registered, every handler registered for the raised event's type.
    /// </summary>
    public class EntityEventStore : IEntityEventStore
    {
        private readonly Dictionary<Type, List<Delegate>> _handlers = new Dictionary<Type, List<Delegate>>();

        public void RegisterHandler<TEvent>(Action<TEvent> handler)
        {
            // The first handler for a type creates its list; later ones are appended, duplicates
            // included.
            if (!_handlers.TryGetValue(typeof(TEvent), out var handlers))
                _handlers[typeof(TEvent)] = handlers = new List<Delegate>();

            handlers.Add(handler);
        }

        public Task Raise<TEvent>(TEvent entityEvent)
        {
            // With no handler registered nothing runs. A handler that throws stops the rest, and
            // the exception leaves Raise directly rather than through the returned task.
            if (_handlers.TryGetValue(typeof(TEvent), out var handlers))
                foreach (Action<TEvent> handler in handlers)
                    handler(entityEvent);

            return Task.CompletedTask;
        }
    }
}
