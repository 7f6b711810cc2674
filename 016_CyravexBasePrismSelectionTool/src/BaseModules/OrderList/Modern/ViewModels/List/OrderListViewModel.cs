/*
 * Shows an order list as a flat collection of order item view models and a tree of hierarchical
 * items, built according to the model's grouping mode (article, device or hierarchical). Refresh
 * detaches the model's events, rebuilds the items while reusing existing view models, reattaches
 * the handlers and, for a member, starts fetching prices. Price results reach OnModelObjectChanged
 * as commercial data, and RefreshPrices applies them to items by Mlfb and recomputes the total.
 * Drive-train prices are requested only after drive-train creation and are polled until their
 * placeholders are replaced. A generation counter, bumped by each fetch and by Reset, stops stale
 * polling loops.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Dialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using static Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.MallLoginFactory;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using ServiceLocator = Cyravex.ServiceLocation.ServiceLocator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.List;

public class OrderListViewModel : ViewModelBase
{
    private readonly ISolutionGraph _graph;
    private readonly OrderListModernModel _model;
    /// <summary>
    /// Holds the formatted total that SetTotalSumPrice writes through the TotalSumPrize property.
    /// </summary>
    private string _totalSumPrize;
    private readonly IPopupService _popupService;
    private string _priceOnRequestNote = string.Empty;
    /// <summary>
    /// Incremented by each FetchingPrices call and by Reset; a polling loop keeps going only while
    /// this still equals the value it captured. For example, a fetch that captured 1 stops once a
    /// later fetch has moved the counter to 2.
    /// </summary>
    private int _driveTrainFetchGeneration;

    #region properties

    public ObservableCollection<OrderItemViewModel> OrderItems { get; set; } =
        new ObservableCollection<OrderItemViewModel>();

    public ObservableCollection<HierarchicalOrderItemViewModel> HierarchicalOrderItems { get; set; } =
        new ObservableCollection<HierarchicalOrderItemViewModel>();

    #endregion

    public OrderListViewModel(OrderListModernModel model, ISolutionGraph graph, IPopupService popupService)
    {
        _popupService = popupService;
        _model = model;
        _graph = graph;

        RegistCommands();
    }

    public DelegateCommand<OrderGrouping> GoToConfiguratorCommand { get; private set; }
    /// <summary>
    /// True only for "DeviceName", the value SetOrderItems also handles in device mode.
    /// </summary>
    public bool IsGroupedByArticle => _model.Grouping == "DeviceName";

    public bool IsHierachical => _model.Grouping == "HierachicalGrouping";

    public bool IsNotHierachical => !IsHierachical;

    public bool IsItemStatusChanged { get; set; }

    /// <summary>
    /// Resolved from the service locator on every read, so raising PropertyChanged is enough to
    /// re-evaluate bindings after a mall connection change.
    /// </summary>
    public bool IsUserLoggedIn => ServiceLocator.Current.TryGetInstance<ICommercialService>().IsMember();

    public DelegateCommand<HierarchicalOrderItemViewModel> OpenDirectOrderCommand { get; private set; }

    public DelegateCommand<string> OpenSiosCommand { get; set; }

    public PriceMode? PriceMode => _model.PriceMode;

    public string TotalSumPrize
    {
        get => _totalSumPrize;
        set
        {
            _totalSumPrize = value;
            RaisePropertyChanged("TotalSumPrize");
            // PriceMode is raised too, so bindings that depend on it refresh whenever a new total
            // arrives.
            RaisePropertyChanged(nameof(PriceMode));
        }
    }

    public string PriceOnRequestNote
    {
        get => _priceOnRequestNote;
        set
        {
            _priceOnRequestNote = value;
            RaisePropertyChanged(nameof(PriceOnRequestNote));
            RaisePropertyChanged(nameof(IsPriceOnRequestNote));
        }
    }
    
    /// <summary>
    /// RefreshPrices clears the note first, so this stays false unless at least one item in that
    /// pass ends up shown as price on request.
    /// </summary>
    public bool IsPriceOnRequestNote => !string.IsNullOrEmpty(_priceOnRequestNote);


    /// <summary>
    /// Except yields distinct elements, so duplicates in newItems are added once. Instances already
    /// present stay in place and keep their bindings, and new ones are appended at the end.
    /// </summary>
    private void MergeOrderItems(List<OrderItemViewModel> newItems)
    {
        var toAddItems = newItems.Except(OrderItems).ToList();
        var toRemoveItems = OrderItems.Except(newItems).ToList();
        foreach (var itemToAdd in toAddItems)
        {
            OrderItems.Add(itemToAdd);
        }

        foreach (var itemToRemove in toRemoveItems)
        {
            OrderItems.Remove(itemToRemove);
        }
    }

    /// <summary>
    /// Any tracked model change triggers a full rebuild through Refresh.
    /// </summary>
    private void OnChangesTracked(object obj) => Refresh();

    /// <summary>
    /// The command is enabled only for groupings of type Device.
    /// </summary>
    private bool OnGoToConfiguratorCommandCanExecute(OrderGrouping orderGrouping) => orderGrouping.IsOfType<Device>();

    private void OnGoToConfiguratorCommandExecute(OrderGrouping orderGrouping)
    {
        Device device = orderGrouping.GetDevice();
        // Navigation is delegated to the application command, which runs with a null parameter.
        ConfigureDeviceCommand command = new ConfigureDeviceCommand{ Device = device };
        command.Execute(null);
    }

    [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
    private void OnMallConnectionChanged()
    {
        RaisePropertyChanged(nameof(IsUserLoggedIn));
        if (IsUserLoggedIn)
        {
            
            // Prices are requested again only when the change leaves the user logged in; a logout
            // only updates the binding.
            FetchingPrices();
        }
    }

    private void FetchingPrices()
    {
        var fetchingPriceText = _model.LocaleText.GetText("OrderList.FetchingPrice");
        // Every item that has an Mlfb, drive-train ones included, shows the localized placeholder
        // until its price arrives. StartFetchDriveTrainPrices relies on this exact text.
        OrderItems.Where(o => !string.IsNullOrEmpty(o.Mlfb)).ForEach(o => o.PriceString = fetchingPriceText);
        
        Task.Run(() =>
        {
            // Requests prices only for items that are not drive-train; drive-train items are
            // handled by the second task.
            _model.GetPricesAsync(FilterOrderItems(OrderItems, false));
        });
            
        // The counter is incremented before the task starts, so the captured value identifies this
        // fetch.
        var generation = System.Threading.Interlocked.Increment(ref _driveTrainFetchGeneration);
        Task.Run(async () =>
        {
            await _model.DriveTrainService.StartDriveTrainCreationAsync(_graph);
            // Polling is skipped if another fetch or a Reset happened while drive-train creation
            // was running.
            if (generation == System.Threading.Volatile.Read(ref _driveTrainFetchGeneration))
                await StartFetchDriveTrainPrices(generation);
        });
    }

    /// <summary>
    /// This polls once a second while any drive-train item still shows the fetching placeholder,
    /// requesting its prices again each round. It stops when every drive-train price string has
    /// been replaced, or when a newer fetch has started or the view model has been reset.
    /// </summary>
    private async Task StartFetchDriveTrainPrices(int generation)
    {
        _model.GetPricesAsync(FilterOrderItems(OrderItems, true));
        var fetchingPriceText = _model.LocaleText.GetText("OrderList.FetchingPrice"); 
        // An item counts as done once its PriceString differs from the placeholder, whether it now
        // shows a price, "on request" or "not found".
        if (OrderItems.Where(o => o.IsDriveTrain).ToList().Any(dt => dt.PriceString == fetchingPriceText))
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            if (generation == System.Threading.Volatile.Read(ref _driveTrainFetchGeneration))
                await Task.Run(() => StartFetchDriveTrainPrices(generation));
        }
    }
    
    /// <summary>
    /// Example: non-drive-train items with Mlfbs "X", "X" and "", plus a drive-train item with "Y",
    /// give ["X"] for false and ["Y"] for true.
    /// </summary>
    private static IEnumerable<string> FilterOrderItems(IEnumerable<OrderItemViewModel> orderItems, bool filterForDriveTrains)
        => orderItems.Where(o => o.IsDriveTrain == filterForDriveTrains).Select(x => x.Mlfb).Where(m => !string.IsNullOrEmpty(m)).Distinct();
    

    private void OnModelObjectChanged(object obj)
    {
        // Price results take an early return, so applying them never triggers a rebuild.
        if (obj is IEnumerable<CommercialData> commercialDatas)
        {
            RefreshPrices(commercialDatas);
            return;
        }

        RaisePropertyChanged(nameof(IsGroupedByArticle));
        RaisePropertyChanged(nameof(IsHierachical));
        RaisePropertyChanged(nameof(IsNotHierachical));
        RaisePropertyChanged(nameof(PriceMode));

        // A string argument clears OrderItems, so the next SetOrderItems finds nothing to reuse
        // and builds every item view model anew.
        if (obj is string)
            OrderItems.Clear();

        Refresh();
    }


    private void OnOpenDirectOrderCommandExecute(HierarchicalOrderItemViewModel hierarchicalOrderItemViewModel)
    {
        if(hierarchicalOrderItemViewModel == null)
            return;
        
        // Drive-train orders require a mall sign-in. The login popup is shown, and the sign-in
        // state is checked again afterwards.
        if (hierarchicalOrderItemViewModel.IsDriveTrain && !_model.CommercialService.IsSignedInToMall())
        {
            // First Try to Login in mall
            GetMallLoginPresenter(_popupService).MallLoginCommand.Execute();
            // If the login was cancelled or failed, no order popup opens.
            if (!_model.CommercialService.IsSignedInToMall())
                return;
        }

        var orderGrouping = hierarchicalOrderItemViewModel.OrderGrouping;
        if (orderGrouping == null) return;

        // Only groupings that can contain articles get a direct-order popup; for any other
        // grouping the method returns without showing anything.
        BasePopupViewModel popupViewModel = orderGrouping.CanContainArticles
            ? new DirectOrderViewModel(hierarchicalOrderItemViewModel, _model, _graph)
            : null;

        if (popupViewModel == null)
            return;

        _model.PopupService?.ShowModal<DirectOrderPopup>(popupViewModel);

        // Checked after ShowModal returns; a direct order whose price fetch timed out is followed
        // by the price-not-ready popup.
        if (popupViewModel is DirectOrderViewModel { IsFetchingPriceTimeout: true })
        {
            DriveTrainViewModel priceNotReadyPopup = new DriveTrainViewModel();
            _model.PopupService?.ShowModal<DriveTrainPriceNotReadyView>(priceNotReadyPopup);
        }
    }

    private void OnOpenSiosCommandExecute(string articleNumber)
    {
        // Passes the current culture so the support search opens in the user's language.
        _model.CommercialService.OpenSupportSearchUrl(articleNumber, _model.LocaleAppComponent.CurrentCulture);
    }

    public override void Refresh()
    {
        // Handlers are removed before the rebuild and added again afterwards. Repeated Refresh
        // calls therefore leave exactly one subscription per handler, and events raised during the
        // rebuild do not call back into Refresh.
        _model.CommercialService.MallConnectionChanged -= OnMallConnectionChanged;
        _model.OptionsChanged -= OnModelObjectChanged;
        _model.ChangesTracked -= OnChangesTracked;

        base.Refresh();

        if (_model.IsConfigurationOptionActive)
        {
            _model.SetArticleConfigurationOptionIsOrderStatus();
        }

        SetOrderItems();

        _model.ChangesTracked += OnChangesTracked;
        _model.OptionsChanged += OnModelObjectChanged;
        _model.CommercialService.MallConnectionChanged += OnMallConnectionChanged;

        // Fetching starts after the handlers are attached, so price results raised through
        // OptionsChanged reach RefreshPrices.
        if (IsUserLoggedIn)
        {
            FetchingPrices();
        }

        RefreshCommands();
    }

    private void RefreshCommands()
    {
        // Null-conditional calls are needed because Reset sets the commands to null.
        GoToConfiguratorCommand?.RaiseCanExecuteChanged();
        OpenDirectOrderCommand?.RaiseCanExecuteChanged();
        OpenSiosCommand?.RaiseCanExecuteChanged();
    }

    private void RefreshPrices(IEnumerable<CommercialData> commercialDatas)
    {
        PriceOnRequestNote = null;
        var dataList = commercialDatas.ToList();
        foreach (var orderItemViewModel in OrderItems)
        {
            // Matches the first entry with the same Mlfb. Items without an entry keep their
            // current price text, for example the fetching placeholder.
            var data = dataList.FirstOrDefault(x => x.Mlfb == orderItemViewModel.Mlfb);
            if (data == null)
            {
                continue;
            }
            else
            {
                orderItemViewModel.Currency = data.Currency;
                orderItemViewModel.SingleUnitPrice =
                    _model.CalculateSingleArticlePrice(data.Mlfb, data.Price);
            }

            var showPrice = data.ShowPrice;
            if (orderItemViewModel.IsDriveTrain)
            {
                var currency = _model.CommercialService.GetCurrency();
                // When the service reports no currency, the currency from the commercial data of a
                // fixed article number is used instead, taking the first non-null one.
                if (string.IsNullOrEmpty(currency))
                {
                    // Fetching Error case. we should use euro
                    currency =
                        _model.CommercialService.GetCommercialData(new[] {"6ES7511-1AL03-0AB0"}).Select(d => d.Currency)
                            .FilterNull().FirstOrDefault();
                }
                
                // For drive-train items the flag from the data is replaced: a price is shown only
                // in EUR. Otherwise the unit price becomes 0, so a USD drive-train item shows the
                // on-request text, sets the note and adds nothing to the total.
                showPrice = currency == "EUR";
                orderItemViewModel.SingleUnitPrice = showPrice ? orderItemViewModel.SingleUnitPrice : 0;
            }

            // When PriceFound is false the item shows "not found" regardless of showPrice, but the
            // SingleUnitPrice assigned above still enters the total.
            if (data.PriceFound)
            {
                if (showPrice)
                {
                    orderItemViewModel.PriceString = CurrencyHelper.GetDisplayedPrize(data.Currency, orderItemViewModel.SingleUnitPrice);
                }
                else
                {
                    orderItemViewModel.PriceString = _model.LocaleText.GetText("Order.MasterView.PrizeOnRequest");
                    PriceOnRequestNote = _model.LocaleText.GetText("Order.MasterView.PrizeOnRequestNote");
                }
            }
            else
            {
                orderItemViewModel.PriceString = _model.LocaleText.GetText("Order.MasterView.PriceNotFound");
            }
        }

        // The total is recomputed over all items, including those this data did not touch.
        SetTotalSumPrice();

        RaisePropertyChanged(nameof(IsItemStatusChanged));
    }

    private void RegistCommands()
    {
        GoToConfiguratorCommand = new DelegateCommand<OrderGrouping>(OnGoToConfiguratorCommandExecute,
            OnGoToConfiguratorCommandCanExecute);

        // Direct order and support search are always executable; the direct-order handler does its
        // own null and login checks.
        OpenDirectOrderCommand = new DelegateCommand<HierarchicalOrderItemViewModel>(
            item => { OnOpenDirectOrderCommandExecute(item); }, 
            _ => true);

        OpenSiosCommand = new DelegateCommand<string>(
            OnOpenSiosCommandExecute,
            articleNumber => true);
    }

    public override void Reset()
    {
        _model.CommercialService.MallConnectionChanged -= OnMallConnectionChanged;
        _model.OptionsChanged -= OnModelObjectChanged;
        _model.ChangesTracked -= OnChangesTracked;

        // Incrementing the counter makes any running drive-train polling loop stop at its next
        // check.
        System.Threading.Interlocked.Increment(ref _driveTrainFetchGeneration);
        UnregistCommands();
        base.Reset();
    }

    private void SetOrderItems()
    {
        HierarchicalOrderItems.Clear();

        // Null grouping leaves the tree empty and OrderItems unchanged. Hierarchical and
        // "DeviceName" grouping both build container-aware items, and any other string uses
        // article mode.
        switch (_model.Grouping)
        {
            case null:
                break;
            case "HierachicalGrouping":
                SetOrderItemsInDeviceMode();
                CreateHierarchicalStructure();
                break;
            case "DeviceName":
                SetOrderItemsInDeviceMode();
                CreateDevicesStructure();
                break;
            default:
                SetOrderItemsInArticleMode();
                CreateArticlesStructure();
                break;
        }
    }

    private void CreateArticlesStructure()
    {
        // Article mode gives a flat tree with one hierarchical entry per order item.
        HierarchicalOrderItems.AddRange(OrderItems.Select(item =>
            new HierarchicalOrderItemViewModel(_model, item)));
    }

    private void CreateDevicesStructure()
    {
        var rootLayer = _model.GetTreeOfDevices(OrderItems.ToList()).ToList();
        CombineWithOrderItems(rootLayer);
    }

    private void CreateHierarchicalStructure()
    {
        var rootLayer = _model.GetTreeOfSolution(OrderItems.ToList()).ToList();
        CombineWithOrderItems(rootLayer);
    }

    /// <summary>
    /// Builds the tree by attaching each order item to the node whose grouping Id equals the item's
    /// container Id, then updates HierarchicalOrderItems in place by Id rather than replacing it.
    /// </summary>
    private void CombineWithOrderItems(List<HierarchicalOrderItemViewModel> rootLayer)
    {
        var flatList = rootLayer.BreadthFlatten(x => x.Children ?? Enumerable.Empty<HierarchicalOrderItemViewModel>())
            .ToList();
        foreach (var hierarchicalOrderItemViewModel in flatList)
        {
            var articles =
                OrderItems.Where(item => item?.Container.Id == hierarchicalOrderItemViewModel.OrderGrouping?.Id)
                    .Select(item =>
                        new HierarchicalOrderItemViewModel(_model, item)).ToList();
            // Filter Empty containers
            if (!hierarchicalOrderItemViewModel.IsDriveTrain && articles.All(d => d.IsDriveTrain))
                continue;
            hierarchicalOrderItemViewModel.Children.AddRange(articles);
        }

        rootLayer.ForEach(x => x.FilterEmptyChildren());

        // The list is copied with ToList before removing, so rootLayer is not modified while it is
        // being enumerated.
        rootLayer.Where(item => !item.IsDriveTrain && item.Children?.Count == 0).ToList().ForEach(item => rootLayer.Remove(item));

        // Root items whose Id no longer appears in the new layer are collected here and removed
        // after the new roots are added.
        var existingRootItems =
            HierarchicalOrderItems.Where(item => rootLayer.All(rootItem => rootItem.Id != item.Id))
                .ToList();
        rootLayer.Where(rootItem => HierarchicalOrderItems.All(item => item.Id != rootItem.Id)).ToList()
            .ForEach(item => HierarchicalOrderItems.Add(item));
        // Delete Removed items
        existingRootItems.ForEach(item => HierarchicalOrderItems.Remove(item));

        // Update the existing rootItems
        flatList = rootLayer.BreadthFlatten(rootItem => rootItem.IsContainer ? rootItem.Children : Enumerable.Empty<HierarchicalOrderItemViewModel>())
            .ToList();
        // Only containers are walked when flattening, so UpdateExistingTree can find a matching
        // container for every existing container node.
        HierarchicalOrderItems.ForEach(item => UpdateExistingTree(item, flatList));
    }

    /// <summary>
    /// Synchronizes the children of an existing container with the new tree node that has the same
    /// grouping Id. It adds children missing by Id, removes those no longer present and recurses
    /// into the ones that are kept.
    /// </summary>
    private void UpdateExistingTree(HierarchicalOrderItemViewModel currentParent,
        List<HierarchicalOrderItemViewModel> flatList)
    {
        if (!currentParent.IsContainer)
        {
            return;
        }

        var matchingParent = flatList.FirstOrDefault(item => item.IsContainer && item.OrderGrouping.Id == currentParent.OrderGrouping.Id);
        if (matchingParent == null)
        {
            return;
        }

        var newItems = matchingParent.Children.Where(item => currentParent.Children.All(child => child.Id != item.Id))
            .ToList();
        // Removals are collected and applied after the loop because Children cannot change while
        // the loop is enumerating it.
        var removedItems = new List<HierarchicalOrderItemViewModel>();

        foreach (var currentItem in currentParent.Children)
        {
            if (matchingParent.Children.All(item => item.Id != currentItem.Id))
            {
                removedItems.Add(currentItem);
            }
            else
            {
                UpdateExistingTree(currentItem, flatList);
            }
        }

        // New children are appended after the existing ones, so existing nodes keep their position
        // and expansion state.
        newItems.ForEach(item => currentParent.Children.Add(item));
        removedItems.ForEach(item => currentParent.Children.Remove(item));
    }

    private void SetOrderItemsInArticleMode()
    {
        var orderItemViewModels = new List<OrderItemViewModel>();
        foreach (var orderListItem in _model.GetOrderListItems())
        {
            // Article mode reuses a view model by UId alone, so an item keeps its price text and
            // state across refreshes.
            var inViewModel = OrderItems.FirstOrDefault(x => x.UId == orderListItem.Uid);
            orderItemViewModels.Add(inViewModel ?? new OrderItemViewModel(_model, orderListItem.FullMlfb, orderListItem.OrderQuantity, orderListItem.IsForeignProduct, orderListItem.EcRawString, orderListItem.Uid));
        }

        MergeOrderItems(orderItemViewModels);

        // Every item, reused or new, is refreshed from the model after the merge.
        OrderItems.ForEach(x => x.Refresh());

        RaisePropertyChanged(nameof(IsItemStatusChanged));
    }

    private void SetOrderItemsInDeviceMode()
    {
        var orderItemViewModels = new List<OrderItemViewModel>();
        foreach (var orderListItem in _model.GetOrderListItems())
        {
            // Device mode also matches the container Id, so the same UId in containers 1 and 2
            // yields two separate view models.
            var inViewModel = OrderItems.FirstOrDefault(x => x.UId == orderListItem.Uid && 
                                                             x.Container?.Id == orderListItem.Container?.Id);
            orderItemViewModels.Add(inViewModel ?? new OrderItemViewModel(_model, orderListItem.FullMlfb, orderListItem.OrderQuantity, orderListItem.Container, orderListItem.IsForeignProduct, orderListItem.EcRawString, orderListItem.Uid));
        }

        MergeOrderItems(orderItemViewModels);
        OrderItems.ForEach(x => x.Refresh());

        RaisePropertyChanged(nameof(IsItemStatusChanged));
    }

    private void SetTotalSumPrice()
    {
        // Total = sum of SingleUnitPrice × OrderQuantity, formatted in the service currency. For
        // example, 2 × 10 plus 1 × 5 gives 25.
        TotalSumPrize = CurrencyHelper.GetDisplayedPrize(
                _model.CommercialService.GetCurrency(),
                OrderItems.Sum(orderItem =>
                    orderItem.SingleUnitPrice * orderItem.OrderQuantity));
    }

    private void UnregistCommands()
    {
        // Setting the commands to null releases their delegates; RefreshCommands tolerates the
        // null values.
        GoToConfiguratorCommand = null;
        OpenDirectOrderCommand = null;
        OpenSiosCommand = null;
    }
}
