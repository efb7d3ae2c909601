/*
 * Drives the production confirmation view model from a console, with no window: it fills an
 * in-memory API, registers it together with console versions of the client's services, then runs
 * the view model's start, filters and commands and prints each result, ending with a stock detail
 * view model.
 */
using ConsoleExample;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Mvvm.Mapper;
using Shared.Client.Services;
using Shared.Client.Wpf.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Models;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Stubs.Api;

// The data the production API server would hold: one terminal, two egg production systems,
// today's orders in each status and a few stock rows.
var api = new InMemoryApi();
var building = new Location { Id = Guid.NewGuid() };
var hall = new Location { Id = Guid.NewGuid(), ParentId = building.Id };
var grader = new EggGrader { Id = Guid.NewGuid(), Location = hall };
var series = new Series { Id = Guid.NewGuid() };
// The view model's start needs the session's terminal to be known and to carry an EggGrader;
// otherwise it shows a start error.
var terminal = new Terminal { Id = Guid.NewGuid(), SeriesId = series.Id, LocationId = hall.Id, EggGrader = grader };
api.Locations.AddRange([building, hall]);
api.Series.Add(series);
api.Terminals.Add(terminal);

var barn = new EggProductionSystem { Id = Guid.NewGuid(), Name = "Solo" };
var freeRange = new EggProductionSystem { Id = Guid.NewGuid(), Name = "Ar livre" };
api.EggProductionSystems.AddRange([barn, freeRange]);
var barnEggs = new Product { Id = Guid.NewGuid(), EggProductionSystemId = barn.Id };
var freeRangeEggs = new Product { Id = Guid.NewGuid(), EggProductionSystemId = freeRange.Id };
var dozen = new ProductPackaging { Id = Guid.NewGuid(), GTIN = "5601234000012" };
var halfDozen = new ProductPackaging { Id = Guid.NewGuid(), GTIN = "5601234000029" };

// One DocumentStatus per code, looked up by code both when building orders and when a status is
// set.
var statuses = new[] { "in_progress", "finished", "confirmed" }.ToDictionary(c => c, c => new DocumentStatus { Id = Guid.NewGuid(), Code = c });
api.DocumentStatuses.AddRange(statuses.Values);
// Every order is a production order of today for the same grader, so all four answer the
// type-and-date query.
Document Order(int number, string status, Product product, ProductPackaging packaging) => new Document
{
    Id = Guid.NewGuid(), Number = number, DocumentTypeId = DocumentType.OPId, Date = DateTime.Today,
    DocumentStatus = statuses[status], EggGraderId = grader.Id, Product = product, ProductPackaging = packaging
};
// Order 1 is already confirmed and stays out of the list, which therefore shows OP 4, 3 and 2.
api.Documents.AddRange([
    Order(1, "confirmed", barnEggs, dozen),
    Order(2, "finished", barnEggs, dozen),
    Order(3, "in_progress", barnEggs, dozen),
    Order(4, "in_progress", freeRangeEggs, halfDozen)]);
// The only run is for the dozen GTIN on this grader: order 3's increment takes it from 120 to 121,
// while order 4's half-dozen GTIN has none.
var run = new ProductionRun { Id = Guid.NewGuid(), EggGraderId = grader.Id, GTIN = dozen.GTIN, Quantity = 120 };
api.ProductionRuns.Add(run);

var lotA = new Lot { Id = Guid.NewGuid() };
var lotB = new Lot { Id = Guid.NewGuid() };
// The first two rows share product, packaging and lot, with 30 and 12; all three are barn eggs, so
// a stock filter on that product matches each of them.
api.StockLevels.AddRange([
    new StockLevel { Product = barnEggs, ProductPackaging = dozen, Lot = lotA, Quantity = 30 },
    new StockLevel { Product = barnEggs, ProductPackaging = dozen, Lot = lotA, Quantity = 12 },
    new StockLevel { Product = barnEggs, ProductPackaging = halfDozen, Lot = lotB, Quantity = 8 }]);

