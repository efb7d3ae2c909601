/*
 * A document status; SetDocumentStatusAsync picks one by Code, not by id.
 */
namespace Shared.Data.Entities
{
    public class DocumentStatus : Entity
    {
        public string Code { get; set; } = string.Empty;
    }
}
