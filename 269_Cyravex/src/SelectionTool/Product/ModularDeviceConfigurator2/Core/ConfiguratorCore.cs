/*
 * Holds the selection and placement state of a modular device configurator and passes changes to
 * subscribers through events. Setting the selected slots, racks, catalog items or rule info stores
 * the value, turns null into an empty list where that applies, and raises the matching event. To
 * place catalog items, each article is checked against its cached accessory choice. Items with a
 * usable choice go straight out through PlaceCatalogItems. Any item without one opens an info
 * popup; its close handler opens an accessory chooser, which then replays the stored placement
 * request. Dispose clears subscribers first, then saves the current device's slot selection, then
 * drops the state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Xml.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    public class ConfiguratorCore : IDisposable
    {
        #region Constructors

        // This constructor is called from Prism Infrastructure with the UiContext
        public ConfiguratorCore(ITextProvider<string> textProvider, IProductService productService)
        {
            // TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has
            // no synchronization context. The failure is only logged, the field stays null, and
            // CurrentScheduler tries the capture again on its first read.
            try
            {
                if(_currentTaskScheduler == null)
                {
                    _currentTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                }
            }
            catch (Exception ex)
            {
                GLog.Warning(this, new ModularDeviceConfiguratorException("Error can occur when switching between devices. This occurs particularly when using threads.", ex));
            }
            

            // Starting with empty lists keeps the getters from returning null before any selection
            // is made.
            this._selectedCatalogItems = new List<CatalogItem>();
            this._selectedSlots = new List<Slot>();
            this._selectedRacks = new List<Rack>();

            TextProvider = textProvider;
            ProductService = productService;
            this.CanSelectNextSlot = true; // Initialize CanSelectNextSlot to true, it needs to be true because there should be a correct drag and drop between model and plugin.

            // The factory decides which articles get the selection-engine chooser and builds
            // accessory selections for a slot. It is created once here and shared by placement,
            // the choice of popup type and TryChangeAccessories.
            AccessorySelectionFactory = new AccessorySelectionFactory(new TstServiceWrapper(ServiceLocator.Current));
        }

        #endregion Constructors

        #region ActivatedDropTarget

        public event Action<DragAndDropContainer> ActivatedDropTarget;

        #endregion ActivatedDropTarget

        #region MarkFromOutside

        public event Action<IEnumerable<IIdentifiable<string>>> MarkFromOutside;

        #endregion MarkFromOutside

        #region PlaceCatalogItems

        public event Action<IEnumerable<PlaceCatalogItemValueObject>, IIdentifiable<string>> PlaceCatalogItems;

        #endregion PlaceCatalogItems

        #region RuleInfoChanged

        public event Action<RuleInfoValueObject> RuleInfoChanged;

        #endregion RuleInfoChanged

        #region SelectedCatalogItemsChanged

        public event Action<IEnumerable<CatalogItem>> SelectedCatalogItemsChanged;

        #endregion SelectedCatalogItemsChanged

        #region SelectedRackChanged

        public event Action<IEnumerable<Rack>> SelectedRackChanged;

        #endregion SelectedRackChanged

        #region SelectedSlotChanged

        public event Action<IEnumerable<Slot>> SelectedSlotChanged;

        #endregion SelectedSlotChanged

        #region AccessoryChangedByUser

        /// <summary>
        /// Recomputed on every SelectedSlots assignment; it stays true only across a change that
        /// keeps at least one slot in common with the previous selection.
        /// </summary>
        public bool AccessoryChangedByUser { get; set; }

        #endregion AccessoryChangedByUser

        #region CanSelectNextSlot

        /// <summary>
        /// Sets and Gets whether nexts slot are ready to be selected.
        /// </summary>
        public bool CanSelectNextSlot { get; set; }

        #endregion CanSelectNextSlot

        #region CurrentDevice

        /// <summary>
        /// Supplies the DeviceTypeId for every accessory lookup in this class and the key for saved
        /// slot selections.
        /// </summary>
        public Device CurrentDevice { get; set; }

        #endregion CurrentDevice

        #region CurrentRuleInfo

        /// <summary>
        /// Every assignment, even of the same object, raises RuleInfoChanged with the new value.
        /// </summary>
        public RuleInfoValueObject CurrentRuleInfo
        {
            get => this._currentRuleInfo;
            set
            {
                this._currentRuleInfo = value;
                RaiseRuleInfoChanged(this._currentRuleInfo);
            }
        }

        #endregion CurrentRuleInfo

        #region CurrentScheduler

        /// <summary>
        /// Captures the scheduler lazily if the constructor could not. A first read from a thread
        /// without a synchronization context throws at that point instead.
        /// </summary>
        public TaskScheduler CurrentScheduler => this._currentTaskScheduler ?? (this._currentTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext());

        #endregion CurrentScheduler

        #region InternalCatalogItemSelection

        public bool InternalCatalogItemSelection { get; set; }

        #endregion InternalCatalogItemSelection

        #region IsPlaceByCatalog

        /// <summary>
        /// Sets and Gets Whether the ModularDeviceConfigurator has a placement via catalog
        /// (affects the use of the filter view)
        /// </summary>
        /// <value>
        /// <c>true</c> if [is place by catalog]; otherwise, <c>false</c>.
        /// </value>
        public bool IsPlaceByCatalog { get; set; }

        #endregion IsPlaceByCatalog

        #region LastSlotSelection

        /// <summary>
        /// Property last selected slot to identify double-clicking
        /// </summary>
        public Dictionary<Device, IEnumerable<Slot>> LastSlotSelection { get; private set; } = new Dictionary<Device, IEnumerable<Slot>>();

        #endregion LastSlotSelection

        #region ModuleNameId

        public string ModuleNameId { get; set; }

        #endregion ModuleNameId

        #region ProductService

        public IProductService ProductService { get; }

        #endregion ProductService

        #region AccessorySelectionFactory

        public AccessorySelectionFactory AccessorySelectionFactory { get; }

        #endregion AccessorySelectionFactory

        #region SelectedCatalogItems

        /// <summary>
        /// Null is stored as an empty list, subscribers are told, and then the accessory selections
        /// of the articles in the new selection are announced again. That refresh reads
        /// CurrentDevice.DeviceTypeId for each accessory type it finds.
        /// </summary>
        public IEnumerable<CatalogItem> SelectedCatalogItems
        {
            get => this._selectedCatalogItems;
            set
            {
                this._selectedCatalogItems = value ?? new List<CatalogItem>();
                RaiseSelectedCatalogItemsChanged(this._selectedCatalogItems);
                SyncSelectedCatalogItemsWithAccessorySelection();
            }
        }

        #endregion SelectedCatalogItems

        #region SelectedRacks

        /// <summary>
        /// Null becomes an empty list. The call resolves to the Rack overload of
        /// RaiseSelectedSlotChanged, which raises SelectedRackChanged rather than
        /// SelectedSlotChanged.
        /// </summary>
        public IEnumerable<Rack> SelectedRacks
        {
            get => this._selectedRacks;
            set
            {
                this._selectedRacks = value ?? new List<Rack>();
                RaiseSelectedSlotChanged(_selectedRacks);
            }
        }

        #endregion SelectedRacks

        #region SelectedSlots

        /// <summary>
        /// Gets or sets the selected slots, setting also fires event
        /// </summary>
        /// <value>The selected slots.</value>
        public IEnumerable<Slot> SelectedSlots
        {
            get => this._selectedSlots ?? new List<Slot>();
            set
            {
                // The flag is computed against the old selection before that selection is
                // overwritten.
                AccessoryChangedByUser = GetAccessoryChangedByUserStatus(this._selectedSlots, value, AccessoryChangedByUser);
                this._selectedSlots = value ?? new List<Slot>();
                RaiseSelectedSlotChanged(this._selectedSlots);
            }
        }

        #endregion SelectedSlots

        #region Dispose

        /// <summary>
        /// Order matters here. Clearing the events first means the setters called below notify
        /// nobody. The slot selection is saved before the slot field is dropped, so
        /// GetLastSlotSelection can still return it later.
        /// </summary>
        public void Dispose()
        {
            DisposeEvents();
            SaveLastSlotSelection();
            this._selectedCatalogItems = null;
            this._tempCatalogItemsAreToBePlaced = null;
            this._tempPlacementTarget = null;
            this._selectedSlots = null;
            this._selectedRacks = null;
            // Going through the setter leaves an empty list instead of null and runs the accessory
            // refresh on that empty selection. The rule-info setter below likewise raises only
            // into the cleared event.
            this.SelectedCatalogItems = null;
            this.CurrentRuleInfo = null;
        }

        private void DisposeEvents()
        {
            this.SelectedCatalogItemsChanged   = null;
            this.SelectedSlotChanged           = null;
            this.PlaceCatalogItems             = null;
            this.RuleInfoChanged               = null;
            this.ActivatedDropTarget           = null;
            this.MarkFromOutside               = null;
        }
        #endregion Dispose



        /// <summary>
        /// Gets the accessory changed by user status.
        /// </summary>
        /// <param name="oldSlots">The old slots.</param>
        /// <param name="newSlots">The new slots.</param>
        /// <param name="accessoryChangedByUser">If true, slots with replug will be added to slots can be selected without warning popup. </param>
        /// <returns></returns>
        private bool GetAccessoryChangedByUserStatus(IEnumerable<Slot> oldSlots, IEnumerable<Slot> newSlots, bool accessoryChangedByUser)
        {
            // Intersect uses the default equality of Slot. Example: old {A, B} and new {B, C} with
            // the flag true give true; new {C} gives false; any call with the flag false gives
            // false.
            if(newSlots == null)
            {
                newSlots = new List<Slot>();
            }
            return oldSlots.Intersect(newSlots).ToList().Any() && accessoryChangedByUser;
        }

        public AccessoriesSelectionItem GetAccessoriesSelection(string accessoryType, bool createIfEmpty = false)
        {
            // A null or empty type is rejected, with the argument error wrapped in the
            // configurator's own exception type.
            if(string.IsNullOrEmpty(accessoryType))
            {
                throw new ModularDeviceConfiguratorException("accessorie selection could not found", new ArgumentNullException("accessoryType"));
            }
           
            var accessoriesSelection = ServiceHelper.AccessoryTypeService.GetExistingAccessoryChoice(accessoryType, CurrentDevice.DeviceTypeId);
            // When the product marks this accessory type with DontCacheAccessoriesSelection, any
            // stored choice is ignored. So with createIfEmpty, a fresh selection is created and
            // registered on every call.
            if (ServiceHelper.ProductService.GetPropertyValueById(accessoryType, "DontCacheAccessoriesSelection", false).AsBool())
                accessoriesSelection = null;
            if (accessoriesSelection == null && createIfEmpty)
            {
                // The new selection is keyed by accessory type and the current device's type id
                // and is registered with the service before it is returned. Without createIfEmpty
                // the result can be null.
                accessoriesSelection = new AccessoriesSelectionItem(accessoryType, CurrentDevice.DeviceTypeId);
                ServiceHelper.AccessoryTypeService.AddAccessoriesSelection(accessoriesSelection);
            }
            return accessoriesSelection;
        }

        
        private PopupTypes GetAccessorySelectionType(CatalogItem catalogItem)
        {
            // Non-articles, and articles the factory has no selection for, get the plain chooser.
            // Only articles the factory handles get the selection-engine chooser.
            if((!catalogItem.IsArticle || !AccessorySelectionFactory.HasAccessorySelection(catalogItem.Mlfb)))
            {
                return PopupTypes.AccessoriesChooser;
            }

            return PopupTypes.AccessoriesChooserSelectionEngine;
        }

        private CatalogItem GetCatalogItem(object additionalInfos)
        {
            // Expects the two-element payload built in OpenPlaceCatalogItemInfoPopup, with the
            // text first and the catalog item second. Any other shape, or a second element of
            // another type, yields null.
            if (additionalInfos is object[] infosArray && 2 == infosArray.Length)
                return infosArray[1] as CatalogItem;
            return null;
        }

        /// <summary>
        /// Gets the last slot selection.
        /// </summary>
        /// <param name="device">device</param>
        /// <returns></returns>
        public IEnumerable<Slot> GetLastSlotSelection(Device device)
        {
            // A null device yields an empty list without touching the dictionary. Otherwise the
            // stored list for that device is returned, and a null lookup result becomes an empty
            // list.
            if(null == device)
            {
                return new List<Slot>();
            }
            if(LastSlotSelection == null)
            {
                LastSlotSelection = new Dictionary<Device, IEnumerable<Slot>>();
            }

            var keyValue = LastSlotSelection.GetKeyValue(device);
            return keyValue ?? new List<Slot>();
        }

        public IEnumerable<XElement> GetSlotAreas(XElement rootElement)
        {
            // The query is deferred, so it walks rootElement's descendants each time the result is
            // enumerated. It keeps elements whose Name attribute begins with one of the four
            // slot-area prefixes: for example, "SFP_Slot_2" matches and "Slot_SFP" does not.
            return (from XElement item in rootElement.Descendants()
                    where null != item.Attribute(NameAttribute)
                    let element = item
                    select new { element, attribute = element.Attribute(NameAttribute) }
                        into a
                        where a.attribute != null &&
                              (a.attribute.Value.StartsWith(SlotAreaDefaultName1) ||
                               a.attribute.Value.StartsWith(SlotAreaDefaultName2) ||
                               a.attribute.Value.StartsWith(SlotAreaDefaultName3) ||
                               a.attribute.Value.StartsWith(SlotAreaDefaultName4))
                        select a.element);
        }

        /// <summary>
        /// Called when a popup result is available.
        /// </summary>
        /// <param name="popupType">Type of the popup.</param>
        /// <param name="additionalInfos">The additional infos.</param>
        private void OnPopupClose(PopupTypes popupType, object additionalInfos)
        {
            // This handler drives a two-step popup chain: the info popup leads to an accessory
            // chooser, and closing the chooser replays the pending placement.
            switch (popupType)
            {
                case PopupTypes.PreAccessoriesInfo:
                    // Each step unsubscribes first so the handler runs once per popup. If no
                    // catalog item arrives, the chain ends here with no handler attached.
                    ConfiguratorLayoutHelper.CloseInfoPopup -= OnPopupClose;
                    var catalogItem = GetCatalogItem(additionalInfos);
                    if (null == catalogItem) break;
                    // The chooser opens full-size for the single catalog item from the payload,
                    // and the handler is attached again so it receives the chooser's close.
                    ConfiguratorLayoutHelper.RaiseOpenInfoPopup(GetAccessorySelectionType(catalogItem),
                                                                PopupAreas.Full, new List<CatalogItem> { catalogItem });
                    ConfiguratorLayoutHelper.CloseInfoPopup += OnPopupClose;
                    break;
                case PopupTypes.AccessoriesChooser:
                case PopupTypes.AccessoriesChooserSelectionEngine:
                    ConfiguratorLayoutHelper.CloseInfoPopup -= OnPopupClose;
                    // A null or empty result means the chooser produced no choice, so nothing is
                    // placed and the pending items and target stay stored.
                    if (string.IsNullOrEmpty(additionalInfos?.ToString())) break;
                    // Replays the request stored by the public RaisePlaceCatalogItems. The
                    // UseCached action it passes replaces the action that a factory selection
                    // would otherwise resolve for each article.
                    RaisePlaceCatalogItems(_tempCatalogItemsAreToBePlaced, _tempPlacementTarget,
                                           AccessorySelectionContextAction.UseCached());
                    break;
            }
        }

        /// <summary>
        /// Opens the place catalog item info popup.
        /// </summary>
        /// <param name="undefinedCatalogItem">catalog item is undefined</param>
        /// <param name="undefinedAccessoryTextId">The undefined accessory text id.</param>
        private void OpenPlaceCatalogItemInfoPopup(
            IEnumerable<CatalogItem> undefinedCatalogItem, string undefinedAccessoryTextId)
        {
            // The sequence is materialized once, so the count and the first item come from the
            // same list.
            var undefinedCatalogItems = undefinedCatalogItem.ToList();
            if (!undefinedCatalogItems.Any()) return;
            // The localized text is used as a format string with the count as its only argument;
            // for three undefined items, a {0} placeholder becomes 3.
            undefinedAccessoryTextId = string.Format(ServiceHelper.LocaleText.GetText(undefinedAccessoryTextId), undefinedCatalogItems.Count);
            // The close handler is attached before the popup is raised. Only the first undefined
            // item travels in the payload, so the chooser that follows is opened for that one
            // item.
            ConfiguratorLayoutHelper.CloseInfoPopup += OnPopupClose;
            ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.PreAccessoriesInfo, PopupAreas.Center, new object[] {
                                                                                           undefinedAccessoryTextId,
                                                                                           undefinedCatalogItems.FirstOrDefault() });
        }

        /// <summary>
        /// Raises the activated drop target async.
        /// </summary>
        /// <param name="container">The container with infos about the drop target.</param>
        public void RaiseActivatedDropTargetAsync(DragAndDropContainer container)
        {
            // A null container is dropped; otherwise subscribers run synchronously on the calling
            // thread.
            if (container == null) return;
            this.ActivatedDropTarget?.Invoke(container);
        }

        /// <summary>
        /// Raises the MarkIdentifiables action in the ModularDeviceConfigurator.
        /// It marks the given identfiables if they exist on the ModularDeviceConfigurator.
        /// </summary>
        /// <param name="identifiables">The identifiables.</param>
        public void RaiseMarkIdentifiables(IEnumerable<IIdentifiable<string>> identifiables)
        {
            // Null is replaced by an empty list, so subscribers always receive a sequence.
            if (identifiables == null)
                identifiables = new List<IIdentifiable<string>>();
            this.MarkFromOutside?.Invoke(identifiables);
        }

        /// <summary>
        /// To raise place catalog items on mdc, you set the items in catalogItemsAreToBePlaced of and placementTarget to the target.
        /// The keys in the <see cref="catalogItemsAreToBePlaced"/> will be placed for the amount in the dictionary.
        /// </summary>
        /// <param name="catalogItemsAreToBePlaced">The item with that key is to be placed the amount which is noted in the value</param>
        /// <param name="placementTarget">Placement target or null</param>
        /// <param name="actionToTake">If this argument is passed, the accessory selection will be bypassed.</param>
        public void RaisePlaceCatalogItems(Dictionary<CatalogItem, int> catalogItemsAreToBePlaced,
                                           IIdentifiable<string> placementTarget = null,
                                           AccessorySelectionContextAction actionToTake = null)
        {
            // The call ends with no event and no popup in three cases: the input is null, the
            // input is empty, or the target is something other than null, a Slot, a Module or a
            // Device.
            if (catalogItemsAreToBePlaced == null || !catalogItemsAreToBePlaced.Any() || PlacementTargetIsInvalid(placementTarget)) return;
            // The request is stored before anything else so OnPopupClose can replay it if a popup
            // interrupts the placement.
            this._tempPlacementTarget = placementTarget;
            this._tempCatalogItemsAreToBePlaced = catalogItemsAreToBePlaced;

            List<CatalogItem> undefinedCatalogItem = new List<CatalogItem>();
            List<PlaceCatalogItemValueObject> catalogItems = new List<PlaceCatalogItemValueObject>();
            CheckCachedAccessorySelection(catalogItemsAreToBePlaced, placementTarget, catalogItems, undefinedCatalogItem, actionToTake);
            undefinedCatalogItem = undefinedCatalogItem.Distinct().ToList();

            if (!undefinedCatalogItem.Any())
            {
                // remove users accessory choice
                if (_accessoryType != null && ServiceHelper.ProductService.GetPropertyValueById(_accessoryType, "DontCacheAccessoriesSelection", false).AsBool())
                    ServiceHelper.AccessoryTypeService.RemoveAccessoriesChoice(_accessoryType, CurrentDevice.DeviceTypeId);
                //Modules with the same scheme-connect to the slot with the least connect
                this.RaisePlaceCatalogItems(catalogItems, this._tempPlacementTarget);
                // The pending request is cleared only on this path. When the popup opens instead,
                // it stays stored for the replay.
                this._tempCatalogItemsAreToBePlaced = null;
                this._tempPlacementTarget = null;
            }
            else
            {
                //One of the modules has no scheme, show dialog
                this.OpenPlaceCatalogItemInfoPopup(undefinedCatalogItem, UndefinedAccessoryTextId);
            }
        }

        private void CheckCachedAccessorySelection(Dictionary<CatalogItem, int> catalogItemsAreToBePlaced, IIdentifiable<string> placementTarget,
            List<PlaceCatalogItemValueObject> catalogItems, List<CatalogItem> undefinedCatalogItem, AccessorySelectionContextAction actionToTake = null)
        {
            // Each entry is either skipped, added to catalogItems with its amount and accessory
            // Mlfbs, or added to undefinedCatalogItem to wait for a user choice. Example: {A: 2,
            // B: 0, C: 1} skips B at once and resolves A and C.
            foreach (var currentCatalogItemAmountKVP in catalogItemsAreToBePlaced)
            {
                var amount = currentCatalogItemAmountKVP.Value;
                // Only zero is skipped; any other amount, negative ones included, is passed on
                // unchanged.
                if(amount == 0)
                    continue;

                var currentCatalogItem = currentCatalogItemAmountKVP.Key;

                #region Bypass

                // Null keys and non-articles are skipped, so this path never places them.
                if(null == currentCatalogItem || !currentCatalogItem.IsArticle)
                    continue;

                // A product property on the item names its accessory type; when that is empty, the
                // first type from the accessory service is used. The result goes into a static
                // field that all instances share and that RaisePlaceCatalogItems reads after the
                // loop.
                _accessoryType = ServiceHelper.ProductService.GetPropertyValueById(currentCatalogItem.Mlfb, "UserSelectorAccessoryChooser", false).AsString();
                if (string.IsNullOrEmpty(_accessoryType))
                    _accessoryType = ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(currentCatalogItem.Mlfb).FirstOrDefault();

                #endregion

                // Without an accessory type, the item is placed as it is, with no accessory Mlfbs
                // and no properties.
                if (string.IsNullOrEmpty(_accessoryType))
                {
                    catalogItems.Add(new PlaceCatalogItemValueObject(currentCatalogItem,
                        new List<string>(), amount, new Dictionary<string, string>()));
                    continue;
                }

                var accessoriesSelection = ServiceHelper.AccessoryTypeService.GetExistingAccessoryChoice(_accessoryType, CurrentDevice.DeviceTypeId);
                // An article that has an accessory type but no stored choice for this device type
                // cannot be placed yet.
                if (null == accessoriesSelection)
                {
                    undefinedCatalogItem.Add(currentCatalogItem);
                    continue;
                }

                if (AccessorySelectionFactory.HasAccessorySelection(currentCatalogItem.Mlfb))
                {
                    // The factory selection is built for the placement target when that target is
                    // a slot. Otherwise it uses the first selected slot, which may be null.
                    var slot = (placementTarget as Slot) ?? this.SelectedSlots.FirstOrDefault();
                    var accessorySelection = AccessorySelectionFactory.ProduceAccessorySelection(
                        currentCatalogItem.Mlfb, this.CurrentDevice, slot);
                    // An action passed in by the caller takes precedence over the one the
                    // selection resolves from the cached choice.
                    var actionFromAccessory = actionToTake ?? accessorySelection.ResolveActionForCachedSelection(accessoriesSelection);
                    var mlfbsToAdd = accessoriesSelection.AccessoryMlfbs;
                    // UseSpecific swaps in its own Mlfbs. OpenConfigurator discards the cached
                    // choice and sends the item to the popup. Every other action type keeps the
                    // cached Mlfbs.
                    switch (actionFromAccessory.Type)
                    {
                        case AccessorySelectionContextActionType.UseSpecific:
                            mlfbsToAdd = actionFromAccessory.MlfbsToPlug;
                            break;
                        case AccessorySelectionContextActionType.OpenConfigurator:
                            //no accessory found -> remove old choice
                            ServiceHelper.AccessoryTypeService.RemoveAccessoriesChoice(_accessoryType, CurrentDevice.DeviceTypeId);
                            undefinedCatalogItem.Add(currentCatalogItem);
                            continue;
                    }
                    catalogItems.Add(new PlaceCatalogItemValueObject(currentCatalogItem, mlfbsToAdd, amount, accessoriesSelection.Properties)
                    {
                        AccessoriesSelection = accessoriesSelection
                    });
                    continue;
                }

                // Items the factory does not handle are placed with the cached choice as it
                // stands.
                catalogItems.Add(new PlaceCatalogItemValueObject(currentCatalogItem,
                    accessoriesSelection.AccessoryMlfbs, amount, accessoriesSelection.Properties)
                { AccessoriesSelection = accessoriesSelection });
            }
        }

        private bool PlacementTargetIsInvalid(IIdentifiable<string> placementTarget)
        {
            // Null counts as valid and means there is no explicit target; anything that is not a
            // Slot, Module or Device is refused.
            return placementTarget is not Slot &&
                    placementTarget is not Module &&
                    placementTarget is not Device &&
                    placementTarget is not null;
        }

        /// <summary>
        /// Raises the place catalog items.
        ///
        /// If place target is not null, an target is missing in the DragAndDropContainer so the model has to get the from within the action.
        /// </summary>
        /// <param name="placeCatalogItems">The place catalog items.</param>
        /// <param name="placementTarget">Placement target or null</param>
        private void RaisePlaceCatalogItems(IEnumerable<PlaceCatalogItemValueObject> placeCatalogItems, IIdentifiable<string> placementTarget)
        {
            // Subscribers receive the resolved items and the target; a null target is passed
            // through unchanged.
            PlaceCatalogItems?.Invoke(placeCatalogItems, placementTarget);
        }

        private void RaiseRuleInfoChanged(RuleInfoValueObject ruleInfo)
        {
            RuleInfoChanged?.Invoke(ruleInfo);
        }

        #region Raise

        private void RaiseSelectedCatalogItemsChanged(IEnumerable<CatalogItem> catalogItems)
        {
            SelectedCatalogItemsChanged?.Invoke(catalogItems);
        }

        private void RaiseSelectedSlotChanged(IEnumerable<Slot> slots)
        {
            SelectedSlotChanged?.Invoke(slots);
        }

        /// <summary>
        /// This Rack overload shares its name with the Slot one but raises SelectedRackChanged.
        /// </summary>
        private void RaiseSelectedSlotChanged(IEnumerable<Rack> racks)
        {
            SelectedRackChanged?.Invoke(racks);
        }

        #endregion Raise

        /// <summary>
        /// Replugs the articles.
        /// </summary>
        /// <param name="replugTarget">The replug target.</param>
        /// <param name="replugArticles">The replug articles.</param>
        public void ReplugArticles(IIdentifiable<string> replugTarget, IEnumerable<Article> replugArticles)
        {
            // Only the first article is replugged. A null target or an empty sequence does
            // nothing.
            if (null == replugTarget) return;
            var article = replugArticles.FirstOrDefault();
            if (null == article) return;
            (new ReplugArticleCommand { Article = article, Target = replugTarget }).Execute(null);
        }

        /// <summary>
        /// Saves then last slot selection to the dictionary.
        /// </summary>
        private void SaveLastSlotSelection()
        {
            // Without a current device there is no key, so nothing is saved.
            if (null == this.CurrentDevice) return;
            if (this.LastSlotSelection == null)
            {
                this.LastSlotSelection = new Dictionary<Device, IEnumerable<Slot>>();
            }
            // The old entry is removed first, and a new copy is stored only for a non-empty
            // selection. Clearing the slots therefore leaves no entry for the device, and ToList
            // stores a snapshot rather than the live sequence.
            this.LastSlotSelection.Remove(this.CurrentDevice);
            if (null != SelectedSlots && SelectedSlots.Any())
            {
                this.LastSlotSelection.SetKeyValue(this.CurrentDevice, this.SelectedSlots.ToList());
            }
        }

        /// <summary>
        /// SelectedCatalogItems can contain articles, for which an accessoryselection is required
        /// this method refires the accessorieschanged event if an catalogitem is removed from the selection and there's already a known choice for that event.
        /// thus all catalogitems have an up-to-date accessories selection
        /// </summary>
        private void SyncSelectedCatalogItemsWithAccessorySelection()
        {
            // Mlfbs come only from articles. Each accessory type is considered once, and only
            // types with a stored selection for the current device type are announced again.
            var mlfbs = SelectedCatalogItems.Where(item => item.IsArticle).Select(item => item.Mlfb)?.ToArray();
            foreach (var guid in ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(mlfbs).Distinct().Where(accessoriesType => ServiceHelper.AccessoryTypeService.HasAccessoriesSelection(accessoriesType, CurrentDevice.DeviceTypeId)))
            {
                ServiceHelper.AccessoryTypeService.RaiseAccessoriesSelectionUpdated(guid, CurrentDevice.DeviceTypeId);
            }
        }

        /// <summary>
        /// Looks if it is possible to change slot choice from import module
        /// </summary>
        /// <param name="articles">The articles.</param>
        public void TryChangeAccessories(List<Article> articles)
        {
            // Each module adds its incoming slot when an accessory type applies to it there. It
            // also adds its first accessory type, possibly null, to the consistency check.
            var slots = new List<Slot>();
            var guids = new List<string>();
            bool hasMissingAccessory = false;

            foreach (var module in articles.OfType<Module>())
            {
                var slotIncoming = module.GetSlotIncoming(ServiceHelper.SolutionGraph);
                if (ServiceHelper.AccessoryTypeService.HasAccessoriesType(ServiceHelper.SolutionGraph, module.Mlfb, slotIncoming))
                {
                    slots.Add(slotIncoming);
                }

                guids.Add(ServiceHelper.AccessoryTypeService.GetAccessoriesTypes(module.Mlfb).FirstOrDefault());
                // Set if the factory handles any one of the modules; it decides which chooser
                // opens at the end.
                hasMissingAccessory |= this.AccessorySelectionFactory.HasAccessorySelection(module);
            }

            // All modules must share exactly one accessory type. Types X, X, Y give two distinct
            // values and show the info popup. No modules at all give zero values and also show it.
            // Two modules that both lack a type give one null value and pass.
            if (guids.Distinct().Count() != 1)
            {
                var text = ServiceHelper.LocaleText.GetText(DifferentAccessoryType);
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.SimpleInfo, PopupAreas.Center,
                                    new object[] { text });

                return;
            }

            // Null slots are removed, and slots that repeat an Id are kept once, with the first
            // occurrence winning.
            slots = slots.Where(slot => null != slot).DistinctBy(slot => slot.Id).ToList();

            if (!slots.Any()) return;
            // Assigning through the setter raises SelectedSlotChanged and recomputes
            // AccessoryChangedByUser against the previous slots. The chooser then opens for the
            // current catalog selection.
            SelectedSlots = slots;
            ConfiguratorLayoutHelper.RaiseOpenInfoPopup(
                 hasMissingAccessory ? PopupTypes.AccessoriesChooserSelectionEngine : PopupTypes.AccessoriesChooser,
                 PopupAreas.Full,
                 SelectedCatalogItems);
        }



        #region Fields

        /// <summary>
        /// Name prefixes that GetSlotAreas matches with StartsWith against each element's Name
        /// attribute.
        /// </summary>
        private const string SlotAreaDefaultName1  = "EM_Slot";
        private const string SlotAreaDefaultName2  = "SFP_Slot";
        private const string SlotAreaDefaultName3  = "IF_IE_Combo_Slot";
        private const string SlotAreaDefaultName4  = "Keyplug_Slot";
        private const string NameAttribute         = "Name";

        /// <summary>
        /// Text id whose localized text OpenPlaceCatalogItemInfoPopup formats with the count of
        /// undefined items.
        /// </summary>
        public const string UndefinedAccessoryTextId = "MDC.Placeing.UndefinedAccessory";

        #endregion Fields

        #region Constants
        /// <summary>
        /// Text id shown by TryChangeAccessories when the modules do not share exactly one
        /// accessory type.
        /// </summary>
        public const string DifferentAccessoryType = "MDC.ArticleSummary.DifferentAccessoryType";

        #endregion Constants

        #region RuleInfo

        /// <summary>
        /// Static, so every instance shares one value. CheckCachedAccessorySelection overwrites it
        /// for each article it looks up.
        /// </summary>
        private static string _accessoryType;

        private RuleInfoValueObject _currentRuleInfo;

        #endregion RuleInfo

        #region Scheduler

        /// <summary>
        /// Set in the constructor or on the first read of CurrentScheduler.
        /// </summary>
        private TaskScheduler _currentTaskScheduler;

        #endregion Scheduler

        #region Selection

        private IEnumerable<CatalogItem> _selectedCatalogItems;
        private IEnumerable<Rack>        _selectedRacks;
        private IEnumerable<Slot>        _selectedSlots;
        
        /// <summary>
        /// Holds the pending placement request while a popup asks for an accessory choice.
        /// OnPopupClose replays it, and a placement that needs no popup clears it.
        /// </summary>
        private Dictionary<CatalogItem, int> _tempCatalogItemsAreToBePlaced;

        private IIdentifiable<string> _tempPlacementTarget;

        #endregion Selection

        #region Properties

        /// <summary>
        /// Text Provider
        /// </summary>
        public ITextProvider<string> TextProvider { get; }

        #endregion Properties
    }
}
