/*
 * A terminal tied to a series and a location, with optional locations for components and finished
 * products, and the egg grader it works with.
 */
using System;

namespace Shared.Data.Entities
{
    public class Terminal : Entity
    {
        public Guid? SeriesId { get; set; }
        public Series? Series { get; set; }
        public Guid? LocationId { get; set; }
        public Location? Location { get; set; }
        public Location? ComponentLocation { get; set; }
        public Location? FinishedProductLocation { get; set; }
        public EggGrader? EggGrader { get; set; }
    }
}
