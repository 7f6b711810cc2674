/*
 * A tree node for an order list, which is either a container built from an OrderGrouping and child
 * nodes or a leaf that wraps one OrderItemViewModel. Containers work out price, article count and
 * price text on each read by walking their children, while leaves read these from the wrapped
 * item. Change notifications move upward: a leaf relays events from its item, and a container
 * listens to its children and to changes in its collection and raises its own aggregate
 * notifications. Localized texts are loaded in the constructors and compared with leaf price
 * strings to spot price-on-request and still-fetching states.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Annotations;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;

public class HierarchicalOrderItemViewModel : INotifyPropertyChanged
{
    #region Properties
    
    private readonly OrderListModernModel _model;

    /// <summary>
    /// Serves two purposes: it is the text shown for a hidden or on-request price, and it is
    /// matched against leaf PriceString values to find on-request items.
    /// </summary>
    private readonly string _prizeOnRequestText;
    
    private readonly string _orderListFetchingPriceText;
    
    
    /// <summary>
    /// Container constructor: the given children are copied into a new ObservableCollection, and
    /// OrderItemViewModel stays null, which makes IsContainer true.
    /// </summary>
    public HierarchicalOrderItemViewModel(IEnumerable<HierarchicalOrderItemViewModel> children, OrderGrouping orderGrouping, OrderListModernModel model)
    {
        ArgumentNullException.ThrowIfNull(children);
        ArgumentNullException.ThrowIfNull(orderGrouping);
        _model = model;
        _prizeOnRequestText = _model?.LocaleText.GetText("Order.MasterView.PrizeOnRequest");
        _orderListFetchingPriceText = _model?.LocaleText.GetText("OrderList.FetchingPrice");
        PrizeOnRequestTooltipText = _model?.LocaleText.GetText("Order.MasterView.PrizeOnRequestNote");
        Children = new ObservableCollection<HierarchicalOrderItemViewModel>(children);
        OrderGrouping = orderGrouping;

        // CollectionChanged reports only later changes, so the children present at construction
        // are subscribed here.
        Children.ForEach(x => x.PropertyChanged += OnChildItemPropertyChanged);

        // Keeps child subscriptions in step with the collection, so every member gets exactly one
        // handler.
        Children.CollectionChanged += (sender, args) =>
        {
            switch (args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (HierarchicalOrderItemViewModel item in args.NewItems)
                        if (item != null)
                            item.PropertyChanged += OnChildItemPropertyChanged;
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (HierarchicalOrderItemViewModel item in args.OldItems)
                        item.PropertyChanged -= OnChildItemPropertyChanged;
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    foreach (HierarchicalOrderItemViewModel item in args.OldItems)
                        item.PropertyChanged -= OnChildItemPropertyChanged;
                    foreach (HierarchicalOrderItemViewModel item in args.NewItems)
                        item.PropertyChanged += OnChildItemPropertyChanged;
                    break;
                // Move keeps the same items, and Reset carries no item lists, so neither changes
                // any subscription here.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Any change to membership can change sums, counts and the mixed state, so all
            // aggregates are raised after every handled action.
            OnPropertyChanged(nameof(Price));
            OnPropertyChanged(nameof(PriceString));
            OnPropertyChanged(nameof(ArticleCount));
            OnPropertyChanged(nameof(IsMixedPriceWithPrizeOnRequest));
        };
    }
    
    /// <summary>
    /// Leaf constructor: Children is set to an empty collection rather than null, and OrderGrouping
    /// stays null, so Id and DetailsText must come from the item.
    /// </summary>
    public HierarchicalOrderItemViewModel(OrderListModernModel model, OrderItemViewModel orderItemViewModel)
    {
        _model = model;
        _prizeOnRequestText = _model.LocaleText.GetText("Order.MasterView.PrizeOnRequest");
        PrizeOnRequestTooltipText = _model.LocaleText.GetText("Order.MasterView.PrizeOnRequestNote");
        _orderListFetchingPriceText = _model?.LocaleText.GetText("OrderList.FetchingPrice");
        Children = new ObservableCollection<HierarchicalOrderItemViewModel>();

        OrderItemViewModel = orderItemViewModel;

        // Relays the item's changes to whatever is bound to this leaf and to the parent container
        // listening to it.
        orderItemViewModel.PropertyChanged += OrderItemViewModelOnPropertyChanged;
    }

    /// <summary>
    /// Diese Eigenschaft liefert je nach Hierarchieebene der Gruppierung die Summe aller Artikelmengen der unterliegenden Artikel.
    /// </summary>
    public string ArticleCount => (IsContainer ? Children.Aggregate(0D, (a, b) => a + double.Parse(b.ArticleCount.ExtractDigits())) : OrderItemViewModel.OrderQuantity).ToString("N0", ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture);
        
    /// <summary>
    /// Diese Eigenschaft ist true, wenn und nur wenn alle OrderItemViewModels in den untergeordneten Positionen direkt bestellbar sind.
    /// </summary>
    public bool CanDirectOrder => _model.CanOrderItemDirectOrder(this);

    /// <summary>
    ///     Die im ViewModel gehaltene Artikelliste
    /// </summary>
    public ObservableCollection<HierarchicalOrderItemViewModel> Children { get; }

    /// <summary>
    ///     Die eingestellte Preiswährung
    /// </summary>
    public string Currency => _model.CommercialService.GetCurrency();
        
    public string DetailsText
    {
        // Containers ask the model for text based on their grouping, while leaves pass the item's
        // text through.
        get => IsContainer ? _model.GetContainerDetailsText(OrderGrouping) : OrderItemViewModel.DetailsText;
    }

    public string Id => IsContainer ? OrderGrouping.Id : OrderItemViewModel.UId;

    /// <summary>
    ///     Eine Datenstruktur, welche Meta-Informationen über die Anordnung bereits auszeichnet. 
    /// </summary>
    public OrderGrouping OrderGrouping { get; }

    /// <summary>
    ///     Diese Eigenschaft ist true, falls die Positionsart für diese Position einen Container aufstellt.
    ///     In diesem Fall ist die Children-Eigenschaft nicht null
    /// </summary>
    public bool IsContainer => OrderItemViewModel == null;
        
    public OrderItemViewModel OrderItemViewModel { get; }

    public bool IsDriveTrain
    {
        // For a container only direct children are checked, so a drive-train leaf two levels down
        // does not mark it.
        get => OrderItemViewModel is {FullMlfb.IsDriveTrain: true} || Children?.Any(s => s.OrderItemViewModel is { FullMlfb.IsDriveTrain: true }) is true;
    }

    /// <summary>
    /// Leaf: unit price times quantity, e.g. 10.5 × 2 = 21. Container: sum of child prices, e.g.
    /// leaves of 21 and 12 give 33. A hidden drive-train price counts as 0 at any level.
    /// </summary>
    public double Price
    {
        get
        {
            if (IsDriveTrainAndShouldHidePrice())
            {
                return 0;
            }

            if (IsContainer)
            {
                return Children.Sum(x => x.Price);
            }
            return OrderItemViewModel.SingleUnitPrice * OrderItemViewModel.OrderQuantity;
        }
    }
    
    /// <summary>
    /// Values under one cent count as zero, the same threshold used by IsAnyPriceInContainer.
    /// </summary>
    public bool IsPriceZero => Price < 0.01;

    /// <summary>
    /// True only for a container whose subtree holds at least one non-empty on-request leaf and at
    /// least one non-empty leaf priced at 0.01 or more.
    /// </summary>
    public bool IsMixedPriceWithPrizeOnRequest => IsAnyPriceOnRequestInContainer() && IsAnyPriceInContainer();
    
    /// <summary>
    /// Checks run in order: a hidden drive-train price gives the on-request text, a zero count or
    /// any leaf still fetching gives an empty string, on-request leaves with no priced leaf give
    /// the on-request text, and anything else gives the formatted sum.
    /// </summary>
    public string PriceString
    {
        get
        {
            if (IsDriveTrainAndShouldHidePrice())
            {
                return _prizeOnRequestText;
            }
            // The comparison with "0" depends on the "N0" formatting of a zero total. For a leaf,
            // the fetching check is always false.
            if (ArticleCount == "0" || IsAnyFetchingPriceInContainer())
            {
                return string.Empty;
            }
            return IsAnyPriceOnRequestInContainer() && !IsAnyPriceInContainer()
                ? _prizeOnRequestText
                : CurrencyHelper.GetDisplayedPrize(Currency, Price);
        }
    }

    public string PrizeOnRequestTooltipText { get; }
    
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion
    
    #region Private Methods

    /// <summary>
    /// The service is asked on each read, so the result can change without any notification from
    /// this class.
    /// </summary>
    private bool IsDriveTrainAndShouldHidePrice() => IsDriveTrain && !_model.DriveTrainService.ShouldShowPrice();
    
    /// <summary>
    /// Detection is a string match of the leaf's displayed price against the localized on-request
    /// text. Leaves with a zero count are ignored.
    /// </summary>
    private bool IsAnyPriceOnRequestInContainer()
    {
        return IsContainer 
                && Children != null 
                && GetAllChild().Any(c => !c.IsContainer 
                                          && c.ArticleCount != "0"
                                          && c.OrderItemViewModel?.PriceString == _prizeOnRequestText);
    }
    
    /// <summary>
    /// Unlike the two checks beside it, zero-count leaves are not excluded here.
    /// </summary>
    private bool IsAnyFetchingPriceInContainer()
    {
        return IsContainer 
               && Children != null 
               && GetAllChild().Any(c => !c.IsContainer 
                                         && c.OrderItemViewModel?.PriceString == _orderListFetchingPriceText);
    }
    
    private bool IsAnyPriceInContainer()
    {
        return IsContainer 
               && Children != null 
               && GetAllChild().Any(c => !c.IsContainer 
                                         && c.ArticleCount != "0"
                                         && c.Price >= 0.01);
    }
    
    /// <summary>
    /// Flattens the whole subtree into a list in depth-first pre-order. This node itself is not
    /// included.
    /// </summary>
    private IEnumerable<HierarchicalOrderItemViewModel> GetAllChild()
    {
        List<HierarchicalOrderItemViewModel> result = [];
        AddChildren(Children.ToList(), result);
        return result;
    }
    
    /// <summary>
    /// Where runs lazily, so each child is checked against result as it grows, and a node reached
    /// under more than one parent is added only once. ToList takes a snapshot of the children
    /// before recursing.
    /// </summary>
    private static void AddChildren(IEnumerable<HierarchicalOrderItemViewModel> children, ICollection<HierarchicalOrderItemViewModel> result)
    {
        foreach (HierarchicalOrderItemViewModel child in children.Where(child => !result.Contains(child)))
        {
            result.Add(child);
            if (child.Children != null)
            {
                AddChildren(child.Children.ToList(), result);
            }
        }
    }
    #endregion
    #region Public methods

    /// <summary>
    /// Prunes bottom-up. Grandchildren are filtered first, so a container left empty by that step
    /// is removed by its parent in the same pass: in A → B → C, where C is an empty container, C
    /// leaves B and then B leaves A.
    /// </summary>
    public void FilterEmptyChildren()
    {
        if(Children == null) return;
        
        Children.ForEach(x => x.FilterEmptyChildren());

        // Matches are collected with ToList before removal, because removing from Children while
        // enumerating it would throw. Each removal fires CollectionChanged, which unsubscribes the
        // node and raises the aggregates.
        Children
            .Where(x => x.Children is {Count: 0} && x.OrderItemViewModel == null)
            .ToList()
            .ForEach(x =>
            {
                Children.Remove(x);
            });
    }
    #endregion

    #region Event Handler Methods

    /// <summary>
    /// A child price change is raised again as this container's price, text and mixed state, and a
    /// count change as count and mixed state. Other properties, including DetailsText, are not
    /// passed on.
    /// </summary>
    private void OnChildItemPropertyChanged(object o, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        if (propertyChangedEventArgs.PropertyName == nameof(Price) || propertyChangedEventArgs.PropertyName == nameof(PriceString))
        {
            OnPropertyChanged(nameof(Price));
            OnPropertyChanged(nameof(PriceString));
            OnPropertyChanged(nameof(IsMixedPriceWithPrizeOnRequest));
        }
        
        if (propertyChangedEventArgs.PropertyName == nameof(ArticleCount))
        {
            OnPropertyChanged(nameof(IsMixedPriceWithPrizeOnRequest));
            OnPropertyChanged(nameof(ArticleCount));
        }
    }

    #endregion

    #region Protected Methods

    [NotifyPropertyChangedInvocator]
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Maps the item's events to this leaf's names: PriceString also raises Price, and
    /// OrderQuantity raises ArticleCount. The canContinue flag lets at most one branch run for each
    /// event.
    /// </summary>
    private void OrderItemViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        var canContinue = true;

        if (propertyChangedEventArgs.PropertyName == nameof(PriceString))
        {
            OnPropertyChanged(nameof(Price));
            OnPropertyChanged(nameof(PriceString));
            OnPropertyChanged(nameof(IsMixedPriceWithPrizeOnRequest));
            canContinue = false;
        }
        if (propertyChangedEventArgs.PropertyName == nameof(OrderItemViewModel.OrderQuantity) && canContinue)
        {
            OnPropertyChanged(nameof(ArticleCount));
            OnPropertyChanged(nameof(IsMixedPriceWithPrizeOnRequest));
            canContinue = false;
        }
        if (propertyChangedEventArgs.PropertyName == nameof(OrderItemViewModel.DetailsText) && canContinue)
        {
            OnPropertyChanged(nameof(DetailsText));
        }
    }

    #endregion
}
