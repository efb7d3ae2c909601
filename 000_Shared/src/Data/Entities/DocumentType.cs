using System;

namespace Shared.Data.Entities
{
    public class DocumentType : Entity
    {
        /// <summary>
        /// The production order ("OP") document type.
        /// </summary>
        public static readonly Guid OPId = new Guid("5d1f3c0e-7a41-4f0b-9c2e-0000000000a1");
    }
}
