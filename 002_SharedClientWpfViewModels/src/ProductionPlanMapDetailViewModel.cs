/*
 * Shows the stock of one product, grouped by product, packaging and lot with their quantities
 * summed, in a view that closes through RequestClose. The constructor resolves its services from
 * the ServiceLocator and starts loading without waiting. Items therefore starts empty and fills in
 * once the stock arrives, and a failed load is shown in a dialog. Close only raises RequestClose,
 * and the owning view decides what to do.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Managers;
using Shared.Client.Mvvm.Mapper;
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Data.Models;
using Shared.DI.Infrastructure;
using Shared.Events.Interfaces;
using Shared.Events;
using Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Shared.Client.Wpf.ViewModels
{
    public partial class ProductionPlanMapDetailViewModel : ObservableObject
    {
        /// <summary>
        /// Get-only and refilled in place, so bindings to this collection see each rebuild.
        /// </summary>
        public ObservableCollection<ProductionPlanDetailItem> Items { get; } = new ObservableCollection<ProductionPlanDetailItem>();

        private readonly IEntityEventStore _entityEventStore;
        private readonly IInventoryService _inventoryService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly Guid _productId;

        public event Action? RequestClose;
  
        public ProductionPlanMapDetailViewModel(Product product)
        {
            _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
            _inventoryService = ServiceLocator.GetRequiredService<IInventoryService>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            // The product must have an Id; only that Id is kept, and it serves as the stock
            // filter.
            _productId = product.Id!.Value;

            // Not awaited: the constructor returns before stock loads, and Items fills in later.
            // LoadDataAsync shows its own errors.
            LoadDataAsync();
        }

        private async Task LoadDataAsync()
        {
            try
            {
                await RefreshDataAsync();
                await RefreshItemsAsync();
            }
            catch (Exception ex)
            {
                _messageDialogManager.Show($"Erro ao carregar stock: {ex.Message}", "Erro Interno", MessageDialogButton.OK, MessageDialogIcon.Error);
            }
        }

        private async Task RefreshDataAsync()
        {
            await Task.WhenAll(
                Task.CompletedTask
            );
        }

        private async Task<List<ProductionPlanDetailItem>> GetItems()
        {
            var filter = new InventoryFilter { ProductId = _productId };
            var stock = await _inventoryService.GetStockLevelsAsync(filter);

            // Rows with equal product, packaging and lot are merged. For example, rows of 10 and 5
            // for one lot become one item of 15. The tuple key compares its three parts with their
            // own Equals, so rows merge only when those objects count as equal.
            return stock.GroupBy(s => Tuple.Create(s.Product, s.ProductPackaging, s.Lot))
                .Select(g => new ProductionPlanDetailItem
                {
                    Product = g.Key.Item1,
                    ProductPackaging = g.Key.Item2,
                    Lot = g.Key.Item3,
                    Quantity = g.Sum(x => x.Quantity)
                })
                .ToList();
        }

        private async Task RefreshItemsAsync()
        {
            var items = await GetItems();
            // Cleared only after the fetch succeeds, so a failed fetch leaves the previous items
            // shown.
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
        }

        [RelayCommand]
        public void Close()
        {
            RequestClose?.Invoke();
        }

        /// <summary>
        /// One row per product, packaging and lot combination, with its summed quantity.
        /// </summary>
        public class ProductionPlanDetailItem
        {
            public required Product Product { get; init; }
            public required ProductPackaging ProductPackaging { get; init; }
            public required Lot Lot { get; init; }
            public required decimal Quantity { get; init; }
        }
    }
}
