// The modular-device configurator's article summary area (missing from the tree; written from MasterConfiguratorViewModel
// and SummaryItemViewModel): the device's racks and articles as the program's slot list orders them, one item each.
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator
{
    /// <summary>
    /// Keeps a tree of SummaryItemViewModel objects that follows the nesting of the slot list, and
    /// rebuilds it completely on each refresh.
    /// </summary>
    public class ArticleSummaryViewModel : DetailsViewModelBase
    {
        private ConfiguratorCore _core;

        public ArticleSummaryViewModel(ConfiguratorCore core, IDialogService dialogService) : base("MDC.ArticleSummary")
        {
            _core = core;
            // The constructor fills the items at once, so the area shows content before any
            // outside call to Refresh.
            RegistEvents();
            Refresh();
        }

        public ObservableCollection<SummaryItemViewModel> SummaryItems { get; } = new ObservableCollection<SummaryItemViewModel>();

        public override void Refresh()
        {
            base.Refresh();
            // The old items are disposed and removed before the null check, so with no current
            // device the list ends empty instead of still showing the previous device.
            DisposeItems();
            if (_core?.CurrentDevice == null)
            {
                return;
            }

            // A new factory is made on every refresh, and only the current device is passed, as a
            // one-element array.
            var slotListFactory = new SlotListFactory(ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
            foreach (var summary in slotListFactory.GetSlotList(new[] { _core.CurrentDevice }, ServiceHelper.SolutionGraph, ServiceHelper.ProductService))
            {
                SummaryItems.Add(CreateItem(summary));
            }
        }

        private SummaryItemViewModel CreateItem(SlotSummary summary)
        {
            var item = new SummaryItemViewModel(_core, summary);
            // Null children count as none; recursion builds the item tree depth first, so a rack
            // summary with two module children gives one top item holding two child items.
            foreach (var child in summary.Children ?? Enumerable.Empty<SlotSummary>())
            {
                item.SummaryItems.Add(CreateItem(child));
            }

            return item;
        }

        private void DisposeItems()
        {
            foreach (var item in SummaryItems)
            {
                item.Dispose();
            }

            SummaryItems.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            DisposeItems();
            // With _core null, a later Refresh only clears the items and returns, through the
            // null-conditional check.
            _core = null;
        }
    }
}
