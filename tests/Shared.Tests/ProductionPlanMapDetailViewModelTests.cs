/*
 * Checks that the detail view model for one product sums that product's stock per packaging and
 * lot, leaves out other products' stock, and raises RequestClose when its close command runs. The
 * inventory service, event store and dialog manager are put into the global service locator before
 * the view model is created, so they are already registered when it is built.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.Interfaces;
using Shared.Client.Wpf.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Models;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Stubs.Api;

namespace Shared.Tests;

public class ProductionPlanMapDetailViewModelTests
{
    [Fact]
    public void Detail_SumsTheProductsStockByPackagingAndLot_AndCloseRaisesRequestClose()
    {
        var api = new InMemoryApi();
        var product = new Product { Id = Guid.NewGuid() };
        var dozen = new ProductPackaging();
        var lotA = new Lot();
        var lotB = new Lot();
        // lotA holds 30 and 12 of the product, so it should total 42, and lotB should total 5. The
        // 100 belongs to another product and must not be counted.
        api.StockLevels.AddRange([
            new StockLevel { Product = product, ProductPackaging = dozen, Lot = lotA, Quantity = 30 },
            new StockLevel { Product = product, ProductPackaging = dozen, Lot = lotB, Quantity = 5 },
            new StockLevel { Product = product, ProductPackaging = dozen, Lot = lotA, Quantity = 12 },
            new StockLevel { Product = new Product { Id = Guid.NewGuid() }, ProductPackaging = dozen, Lot = lotA, Quantity = 100 }]);
        var services = new ServiceCollection();
        services.AddSingleton<IInventoryService>(api);
        services.AddSingleton<IEntityEventStore, EntityEventStore>();
        services.AddSingleton<IMessageDialogManager, TestClientApp>();
        ServiceLocator.SetServiceProvider(services.BuildServiceProvider());

        var viewModel = new ProductionPlanMapDetailViewModel(product);
        var closed = false;
        viewModel.RequestClose += () => closed = true;
        viewModel.CloseCommand.Execute(null);

        // Expects exactly two rows, lotA's before lotB's, compared as lot and quantity pairs.
        Assert.Equal([(lotA, 42m), (lotB, 5m)], viewModel.Items.Select(i => (i.Lot, i.Quantity)));
        Assert.True(closed);
    }
}
