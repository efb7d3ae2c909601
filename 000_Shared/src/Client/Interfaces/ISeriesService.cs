/*
 * Contract for looking up one series by id; the result may be null.
 */
using Shared.Data.Entities;
using System;
using System.Threading.Tasks;

namespace Shared.Client.Interfaces
{
    public interface ISeriesService
    {
        Task<Series?> FindByIdAsync(Guid id);
    }
}
