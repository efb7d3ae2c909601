/*
 * Base of every entity: a nullable Guid id that lookups match on.
 */
using System;

namespace Shared.Data.Entities
{
    public abstract class Entity
    {
        public Guid? Id { get; set; }
    }
}
