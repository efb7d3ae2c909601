/*
 * Contract for registering handlers by event type and raising events to them.
 */
using System;
using System.Threading.Tasks;

namespace Shared.Events.Interfaces
{
    public interface IEntityEventStore
    {
        void RegisterHandler<TEvent>(Action<TEvent> handler);

        Task Raise<TEvent>(TEvent entityEvent);
    }
}
