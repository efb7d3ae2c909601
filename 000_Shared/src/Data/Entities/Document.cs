/*
 * A numbered, dated document of some type, with a status, an egg grader id and the product,
 * packaging, BOM and production lot it concerns; every link may be null.
 */
using System;

namespace Shared.Data.Entities
{
    public class Document : Entity
    {
        public int Number { get; set; }
        public Guid? DocumentTypeId { get; set; }
        public DateTime Date { get; set; }
        public DocumentStatus? DocumentStatus { get; set; }
        public Guid? EggGraderId { get; set; }
        public BOM? BOM { get; set; }
        public Product? Product { get; set; }
        public ProductPackaging? ProductPackaging { get; set; }
        public ProductionLot? ProductionLot { get; set; }
    }
}
