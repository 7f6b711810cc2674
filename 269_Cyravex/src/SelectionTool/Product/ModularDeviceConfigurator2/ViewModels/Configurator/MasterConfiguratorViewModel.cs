/*
 * Runs the main configurator screen for the current device of a ConfiguratorCore, building its
 * details, unplugged-articles, product-overview and configuration-option areas and keeping them in
 * step with the core. Requests from the core to place catalog items are routed by article type
 * into commands that create modules, racks or accessories. For modules, a target slot is chosen
 * from the overview's slot view models, falling back to the device itself. Change-tracking
 * notifications are narrowed by ChangeTrackingFilter to the current device and then handled by
 * ObserverSubjectUpdated, which refreshes the areas and updates the overview's slots and racks.
 * The two selection handlers keep _lastSelectedRacks current, and both module placement and
 * next-slot selection read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ViewModels;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator;

public class MasterConfiguratorViewModel : MdcBaseViewModel, IObserver
{
    private readonly IPluginGraphAccessorFactory _accessorFactory;
    private readonly IDialogService _dialogService;
    private readonly IPluginModuleIconProvider _iconProvider;
    private readonly IPopupService _popupService;

    /// <summary>
    /// Overview rack view models for the racks last selected directly or through slot selection.
    /// CreateModules prefers an empty slot on these racks, and ObserverSubjectUpdated passes them
    /// to SelectNextEmptySlot. Dispose sets it to null, which CreateModules checks for.
    /// </summary>
    private IList<RackViewModel> _lastSelectedRacks = new List<RackViewModel>();
    /// <summary>
    /// Localized text keys for the error box shown when the items to place have mixed article
    /// types: the first is the message and the second is the caption.
    /// </summary>
    private const string InconsistencyArticleTypes = "MDC.Configuration.InconsistencyArticleTypes";
    private const string PlacingError = "MDC.Configuration.PlacingError";

    private IConfigurationOptionArea _configurationOptionArea;
    private ConfiguratorCore _core;

    private IEnumerable<DetailsViewModelBase> _detailsAreas;

    private ProductOverviewViewModel _productOverviewArea;

    private RuleInfoValueObject _ruleMetaInfos;

    private DetailsViewModelBase _selectedDetailsArea;

    private UnpluggedArticlesAreaViewModel _unpluggedArticlesArea;

    public MasterConfiguratorViewModel(ConfiguratorCore core,
                                       IDialogService dialogService,
                                       IPopupService popupService,
                                       IPluginModuleIconProvider iconProvider,
                                       IPluginGraphAccessorFactory accessorFactory)
    {
        _core = core;
        _dialogService = dialogService;
        _popupService = popupService;
        _iconProvider = iconProvider;
        _accessorFactory = accessorFactory;

        RegistEvents();

        RegistCommands();

        DefineAreas();
    }

    #region Properties

    /// <summary>
    /// False once Dispose has cleared the core, or when the core's module id is the panel control
    /// configurator; otherwise DeviceDimensionHelper decides from the current device.
    /// ObserverSubjectUpdated raises a change for it after every filtered update.
    /// </summary>
    public bool CanShowDeviceDimensionRulers =>
        _core != null
        && _core.ModuleNameId != "PanelControlConfigurator"
        && DeviceDimensionHelper.CanShowDeviceDimension(_core.CurrentDevice);

    public IConfigurationOptionArea ConfigurationOptionArea
    {
        get { return _configurationOptionArea; }
    }

    /// <summary>
    /// Assigning a new collection disposes every item of the previous one first, so an area kept in
    /// the new collection would be disposed.
    /// </summary>
    public IEnumerable<DetailsViewModelBase> DetailsAreas
    {
        get { return _detailsAreas; }
        set
        {
            if (_detailsAreas != null)
            {
                foreach (var item in _detailsAreas)
                {
                    item.Dispose();
                }
            }

            _detailsAreas = value;
            RaisePropertyChanged(nameof(DetailsAreas));
        }
    }

    public ProductOverviewViewModel ProductOverviewArea
    {
        get { return _productOverviewArea; }
        set
        {
            _productOverviewArea = value;
            RaisePropertyChanged(nameof(ProductOverviewArea));
        }
    }

    public RuleInfoValueObject RuleMetaInfos
    {
        get { return _ruleMetaInfos; }
        set
        {
            _ruleMetaInfos = value;
            RaisePropertyChanged(nameof(RuleMetaInfos));
        }
    }

    /// <summary>
    /// Set to the first details area by DefineAreas and later to whichever area OnShowDetailsArea
    /// picks.
    /// </summary>
    public DetailsViewModelBase SelectedDetailsAreaArea
    {
        get { return _selectedDetailsArea; }
        set
        {
            _selectedDetailsArea = value;
            RaisePropertyChanged(nameof(SelectedDetailsAreaArea));
        }
    }

    public DelegateCommand ShowAcknowledgementCommand { get; private set; }

    /// <summary>
    /// Reads and writes the application settings directly, so the value persists across sessions.
    /// An unchanged value returns early, which skips both the Save and the change notification.
    /// </summary>
    public bool ShowDeviceDimensionRulers
    {
        get { return ServiceHelper.AppSettings.ShowDeviceDimensionRulers; }
        set
        {
            if (value == ServiceHelper.AppSettings.ShowDeviceDimensionRulers)
            {
                return;
            }

            ServiceHelper.AppSettings.ShowDeviceDimensionRulers = value;
            ServiceHelper.AppSettings.Save();

            RaisePropertyChanged(nameof(ShowDeviceDimensionRulers));
        }
    }

    public DelegateCommand ShowErrorListCommand { get; private set; }

    public UnpluggedArticlesAreaViewModel UnpluggedArticlesArea
    {
        get { return _unpluggedArticlesArea; }
        set
        {
            _unpluggedArticlesArea = value;
            RaisePropertyChanged(nameof(UnpluggedArticlesArea));
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Narrows raw change groups to those that matter for the current device. The first element of
    /// each group decides its kind. It returns null when the input has another shape, the core is
    /// gone or nothing is left.
    /// </summary>
    private IEnumerable<IEnumerable<object>> ChangeTrackingFilter(object changedObjects, object args)
    {
        if (changedObjects is not IEnumerable<IEnumerable<object>> objects)
        {
            return null;
        }

        if (_core == null)
        {
            return null;
        }

        // The device and all its children in the solution graph. Any group member found among them
        // is kept as a separate, trimmed entry.
        var checkedObjects = new List<Identifiable> { _core.CurrentDevice };
        checkedObjects.AddRange(ServiceHelper.SolutionGraph.GetChildren<Identifiable>(_core.CurrentDevice));

        var noneFilterItems = new List<IEnumerable<object>>();

        foreach (var changedObject in objects)
        {
            var collectedObjectList = changedObject.ToList();
            // Slot groups are kept whole without any device check; FilterChangedObjects does that
            // check later.
            if (collectedObjectList[0] is Slot)
            {
                noneFilterItems.Add(collectedObjectList);
                continue;
            }

            var checkResultObject = checkedObjects.Where(collectedObjectList.Contains).ToList();
            if (checkResultObject.Any())
            {
                noneFilterItems.Add(checkResultObject);
            }

            // Article groups are kept whole even if already added in trimmed form above. For
            // example, an article of the current device yields two entries, one trimmed and one
            // whole.
            if (collectedObjectList[0] is Article)
            {
                noneFilterItems.Add(collectedObjectList);
            }

            if (collectedObjectList[0] is Connection connection)
            {
                // A connection coming from a configuration option discards everything gathered so
                // far and stops the scan. Only the option remains, so
                // HasConfigurationOptionChanged sees it as the first element.
                if (connection.Source is ConfigurationOption)
                {
                    noneFilterItems.Clear();
                    noneFilterItems.Add(new List<object> { connection.Source });
                    break;
                }

                // A connection without an association in the graph cannot be traced to a parent
                // device, so it is kept without the device check.
                if (!ServiceHelper.SolutionGraph.ExistsIdentifiableAssociation(connection))
                {
                    noneFilterItems.Add(collectedObjectList);
                    continue;
                }

                var parent = ServiceHelper.SolutionGraph.GetParent<Device>(connection);
                if (parent != null && _core.CurrentDevice == parent)
                {
                    noneFilterItems.Add(collectedObjectList);
                }
            }

            // A configuration-option group also wins over every other change, in the same way as
            // the connection case above.
            if (collectedObjectList[0] is ConfigurationOption)
            {
                noneFilterItems.Clear();
                noneFilterItems.Add(collectedObjectList);
                break;
            }
        }

        if (noneFilterItems.Count <= 0)
        {
            return null;
        }

        return new List<IEnumerable<object>>(noneFilterItems);
    }

    /// <summary>
    /// The first item with a non-empty type sets the master type, and every later item must match
    /// it. For example, types "", "Rack", "Rack" return true with "Rack", while "Module", "Module",
    /// "Rack" return false with "Module". Null or empty input returns true with a null type.
    /// </summary>
    private bool CheckAllSameArticleType(
        IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems,
        out string masterArticleType)
    {
        masterArticleType = null;
        if (placeCatalogItems == null)
        {
            return true;
        }

        foreach (var placeCatalogItem in placeCatalogItems)
        {
            if (string.IsNullOrEmpty(masterArticleType))
            {
                masterArticleType = placeCatalogItem.ArticleType;
            }
            else
            {
                if (placeCatalogItem.ArticleType != masterArticleType)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A slot target is tried first through a suitable active slot. A null or device target places
    /// the items on the core's current device rather than on the given device. Any other target,
    /// including a slot with no suitable active slot, is only logged and nothing is created.
    /// </summary>
    private void CreateAccessories(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, IIdentifiable<string> placementTarget)
    {
        if (placeCatalogItems == null || _core == null)
        {
            return;
        }

        if (placementTarget is Slot finalSlot)
        {
            if (CreateArticlesOnSuitableSlot(placeCatalogItems, finalSlot))
            {
                return;
            }
        }

        if (placementTarget == null || placementTarget is Device)
        {
            var command = new CreateArticlesToDeviceCommand();
            command.Articles.AddRange(placeCatalogItems.Select(CreateArticleMetaInfo));
            command.Device = _core.CurrentDevice;
            command.Execute();
        }
        else
        {
            GLog.Info(this, new ModularDeviceConfiguratorException("Individual accessories can only be added to the device."));
        }
    }

    /// <summary>
    /// Merges the catalog article's properties with the item-specific ones. On a key present in
    /// both sources, the item property overrides the article property.
    /// </summary>
    private static ArticleMetaInfo CreateArticleMetaInfo(PlaceCatalogItemValueObject placeCatalogItem)
    {
        var properties = new Dictionary<string, object>();
        foreach (var property in placeCatalogItem.Article.GetPropertyDictionary())
        {
            properties.Add(property.Key, property.Value);
        }

        foreach (var property in placeCatalogItem.Properties)
        {
            properties[property.Key] = property.Value;
        }

        var articleMetaInfo = new ArticleMetaInfo
                              {
                                  Mlfb = placeCatalogItem.ArticleMlfb,
                                  Multiplier = placeCatalogItem.ArticleMultiplier,
                                  Properties = properties,
                                  Accessories = placeCatalogItem.AccessoryMlfbs
                              };
        return articleMetaInfo;
    }

    /// <summary>
    /// All items go to the one slot through a single CreateModuleCommand.
    /// </summary>
    private void CreateArticlesOnSlot(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, Slot targetSlot)
    {
        if (placeCatalogItems == null || targetSlot == null)
        {
            return;
        }

        var command = new CreateModuleCommand();
        foreach (var placeCatalogItem in placeCatalogItems)
        {
            command.ArticleMetaInfos.Add(CreateArticleMetaInfo(placeCatalogItem));
        }

        command.Slot = targetSlot;
        command.Execute();
    }

    /// <summary>
    /// Asks the overview for slot view models suitable for the given slot and uses only the first
    /// one. It returns false when there is no overview, no match or the match is inactive, so
    /// callers can fall back.
    /// </summary>
    private bool CreateArticlesOnSuitableSlot(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, Slot slot)
    {
        var firstOrDefault = ProductOverviewArea?.GetSuitableSlotViewModels(slot).FirstOrDefault();
        if (firstOrDefault is { IsActive: true })
        {
            CreateArticlesOnSlot(placeCatalogItems, firstOrDefault.Slot);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fallback order: a suitable active slot for a slot target, the given device for a device
    /// target, then a choice among active overview slots, and finally the current device. For
    /// example, with three active slots, none selected, and the last selected rack holding an
    /// occupied slot 1 and an empty slot 2, the items go to slot 2.
    /// </summary>
    private void CreateModules(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, IIdentifiable<string> placementTarget)
    {
        if (placeCatalogItems == null || _core == null)
        {
            return;
        }

        if (placementTarget is Slot finalSlot)
        {
            if (CreateArticlesOnSuitableSlot(placeCatalogItems, finalSlot))
            {
                return;
            }
        }
        else if (placementTarget is Device device)
        {
            CreateModulesOnDevice(placeCatalogItems, device);
            return;
        }

        if (ProductOverviewArea == null)
        {
            CreateModulesOnDevice(placeCatalogItems, _core.CurrentDevice);
            return;
        }

        // Only active slot view models count from here on. With exactly one active slot it is used
        // even if it already holds articles.
        var activeSlotViewModels = ProductOverviewArea.GetAllSlotViewModel()
                                                      .Where(slotViewModel => slotViewModel.IsActive).ToList();
        if (!activeSlotViewModels.Any())
        {
            CreateModulesOnDevice(placeCatalogItems, _core.CurrentDevice);
            return;
        }

        if (activeSlotViewModels.Count == 1)
        {
            CreateArticlesOnSlot(placeCatalogItems, activeSlotViewModels.First().Slot);
            return;
        }

        var selectedSlot = activeSlotViewModels.FirstOrDefault(item => item.IsSelected);
        if (selectedSlot != null)
        {
            CreateArticlesOnSlot(placeCatalogItems, selectedSlot.Slot);
            return;
        }

        if (_lastSelectedRacks != null)
        {
            // These slots come from all slots of the last selected racks without an activity
            // filter, so activity and emptiness are both checked here.
            var slotsOnLastSelectedRacks =
                ProductOverviewArea.GetAllSlotViewModel(_lastSelectedRacks.SelectMany(item => item.Slots).ToList());
            if (slotsOnLastSelectedRacks.Any())
            {
                var firstEmptySlotViewModel = slotsOnLastSelectedRacks.FirstOrDefault(
                    slot => slot.IsActive && !slot.Articles.Any());
                if (firstEmptySlotViewModel != null)
                {
                    CreateArticlesOnSlot(placeCatalogItems, firstEmptySlotViewModel.Slot);
                    return;
                }
            }
        }

        // When nothing on the last selected racks fits, the first active empty slot on any rack is
        // used. A slot whose article list is null counts as empty.
        var slotViewModelOnFirstRack = activeSlotViewModels.FirstOrDefault(
            slot => slot.Articles == null || !slot.Articles.Any());
        if (slotViewModelOnFirstRack != null)
        {
            CreateArticlesOnSlot(placeCatalogItems, slotViewModelOnFirstRack.Slot);
            return;
        }

        CreateModulesOnDevice(placeCatalogItems, _core.CurrentDevice);
    }

    /// <summary>
    /// All items go to the target device through a single CreateArticlesToDeviceCommand.
    /// </summary>
    private void CreateModulesOnDevice(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, Device targetDevice)
    {
        if (placeCatalogItems == null || targetDevice == null)
        {
            return;
        }

        var command = new CreateArticlesToDeviceCommand { Device = targetDevice };
        command.Articles.AddRange(placeCatalogItems.Select(CreateArticleMetaInfo));

        command.Execute();
    }

    /// <summary>
    /// Racks are always created on the current device, and the placement target is not used.
    /// </summary>
    private void CreateRacks(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems)
    {
        if (placeCatalogItems == null || _core == null)
        {
            return;
        }

        var command = new CreateRacksCommand();
        foreach (var placeCatalogItem in placeCatalogItems)
        {
            command.ArticleMetaInfos.Add(CreateArticleMetaInfo(placeCatalogItem));
        }

        command.Device = _core.CurrentDevice;
        command.Execute();
    }

    /// <summary>
    /// Runs last in the constructor, after events and commands are registered. It builds the three
    /// details areas and selects the first, then creates the unplugged-articles area, the product
    /// overview and the configuration-option area.
    /// </summary>
    private void DefineAreas()
    {
        DetailsAreas = new List<DetailsViewModelBase>
                       {
                           new ArticleSummaryViewModel(_core, _dialogService),
                           new ArticlePropertiesViewModel(_core),
                           new CheckAreaViewModel(_core)
                       };

        if (DetailsAreas.Any())
        {
            SelectedDetailsAreaArea = DetailsAreas.FirstOrDefault();
        }

        // A true ConfigurationControl property on the current device restricts the option area to
        // OneOrUndefined; otherwise UndefinedOrManyOrOne applies.
        var hideConfigurationOption = _core.CurrentDevice.GetBooleanProperty("ConfigurationControl");


        UnpluggedArticlesArea = new UnpluggedArticlesAreaViewModel(_core);

        ProductOverviewArea = new ProductOverviewViewModel(_core, _dialogService, _popupService, _iconProvider, _accessorFactory);

        var metaInfo = new ConfigurationOptionsMetaInfo(ServiceHelper.LocaleText
                                           , ServiceHelper.SolutionGraph
                                           , ServiceHelper.ChangeTracking
                                           , true, ServiceHelper.ProductService)
                       {
                           ConfigurationOptionType = hideConfigurationOption
                                                         ? ConfigurationOptionType.OneOrUndefined
                                                         : ConfigurationOptionType.UndefinedOrManyOrOne,
                           CurrentDevice = _core.CurrentDevice
                       };

        // The factory result is null-checked, and only a non-null area gets the popup handler that
        // Dispose removes again.
        _configurationOptionArea = ConfigurationOptionFactory.GetConfigurationOptionArea(metaInfo);

        if (_configurationOptionArea != null)
        {
            _configurationOptionArea.ConfigurationPopupPerformed += OnConfigurationPopupPerformed;
        }
    }

    /// <summary>
    /// Detaching from change tracking first stops further notifications. Clearing the core
    /// afterwards makes the null checks in CreateModules, CreateAccessories, CreateRacks and
    /// ObserverSubjectUpdated return early.
    /// </summary>
    public override void Dispose()
    {
        ServiceHelper.ChangeTracking.Manager.Detach(this);
        if (_core != null)
        {
            _core.SelectedRackChanged -= OnSelectedRackChanged;
            _core.SelectedSlotChanged -= OnSelectedSlotChanged;
            _core.PlaceCatalogItems -= OnPlaceCatalogItems;
            _core.RuleInfoChanged -= OnRuleInfoChanged;
        }

        _core = null;
        _ruleMetaInfos = null;
        _lastSelectedRacks = null;
        DisposeAreas();
        if (_configurationOptionArea != null)
        {
            _configurationOptionArea.ConfigurationPopupPerformed -= OnConfigurationPopupPerformed;
            _configurationOptionArea.Reset();
        }

        base.Dispose();
    }

    /// <summary>
    /// Disposes through the DetailsAreas getter, then clears the backing fields directly. This
    /// skips the setters, so no change notifications are raised and the old details areas are not
    /// disposed a second time.
    /// </summary>
    private void DisposeAreas()
    {
        if (DetailsAreas != null)
        {
            foreach (var detailsArea in DetailsAreas)
            {
                detailsArea.Dispose();
            }
        }

        _detailsAreas = null;

        UnpluggedArticlesArea?.Dispose();
        _unpluggedArticlesArea = null;

        ProductOverviewArea?.Dispose();
        _productOverviewArea = null;
    }

    /// <summary>
    /// Turns filtered change groups into the slots and racks the overview must update. Slots are
    /// kept when they have no association or when both ends are set and their parent device has the
    /// current device's id. Changed articles contribute the slot they are plugged into. Racks come
    /// from the changes and from each kept slot's source rack. For example, slot S1 of rack R1 plus
    /// an article in slot S2 of R1 yield slots S1 and S2 and racks R1.
    /// </summary>
    private void FilterChangedObjects(
        IEnumerable<List<object>> changedObjects,
        out List<Rack> racks,
        out List<Slot> slots)
    {
        racks = new List<Rack>();
        slots = new List<Slot>();

        if (_core == null)
        {
            return;
        }

        var articles = new List<Article>();
        foreach (var changedObject in changedObjects)
        {
            switch (changedObject[0])
            {
                case Slot slot:
                {
                    if (!ServiceHelper.SolutionGraph.ExistsIdentifiableAssociation(slot))
                    {
                        slots.Add(slot);
                        break;
                    }

                    if (slot is { Source: not null, Target: not null })
                    {
                        var parentDevice = ServiceHelper.SolutionGraph.GetParent<Device>(slot);
                        if (parentDevice != null && _core.CurrentDevice.Id == parentDevice.Id)
                        {
                            slots.Add(slot);
                        }
                    }

                    break;
                }
                case Rack rack:
                    racks.Add(rack);
                    break;
                case Article article:
                    articles.Add(article);
                    break;
            }
        }

        slots.AddRange(
            articles.DistinctBy(item => item.Id).Select(article => article.GetSlotIncoming(ServiceHelper.SolutionGraph)).Where(
                slot => slot != null));
        // Sorting comes before DistinctBy, so slots are returned in rack position order with the
        // first occurrence of each id kept.
        slots = slots.OrderBy(item => item.SlotPositionInRack).DistinctBy(slot => slot.Id).ToList();

        racks.AddRange(slots.Select(slot => slot.Source as Rack).Where(rack => rack != null));
        racks = racks.DistinctBy(rack => rack.Id).ToList();
    }

    private bool HasConfigurationOptionChanged(IEnumerable<List<object>> recordedObjects)
    {
        return recordedObjects.Any(objects => objects[0] is ConfigurationOption);
    }

    private void OnConfigurationPopupPerformed()
    {
        ConfiguratorLayoutHelper.RaiseOpenInfoPopup(
            PopupTypes.ConfigurationOptionEditor, PopupAreas.Center);
    }

    /// <summary>
    /// Only List instances are handled; other enumerables are ignored. Mixed article types show a
    /// localized error box, log a warning and place nothing. An empty list gives a null type, which
    /// reaches the default branch.
    /// </summary>
    private void OnPlaceCatalogItems(IEnumerable<PlaceCatalogItemValueObject> items, IIdentifiable<string> placementTarget)
    {
        if (items is not List<PlaceCatalogItemValueObject> placeCatalogItems)
        {
            return;
        }

        if (!CheckAllSameArticleType(placeCatalogItems, out var articleType))
        {
            _dialogService?.ShowLocalizedMessageBox(
                ServiceHelper.LocaleText,
                InconsistencyArticleTypes,
                PlacingError,
                string.Empty,
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            GLog.Warning(this, new ModularDeviceConfiguratorException("All items to be placed must have the same article type."));
            return;
        }

        switch (articleType)
        {
            case "Module":
                CreateModules(placeCatalogItems, placementTarget);
                break;
            // This guarded case must stay above the plain "Rack" case: for device types whose
            // racks must be added as accessories, racks take the accessory path instead of
            // CreateRacks.
            case "Rack" when _core.CurrentDevice.DeviceTypeId.RacksHaveToBeAddedAsAccessory():
            case "Accessory":
                CreateAccessories(placeCatalogItems, placementTarget);
                break;
            case "Rack":
                CreateRacks(placeCatalogItems);
                break;
            default:
                GLog.Warning(this, new ModularDeviceConfiguratorException($"Unknown type of the element to be placed.({articleType})"));
                break;
        }
    }

    private void OnRuleInfoChanged(RuleInfoValueObject ruleInfos)
    {
        RuleMetaInfos = ruleInfos;
    }

    /// <summary>
    /// Maps the core's rack selection to overview rack view models for later module placement. A
    /// null selection or a missing overview leaves the previous value in place.
    /// </summary>
    private void OnSelectedRackChanged(IEnumerable<Rack> racks)
    {
        if (racks == null || ProductOverviewArea == null)
        {
            return;
        }

        _lastSelectedRacks = ProductOverviewArea.GetSuitableRackViewModels(racks.ToArray()).ToList();
    }

    /// <summary>
    /// Each non-null slot is resolved to its rack. Slots without a rack are dropped and duplicate
    /// racks are merged before mapping to view models.
    /// </summary>
    private void OnSelectedSlotChanged(IEnumerable<Slot> slots)
    {
        if (slots == null || ProductOverviewArea == null)
        {
            return;
        }

        var selectedRacks = slots.Where(slot => slot != null).Select(slot => slot.GetRack(ServiceHelper.SolutionGraph))
                                 .Where(item => item != null).Distinct().ToList();
        _lastSelectedRacks = ProductOverviewArea.GetSuitableRackViewModels(selectedRacks.ToArray())
                                                .ToList();
    }

    /// <summary>
    /// Both commands open the check area through ConfiguratorLayoutHelper: this one filtered to
    /// acknowledgements, the error-list command to normal rules. The filter arrives in
    /// OnShowDetailsArea as additionalInfos.
    /// </summary>
    private void OnShowAcknowledgementCommandExecute()
    {
        ConfiguratorLayoutHelper.RaiseShowDetailsArea(
            DetailsAreaTypes.CheckArea, ViolationTypes.OnlyAcknowledgement);
    }

    /// <summary>
    /// Picks the details area by its view model type, refreshes it with the extra info and then
    /// selects it. An area type outside the three known values throws, and a type with no matching
    /// area changes nothing.
    /// </summary>
    private void OnShowDetailsArea(DetailsAreaTypes areaType, object additionalInfos)
    {
        DetailsViewModelBase selectedArea;
        switch (areaType)
        {
            case DetailsAreaTypes.ArticleSummary:
                selectedArea = DetailsAreas.FirstOrDefault(item => item is ArticleSummaryViewModel);
                break;
            case DetailsAreaTypes.ArticleProperties:
                selectedArea = DetailsAreas.FirstOrDefault(item => item is ArticlePropertiesViewModel);
                break;
            case DetailsAreaTypes.CheckArea:
                selectedArea = DetailsAreas.FirstOrDefault(item => item is CheckAreaViewModel);
                break;
            default:
                throw new ModularDeviceConfiguratorException($"Unknown value of DetailsAreaTypes: {areaType}");
        }

        if (selectedArea == null)
        {
            return;
        }

        selectedArea.Refresh(additionalInfos);
        SelectedDetailsAreaArea = selectedArea;
    }

    private void OnShowErrorListCommandExecute()
    {
        ConfiguratorLayoutHelper.RaiseShowDetailsArea(
            DetailsAreaTypes.CheckArea, ViolationTypes.OnlyNormalRule);
    }

    private void RefreshArticlesSummary()
    {
        var articleSummaryDetailsViewModel = DetailsAreas?.FirstOrDefault(item => item is ArticleSummaryViewModel);
        articleSummaryDetailsViewModel?.Refresh();
    }

    private void RefreshUnplugArticlesArea()
    {
        UnpluggedArticlesArea?.Refresh();
    }

    /// <summary>
    /// Called from the constructor; each command only raises a ConfiguratorLayoutHelper event.
    /// </summary>
    internal sealed override void RegistCommands()
    {
        base.RegistCommands();
        ShowErrorListCommand = new DelegateCommand(OnShowErrorListCommandExecute);
        ShowAcknowledgementCommand = new DelegateCommand(OnShowAcknowledgementCommandExecute);
    }

    /// <summary>
    /// Called from the constructor before DefineAreas, so handlers can run while the areas are
    /// still null; the selection handlers check for that. The filter passed to Attach is
    /// ChangeTrackingFilter.
    /// </summary>
    internal sealed override void RegistEvents()
    {
        base.RegistEvents();

        if (_core != null)
        {
            _core.SelectedRackChanged += OnSelectedRackChanged;
            _core.SelectedSlotChanged += OnSelectedSlotChanged;
            _core.PlaceCatalogItems += OnPlaceCatalogItems;
            _core.RuleInfoChanged += OnRuleInfoChanged;
        }

        ServiceHelper.ChangeTracking.Manager.Attach(this, ChangeTrackingFilter);

        ConfiguratorLayoutHelper.ShowDetailsArea += OnShowDetailsArea;
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();
        ShowErrorListCommand = null;
        ShowAcknowledgementCommand = null;
    }

    /// <summary>
    /// Mirrors RegistEvents: it removes the same core handlers, detaches from change tracking and
    /// unhooks ShowDetailsArea.
    /// </summary>
    internal override void UnregistEvents()
    {
        base.UnregistEvents();

        if (_core != null)
        {
            _core.SelectedRackChanged -= OnSelectedRackChanged;
            _core.SelectedSlotChanged -= OnSelectedSlotChanged;
            _core.PlaceCatalogItems -= OnPlaceCatalogItems;
            _core.RuleInfoChanged -= OnRuleInfoChanged;
        }

        ServiceHelper.ChangeTracking.Manager.Detach(this);

        ConfiguratorLayoutHelper.ShowDetailsArea -= OnShowDetailsArea;
    }

    #endregion

    #region IObserver Members

    /// <summary>
    /// Handles change groups of the shape ChangeTrackingFilter returns and ignores any other
    /// sender. The groups are copied into lists so that their first element can be inspected. A
    /// configuration-option change rebuilds every slot of the racks the current device reports and
    /// then returns. Otherwise only the filtered slots and racks are updated.
    /// </summary>
    public void ObserverSubjectUpdated(object sender, object arg)
    {
        if (sender is not List<IEnumerable<object>> changes)
        {
            return;
        }

        foreach (var detailsViewModel in DetailsAreas)
        {
            detailsViewModel.Refresh();
        }

        var recordedObjects = changes.Select(recordedObject => recordedObject.ToList()).ToList();

        RefreshArticlesSummary();
        RefreshUnplugArticlesArea();

        if (ProductOverviewArea == null || _core == null)
        {
            return;
        }

        if (HasConfigurationOptionChanged(recordedObjects))
        {
            // Option changes can affect every slot, so all slots of the listed racks are updated
            // rather than only the changed ones.
            var slotsToUpdate = _core.CurrentDevice.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph)
                                     .SelectMany(rack => rack.GetSlots(ServiceHelper.SolutionGraph))
                                     .ToList();
            ProductOverviewArea.UpdateSlots(slotsToUpdate.ToArray());
            ProductOverviewArea.UpdateCurrentSelection();
            foreach (var rackViewModel in ProductOverviewArea.Racks)
            {
                rackViewModel.Refresh();
            }

            return;
        }

        FilterChangedObjects(recordedObjects, out var racks, out var slots);

        // UpdateSlots reports whether old slots were deleted. In that case, and only while the
        // core allows it, the next empty slot on the last selected racks is selected; otherwise
        // the current selection is updated in place.
        var oldSlotsDeleted = ProductOverviewArea.UpdateSlots(slots.ToArray());
        ProductOverviewArea.UpdateRacks(racks.ToArray());

        if (oldSlotsDeleted && _core.CanSelectNextSlot)
        {
            ProductOverviewArea.SelectNextEmptySlot(_lastSelectedRacks);
        }
        else
        {
            ProductOverviewArea.UpdateCurrentSelection();
        }

        // Reset after every filtered update, so a false value set elsewhere suppresses next-slot
        // selection for a single update only.
        _core.CanSelectNextSlot = true;

        RaisePropertyChanged(nameof(CanShowDeviceDimensionRulers));

        foreach (var rackViewModel in ProductOverviewArea.Racks)
        {
            rackViewModel.Refresh();
        }
    }

    #endregion
}
