/*
 * Contract for looking up one terminal by id with a list of includes; the result may be null.
 */
using Shared.Data.Entities;
using System;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface ITerminalService
    {
        Task<Terminal?> FindByIdAsync(Guid id, params string[] includes);
    }
}
