/*
 * Backs the direct-order dialog for one order-list entry. The constructor works out a display name
 * and the order target from the entry's grouping. It also lets the model decide whether optimized
 * export quantities are offered, and loads the items to send. For a drive-train entry that has no
 * price yet, a worker task polls the entry until a price appears and keeps the order button
 * disabled meanwhile, or closes the dialog after about ten seconds. Accepting passes the target,
 * items, optimization choice and count to the export manager.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Manager;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.ValueObjects;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Text;
    using Cyravex.Windows.Prism;
    using Cyravex.Windows.Prism.Popup;

    internal class DirectOrderViewModel : BasePopupViewModel
    {
        #region Fields

        private const string DirectOrderExportQuantity = "OrderList.DirectOrder.ExportQuantityDescription";
        private const int FetchingPriceRefreshMillisecond = 500;
        private const int FetchingPriceTimeoutMillisecond = 10000;
        private readonly string _directOrderTargetName;
        private readonly ISolutionGraph _graph;
        private readonly OrderListModernModel _model;
        private readonly Identifiable _orderIdentifiable;
        private bool _displayFetchingPrice;
        /// <summary>
        /// Starts enabled; only the unpriced drive-train path turns it off until a price arrives.
        /// </summary>
        private bool _isDirectOrderButtonEnabled = true;
        private int _orderCount = 1;
        /// <summary>
        /// Defaults to checked, but the choice takes effect only when ShowOptimzedExportQuantity is
        /// also true, as OnAcceptCommandExecute combines both.
        /// </summary>
        private bool _withOptimizedExportQuantity = true;

        #endregion Fields

        #region Constructors

        private DirectOrderViewModel(OrderListModernModel model, ISolutionGraph graph)
        {
            _model = model;
            _graph = graph;
            // Catalog mode "CA01" selects the alternative caption for the export action; any other
            // mode uses the mall order text.
            CurrentCommericalExportText = _model.LocaleText.GetText(_model.CommercialService.GetCatalogMode() == "CA01"
                ? "CommercialServiceCa01.export"
                : "OrderList.Mall.Order");
        }

        public DirectOrderViewModel(HierarchicalOrderItemViewModel hierarchicalOrderItemViewModel, OrderListModernModel model, ISolutionGraph graph)
            : this(model, graph)
        {
            var container = hierarchicalOrderItemViewModel.OrderGrouping;

            if (container.IsOfType<ArticleContainer>())
            {
                var articleContainer = container.GetTypedContainer<ArticleContainer>();
                // Plugin containers take their name from product data in the current culture;
                // others use the localized text of their container type.
                _directOrderTargetName = model.PluginRepository.IsPluginArticleContainer(articleContainer)
                    ? model.ProductDataSource.GetArticleContainterText(articleContainer, model.LocaleAppComponent.CurrentCulture)
                    : _model.LocaleText.GetText(articleContainer?.ContainerType);
            }
            else if (container.IsOfType<DriveTrainDevice>())
            {
                // The name comes from the drive train itself, but the grouping is then replaced by
                // one for its device, so the order target, the optimization check and the item
                // list below all refer to the device.
                _directOrderTargetName = container.Name;
                container = new OrderGrouping(container.GetDevice());

                // Without a price the dialog shows the fetching text and blocks ordering; the
                // polling runs on a worker task so the constructor returns at once.
                if (hierarchicalOrderItemViewModel.IsPriceZero)
                {
                    _displayFetchingPrice = true;
                    IsDirectOrderButtonEnabled = false;
                    Task.Run(() =>
                    {
                        UpdateFetchingPrice(hierarchicalOrderItemViewModel);
                    });
                }
            }
            else if (container.IsOfType<Device>())
            {
                var device = container.GetTypedContainer<Device>();
                _directOrderTargetName = device.Name + " (" + _model.LocaleText.GetText(device.ProductType) + ")";
            }

            // Reached by every branch; for a grouping of none of the three types the target name
            // stays null.
            _orderIdentifiable = container.GetTypedContainer<Identifiable>();
            // Also fills OrderItems as a side effect, so it has to run before any accept reads
            // them.
            ShowOptimzedExportQuantity = CanOptimizeDirectOrder(container);
            ExportManager = new OrderListExportManager(model, _graph);
        }

        #endregion Constructors

        #region Properties

        public string CurrentCommericalExportText { get; }

        private OrderListExportManager ExportManager { get; }

        public int OrderCount
        {
            get => _orderCount;
            set
            {
                // RefreshCommands makes the accept command re-check its condition, so a count of 0
                // disables it.
                _orderCount = value;
                this.RaisePropertyChanged(nameof(OrderCount));
                RefreshCommands();
            }
        }

        public string OrderCountText
        {
            get
            {
                // The success flag of TryFormat is discarded; whatever the out value holds is
                // returned.
                _ = _model.LocaleText.GetText(DirectOrderExportQuantity).TryFormat(out string message, _directOrderTargetName);
                return message;
            }
        }

        public string FetchingPriceText =>
            _displayFetchingPrice
                ? _model.LocaleText.GetText("OrderList.FetchingPrice")
                : string.Empty;

        public bool IsFetchingPriceTimeout { get; private set; }

        public bool IsDirectOrderButtonEnabled
        {
            get => _isDirectOrderButtonEnabled;
            private set
            {
                _isDirectOrderButtonEnabled = value;
                OnPropertyChanged(nameof(IsDirectOrderButtonEnabled));
            }
        }

        private IEnumerable<OrderListItem> OrderItems { get; set; }

        public bool ShowOptimzedExportQuantity { get; }

        public bool WithOptimzedExportQuantity
        {
            get => _withOptimizedExportQuantity;
            set
            {
                _withOptimizedExportQuantity = value;
                this.RaisePropertyChanged(nameof(WithOptimzedExportQuantity));
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Waits one interval, then checks the price every 500 ms, with checks at 0.5, 0.5, 1.0 …
        /// 9.5 s. For example, a price that appears at 1.2 s is seen at the 1.5 s check and
        /// ordering is re-enabled. If the price is still zero after the last loop delay (10 s in
        /// total), it sets the timeout flag and closes the dialog instead.
        /// </summary>
        private void UpdateFetchingPrice(HierarchicalOrderItemViewModel hierarchicalOrderItemViewModel)
        {
            Task.Delay(TimeSpan.FromMilliseconds(FetchingPriceRefreshMillisecond)).Wait();
            if (hierarchicalOrderItemViewModel.IsPriceZero)
            {
                for (var i = FetchingPriceRefreshMillisecond; i < FetchingPriceTimeoutMillisecond; i += FetchingPriceRefreshMillisecond)
                {
                    if (!hierarchicalOrderItemViewModel.IsPriceZero)
                    {
                        SetPriceFetched();
                        return;
                    }

                    Task.Delay(TimeSpan.FromMilliseconds(FetchingPriceRefreshMillisecond)).Wait();
                }

                IsFetchingPriceTimeout = true;
                CloseCommand.Execute();
            }
            else
            {
                SetPriceFetched();
            }
        }

        private void SetPriceFetched()
        {
            // Resets both the fetching display and the timeout flag and re-enables ordering;
            // FetchingPriceText is notified so the view drops the message.
            _displayFetchingPrice = false;
            IsFetchingPriceTimeout = false;
            IsDirectOrderButtonEnabled = true;
            OnPropertyChanged(nameof(FetchingPriceText));
            this.RaisePropertyChanged(nameof(SetPriceFetched));
        }

        private bool CanOptimizeDirectOrder(OrderGrouping container)
        {
            // Stores the items for the grouping, which may be the replaced device grouping;
            // OnAcceptCommandExecute reads them later.
            OrderItems = _model.GetOrderListItemsInDeviceNameMode(container);
            return _model.CanOptimizeDirectOrder(container);
        }

        /// <summary>
        /// Internet connectivity is re-checked each time the command's state is evaluated.
        /// </summary>
        protected override bool OnAcceptCommandCanExecute() => OrderCount > 0 && _model.ConnectionService.CheckInternetConnection();

        protected override void OnAcceptCommandExecute()
        {
            // Base handling runs before the order is started.
            base.OnAcceptCommandExecute();
            // Optimization is requested only when the user kept it checked and the model allows it
            // for this target, so the default of true is ignored when the option is hidden.
            ExportManager.StartDirectOrder(_orderIdentifiable, OrderItems, WithOptimzedExportQuantity && ShowOptimzedExportQuantity, OrderCount);
        }

        #endregion Methods
    }
}
