/*
 * Count of packages that one egg grader has made for one GTIN.
 */
using System;

namespace Shared.Data.Entities
{
    public class ProductionRun : Entity
    {
        public Guid? EggGraderId { get; set; }
        public string GTIN { get; set; } = string.Empty;
        public int Quantity { get; set; }
    }
}
