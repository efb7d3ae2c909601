/*
 * Contract for looking up one location by id; the result may be null.
 */
using Shared.Data.Entities;
using System;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface ILocationService
    {
        Task<Location?> FindByIdAsync(Guid id);
    }
}
