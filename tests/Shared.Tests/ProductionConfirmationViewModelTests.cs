/*
 * Tests the production confirmation view model against the in-memory API. The fixture has seven
 * orders for one grader: only 2, 3 and 4 are today's production orders with an open status, while
 * 1 is confirmed, 5 has no status, 6 is tomorrow's and 7 has another type. Each view model gets
 * its own container, like the client app's, in which TestClientApp serves as logger, dialog
 * manager and UI thread helper, and the tests read its Errors and Messages.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Shared.Client.Managers;
using Shared.Client.Services;
using Shared.Client.Wpf.ViewModels;
using Shared.Data.Entities;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using Shared.Client.Interfaces;
using Stubs.Api;

namespace Shared.Tests;

public class ProductionConfirmationViewModelTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so these lists and objects never carry over
    /// between tests.
    /// </summary>
    private readonly InMemoryApi _api = new();
    private readonly TestClientApp _app = new();
    private readonly SessionManager _session = new();
    private readonly EggGrader _grader = new() { Id = Guid.NewGuid() };
    private readonly Terminal _terminal;
    private readonly EggProductionSystem _barn = new() { Id = Guid.NewGuid(), Name = "Solo" };
    private readonly EggProductionSystem _freeRange = new() { Id = Guid.NewGuid(), Name = "Ar livre" };
    private readonly ProductionRun _run;

    public ProductionConfirmationViewModelTests()
    {
        var building = new Location { Id = Guid.NewGuid() };
        var hall = new Location { Id = Guid.NewGuid(), ParentId = building.Id };
        var series = new Series { Id = Guid.NewGuid() };
        // Every order names this terminal's grader; one case clears the grader to make the start
        // fail.
        _terminal = new Terminal { Id = Guid.NewGuid(), SeriesId = series.Id, LocationId = hall.Id, EggGrader = _grader };
        _api.Locations.AddRange([building, hall]);
        _api.Series.Add(series);
        _api.Terminals.Add(_terminal);
        _api.EggProductionSystems.AddRange([_barn, _freeRange]);
        // Statuses must exist before AddOrder runs, since it looks them up by code.
        _api.DocumentStatuses.AddRange(new[] { "in_progress", "finished", "confirmed" }.Select(c => new DocumentStatus { Id = Guid.NewGuid(), Code = c }));
        AddOrder(1, "confirmed", _barn);
        AddOrder(2, "finished", _barn);
        AddOrder(3, "in_progress", _barn);
        AddOrder(4, "in_progress", _freeRange);
        // No status has a null code, so FirstOrDefault gives order 5 no status at all and the list
        // leaves it out.
        AddOrder(5, null, _barn);
        // Tomorrow's order shows only after ProductionDate moves a day ahead.
        AddOrder(6, "in_progress", _barn).Date = DateTime.Today.AddDays(1);
        // A different document type, so the type-and-date query never returns order 7.
        AddOrder(7, "in_progress", _barn).DocumentTypeId = Guid.NewGuid();
        // The only run, matching order 3's GTIN and starting at 10.
        _run = new ProductionRun { EggGraderId = _grader.Id, GTIN = "GTIN-3", Quantity = 10 };
        _api.ProductionRuns.Add(_run);
        _session.TerminalId = _terminal.Id;
    }

    /// <summary>
    /// Each order gets its own product and a packaging whose GTIN is GTIN- plus its number, which
    /// is how the tests tell orders apart.
    /// </summary>
    private Document AddOrder(int number, string? status, EggProductionSystem system)
    {
        var document = new Document
        {
            Id = Guid.NewGuid(), Number = number, DocumentTypeId = DocumentType.OPId, Date = DateTime.Today,
            DocumentStatus = _api.DocumentStatuses.FirstOrDefault(s => s.Code == status), EggGraderId = _grader.Id,
            Product = new Product { EggProductionSystemId = system.Id }, ProductPackaging = new ProductPackaging { GTIN = $"GTIN-{number}" }
        };
        _api.Documents.Add(document);
        return document;
    }

    private ProductionConfirmationViewModel CreateViewModel()
    {
        var services = new ServiceCollection();
        // The one API object answers every interface it implements, so changes the tests make to
        // its lists show through all the services.
        foreach (var serviceInterface in typeof(InMemoryApi).GetInterfaces())
            services.AddSingleton(serviceInterface, _api);
        // Only the view model's own logger type is registered.
        services.AddSingleton<ILogger<ProductionConfirmationViewModel>>(_app);
        services.AddSingleton<IMessageDialogManager>(_app);
        services.AddSingleton<IUIThreadHelper>(_app);
        services.AddSingleton<IEntityEventStore, EntityEventStore>();
        services.AddSingleton(_session);
        services.AddSingleton<ApiDocumentPrintingService>();
        services.AddTransient<ProductionConfirmationViewModel>();
        // Each call builds a new provider, so each view model gets its own EntityEventStore.
        return services.BuildServiceProvider().GetRequiredService<ProductionConfirmationViewModel>();
    }

    private async Task<ProductionConfirmationViewModel> StartViewModel()
    {
        var viewModel = CreateViewModel();
        await viewModel.InitializeCommand.ExecuteAsync(null);
        return viewModel;
    }

    /// <summary>
    /// The listed orders as GTINs, kept in the list's order.
    /// </summary>
    private static string[] Gtins(ProductionConfirmationViewModel viewModel) =>
        viewModel.ProductionOrders.Select(o => o.ProductPackaging.GTIN).ToArray();

    /// <summary>
    /// Single throws when the order is not listed, which fails the test.
    /// </summary>
    private static void Select(ProductionConfirmationViewModel viewModel, int number) =>
        viewModel.SelectedProductionOrder = viewModel.ProductionOrders.Single(o => o.ProductPackaging.GTIN == $"GTIN-{number}");

    [Fact]
    public async Task Start_ListsTheOpenOrdersOfTheDateAndTheSystems()
    {
        var viewModel = await StartViewModel();

        Assert.True(viewModel.IsInitialized);
        // Orders 1, 5, 6 and 7 are left out, and the rest are listed from 4 down to 2.
        Assert.Equal(["GTIN-4", "GTIN-3", "GTIN-2"], Gtins(viewModel));
        Assert.Equal(["Todos", "Solo", "Ar livre"], viewModel.EggProductionSystems.Select(s => s.Name));
        Assert.Empty(_app.Messages);
    }

    [Fact]
    public async Task ChoosingASystemOrDate_ReloadsTheOrders_OnlyOnceStarted()
    {
        var viewModel = CreateViewModel();
        // Before the start has run, choosing a system leaves the list empty.
        viewModel.SelectedEggProductionSystem = _freeRange;
        Assert.Empty(viewModel.ProductionOrders);

        await viewModel.InitializeCommand.ExecuteAsync(null);
        viewModel.SelectedEggProductionSystem = _barn;
        // Barn orders only: 3 and 2.
        Assert.Equal(["GTIN-3", "GTIN-2"], Gtins(viewModel));

        viewModel.SelectedEggProductionSystem = viewModel.EggProductionSystems[0];
        viewModel.ProductionDate = DateTime.Today.AddDays(1);
        // Back on all systems, tomorrow's date gives only order 6.
        Assert.Equal(["GTIN-6"], Gtins(viewModel));
    }

    [Fact]
    public async Task ConfirmProduction_ConfirmsAFinishedOrder_AndNoOther()
    {
        var viewModel = await StartViewModel();
        Select(viewModel, 3);
        // An in-progress order cannot be confirmed.
        Assert.False(viewModel.ConfirmProductionCommand.CanExecute(null));

        Select(viewModel, 2);
        Assert.True(viewModel.ConfirmProductionCommand.CanExecute(null));
        await viewModel.ConfirmProductionCommand.ExecuteAsync(null);

        Assert.Equal("confirmed", _api.Documents.Single(d => d.Number == 2).DocumentStatus!.Code);
        Assert.Equal(["GTIN-4", "GTIN-3"], Gtins(viewModel));
        Assert.Null(viewModel.SelectedProductionOrder);
    }

    [Fact]
    public async Task ConfirmProduction_ThatTheServerRefuses_IsLoggedAndShown()
    {
        // With no confirmed status, SetDocumentStatusAsync throws KeyNotFoundException; the view
        // model logs it, shows a message starting with Erro: and keeps order 2 listed.
        _api.DocumentStatuses.RemoveAll(s => s.Code == "confirmed");
        var viewModel = await StartViewModel();
        Select(viewModel, 2);

        await viewModel.ConfirmProductionCommand.ExecuteAsync(null);

        Assert.IsType<KeyNotFoundException>(Assert.Single(_app.Errors));
        Assert.StartsWith("Erro: ", Assert.Single(_app.Messages));
        Assert.Equal(["GTIN-4", "GTIN-3", "GTIN-2"], Gtins(viewModel));
    }

    [Fact]
    public async Task IncrementProduction_AddsOneToTheRun_AndTheEventReloadsTheList()
    {
        var viewModel = await StartViewModel();
        Select(viewModel, 2);
        // A finished order cannot be incremented.
        Assert.False(viewModel.IncrementProductionCommand.CanExecute(null));

        Select(viewModel, 3);
        // Order 8 is added after the start, so its presence afterwards shows that the increment
        // reloads the list; the selection stays on order 3.
        AddOrder(8, "in_progress", _barn);
        await viewModel.IncrementProductionCommand.ExecuteAsync(null);

        // The run goes from 10 to 11.
        Assert.Equal(11, _run.Quantity);
        Assert.Equal(["GTIN-8", "GTIN-4", "GTIN-3", "GTIN-2"], Gtins(viewModel));
        Assert.Equal("GTIN-3", viewModel.SelectedProductionOrder!.ProductPackaging.GTIN);
    }

    [Fact]
    public async Task IncrementProduction_OfAnOrderWithNoEggGrader_IsLoggedAndShown()
    {
        // With no EggGraderId on the order, the increment fails with InvalidOperationException and
        // the run stays at 10.
        _api.Documents.Single(d => d.Number == 3).EggGraderId = null;
        var viewModel = await StartViewModel();
        Select(viewModel, 3);

        await viewModel.IncrementProductionCommand.ExecuteAsync(null);

        Assert.Equal(10, _run.Quantity);
        Assert.IsType<InvalidOperationException>(Assert.Single(_app.Errors));
        Assert.StartsWith("Erro: ", Assert.Single(_app.Messages));
    }

    [Theory]
    [InlineData("no terminal", "Sessão sem terminal")]
    [InlineData("unknown terminal", "Terminal não encontrado")]
    [InlineData("no egg grader", "Terminal sem classificadora definida")]
    public async Task StartErrors_AreLoggedAndShown_AndTheViewModelStaysUsable(string fault, string message)
    {
        // Each case removes one thing the start needs: a session terminal, a terminal the API
        // knows, or a grader on that terminal.
        if (fault == "no terminal") _session.TerminalId = null;
        if (fault == "unknown terminal") _session.TerminalId = Guid.NewGuid();
        if (fault == "no egg grader") _terminal.EggGrader = null;

        var viewModel = await StartViewModel();

        // A start error is shown once, as Erro ao inicializar: followed by its reason, and logged
        // once.
        Assert.Equal($"Erro ao inicializar: {message}", Assert.Single(_app.Messages));
        Assert.NotNull(Assert.Single(_app.Errors));
        // Even after a failed start the view model counts as initialized, and filtering still
        // reloads the orders.
        Assert.True(viewModel.IsInitialized);
        viewModel.SelectedEggProductionSystem = _freeRange;
        Assert.Equal(["GTIN-4"], Gtins(viewModel));
    }

    [Fact]
    public async Task StatsAndLabel_CanExecuteOnlyWithASelectedOrder()
    {
        var viewModel = await StartViewModel();
        // With no selected order, neither the stats nor the label command can run.
        Assert.False(viewModel.ShowProductionStatsCommand.CanExecute(null));
        Assert.False(viewModel.PrintPackagingLabelCommand.CanExecute(null));

        Select(viewModel, 4);

        Assert.True(viewModel.ShowProductionStatsCommand.CanExecute(null));
        Assert.True(viewModel.PrintPackagingLabelCommand.CanExecute(null));
    }
}
