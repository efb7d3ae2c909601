// Stand-in for the production API server, which can't be had here: it implements the client's
// service interfaces over in-memory lists that the caller fills. Objects are linked directly,
// so the includes that the real server takes are not needed and are ignored.
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stubs.Api
{
    public class InMemoryApi : IDocumentService, IDocumentStatusService, IDocumentTypeService, IEggGraderService,
        IEggProductionSystemService, IInventoryService, ILocationService, ILotService, IProductionRunService,
        IProductionStateService, ISeriesService, ITerminalService, ITradeLotService
    {
        public List<Terminal> Terminals { get; } = new List<Terminal>();
        public List<Series> Series { get; } = new List<Series>();
        public List<Location> Locations { get; } = new List<Location>();
        public List<EggProductionSystem> EggProductionSystems { get; } = new List<EggProductionSystem>();
        public List<Document> Documents { get; } = new List<Document>();
        public List<DocumentStatus> DocumentStatuses { get; } = new List<DocumentStatus>();
        public List<ProductionRun> ProductionRuns { get; } = new List<ProductionRun>();
        public List<StockLevel> StockLevels { get; } = new List<StockLevel>();

        private static Task<T?> FindById<T>(IEnumerable<T> entities, Guid id) where T : Entity
        {
            return Task.FromResult(entities.FirstOrDefault(e => e.Id == id));
        }

        Task<Terminal?> ITerminalService.FindByIdAsync(Guid id, params string[] includes) => FindById(Terminals, id);

        Task<Series?> ISeriesService.FindByIdAsync(Guid id) => FindById(Series, id);

        Task<Location?> ILocationService.FindByIdAsync(Guid id) => FindById(Locations, id);

        public Task<IEnumerable<EggProductionSystem>> GetAllAsync()
        {
            return Task.FromResult<IEnumerable<EggProductionSystem>>(EggProductionSystems.ToList());
        }

        public Task<IEnumerable<Document>> GetAllOfTypeAndDate(Guid documentTypeId, DateTime date, params string[] includes)
        {
            return Task.FromResult<IEnumerable<Document>>(
                Documents.Where(d => d.DocumentTypeId == documentTypeId && d.Date.Date == date.Date).ToList());
        }

        public Task SetDocumentStatusAsync(Guid documentId, string statusCode)
        {
            var document = Documents.FirstOrDefault(d => d.Id == documentId)
                ?? throw new KeyNotFoundException($"Documento {documentId} não encontrado");
            document.DocumentStatus = DocumentStatuses.FirstOrDefault(s => s.Code == statusCode)
                ?? throw new KeyNotFoundException($"Estado {statusCode} não encontrado");
            return Task.CompletedTask;
        }

        public Task<ProductionRun> IncrementProductionRunProductQuantityByEggGraderIdAsync(Guid eggGraderId, string gtin)
        {
            var productionRun = ProductionRuns.FirstOrDefault(r => r.EggGraderId == eggGraderId && r.GTIN == gtin)
                ?? throw new KeyNotFoundException($"Produção da classificadora {eggGraderId} com GTIN {gtin} não encontrada");
            productionRun.Quantity++;
            return Task.FromResult(productionRun);
        }

        public Task<IEnumerable<StockLevel>> GetStockLevelsAsync(InventoryFilter filter)
        {
            return Task.FromResult<IEnumerable<StockLevel>>(
                StockLevels.Where(s => filter.ProductId == null || s.Product.Id == filter.ProductId).ToList());
        }
    }
}
