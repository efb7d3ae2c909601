using Shared.Data.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface IDocumentService
    {
        Task<IEnumerable<Document>> GetAllOfTypeAndDate(Guid documentTypeId, DateTime date, params string[] includes);

        /// <summary>
        /// Sets the status with the given code on the document. An unknown document or code fails.
        /// </summary>
        Task SetDocumentStatusAsync(Guid documentId, string statusCode);
    }
}
