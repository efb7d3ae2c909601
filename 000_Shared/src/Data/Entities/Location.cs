/*
 * A location that may sit inside another, whose id is ParentId.
 */
using System;

namespace Shared.Data.Entities
{
    public class Location : Entity
    {
        public Guid? ParentId { get; set; }
    }
}
