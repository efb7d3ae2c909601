/*
 * A service class with no members; the container registers it as a singleton.
 */
namespace Shared.Client.Services
{
    public class ApiDocumentPrintingService
    {
    }
}
