using Shared.Data.Entities;
using System;

namespace Shared.Client.Mvvm.Mapper
{
    /// <summary>
    /// The view's copy of a document, taken when the model is built.
    /// </summary>
    public class DocumentModel
    {
        public DocumentModel(Document document)
        {
            Id = document.Id;
            DocumentStatus = document.DocumentStatus!;
            EggGraderId = document.EggGraderId;
            ProductPackaging = document.ProductPackaging!;
        }

        public Guid? Id { get; }
        public DocumentStatus DocumentStatus { get; }
        public Guid? EggGraderId { get; }
        public ProductPackaging ProductPackaging { get; }
    }
}
