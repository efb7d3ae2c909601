/*
 * Lists production orders for a chosen date and egg production system, and lets the user confirm
 * finished orders or add production to in-progress ones. InitializeAsync first loads the session
 * terminal with its grader, series and building, and then fetches orders and production systems in
 * parallel. Order reloads run on the UI thread. They are triggered by date and system changes
 * after initialization, by a confirmation, and by every ProductionRun update event raised through
 * the event store, including the one IncrementProduction raises. A refresh counter lets only the
 * latest reload write the order list, and the commands re-check whether they can run each time the
 * selected order changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Mvvm.Mapper;
using Shared.Client.Services;
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Shared.Client.Wpf.ViewModels
{
    public partial class ProductionConfirmationViewModel : ViewModelBase
    {
        private readonly IDocumentService _documentService;
        private readonly IDocumentStatusService _documentStatusService;
        private readonly IDocumentTypeService _documentTypeService;
        private readonly ApiDocumentPrintingService _documentPrintingService;
        private readonly IEggGraderService _eggGraderService;
        private readonly IEggProductionSystemService _eggProductionSystemService;
        private readonly IInventoryService _inventoryService;
        private readonly ILogger<ProductionConfirmationViewModel> _logger;
        private readonly ILotService _lotService;
        private readonly ILocationService _locationService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly IProductionRunService _productionRunService;
        private readonly IProductionStateService _productionStateService;
        private readonly ISeriesService _seriesService;
        private readonly ITerminalService _terminalService;
        private readonly ITradeLotService _tradeLotService;
        private readonly IUIThreadHelper _uiThreadHelper;

        private readonly SessionManager _sessionManager;
        private readonly IEntityEventStore _entityEventStore;
        

        private Terminal? _terminal;
        private Location? _terminalBuilding;
        private Series? _terminalSeries;
        private EggGrader? _eggGrader;
        private EggGraderModel? _eggGraderModel;
        /// <summary>
        /// Incremented at the start of each order reload. Each reload compares its own captured
        /// value after the fetch, so an earlier, slower fetch cannot overwrite the list built by a
        /// later one.
        /// </summary>
        private int _productionOrdersRefreshCount;
        
        [ObservableProperty]
        protected EggProductionSystem? selectedEggProductionSystem = null;
        
        /// <summary>
        /// Every change of the selected order re-evaluates CanExecute for the four commands, since
        /// all of them depend on whether an order is selected and on its status.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(ShowProductionStatsCommand))]
        [NotifyCanExecuteChangedFor(nameof(PrintPackagingLabelCommand))]
        [NotifyCanExecuteChangedFor(nameof(ConfirmProductionCommand))]
        [NotifyCanExecuteChangedFor(nameof(IncrementProductionCommand))]
        protected DocumentModel? selectedProductionOrder = null;

        /// <summary>
        /// Starts at today's date with a midnight time part; changing it after initialization
        /// reloads the orders for that day.
        /// </summary>
        [ObservableProperty]
        protected DateTime productionDate = DateTime.Today;

        [ObservableProperty]
        protected ObservableCollection<EggProductionSystem> eggProductionSystems = new ObservableCollection<EggProductionSystem>();

        [ObservableProperty]
        protected ObservableCollection<DocumentModel> productionOrders = new ObservableCollection<DocumentModel>();

        public ProductionConfirmationViewModel(
        IDocumentService documentService,
        IDocumentStatusService documentStatusService,
        IDocumentTypeService documentTypeService,
        ApiDocumentPrintingService documentPrintingService,
        IEggGraderService eggGraderService,
        IEggProductionSystemService eggProductionSystemService,
        IInventoryService inventoryService,
        ILogger<ProductionConfirmationViewModel> logger,
        ILotService lotService,
        ILocationService locationService,
        IMessageDialogManager messageDialogManager,
        IProductionRunService productionRunService,
        IProductionStateService productionStateService,
        ISeriesService seriesService,
        ITerminalService terminalService,
        ITradeLotService tradeLotService,
        IEntityEventStore entityEventStore,
        SessionManager sessionManager,
        IUIThreadHelper uiThreadHelper
        )
        {
            _documentService = documentService;
            _documentStatusService = documentStatusService;
            _documentTypeService = documentTypeService;
            _documentPrintingService = documentPrintingService;
            _eggGraderService = eggGraderService;
            _eggProductionSystemService = eggProductionSystemService;
            _inventoryService = inventoryService;
            _logger = logger;
            _lotService = lotService;
            _locationService = locationService;
            _messageDialogManager = messageDialogManager;
            _productionRunService = productionRunService;
            _productionStateService = productionStateService;
            _seriesService = seriesService;
            _terminalService = terminalService;
            _tradeLotService = tradeLotService;
       
            _entityEventStore = entityEventStore;
            _sessionManager = sessionManager;
            _uiThreadHelper  = uiThreadHelper;

            // Registrar handler para EntityUpdatedEvent<ProductionRun>
            _entityEventStore.RegisterHandler<EntityUpdatedEvent<ProductionRun>>(async evt => {
                // The reload is awaited here, so that a failure is logged and shown.
                try
                {
                    await RefreshProductionOrdersAsync();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Erro ao atualizar ordens de produção");
                    _messageDialogManager.Show($"Erro: {ex.Message}", "Erro Interno", MessageDialogButton.OK, MessageDialogIcon.Error);
                }
            });
        }

        /// <summary>
        /// Any failure in the terminal lookup or in data loading ends here: it is logged and shown
        /// in a dialog instead of being thrown to the caller.
        /// </summary>
        protected async override Task InitializeAsync()
        {
            try
            {
                await LoadDataAsync();
                
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao inicializar ProductionConfirmationViewModel");
                _messageDialogManager.Show($"Erro ao inicializar: {ex.Message}", "Erro Interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        }

        private async Task LoadDataAsync()
        {
            // If the terminal step throws, RefreshData never runs, so a session without a usable
            // terminal shows no orders.
            await RefreshTerminal();
            await RefreshData();
        }

        protected async Task RefreshTerminal()
        {
            // The terminal id comes from the session; without it nothing else in this view model
            // can be resolved.
            if (_sessionManager.TerminalId == null)
                throw new InvalidOperationException("Sessão sem terminal");

            // Navigation properties loaded with the terminal; the dotted entry also loads the
            // grader's own location.
            var requiredProperties = new[] 
            { 
                nameof(Terminal.Series), 
                nameof(Terminal.Location),
                nameof(Terminal.ComponentLocation), 
                nameof(Terminal.FinishedProductLocation), 
                nameof(Terminal.EggGrader),
                $"{nameof(Terminal.EggGrader)}.{nameof(EggGrader.Location)}"
            };

            _terminal = await _terminalService.FindByIdAsync(_sessionManager.TerminalId.Value, requiredProperties);
            
            if (_terminal is null)
                throw new Exception("Terminal não encontrado");

            // A terminal without a grader stops initialization here; the wrapping model is built
            // once and kept next to the entity.
            _eggGrader = _terminal.EggGrader 
                ?? throw new Exception("Terminal sem classificadora definida");
            _eggGraderModel = new EggGraderModel(_eggGrader);

            // SeriesId and LocationId are read with .Value, so a terminal missing either of them
            // throws here and the error reaches InitializeAsync's catch.
            _terminalSeries = await _seriesService.FindByIdAsync(_terminal.SeriesId!.Value);
            _terminalBuilding = await _locationService.FindByIdAsync(_terminal.LocationId!.Value);
            
            // Goes up only one level. A location whose parent is a hall ends as that hall, while a
            // deeper chain stops at the direct parent.
            if (_terminalBuilding.ParentId != null)
                _terminalBuilding = await _locationService.FindByIdAsync(_terminalBuilding.ParentId.Value);
        }               

        protected async Task RefreshData()
        {
            // Both loads start at once and each marshals its own work onto the UI thread; WhenAll
            // faults if either of them fails.
            await Task.WhenAll(
                RefreshProductionOrdersAsync(),
                RefreshEggProductionSystems()
            );

        }

        protected async Task RefreshProductionOrdersAsync()
        {
            // The whole reload, including the awaited fetch, runs inside the UI-thread callback,
            // so all collection and selection changes happen on that thread.
            await _uiThreadHelper.RunOnUIThreadAsync(async () => {
                // Example: reload A takes count 1, and reload B starts during A's fetch and takes
                // 2. When A resumes, 1 differs from 2, so A returns and only B fills the list.
                var refreshCount = ++_productionOrdersRefreshCount;
                // Orders of the OP document type for the chosen date, loaded with the related
                // entities that the filters below and DocumentModel read.
                IEnumerable<Document> productionOrders = await _documentService.GetAllOfTypeAndDate(DocumentType.OPId, ProductionDate, 
                    nameof(Document.BOM),
                    nameof(Document.DocumentStatus),
                    nameof(Document.Product),
                    nameof(Document.ProductPackaging),
                    nameof(Document.ProductionLot),
                    $"{nameof(Document.ProductionLot)}.{nameof(ProductionLot.TradeLot)}"
                    );
                // A newer refresh started during the fetch, so this older result is dropped.
                if (refreshCount != _productionOrdersRefreshCount)
                    return;
                // Orders with no status are dropped as well as confirmed ones, which is how a
                // just-confirmed order leaves the list.
                productionOrders = productionOrders.Where(po => po.DocumentStatus != null && po.DocumentStatus.Code != "confirmed");

                if (SelectedEggProductionSystem != null && SelectedEggProductionSystem.Id != null)
                    productionOrders = productionOrders.Where(po => po.Product.EggProductionSystemId == SelectedEggProductionSystem.Id);
                
                // Highest order number first.
                productionOrders = productionOrders.OrderByDescending(po => po.Number);
                // The selection is remembered by Id because the list is rebuilt with new
                // DocumentModel instances. If that order is no longer listed, for example after
                // confirmation, the selection becomes null and the commands turn off.
                var selectedProductionOrderId = SelectedProductionOrder?.Id;
                ProductionOrders.Clear();
                foreach(var productionOrder in productionOrders)
                    ProductionOrders.Add(new DocumentModel(productionOrder));
                SelectedProductionOrder = selectedProductionOrderId == null ? null : ProductionOrders.FirstOrDefault(po => po.Id == selectedProductionOrderId);
            });
        }

        protected async Task RefreshEggProductionSystems()
        {     
            await _uiThreadHelper.RunOnUIThreadAsync(async () => {
                var eggProductionSystems = await _eggProductionSystemService.GetAllAsync();
                EggProductionSystems.Clear();
                // A placeholder with no Id is always first and serves as the all-systems choice
                // for the order filter above.
                EggProductionSystems.Add(new EggProductionSystem() {
                    Name = "Todos"
                });
                foreach(var eggProductionSystem in eggProductionSystems)
                    EggProductionSystems.Add(eggProductionSystem);
            });
        }
                
        /// <summary>
        /// Changes made before initialization are ignored; afterwards the reload is started without
        /// waiting for it to finish.
        /// </summary>
        partial void OnProductionDateChanged(DateTime oldValue, DateTime newValue)
        {
            if (!IsInitialized)
                return;

            RefreshProductionOrdersAsync();
        }

        /// <summary>
        /// Runs only when the property is given a new collection instance, not when items are
        /// cleared or added, as RefreshEggProductionSystems does.
        /// </summary>
        partial void OnEggProductionSystemsChanged(ObservableCollection<EggProductionSystem> oldValue, ObservableCollection<EggProductionSystem> newValue)
        {
            if (!IsInitialized)
                return;

            RefreshProductionOrdersAsync();
        }

        partial void OnSelectedEggProductionSystemChanged(EggProductionSystem? oldValue, EggProductionSystem? newValue)
        {
            if (!IsInitialized)
                return;

            RefreshProductionOrdersAsync();
        }

        /// <summary>
        /// Confirms only an order whose status code is "finished". The body repeats the CanExecute
        /// checks because the selection can change between the check and the call.
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanConfirmProduction))]
        private async Task ConfirmProduction()
        {
            if (SelectedProductionOrder is null)
                return;

            if (SelectedProductionOrder.DocumentStatus.Code != "finished")
                return;

            try
            {
                // After the status change, the reload no longer lists this order, and the
                // selection is cleared.
                await _documentService.SetDocumentStatusAsync(SelectedProductionOrder.Id!.Value, "confirmed");
                await RefreshProductionOrdersAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao confirmar produção");
                _messageDialogManager.Show($"Erro: {ex.Message}", "Erro Interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        }

        /// <summary>
        /// Enabled only for a selected order whose status code is "finished".
        /// </summary>
        private bool CanConfirmProduction()
        {
            if (SelectedProductionOrder is null)
                return false;

            if (SelectedProductionOrder.DocumentStatus.Code != "finished")
                return false;

            return true;
        }
     
        /// <summary>
        /// Adds production only to a selected order whose status code is "in_progress".
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanIncrementProduction))]
        private async Task IncrementProduction()
        {
            try
            {

                if (SelectedProductionOrder is null)
                    return;

                if (SelectedProductionOrder.DocumentStatus.Code != "in_progress")
                    return;
                
                // Increments the run quantity for the order's grader and its packaging's GTIN. An
                // order with no EggGraderId throws at .Value, and the catch below reports it.
                var productionRun = await _productionRunService.IncrementProductionRunProductQuantityByEggGraderIdAsync(SelectedProductionOrder.EggGraderId.Value, SelectedProductionOrder.ProductPackaging.GTIN);
                // The handler registered in the constructor receives this event and reloads the
                // order list.
                await _entityEventStore.Raise(new EntityUpdatedEvent<ProductionRun>(productionRun));
                
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Erro ao incrementar produção");
                _messageDialogManager.Show($"Erro: {ex.Message}", "Erro Interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        }

        /// <summary>
        /// Enabled only for a selected order whose status code is "in_progress".
        /// </summary>
        private bool CanIncrementProduction()
        {
            if (SelectedProductionOrder is null)
                return false;

            if (SelectedProductionOrder.DocumentStatus.Code != "in_progress")
                return false;

            return true;  
        }
        
        [RelayCommand(CanExecute = nameof(CanShowProductionStats))]
        private void ShowProductionStats()
        {
        }

        /// <summary>
        /// Enabled whenever any order is selected, whatever its status.
        /// </summary>
        private bool CanShowProductionStats()
        {
            if (SelectedProductionOrder is null)
                return false;

            return true;
        }

        [RelayCommand(CanExecute = nameof(CanPrintPackagingLabel))]
        private async Task PrintPackagingLabel()
        {
            if (!CanPrintPackagingLabel())
                return;

            if (SelectedProductionOrder is null)
                return;

            await Task.CompletedTask;
        }

        /// <summary>
        /// Enabled whenever any order is selected, whatever its status.
        /// </summary>
        private bool CanPrintPackagingLabel()
        {
            if (SelectedProductionOrder is null)
                return false;

            return true;
        }
        
    
    }
}
