/*
 * Wraps one catalog entry as a node of the hardware catalog tree, with a parent link and an
 * observable list of child nodes. Article entries are classified through the product and group
 * services, and the compare, support and place commands all raise context actions tagged with the
 * catalog as source. Reading Data for a drag also highlights drop targets and the matching search
 * entry. The constructor creates the commands, UnregistCommands clears them, and Dispose tears
 * down the whole subtree. The derived command node reports whether the current device's project
 * already holds a direct device of a given type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;
using Cyravex.Windows.DragAndDrop;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog;

/// <summary>
/// ViewModel of an item in the <see cref="HardwareCatalogViewModel"/>
/// </summary>
public class CatalogItemViewModel : MdcBaseViewModel, IDataSender
{
    /// <summary>
    /// ID of the context menu for placing articles as accessory items per left mouse click
    /// </summary>
    private const string ContextMenuContextPlaceId = "MDC.Catalog.Master.ContextPlace";

    /// <summary>
    /// ID of the context menu for placing articles as accessory items
    /// </summary>
    private const string ContextMenuAddToDevice = "MDC.Catalog.Master.AddToDevice";

    private string _infoToolTip;

    private bool _isCompareBoxChecked;

    private bool _isExpanded;

    private bool _isSelected;

    /// <summary>
    /// Parent node, used only to propagate expansion upward; Dispose sets it to null.
    /// </summary>
    private CatalogItemViewModel _parentCatalogItem;

    private bool _showCompareBox;

    #region Private methods

    /// <summary>
    /// Checks run in a fixed order and the first match wins. Membership in the "ForeignProduct"
    /// group beats everything else. Next, a failsafe SIL 3 article outside the "Standard" group is
    /// a FailsafeModule, whatever its ArticleType: an item with ArticleType "Module", IsFailsafe
    /// true and level "SIL 3" gives FailsafeModule. Only after that does ArticleType decide, and
    /// any unlisted type throws.
    /// </summary>
    private HardwareCatalogItemTypes GetCatalogItemTypeForArticle()
    {
        if (ServiceHelper.ProductService.IsMemberOfArticleGroup(CatalogItem.Mlfb, "ForeignProduct"))
        {
            return HardwareCatalogItemTypes.ForeignProduct;
        }

        var groupNames = ServiceHelper.GroupService.GetGroupNames(CatalogItem.Mlfb).ToList();

        // Failsafe
        if (IsFailsafe() && IsSil3() && !groupNames.Contains("Standard"))
        {
            return HardwareCatalogItemTypes.FailsafeModule;
        }

        switch (CatalogItem.ArticleType)
        {
            case "Rack":
                return HardwareCatalogItemTypes.Rack;
            case "Module":
                return HardwareCatalogItemTypes.Module;
            case "Accessory":
                return HardwareCatalogItemTypes.Accessory;
            default:
                throw new ModularDeviceConfiguratorException("Could not define HardwareCatalogItemType for Article " + CatalogItem.Mlfb);
        }
    }

    /// <summary>
    /// Checks if the current article is failsafe
    /// </summary>
    private bool IsFailsafe()
    {
        bool isFailsafe = ServiceHelper.ProductService.GetArticlePropertyValue(CatalogItem.Mlfb, "IsFailsafe").AsBool();

        return isFailsafe;
    }

    private bool IsSil3()
    {
        string safetyIntegrityLevel = ServiceHelper.ProductService.GetArticlePropertyValue(CatalogItem.Mlfb, "SafetyIntegrityLevel").AsString();

        // Substring match, so any level text that contains "SIL 3" counts.
        return safetyIntegrityLevel.Contains("SIL 3");
    }

    /// <summary>
    /// Maps the four known command ids. Any other id throws, and so does reading
    /// HardwareCatalogItemType for that node.
    /// </summary>
    private HardwareCatalogItemTypes GetCatalogItemTypeForCommand()
    {
        switch (CatalogItem.Id)
        {
            case "OpenSmartFilterCommand":
                return HardwareCatalogItemTypes.SmartFilter;
            case "GoToDc24VoltCommand":
                return HardwareCatalogItemTypes.GotoDc24Volt;
            case "GoToSignalConverterCommand":
                return HardwareCatalogItemTypes.GoToSignalConverter;
            case "GoToTimCommand":
                return HardwareCatalogItemTypes.GoToTim;
            default:
                throw new ModularDeviceConfiguratorException("Could not define HardwareCatalogItemType for Command " + CatalogItem.Id);
        }
    }

    private bool OnCompareCatalogItemCommandCanExecute()
    {
        // Comparing is offered only for articles while the compare checkbox is hidden.
        return CatalogItem != null && CatalogItem.IsArticle && !ShowCompareBox;
    }

    private void OnCompareCatalogItemCommandExecute()
    {
        // Execute repeats the article check because it can be called without CanExecute being
        // queried first.
        if (!IsArticle)
        {
            return;
        }

        ContextMenuHelper.RaiseExecuteContextAction(

            ContextMenuAction.CompareElements,

            ActionSource.Catalog);
    }

    private bool OnPlaceCatalogItemCommandCanExecute()
    {
        return IsArticle && !ShowCompareBox;
    }

    private void OnPlaceCatalogItemCommandExecute()
    {
        if (!IsArticle)
        {
            return;
        }

        // The flag is true only while the place action is raised, so handlers that run during the
        // raise can tell the placement came from the catalog.
        Core.IsPlaceByCatalog = true;

        ContextMenuHelper.RaiseExecuteContextAction(

            ContextMenuAction.PlaceElements,

            ActionSource.Catalog);

        if (Core != null)
        {
            Core.IsPlaceByCatalog = false;
        }
    }

    private bool OnSupportCatalogItemCommandCanExecute()
    {
        return IsArticle;
    }

    private void OnSupportCatalogItemCommandExecute()
    {
        if (!IsArticle)
        {
            return;
        }

        ContextMenuHelper.RaiseExecuteContextAction(

            ContextMenuAction.OpenOnlineSupport,

            ActionSource.Catalog);
    }

    #endregion Private methods

    #region Internal methods

    internal override void RefreshCommand()
    {
        base.RefreshCommand();

        // Null-conditional calls, because UnregistCommands leaves these commands null.
        CompareCatalogItemCommand?.RaiseCanExecuteChanged();
        SupportCatalogItemCommand?.RaiseCanExecuteChanged();
        PlaceCatalogItemCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Sealed because the constructor calls it, so a subclass cannot change what runs during
    /// construction.
    /// </summary>
    internal override sealed void RegistCommands()
    {
        base.RegistCommands();

        CompareCatalogItemCommand = new DelegateCommand(OnCompareCatalogItemCommandExecute, OnCompareCatalogItemCommandCanExecute);
        SupportCatalogItemCommand = new DelegateCommand(OnSupportCatalogItemCommandExecute, OnSupportCatalogItemCommandCanExecute);
        PlaceCatalogItemCommand = new DelegateCommand(OnPlaceCatalogItemCommandExecute, OnPlaceCatalogItemCommandCanExecute);
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();

        CompareCatalogItemCommand = null;
        SupportCatalogItemCommand = null;
        PlaceCatalogItemCommand = null;
    }

    #endregion Internal methods

    #region IDataSender

    /// <summary>
    /// Each read has side effects: it raises the activated-drop-target event and highlights the
    /// search entry for this article's Mlfb. It returns null once Core is gone, for example after
    /// Dispose.
    /// </summary>
    public object Data
    {
        get
        {
            if (Core == null)
            {
                return null;
            }

            var container = new DragAndDropContainer(DragAndDropSource.Catalog)
            {
                CatalogItems = new System.Collections.Generic.List<CatalogItem> { CatalogItem }
            };

            // after creating drop container, we'll highlight element in tree and highlight slots inside of the device viewer
            Core.RaiseActivatedDropTargetAsync(container);

            // Highlight the search in search viewer
            ConfiguratorLayoutHelper.TryHighlightSearchItem(PopupTypes.Search, new SearchResultViewModel { Mlfb = CatalogItem.Mlfb });

            return container;
        }
    }

    /// <summary>
    /// Only enabled articles can be dragged; CatalogBuilder.Filter sets IsEnabled to false when the
    /// rule engine reports a Disabled message.
    /// </summary>
    public bool HasData => IsArticle && CatalogItem.IsEnabled;

    #endregion IDataSender

    #region C'tor

    public CatalogItemViewModel(ConfiguratorCore core, CatalogItem catalogItem, CatalogItemViewModel parentCatalogItem)
    {
        Core = core;
        CatalogItem = catalogItem;
        _parentCatalogItem = parentCatalogItem;

        RegistCommands();
    }

    #endregion C'tor

    #region Public methods

    /// <summary>
    /// Children are disposed first, so the whole subtree is released. The compare-box field is
    /// written directly because CatalogItem is already null at that point, and the ShowCompareBox
    /// setter ignores writes when the node is not an article.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();

        foreach (CatalogItemViewModel child in Children)
        {
            child.Dispose();
        }

        _parentCatalogItem = null;

        CatalogItem = null;
        Core = null;

        _showCompareBox = false;
        IsCompareBoxChecked = false;

        _isExpanded = false;
        _isSelected = false;

        _infoToolTip = null;
    }

    #endregion Public methods

    #region Properties

    public ObservableCollection<CatalogItemViewModel> Children { get; set; } = new ObservableCollection<CatalogItemViewModel>();

    public CatalogItem CatalogItem { get; private set; }

    public string CatalogItemText => CatalogItem?.Text;

    public string ColorStatus => CatalogItem?.ColorStatus ?? string.Empty;

    public string ColorStatusToolTip => CatalogItem?.ColorStatusToolTip;

    public DelegateCommand CompareCatalogItemCommand { get; private set; }

    public string Description
    {
        get
        {
            if (Core == null || null == CatalogItem)
            {
                return null;
            }

            // Foreign products get a fixed localized text instead of a product description.
            if (ServiceHelper.ProductService.IsMemberOfArticleGroup(CatalogItem.Id, "ForeignProduct"))
            {
                return ServiceHelper.LocaleText.GetText("HardwareCatalog.ForeignProductPlugged");
            }

            var specificDescription = ServiceHelper.ProductService.GetDescription(CatalogItem.Id, ServiceHelper.CultureService.CurrentCulture, "DescriptionSpecific");
            var generalDescription = ServiceHelper.ProductService.GetDescription(CatalogItem.Id, ServiceHelper.CultureService.CurrentCulture, "Description");

            // The specific description wins over the general one. A lookup that returns the id
            // itself counts as missing, so if both lookups for id "X" return "X", the result is
            // null.
            if (specificDescription != null && specificDescription != CatalogItem.Id)
            {
                return specificDescription;
            }

            if (generalDescription != null && generalDescription != CatalogItem.Id)
            {
                return generalDescription;
            }

            return null;
        }
    }

    /// <summary>
    /// A node with no item, or one that is neither an article nor a command, is treated as a
    /// Folder.
    /// </summary>
    public HardwareCatalogItemTypes HardwareCatalogItemType
    {
        get
        {
            if (null == CatalogItem)
            {
                return HardwareCatalogItemTypes.Folder;
            }

            if (IsArticle)
            {
                return GetCatalogItemTypeForArticle();
            }

            if (IsCommand)
            {
                return GetCatalogItemTypeForCommand();
            }

            return HardwareCatalogItemTypes.Folder;
        }
    }

    public string InfoToolTip
    {
        get { return _infoToolTip; }
        set
        {
            // Writing an unchanged value does not raise a change notification.
            if (_infoToolTip == value)
            {
                return;
            }

            _infoToolTip = value;
            RaisePropertyChanged(nameof(InfoToolTip));
        }
    }

    public bool IsArticle => null != CatalogItem && CatalogItem.IsArticle;

    /// <summary>
    /// Indicates whether this is a a command or not
    /// </summary>
    public bool IsCommand => null != CatalogItem && CatalogItem.IsCommand;

    /// <summary>
    /// For articles, checking the box adds this node to the TechnicalCompare popup and unchecking
    /// removes it. For other nodes only the field and the notification change.
    /// </summary>
    public bool IsCompareBoxChecked
    {
        get
        {
            return _isCompareBoxChecked;
        }
        set
        {
            if (_isCompareBoxChecked == value)
            {
                return;
            }

            _isCompareBoxChecked = value;

            if (IsArticle)
            {
                if (_isCompareBoxChecked)
                {
                    ConfiguratorLayoutHelper.AddItem(PopupTypes.TechnicalCompare, this);
                }
                else
                {
                    ConfiguratorLayoutHelper.RemoveItem(PopupTypes.TechnicalCompare, this);
                }
            }

            RaisePropertyChanged(nameof(IsCompareBoxChecked));
        }
    }

    public bool IsEnabled => null != CatalogItem && CatalogItem.IsEnabled;

    /// <summary>
    /// The text ids are the tooltip ids that CatalogBuilder.Filter collected from every catalog
    /// item message; they are resolved in the current culture.
    /// </summary>
    public string IsEnabledText => InformationHelper.GetTextFromTextIds(CatalogItem.IsEnabledTextIds, ServiceHelper.ProductService, ServiceHelper.CultureService.CurrentCulture);

    /// <summary>
    /// Expanding a node sets IsExpanded on its parent, which repeats up the chain: expanding a node
    /// three levels deep also expands its two ancestors. Collapsing never propagates.
    /// </summary>
    public bool IsExpanded
    {
        get { return _isExpanded; }
        set
        {
            if (_isExpanded == value)
            {
                return;
            }

            _isExpanded = value;

            RaisePropertyChanged(nameof(IsExpanded));

            if (_isExpanded && _parentCatalogItem != null)
            {
                _parentCatalogItem.IsExpanded = true;
            }
        }
    }

    public bool IsFolder => null != CatalogItem && CatalogItem.IsFolder;

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            if (_isSelected == value)
            {
                return;
            }

            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    public DelegateCommand PlaceCatalogItemCommand { get; set; }

    /// <summary>
    /// Accessory articles use the add-to-device menu. All other nodes, including a node with no
    /// item, use the click-to-place menu.
    /// </summary>
    public string PlacingCatalogContextId
    {
        get
        {
            if (CatalogItem == null || CatalogItem.ArticleType != "Accessory")
            {
                return ContextMenuContextPlaceId;
            }

            return ContextMenuAddToDevice;
        }
    }

    public bool ShowCompareBox
    {
        get { return _showCompareBox; }
        set
        {
            // Ignored for non-articles, so only article nodes ever show a compare box.
            if (!IsArticle || _showCompareBox == value)
            {
                return;
            }

            _showCompareBox = value;
            RaisePropertyChanged(nameof(ShowCompareBox));
        }
    }

    public DelegateCommand SupportCatalogItemCommand { get; set; }

    protected ConfiguratorCore Core { get; private set; }

    #endregion Properties
}

/// <summary>
/// Command node that also answers whether a device of a given type is already connected in the
/// current project.
/// </summary>
internal class ConnectedDeviceCommandCatalogItemViewModel : CatalogItemViewModel
{
    private readonly string _connectedDeviceType;

    public bool HasConnectedDevice
    {
        get
        {
            // With no current device, or no project found for it, the result is false. Otherwise
            // the first direct device of the project whose DeviceTypeId equals the stored type
            // makes it true.
            var project = Core.CurrentDevice != null ? ServiceHelper.SolutionGraph.GetProject(Core.CurrentDevice) : null;
            var device = project != null
                ? ProjectHelper.GetDirectDevices(ServiceHelper.SolutionGraph, project, false).FirstOrDefault(d => d.DeviceTypeId == _connectedDeviceType)
                : null;

            return device != null;
        }
    }

    public ConnectedDeviceCommandCatalogItemViewModel(ConfiguratorCore core,
                                                      CatalogItem catalogItem,
                                                      CatalogItemViewModel parentCatalogItem,
                                                      string connectedDeviceType) : base(core, catalogItem, parentCatalogItem)
    {
        // Device type id that HasConnectedDevice compares against.
        _connectedDeviceType = connectedDeviceType;
    }
}