// What the client app registers and hands to the view models.
var services = new ServiceCollection();
// The one InMemoryApi object answers every interface it implements, so all services share the same
// lists.
foreach (var serviceInterface in typeof(InMemoryApi).GetInterfaces())
    services.AddSingleton(serviceInterface, api);
// The open generic maps any ILogger<T> to a NullLogger<T>, so log output is dropped.
services.AddSingleton(typeof(ILogger<>), typeof(NullLogger<>));
services.AddSingleton<IEntityEventStore, EntityEventStore>();
services.AddSingleton<IMessageDialogManager, ConsoleMessageDialogManager>();
services.AddSingleton<IUIThreadHelper, ConsoleUIThreadHelper>();
// The session is registered already pointing at the terminal, as the client app would set it.
services.AddSingleton(new SessionManager { TerminalId = terminal.Id });
services.AddSingleton<ApiDocumentPrintingService>();
// Transient: every resolve builds a new view model.
services.AddTransient<ProductionConfirmationViewModel>();
// Must run before any GetRequiredService call, since until then the locator holds no provider.
ServiceLocator.SetServiceProvider(services.BuildServiceProvider());

var viewModel = ServiceLocator.GetRequiredService<ProductionConfirmationViewModel>();
void PrintOrders(string step)
{
    Console.WriteLine(step);
    // DocumentModel carries no number, so the number is found in the API's list by id.
    foreach (var order in viewModel.ProductionOrders)
        Console.WriteLine($"  OP {api.Documents.Single(d => d.Id == order.Id).Number}: {order.DocumentStatus.Code}, GTIN {order.ProductPackaging.GTIN}");
}
DocumentModel OrderNumber(int number) => viewModel.ProductionOrders.Single(o => api.Documents.Single(d => d.Id == o.Id).Number == number);

// Filter changes reload the list only once this start has finished and IsInitialized is set.
await viewModel.InitializeCommand.ExecuteAsync(null);
Console.WriteLine("Sistemas de produção: " + string.Join(", ", viewModel.EggProductionSystems.Select(s => s.Name)));
PrintOrders("Ordens de produção de hoje:");

// Only order 4 is free range, so it alone remains.
viewModel.SelectedEggProductionSystem = freeRange;
PrintOrders("Só \"Ar livre\":");
viewModel.SelectedEggProductionSystem = viewModel.EggProductionSystems[0];
PrintOrders("\"Todos\" de novo:");

viewModel.SelectedProductionOrder = OrderNumber(2);
// Order 2 is finished, which the confirm command accepts; it becomes confirmed, leaves the list
// and the selection is cleared.
await viewModel.ConfirmProductionCommand.ExecuteAsync(null);
PrintOrders("Depois de confirmar a OP 2:");

viewModel.SelectedProductionOrder = OrderNumber(3);
// Order 3 is in progress with a matching run, so the run goes from 120 to 121.
await viewModel.IncrementProductionCommand.ExecuteAsync(null);
Console.WriteLine($"Embalagens da classificadora com GTIN {run.GTIN} depois de incrementar a OP 3: {run.Quantity}");
viewModel.SelectedProductionOrder = OrderNumber(4);
Console.WriteLine("Incrementar a OP 4, sem produção para o GTIN dela:");
// No run matches the half-dozen GTIN, so the in-memory API throws KeyNotFoundException.
await viewModel.IncrementProductionCommand.ExecuteAsync(null);

var detail = new ProductionPlanMapDetailViewModel(barnEggs);
Console.WriteLine("Stock do produto por embalagem e lote:");
foreach (var item in detail.Items)
    Console.WriteLine($"  GTIN {item.ProductPackaging.GTIN}, lote {item.Lot.Id}: {item.Quantity}");
// The handler is attached before CloseCommand runs so that the close is printed.
detail.RequestClose += () => Console.WriteLine("Detalhe fechado");
detail.CloseCommand.Execute(null);
