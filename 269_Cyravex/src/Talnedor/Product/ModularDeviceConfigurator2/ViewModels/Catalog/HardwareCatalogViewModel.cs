/*
 * Builds a tree of catalog item view models for the configurator core's current device, keeps the
 * tree's selection in step with the core's selected catalog items, and turns catalog clicks,
 * context-menu actions and popup results into placement, comparison and smart-filter requests. The
 * constructor subscribes to business-state and layout-helper events and registers the commands. It
 * then reads the catalog type and builds the tree only when the racks returned for the current
 * device have no slots. Slot and device selection changes go through RefreshCatalog: NonFix
 * catalogs are rebuilt from scratch, while Fix catalogs keep their tree and only reselect. After
 * every build, TryReselectLastCatalogItem restores the selection from plugged slot articles, from
 * the previous core selection, or from a per-device-type fallback. Items added to or removed from
 * the technical compare popup are collected in _compareItems, which drives the compare bar and the
 * compare dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Exceptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    /// <summary>
    /// Shared state across handlers: RootCatalogItemArea holds the tree,
    /// _internalSelectedCatalogItems mirrors the core selection as view models, and _compareItems
    /// holds compare candidates. After Dispose, _core and _internalSelectedCatalogItems are null,
    /// which is why most handlers null-check them.
    /// </summary>
    public class HardwareCatalogViewModel : MdcBaseViewModel
    {
        /// <summary>
        /// Internal selected catalog items (can have more than 1 item whereby the Core is not informed because of MDC2 not necessarily planed to have more than 1 article)
        /// </summary>
        private List<CatalogItemViewModel> _internalSelectedCatalogItems = new List<CatalogItemViewModel>();

        /// <summary>
        /// All visible compare items (current is: only articles can be compared, articles as wrapper children are also handled as "articles")
        /// </summary>
        private readonly IList<CatalogItemViewModel> _compareItems = new List<CatalogItemViewModel>();

        #region ~

        /// <summary>
        /// Set to true at the start of BuildCatalogTree and back to false in PostDefineCatalogTree.
        /// OnInfoPopupOpen reads it to postpone showing compare boxes on a tree that is still being
        /// built.
        /// </summary>
        private bool _createCatalogRunning;

        public bool CreateCatalogRunning
        {
            get => _createCatalogRunning;
            set
            {
                // Returning early avoids raising PropertyChanged when the value has not changed.
                if (_createCatalogRunning == value)
                {
                    return;
                }

                _createCatalogRunning = value;
                RaisePropertyChanged(nameof(CreateCatalogRunning));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Generic command to be executed, when trigger an item on the catalog
        /// </summary>
        public DelegateCommand<CatalogItemViewModel> ExecuteCatalogItemCommand { get; private set; }

        /// <summary>
        /// Toggles one item in or out of the current selection. The reselection paths and
        /// SelectFirstArticle use it to add items one at a time after the selection has been
        /// cleared.
        /// </summary>
        public DelegateCommand<CatalogItemViewModel> MultiSelectionCommand { get; private set; }

        /// <summary>
        /// Enabled only while ShowCompareBar is true, so the compare dialog needs at least two
        /// compare items. RefreshCommand re-evaluates it.
        /// </summary>
        public DelegateCommand OpenCompareCommand { get; set; }

        public DelegateCommand<CatalogItemViewModel> OpenSmartFilterCommand { get; private set; }

        public DelegateCommand<CatalogItemViewModel> PlaceCatalogItemCommand { get; private set; }

        /// <summary>
        /// Bound to the item under the context menu, so that the menu acts on a selected item (see
        /// OnSelectBeforContextMenuCommandExecute).
        /// </summary>
        public DelegateCommand<CatalogItemViewModel> SelectBeforContextMenuCommand { get; set; }

        public DelegateCommand<CatalogItemViewModel> SingleSelectionCommand { get; private set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Root of the view model tree. It is replaced on every rebuild and disposed before being
        /// replaced in RefreshCatalog and Dispose.
        /// </summary>
        private CatalogItemViewModel _rootCatalogItemArea;

        /// <summary>
        /// The root catalog area that contains all catalog items as tree.
        /// </summary>
        public CatalogItemViewModel RootCatalogItemArea
        {
            get => _rootCatalogItemArea;
            set
            {
                // No equality check, so every assignment notifies bindings, including the null
                // assignment during Dispose.
                _rootCatalogItemArea = value;
                RaisePropertyChanged(nameof(RootCatalogItemArea));
            }
        }

        public bool ShowCompareBar
        {
            // Derived from the compare list: one item gives false, two or more give true. The
            // setter never stores anything.
            get => _compareItems.Count > 1;
            set
            {
                // Setting false unchecks every compare item; setting true only re-raises the
                // notification so bindings read the getter again.
                if (!value)
                {
                    // Iterates over a copy, so changes made to _compareItems while the boxes are
                    // being unchecked do not disturb the loop.
                    _compareItems.ToList().ForEach(item => item.IsCompareBoxChecked = false);
                }

                RaisePropertyChanged(nameof(ShowCompareBar));
            }
        }
        #endregion

        /// <summary>
        /// Indicates that the compare boxes must be shown as soon as the running catalog construction has finished.
        /// </summary>
        private bool _reloadCompareBoxesVisibility;

        /// <summary>
        /// This <see cref="Dictionary{TKey,TValue}" /> contains all kind of device type id´s (<see cref="Device.DeviceTypeId"/>)
        /// to specify if a <see cref="BasisSelectionExpand"/> should be executed (if the catalog is built).
        /// </summary>
        private readonly Dictionary<string, BasisSelectionExpand> _deviceTypeBasisSelectionExpands = new Dictionary<string, BasisSelectionExpand>
        {
            { DeviceTypes.IndustrialCommunication.AsInterface, BasisSelectionExpand.ExpandFirstFolders }
        };

        /// <summary>
        /// Maps each expansion rule to the instance method that applies it.
        /// SetBasisSelectionExpandCatalogItems looks it up with the rule found in
        /// _deviceTypeBasisSelectionExpands.
        /// </summary>
        private readonly Dictionary<BasisSelectionExpand, Action> _selectionExpandMethods;
        private DelegateCommand<CatalogItemViewModel> _catalogItemChangedCommand;
        /// <summary>
        /// Stays null when the product service reports an unrecognised catalog type. RefreshCatalog
        /// then does nothing.
        /// </summary>
        private CatalogTypes? _catalogType;
        /// <summary>
        /// Set to null in Dispose, which makes later handlers return early.
        /// </summary>
        private ConfiguratorCore _core;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IRuleEngineService _ruleEngineService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;

        public HardwareCatalogViewModel(ConfiguratorCore core, IDialogService dialogService, IPopupService popupService
        , IDeviceFactoryService deviceFactoryService, IRuleEngineService ruleEngineService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
        {
            _core = core;
            _dialogService = dialogService;
            _popupService = popupService;
            _deviceFactoryService = deviceFactoryService;
            _ruleEngineService = ruleEngineService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService; 
            // Filled in the constructor because a field initializer cannot refer to instance
            // methods such as ExpandFirstFolders.
            _selectionExpandMethods = new Dictionary<BasisSelectionExpand, Action>
            {
                { BasisSelectionExpand.ExpandFirstFolders,  ExpandFirstFolders},
                { BasisSelectionExpand.SelectFirstArticle,  SelectFirstArticle},
            };
            // Order matters. Commands must exist before DefineRootCatalogArea, because the
            // reselection after a build runs MultiSelectionCommand, and the catalog type must be
            // read before any refresh. GetCatalogMetaData and DefineRootCatalogArea both
            // dereference _core.CurrentDevice, so the core must already have a current device.
            RegistEvents();
            RegistCommands();
            GetCatalogMetaData();
            DefineRootCatalogArea();
        }

        /// <summary>
        /// Applies the compare mode to the whole tree. Showing it sets ShowCompareBox on the root
        /// and all descendants and pre-checks the boxes of currently selected items. Hiding it
        /// clears ShowCompareBox and unchecks every box. With no tree, nothing happens.
        /// </summary>
        private void ChangeCompareBoxesVisibility(bool showCompareBox)
        {
            if (RootCatalogItemArea is null)
            {
                return;
            }

            RootCatalogItemArea.ShowCompareBox = showCompareBox;

            // Materialised once so both passes below walk the same set of descendants.
            var allCatalogItems = RootCatalogItemArea.Children.DepthFlatten(item => item.Children).ToList();
            allCatalogItems.ForEach(item => item.ShowCompareBox = showCompareBox);
            
            // This filter is lazy and is only enumerated in the show branch, after ShowCompareBox
            // has been set on every item.
            var currentDeviceCatalogItems = allCatalogItems.Where(item => item.IsSelected);
            
            if (showCompareBox)
            {
                currentDeviceCatalogItems.ForEach(item =>
                {
                    item.IsCompareBoxChecked = true;
                });
            }
            else
            {
                allCatalogItems.ForEach(item =>
                {
                    item.IsCompareBoxChecked = false;
                });
            }
        }

        /// <summary>
        /// Returns null when the core has no current device; PostDefineCatalogTree then keeps the
        /// previous root. Only the first selected slot, or null when none is selected, is passed to
        /// the builder as context.
        /// </summary>
        private CatalogItemViewModel DefineCatalogTree()
        {
            if (_core.CurrentDevice is null)
            {
                return null;
            }

            // The undo helper wraps any changes the builder makes to the solution graph while it
            // creates the tree. The finally block resets it even if CreateTree or the mapping
            // throws.
            var automaticUndoService = new AutomaticUndo(ServiceHelper.SolutionGraph);
            var catalogBuilder = new CatalogBuilder(ServiceHelper.ProductService,
                ServiceHelper.SolutionGraph,
                automaticUndoService,
                _deviceFactoryService,
                _ruleEngineService,
                FeatureFlags.Service,
                _core.SelectedSlots?.FirstOrDefault(),
                _core.CurrentDevice);

            try
            {
                var tree = catalogBuilder.CreateTree();
                return MapTree(tree, parentViewModel: null);
            }
            finally
            {
                automaticUndoService.Reset();
            }
        }

        /// <summary>
        /// Recursively converts a business catalog item into a view model. Command items become
        /// leaves through CreateCommand and their children are not mapped. Every other item gets a
        /// view model whose children are mapped with it as parent.
        /// </summary>
        private CatalogItemViewModel MapTree(CatalogItem forItem, CatalogItemViewModel parentViewModel)
        {
            if (forItem.IsCommand)
            {
                return CreateCommand(forItem, parentViewModel);
            }
            var mappedItem = new CatalogItemViewModel(_core, forItem, parentViewModel);
            // The Select is lazy. It is enumerated when the collection below is constructed, after
            // mappedItem exists, so every child receives the finished parent instance.
            var children = GetChildrenViewModels(forItem, mappedItem);
            mappedItem.Children = new(children);

            return mappedItem;
        }

        private IEnumerable<CatalogItemViewModel> GetChildrenViewModels(CatalogItem parent, CatalogItemViewModel parentViewModel)
        {
            // Each child entry wraps the catalog item in its Item property, and that item is what
            // gets mapped.
            return parent.Children.Select(catalogItem => MapTree(catalogItem.Item, parentViewModel));
        }

        /// <summary>
        /// Matches the command id exactly. The two navigation commands get a view model that
        /// carries the connected device type string, and any other command gets a plain view model.
        /// </summary>
        private CatalogItemViewModel CreateCommand(CatalogItem forItem, CatalogItemViewModel parent)
        {
            if (forItem.Id == "GoToSignalConverterCommand")
            {
                return new ConnectedDeviceCommandCatalogItemViewModel(_core, forItem, parent, "DalrilinRelais");
            }
            else if (forItem.Id == "GoToTimCommand")
            {
                return new ConnectedDeviceCommandCatalogItemViewModel(_core, forItem, parent, "Tim");
            }
            else
            {
                return new CatalogItemViewModel(_core, forItem, parent);
            }
        }

        /// <summary>
        /// A full build: mark the build as running, map a fresh tree, publish it and clear the
        /// flag, then restore the selection on the new tree.
        /// </summary>
        private void BuildCatalogTree()
        {
            if (_core == null)
            {
                return;
            }

            // Set before building, so a compare popup that opens during the build is deferred
            // rather than applied to the old tree.
            CreateCatalogRunning = true;
            var catalogItemViewModel = DefineCatalogTree();
            // Also clears the running flag and applies any compare-box display that was postponed
            // meanwhile.
            PostDefineCatalogTree(catalogItemViewModel);
            // Runs after the new root is published, because the reselection searches
            // RootCatalogItemArea.
            TryReselectLastCatalogItem();
        }

        /// <summary>
        /// Define the main <see cref="CatalogItemViewModel"/> and his child properties which contains all catalog items and their childs flat from the current device (<see cref="ConfiguratorCore.SelectedDevices"/>).
        /// This definition must be called each time the current device has been changed (e.g. articles on a <see cref="Slot"/>).
        /// </summary>
        private void DefineRootCatalogArea()
        {
            // _core is only null after Dispose. The next line also dereferences
            // _core.CurrentDevice without a check.
            if (_core == null)
            {
                return;
            }

            // Plugged articles can be on rack or sub-racks.
            var hasPluggedArticlesOnCommunicationModule = _core.CurrentDevice.GetArticlesUnplugged<Rack>(ServiceHelper.SolutionGraph).SelectMany(r => r.GetSlots(ServiceHelper.SolutionGraph)).Any();

            // Check if plugged item exists
            if (!hasPluggedArticlesOnCommunicationModule)
            {
                // When the racks do have slots, no tree is built here. A later slot or device
                // selection state then builds it through RefreshCatalog.
                BuildCatalogTree();
            }
        }

        /// <summary>
        /// Base cleanup runs first. Then the tree is disposed, and the fields are cleared so that
        /// late event callbacks find nothing to act on.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            RootCatalogItemArea?.Dispose();
            RootCatalogItemArea = null;
            _compareItems.Clear();
            _core = null;
            _catalogType = null;
            _internalSelectedCatalogItems = null;
        }

        /// <summary>
        /// Auto expang for the first folders only, box elements are not expanded.
        /// </summary>
        private void ExpandFirstFolders()
        {
            // Flattens the tree in pre-order, then expands only folders whose parent item is the
            // root's catalog item, compared with ==. Deeper folders and box elements stay
            // collapsed.
            var areaToExpand = GetAllCatalogItemViewModels(RootCatalogItemArea.Children);
            areaToExpand
                .Where(item => item.HardwareCatalogItemType == HardwareCatalogItemTypes.Folder
                    && item.CatalogItem.ParentCatalogItem?.Item == RootCatalogItemArea.CatalogItem)
                .ForEach(item => item.IsExpanded = true);
        }

        /// <summary>
        /// Depth-first, pre-order search that also tests the starting item. The lazy Select
        /// combined with FirstOrDefault stops at the first subtree that yields a match. For a root
        /// with children A (containing A1) and B, where both A1 and B match, A1 is returned and B
        /// is never tested.
        /// </summary>
        private CatalogItemViewModel FindCatalogItem(CatalogItemViewModel basisCatalogItem, Func<CatalogItemViewModel, bool> predicateFunc)
        {
            if (basisCatalogItem == null)
            {
                return null;
            }

            if (predicateFunc(basisCatalogItem))
            {
                return basisCatalogItem;
            }

            var founded = basisCatalogItem.Children.Select(subCatalogItem => FindCatalogItem(subCatalogItem, predicateFunc))
                .FirstOrDefault(findSubElement => findSubElement != null);
            return founded;
        }

        /// <summary>
        /// Loads all <see cref="CatalogItemViewModel"/> from passed list as flat result to the returned value.
        /// </summary>
        /// <param name="baseCatalogItems"></param>
        /// <returns></returns>
        private IEnumerable<CatalogItemViewModel> GetAllCatalogItemViewModels(IList<CatalogItemViewModel> baseCatalogItems)
        {
            // Pre-order flattening: each item is followed directly by all of its descendants. For
            // items A (children A1, A2) and B, the result is A, A1, A2, B. Null or empty input
            // gives an empty list, which also ends the recursion at leaves.
            var result = new List<CatalogItemViewModel>();
            if (baseCatalogItems == null || !baseCatalogItems.Any())
            {
                return result;
            }

            foreach (var catalogItem in baseCatalogItems)
            {
                result.Add(catalogItem);

                var children = GetAllCatalogItemViewModels(catalogItem.Children);
                result.AddRange(children.Where(item => item != null).ToList());
            }

            return result;
        }

        /// <summary>
        /// Get all required properties for all <see cref="mlfbsToFilter"/> to filter. Key of outer <see cref="Dictionary{TKey,TValue}"/> is <see cref="mlfbsToFilter"/>
        /// and value is a <see cref="Dictionary{TKey,TValue}"/> with special key-value pairs.
        /// Each of the nested dictionaries (value of outer <see cref="Dictionary{TKey,TValue}"/>) contains keys which has to fit to files on SmartFilter config "Filtervorlagen.xml"
        /// and the first <see cref="ValueWithUnit.Value"/> as its value to filter, e.g. "PROFINETInternalCommunication" or "InputsDigitalCount".
        /// </summary>
        /// <param name="mlfbsToFilter"></param>
        /// <returns></returns>
        private static Dictionary<string, Dictionary<string, ValueWithUnit>> GetArticlePropertiesForSmartFilter(IEnumerable<string> mlfbsToFilter) =>
            mlfbsToFilter.ToDictionary(mlfb => mlfb, mlfb => ServiceHelper.ProductService.GetTechnicalDatas(mlfb).ToDictionary(td => td.Item1, td => td.Item2));

        /// <summary>
        /// The product service returns the catalog type as a string, which is compared with the
        /// enum member names. Any other value only logs a warning and leaves _catalogType unset.
        /// </summary>
        private void GetCatalogMetaData()
        {
            var catalogType = ServiceHelper.ProductService.GetCatalogType(_core.CurrentDevice.DeviceTypeId);
            switch (catalogType)
            {
                case nameof(CatalogTypes.NonFix):
                    _catalogType = CatalogTypes.NonFix;
                    break;
                case nameof(CatalogTypes.Fix):
                    _catalogType = CatalogTypes.Fix;
                    break;
                default:
                    Logging.GLog.Warning($"For the current device ({_core.CurrentDevice.DeviceTypeId}), there is no appropriate 'CatalogType' ({catalogType}).", this);
                    break;
            }
        }

        /// <summary>
        /// Search for all <see cref="CatalogItemViewModel"/> in the <see cref="RootCatalogItemArea"/> that have the same ID (<see cref="CatalogItem.Id"/>) and position as the <see cref="CatalogItem"/>s
        /// passed as parameter.
        /// </summary>
        /// <param name="catalogItems"></param>
        /// <returns></returns>
        private IEnumerable<CatalogItemViewModel> GetSuitableCatalogItemViewModels(params CatalogItem[] catalogItems)
        {
            // Maps each passed catalog item to the first tree view model with the same Id and the
            // same Position. Items without a match are dropped, and the output keeps the input
            // order. An empty input or an empty tree gives an empty list.
            if (catalogItems == null || !catalogItems.Any())
            {
                return new List<CatalogItemViewModel>();
            }

            if (RootCatalogItemArea == null || !RootCatalogItemArea.Children.Any())
            {
                return new List<CatalogItemViewModel>();
            }

            // Items without a business catalog item are skipped, so the comparison below can
            // dereference CatalogItem.
            var catalogAreas = GetAllCatalogItemViewModels(RootCatalogItemArea.Children)
                .Where(area => area.CatalogItem != null).ToList();

            if (!catalogAreas.Any())
            {
                return new List<CatalogItemViewModel>();
            }

            return catalogItems
                .Select(catalogItem => catalogAreas.FirstOrDefault(area => area.CatalogItem.Id == catalogItem.Id && area.CatalogItem.Position == catalogItem.Position))
                .Where(foundedCatalogArea => foundedCatalogArea != null)
                .ToList();
        }

        /// <summary>
        /// True as soon as one selected slot has at least one article. With no core or no selected
        /// slots the answer is false.
        /// </summary>
        private bool HasAnySelectedSlotArticles()
        {
            if (_core?.SelectedSlots is null)
            {
                return false;
            }

            // This method checks if any selected slot has a plugged article on any rack - not only on a single selected rack.
            return _core.SelectedSlots.Select(selectedSlot => selectedSlot.GetArticlesAll(ServiceHelper.SolutionGraph)
                .Any()).Any(hasArticle => hasArticle);
        }

        /// <summary>
        /// Checks if the passed object is a <see cref="CatalogItemViewModel"/> that represents an article.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool IsValidCatalogItem(object obj) => obj is CatalogItemViewModel c && c.IsArticle;

        /// <summary>
        /// Only technical compare popup additions are handled, and only for article view models.
        /// Anything else is ignored.
        /// </summary>
        private void OnAddItemToPopup(PopupTypes popupType, object compareItem)
        {
            if (PopupTypes.TechnicalCompare != popupType)
            {
                return;
            }

            if (!IsValidCatalogItem(compareItem))
            {
                return;
            }

            _compareItems.Add(compareItem as CatalogItemViewModel);
            // Re-evaluates the compare command and the ShowCompareBar binding, which depend on the
            // list's count.
            RefreshCommand();
        }

        /// <summary>
        /// Callback handed to the smart filter popup. It finds the first tree view model with the
        /// chosen MLFB. With a multiplier it opens the ArticleMultiplier popup, whose close handler
        /// places the chosen quantities. Without one, it places a single piece directly. An unknown
        /// MLFB does nothing.
        /// </summary>
        private void OnCreateArticleWithMultiplier(string articleMlfb, bool withMultiplier)
        {
            var viewModelOfSelectedCatalogArea = GetAllCatalogItemViewModels(RootCatalogItemArea.Children)
                .FirstOrDefault(area => area.CatalogItem != null && area.CatalogItem.Mlfb == articleMlfb);

            if (viewModelOfSelectedCatalogArea == null)
            {
                return;
            }

            if (withMultiplier)
            {
                var catalogItems = new List<CatalogItem> { viewModelOfSelectedCatalogArea.CatalogItem };
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.ArticleMultiplier, PopupAreas.TopRight, catalogItems);
            }
            else
            {
                // IsPlaceByCatalog is true only for the duration of the placement call, marking
                // that placement as started from the catalog.
                _core.IsPlaceByCatalog = true;
                _core?.RaisePlaceCatalogItems
                (
                    new Dictionary<CatalogItem, int>
                    {
                        { viewModelOfSelectedCatalogArea.CatalogItem, 1 },
                    }
                );
                _core.IsPlaceByCatalog = false;
            }
        }

        /// <summary>
        /// Dispatches a command item by its catalog id. Unknown ids are ignored, and any
        /// ArgumentException thrown by a branch is rethrown with the command id in its message.
        /// </summary>
        private void OnExecuteCatalogItemCommandExecute(CatalogItemViewModel catalogVm)
        {
            if (catalogVm?.CatalogItem is null)
            {
                return;
            }

            try
            {
                switch (catalogVm.CatalogItem.Id)
                {
                    case nameof(OpenSmartFilterCommand):
                        if (OpenSmartFilterCommand is null)
                        {
                            throw new ArgumentException("OpenSmartFilterCommand command is not initialized.");
                        }

                        // Execute returns a task in this command type; Wait blocks until the smart
                        // filter command has finished.
                        OpenSmartFilterCommand.Execute(catalogVm).Wait();
                        break;
                    case nameof(BaseDeviceCatalogItems.GoToDc24VoltCommand):
                        new ShowNetworkConfiguratorCommand().Execute(Cyravex.Base.SelectionTool.ModuleNames.Dc24VoltConfigurator);
                        break;
                    case nameof(BaseDeviceCatalogItems.GoToSignalConverterCommand):
                        // Creates a connected device of the given type, with the current device as
                        // its source.
                        new CreateConnectedDeviceCommand("DalrilinRelais")
                        {
                            SourceDevice = _core.CurrentDevice,
                        }.Execute(null);
                        break;
                    case nameof(BaseDeviceCatalogItems.GoToTimCommand):
                        // The same as above for the other connected device type, with a fixed
                        // article number passed along for it.
                        new CreateConnectedDeviceCommand("Tim")
                        {
                            SourceDevice = _core.CurrentDevice,
                            ArticleMlfb = "6GK7543-1MX00-0XE0"
                        }.Execute(null);
                        break;
                    default:
                        break;
                }
            }
            catch (ArgumentException e)
            {
                // Wraps the original exception as the inner exception, so its details are kept.
                throw new ArgumentException("Can not execute command " + catalogVm.CatalogItem.Id, e);
            }

        }

        /// <summary>
        /// Handles context-menu actions that come from the catalog. All three actions work on the
        /// articles among _internalSelectedCatalogItems, not on the core selection. Folders and
        /// items without a catalog item are skipped, and an empty result does nothing.
        /// </summary>
        private void OnExecuteContextActionRaised(ContextMenuAction menuAction, ActionSource source, object additionalInfos)
        {
            if (_core is null)
            {
                return;
            }

            if (ActionSource.Catalog != source)
            {
                return;
            }

            switch (menuAction)
            {
                case ContextMenuAction.PlaceElements:

                    // Each selected article is placed once, with quantity 1.
                    var dictResult = _internalSelectedCatalogItems.Where(item => item.CatalogItem != null && item.CatalogItem.IsArticle).ToDictionary(item => item.CatalogItem, item => 1);
                    if (dictResult.Any())
                    {
                        _core.RaisePlaceCatalogItems(dictResult);
                    }
                    break;

                case ContextMenuAction.OpenOnlineSupport:
                    // Distinct means two selected items sharing an MLFB open only one support
                    // page.
                    var mlfbs = _internalSelectedCatalogItems.Where(item => item.CatalogItem != null && item.CatalogItem.IsArticle).Select(item => item.CatalogItem.Mlfb).Distinct().ToList();
                    if (mlfbs.Any())
                    {
                        mlfbs.ForEach(mlfb => ServiceHelper.CommercialService.OpenSupportUrl(mlfb, ServiceHelper.CultureService.CurrentCulture));
                    }
                    break;

                case ContextMenuAction.CompareElements:
                    var compareItems = _internalSelectedCatalogItems.Where(item => item.CatalogItem != null && item.CatalogItem.IsArticle).Select(item => item.CatalogItem).ToList();
                    if (!compareItems.Any())
                    {
                        break;
                    }

                    // Opens the compare popup across the full layout with the selected articles'
                    // catalog items.
                    ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.TechnicalCompare, PopupAreas.Full, compareItems);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Execute this method when an item of the <see cref="PopupTypes.Search"/> popup should be highlighted:
        /// Searches the <see cref="CatalogItemViewModel"/> whose <see cref="CatalogItem.Id"/> matches the MLFB of the search result,
        /// selects and expands it.
        /// </summary>
        private bool? OnHighlightSearchItem(PopupTypes type, object highlightSearchItem)
        {
            // The three-state result means: null when the popup is not the search popup, false
            // when the argument is not a search result or no item matches, and true when an item
            // was selected and expanded.
            if (PopupTypes.Search != type)
            {
                return null;
            }

            if (!(highlightSearchItem is SearchResultViewModel searchItem))
            {
                return false;
            }

            var selectedItem = FindCatalogItem(RootCatalogItemArea, (catalogItem) =>
            {
                // Matches the catalog item's Id against the search result's MLFB, starting from
                // the root itself.
                return catalogItem.CatalogItem.Id == searchItem.Mlfb;
            });

            if (selectedItem != null)
            {
                // Goes through the single-selection command, so the previous selection is replaced
                // and the core is updated.
                SingleSelectionCommand?.Execute(selectedItem).Wait();
                selectedItem.IsExpanded = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies results returned by a closing popup. A multiplier popup returns a quantity per
        /// catalog item. The technical compare popup can return one id, whose item is placed once.
        /// Compare boxes are hidden afterwards, whatever the popup type.
        /// </summary>
        private void OnInfoPopupClose(PopupTypes type, object additionalInfos)
        {
            switch (type)
            {
                case PopupTypes.ArticleMultiplier:

                    if (additionalInfos is Dictionary<CatalogItem, int> dictToPlace)
                    {
                        _core?.RaisePlaceCatalogItems(dictToPlace);
                    }
                    break;
                case PopupTypes.TechnicalCompare:
                    
                    if (additionalInfos is string mlfbToInsert)
                    {
                        var catalogItem = FindCatalogItem(RootCatalogItemArea, (ci) => ci.CatalogItem.Id == mlfbToInsert);
                        if (catalogItem != null && _core != null)
                        {
                            _core.RaisePlaceCatalogItems(new Dictionary<CatalogItem, int> { { catalogItem.CatalogItem, 1 } });
                        }
                    }
                    break;
                default:
                    break;
            }

            ChangeCompareBoxesVisibility(false);
        }

        /// <summary>
        /// Only the technical compare popup shows compare boxes, and any other popup hides them. If
        /// a build is running, showing is postponed through _reloadCompareBoxesVisibility until
        /// PostDefineCatalogTree.
        /// </summary>
        private void OnInfoPopupOpen(PopupTypes type, PopupAreas area, object additionalInfos)
        {
            if (type != PopupTypes.TechnicalCompare)
            {
                ChangeCompareBoxesVisibility(false);
            }
            else if (CreateCatalogRunning)
            {
                _reloadCompareBoxesVisibility = true;
            }
            else
            {
                ChangeCompareBoxesVisibility(true);
            }
        }

        /// <summary>
        /// Can select more than 1 <see cref="CatalogItemViewModel"/> instances.
        /// Assigns the <see cref="ConfiguratorCore.SelectedDevices"/> (core) with the <see cref="CatalogItem"/> of all <see cref="ConfiguratorCore.SelectedCatalogItems"/> (and then raise command refresh too).
        /// </summary>
        /// <param name="selectedItem"></param>
        private bool OnMultiSelectionCommandCanExecute(CatalogItemViewModel selectedItem) => selectedItem != null;

        /// <summary>
        /// Toggles the item in the core selection by catalog item Id. It edits a copy and writes it
        /// back with one assignment, so the core sees a single change. For example, with core [A],
        /// clicking B gives [A, B], and clicking A again gives [B]. The view model's IsSelected and
        /// the internal list follow the same toggle.
        /// </summary>
        private void OnMultiSelectionCommandExecute(CatalogItemViewModel selectedItem)
        {
            if (selectedItem?.CatalogItem == null || _core == null)
            {
                return;
            }

            var currentCoreSelection = _core.SelectedCatalogItems.ToList();
            var foundedItem = currentCoreSelection.FirstOrDefault(item => item.Id == selectedItem.CatalogItem.Id);

            if (foundedItem == null)
            {
                selectedItem.IsExpanded = true;
                selectedItem.IsSelected = true;

                currentCoreSelection.Add(selectedItem.CatalogItem);
                // The list is null after Dispose, so it is recreated rather than appended to.
                if (_internalSelectedCatalogItems == null)
                {
                    _internalSelectedCatalogItems = new List<CatalogItemViewModel> { selectedItem };
                }
                else
                {
                    _internalSelectedCatalogItems.Add(selectedItem);
                }
            }
            else
            {
                selectedItem.IsSelected = false;
                currentCoreSelection.Remove(selectedItem.CatalogItem);
                _internalSelectedCatalogItems?.Remove(selectedItem);
            }

            // Writes the edited copy back to the core; commands and the compare bar are then
            // refreshed.
            _core.SelectedCatalogItems = currentCoreSelection;
            RefreshCommand();
        }

        /// <summary>
        /// Called when the "Compare" button on the bottom is clicked.
        /// </summary>
        private void OnOpenCompareCommandExecute()
        {
            // The compare dialog receives the catalog items of the current compare list and is
            // shown modally. Its view model is disposed as soon as the dialog returns, before the
            // result is read.
            var viewModel = new CompareWrapperViewModel(_compareItems.Select(item => item.CatalogItem), _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);
            var placeResult = _popupService?.ShowModal<CompareView>(viewModel);            
            viewModel.Dispose();

            // Only a dialog closed with placed results continues, and its result must be a
            // CatalogItem; anything else ends here.
            if (placeResult is null || placeResult.ResultState != PopupCloseStates.ResultsPlaced)
            {
                return;
            }

            var catalogItemToPlace = placeResult.ResultInfos as CatalogItem;
            if (null == catalogItemToPlace)
            {
                return;
            }

            // Place catalog item directly (e.g. for wrapped articles).
            _core.IsPlaceByCatalog = true;
            _core?.RaisePlaceCatalogItems(new Dictionary<CatalogItem, int> { { catalogItemToPlace, 1 } });
            _core.IsPlaceByCatalog = false;
        }

        /// <summary>
        /// Opens the smart filter for the area that contains the clicked item. It resolves the
        /// parent area's view model by Id and Position, collects the area's module articles,
        /// records a statistics event, loads each article's technical data and opens the popup with
        /// OnCreateArticleWithMultiplier as its callback.
        /// </summary>
        private void OnOpenSmartFilterCommandExecute(CatalogItemViewModel catalogItemViewModel)
        {
            // First get the containing area (e.g. Redundancy > 120 mm) for smartFilter - ignore current passed catalogItem.
            var deviceTypeId = _core.CurrentDevice.DeviceTypeId;
            // It must be assured, that all articles for the smartFilter must be contained in the same catalog area
            // (e. g. ET 200 / Power supply / Redundancy 120 mm).
            var catalogAreaToUse = catalogItemViewModel.CatalogItem.ParentCatalogItem;
            // The parent is resolved through the tree rather than used directly, so the folder's
            // current child view models are searched.
            var folderToUse = GetSuitableCatalogItemViewModels(catalogAreaToUse.Item).FirstOrDefault();
            if (folderToUse == null)
            {
                // Thrown when the parent area has no view model in the current tree.
                throw new ArgumentException("Invalid usage - no parent found for specified catalog item!");
            }

            // Pick only MLFB with type "Module" for filtering.
            var folderItems = folderToUse.Children.ToList();
            // As some device types do not have nested folders, we do not use the flag for those and take all items instead.
            if (ServiceHelper.ProductService.GetArticlePropertyValue(deviceTypeId,
                    "SmartFilterWithAllChildren").AsBool())
            { 
                // Device types with this property take every descendant of the folder, in
                // breadth-first order, instead of only its direct children.
                folderItems = folderToUse.Children.BreadthFlatten(item => item.Children).ToList();
            }

            // Distinct is required: GetArticlePropertiesForSmartFilter keys a dictionary by MLFB,
            // and ToDictionary throws on a duplicate key.
            var articlesToFilter = folderItems.Where(ci => ci.CatalogItem.ArticleType == "Module").Select(ci => ci.CatalogItem.Mlfb).Distinct().ToList();
            var argumentsForStatistik = new Dictionary<string, string>
            {
                { "DeviceTypeId", deviceTypeId },
                { nameof(CatalogItem.Id), catalogAreaToUse.Id }
            };
            // Called without awaiting, so opening the popup does not wait for the statistics
            // record.
            ServiceHelper.StatisticsService.RecordAsync(StatisticsEventIds.OpenSmartFilter, argumentsForStatistik);

            // Produces one entry per MLFB, mapping each technical data name to its value with
            // unit.
            var technicalDatasSortedByMLFB = GetArticlePropertiesForSmartFilter(articlesToFilter);
            // The area's Position and its single-selection setting travel with the parameter,
            // together with the callback that handles the chosen article.
            var smartFilterParameter = new SmartFilterParameter(new SmartFilterServiceParameter(articlesToFilter, technicalDatasSortedByMLFB, deviceTypeId, catalogAreaToUse.Position, AllowMultiSelection(catalogAreaToUse)), OnCreateArticleWithMultiplier);
            ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.SmartFilter, PopupAreas.Complete, smartFilterParameter);
        }

        /// <summary>
        /// Multi-selection is allowed unless the folder's property SmartFilterSingleSelectionOnly
        /// reads as true.
        /// </summary>
        private bool AllowMultiSelection(ICatalogItem folderWithSmartFilter)
        {
            return _core.ProductService.GetArticlePropertyValue(folderWithSmartFilter.Id, "SmartFilterSingleSelectionOnly").AsBool().IsFalsy();
        }

        /// <summary>
        /// CatalogItem must be an article type and can not be inside the compare box.
        /// When the core selection changes, the <see cref="CatalogItemViewModel.IsEnabled"/> is also changed.
        /// (e.g. no free slot for new module etc.).
        /// </summary>
        /// <param name="catalogItem"></param>
        /// <returns></returns>
        private bool OnPlaceCatalogItemCommandCanExecute(CatalogItemViewModel catalogItem)
        {
            // A null view model or a view model without a catalog item cannot be placed.
            if (catalogItem?.CatalogItem == null)
            {
                return false;
            }

            // Placement is refused while compare boxes are shown, so a click in compare mode does
            // not place anything.
            return catalogItem.CatalogItem.IsArticle && !catalogItem.ShowCompareBox && catalogItem.IsEnabled;
        }

        /// <summary>
        /// CatalogItem must be article type and can not be inside the compare box.
        /// When the core selection changes, the <see cref="CatalogItemViewModel.IsEnabled"/> is also changed.
        /// <para>
        /// Articles are placed "directly" on the articles placement instead of showing a multiplier.
        /// </para>
        /// </summary>
        /// <param name="catalogItem"></param>
        private void OnPlaceCatalogItemCommandExecute(CatalogItemViewModel catalogItem)
        {
            // Read once into a local, so all calls below use the same core instance.
            var core = _core;
            if (core == null)
            {
                return;
            }

            // Repeats the can-execute rules, because Execute can be called without CanExecute
            // having been checked.
            if (!catalogItem.CatalogItem.IsArticle || catalogItem.ShowCompareBox || !catalogItem.IsEnabled)
            {
                return;
            }

            core.IsPlaceByCatalog = true;
            core?.RaisePlaceCatalogItems(new Dictionary<CatalogItem, int> { { catalogItem.CatalogItem, 1 } });
            core.IsPlaceByCatalog = false;
        }

        /// <summary>
        /// Mirror of OnAddItemToPopup: only technical compare removals of article view models are
        /// applied.
        /// </summary>
        private void OnRemoveItemToPopup(PopupTypes popupType, object compareItem)
        {
            if (PopupTypes.TechnicalCompare != popupType)
            {
                return;
            }

            if (!IsValidCatalogItem(compareItem))
            {
                return;
            }

            _compareItems.Remove(compareItem as CatalogItemViewModel);
            RefreshCommand();
        }

        /// <summary>
        /// Any non-null item is accepted; the execute handler decides whether anything changes.
        /// </summary>
        private bool OnSelectBeforContextMenuCommandCanExecute(CatalogItemViewModel catalogItem) => catalogItem != null;

        /// <summary>
        /// Right-clicking an item that is already selected keeps the whole current selection, so a
        /// context action can apply to several items. An unselected item replaces the selection
        /// first.
        /// </summary>
        private void OnSelectBeforContextMenuCommandExecute(CatalogItemViewModel catalogItem)
        {
            if (catalogItem is null || catalogItem.IsSelected)
            {
                return;
            }

            SingleSelectionCommand?.Execute(catalogItem).Wait();
        }

        /// <summary>
        /// Single selection (on single click is executed)
        /// Before single selection is executed, the <see cref="CatalogItemViewModel.IsSelected"/> and <see cref="CatalogItemViewModel.IsExpanded"/>
        /// property is changed for previous selection and then the command is executed - the implicit selection in the core is then overwritten.
        /// </summary>
        private bool OnSingleSelectionCommandCanExecute(CatalogItemViewModel selectedItem) => true;

        /// <summary>
        /// Replaces the whole selection with one item, in both the view models and the core.
        /// </summary>
        private void OnSingleSelectionCommandExecute(CatalogItemViewModel selectedItem)
        {
            if (selectedItem?.CatalogItem == null || _core == null)
            {
                return;
            }

            // Clicking the single selected article again (same MLFB) does nothing. This avoids
            // setting the core selection again, which would raise its change handling. Folders have
            // no MLFB, so one folder is never taken for another.
            if (_internalSelectedCatalogItems?.Count == 1 && selectedItem.CatalogItem.Mlfb != null && _internalSelectedCatalogItems?.First()?.CatalogItem?.Mlfb == selectedItem.CatalogItem.Mlfb)
            {
                return;
            }

            // Clears the highlight of every previously selected view model before the new one is
            // marked.
            _internalSelectedCatalogItems?.ForEach(item => item.IsSelected = false);

            selectedItem.IsSelected = true;
            selectedItem.IsExpanded = true;

            _internalSelectedCatalogItems = new List<CatalogItemViewModel> { selectedItem };

            // Setting a one-element array overwrites any selection the core made on its own.
            _core.SelectedCatalogItems = new CatalogItem[]{selectedItem.CatalogItem};
            RefreshCommand();
        }

        /// <summary>
        /// Slot selection changes lead to the same refresh as device selection changes.
        /// </summary>
        private void OnSlotSelected(SlotsSelectedState slotsSelectedState)
        {
            RefreshCatalog(slotsSelectedState);
        }

        /// <summary>
        /// A NonFix catalog depends on the selection, so it is rebuilt. A Fix catalog keeps its
        /// tree, clears every IsSelected flag and reselects. Nothing happens with no core, no state
        /// or an unknown catalog type.
        /// </summary>
        private void RefreshCatalog(SelectionState slotsSelectedState)
        {
            if (_core == null || slotsSelectedState == null || _catalogType == null)
            {
                return;
            }

            switch (_catalogType)
            {
                case CatalogTypes.NonFix:
                    // The compare list refers to view models of the old tree, so it is cleared
                    // before that tree is disposed.
                    _compareItems.Clear();
                    RootCatalogItemArea?.Dispose();
                    RootCatalogItemArea = null;

                    BuildCatalogTree();
                   
                    break;
                case CatalogTypes.Fix:
                    // A Fix catalog still without a tree, for example when the constructor skipped
                    // the build, is built once here.
                    if (RootCatalogItemArea is null)
                    {
                        BuildCatalogTree();
                        return;
                    }

                    // IsSelected is cleared on every item first, so only the reselected items end
                    // up highlighted.
                    var allCatalogItems = GetAllCatalogItemViewModels(RootCatalogItemArea.Children);
                    allCatalogItems.ForEach(item => item.IsSelected = false);
                    TryReselectLastCatalogItem();

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A null tree keeps the current root. The running flag is cleared before a postponed
        /// compare-box display is applied, so that display works on the new root.
        /// </summary>
        private void PostDefineCatalogTree(CatalogItemViewModel catalogItemViewModel)
        {
            if (catalogItemViewModel is not null)
            {
                RootCatalogItemArea = catalogItemViewModel;
            }

            CreateCatalogRunning = false;

            if (_reloadCompareBoxesVisibility)
            {
                _reloadCompareBoxesVisibility = false;
                ChangeCompareBoxesVisibility(true);
            }
        }

        /// <summary>
        /// Besides the base refresh, re-evaluates placement and compare availability and the
        /// compare bar visibility.
        /// </summary>
        internal override void RefreshCommand()
        {
            base.RefreshCommand();
            PlaceCatalogItemCommand?.RaiseCanExecuteChanged();
            OpenCompareCommand?.RaiseCanExecuteChanged();
            RaisePropertyChanged(nameof(ShowCompareBar));
        }

        /// <summary>
        /// Sealed because it runs from the constructor. The execute and smart filter commands have
        /// no can-execute check, and OpenCompareCommand is enabled only while ShowCompareBar is
        /// true.
        /// </summary>
        internal sealed override void RegistCommands()
        {
            base.RegistCommands();

            PlaceCatalogItemCommand = new DelegateCommand<CatalogItemViewModel>(OnPlaceCatalogItemCommandExecute, OnPlaceCatalogItemCommandCanExecute);
            SingleSelectionCommand = new DelegateCommand<CatalogItemViewModel>(OnSingleSelectionCommandExecute, OnSingleSelectionCommandCanExecute);
            MultiSelectionCommand = new DelegateCommand<CatalogItemViewModel>(OnMultiSelectionCommandExecute, OnMultiSelectionCommandCanExecute);
            SelectBeforContextMenuCommand = new DelegateCommand<CatalogItemViewModel>(OnSelectBeforContextMenuCommandExecute, OnSelectBeforContextMenuCommandCanExecute);
            ExecuteCatalogItemCommand = new DelegateCommand<CatalogItemViewModel>(OnExecuteCatalogItemCommandExecute);
            OpenSmartFilterCommand = new DelegateCommand<CatalogItemViewModel>(OnOpenSmartFilterCommandExecute);
            OpenCompareCommand = new DelegateCommand(OnOpenCompareCommandExecute,() => ShowCompareBar);
        }

        /// <summary>
        /// Handlers are attached to static helpers and to the state machine, which hold references
        /// to this instance until UnregistEvents detaches them.
        /// </summary>
        internal sealed override void RegistEvents()
        {
            base.RegistEvents();
            ServiceHelper.BusinessStateMachine.Subscribe<SlotsSelectedState>(
                OnSlotSelected);
            ServiceHelper.BusinessStateMachine.Subscribe<DevicesSelectedState>(
                OnDeviceSelected);

            ConfiguratorLayoutHelper.OpenInfoPopup += OnInfoPopupOpen;
            ConfiguratorLayoutHelper.CloseInfoPopup += OnInfoPopupClose;
            ConfiguratorLayoutHelper.HighlightSearchItem += OnHighlightSearchItem;
            ConfiguratorLayoutHelper.AddItemToPopup += OnAddItemToPopup;
            ConfiguratorLayoutHelper.RemoveItemToPopup += OnRemoveItemToPopup;
            ContextMenuHelper.ExecuteContextAction += OnExecuteContextActionRaised;
        }

        /// <summary>
        /// Device selection changes lead to the same refresh as slot selection changes.
        /// </summary>
        private void OnDeviceSelected(SelectionState deviceSelectedState)
        {
            RefreshCatalog(deviceSelectedState);
        }

        /// <summary>
        /// Fallback selection: the first enabled article in pre-order is added through
        /// MultiSelectionCommand, which returns without change when none is found. Resetting
        /// InternalCatalogItemSelection afterwards ends the internal selection phase begun in
        /// TryReselectLastCatalogItem.
        /// </summary>
        private void SelectFirstArticle()
        {
            var catalogItemArea = GetAllCatalogItemViewModels(RootCatalogItemArea.Children).FirstOrDefault(area => area.IsEnabled && area.CatalogItem.IsArticle);
            MultiSelectionCommand.Execute(catalogItemArea).Wait();
            _core.InternalCatalogItemSelection = false;
        }

        /// <summary>
        /// This method sets the <see cref="BasisSelectionExpand"/> (from <see cref="_selectionExpandMethods"/>) by the
        /// <see cref="_deviceTypeBasisSelectionExpands"/> in accordance with the current <see cref="ConfiguratorCore.CurrentDevice"/>.
        /// </summary>
        private void SetBasisSelectionExpandCatalogItems()
        {
            // Only device types listed in _deviceTypeBasisSelectionExpands whose rule has a method
            // get special handling; at present that means expanding the first folders. Every other
            // device type selects its first article.
            if (_deviceTypeBasisSelectionExpands.TryGetValue(_core.CurrentDevice.DeviceTypeId, out BasisSelectionExpand basisSelectionExpand)
                && _selectionExpandMethods.ContainsKey(basisSelectionExpand))
            {
                _selectionExpandMethods[basisSelectionExpand].Invoke();
            }
            else
            {
                SelectFirstArticle();
            }
        }

        /// <summary>
        /// Sometimes a catalog must be rebuild and then no catalog item can be selected by the (potentially changed) catalog hierarchy.
        /// This method tries to reselect the previous core selection (<see cref="ConfiguratorCore.SelectedCatalogItems"/>) if a <see cref="Slot"/> with installed <see cref="Article"/> is selected.
        /// <para>
        /// This <see cref="Slot"/> with installed <see cref="Article"/> uses the selection by catalog item of the <see cref="RootCatalogItemArea"/> (<see cref="CatalogItemViewModel"/>) to select
        /// the appropriate <see cref="CatalogItemViewModel"/> for the <see cref="Article"/> (by the article MLFB number) instead of using previous core selection by catalog item.
        /// </para>
        /// </summary>
        private void SyncSlotArticleAndCatalogItem()
        {
            // Rebuilds the selection from the articles plugged into the selected slots. It takes
            // one plugged article per slot and keeps one article per MLFB. Each article's catalog
            // position comes from the product search, and the tree item with that Position is
            // added to the selection. For example, two slots holding the same MLFB give a single
            // selected item.
            if (_core?.SelectedSlots == null || RootCatalogItemArea == null)
            {
                return;
            }
            
            // We don't care about *where* article is plugged (currently first plugged article per slot selected).
            var articles = _core.SelectedSlots.Select(slot => slot.PluggedArticle(ServiceHelper.SolutionGraph)).Where(module => null != module).DistinctBy(module => module.Mlfb).ToList();
            var catalogItems = GetAllCatalogItemViewModels(RootCatalogItemArea.Children).Where(area => area.CatalogItem != null).ToList();

            // Marks the following selection changes as internal, until the flag is reset at the
            // end.
            _core.InternalCatalogItemSelection = true;
            // Both selections are emptied first because MultiSelectionCommand toggles: an item
            // still present would be removed instead of added.
            _core.SelectedCatalogItems =  new List<CatalogItem>();
            _internalSelectedCatalogItems = new List<CatalogItemViewModel>();
            foreach (var article in articles)
            {
                // Only the first search result is used; an article without a catalog position is
                // skipped.
                var catalogPosition = ServiceHelper.ProductService.GetSearchCatalogItemResult(_core.CurrentDevice.DeviceTypeId, article.Mlfb, ServiceHelper.CultureService.CurrentCulture).FirstOrDefault();
                if (string.IsNullOrEmpty(catalogPosition))
                {
                    continue;
                }

                var foundedCatalogItem = catalogItems.FirstOrDefault(item => item?.CatalogItem?.Position is not null && item.CatalogItem.Position == catalogPosition);
                if (foundedCatalogItem is not null)
                {
                    MultiSelectionCommand?.Execute(foundedCatalogItem).Wait();
                }
            }
            _core.InternalCatalogItemSelection = false;
        }

        /// <summary>
        /// Restores a selection after a build or refresh, in this order of precedence: plugged slot
        /// articles, then the previous core selection matched by Id and Position, then the device
        /// type's fallback rule.
        /// </summary>
        private void TryReselectLastCatalogItem()
        {
            if (HasAnySelectedSlotArticles())
            {
                SyncSlotArticleAndCatalogItem();
                return;
            }

            if (_core is null)
            {
                return;
            }

            // Copied before the core selection is cleared on the next lines, which would otherwise
            // lose it.
            var previousCoreSelection = _core.SelectedCatalogItems.ToArray();
            _core.InternalCatalogItemSelection = true;
            // Cleared so that the toggling MultiSelectionCommand adds each matched item rather
            // than removing it.
            _core.SelectedCatalogItems = new List<CatalogItem>();
            _internalSelectedCatalogItems = new List<CatalogItemViewModel>();
            
            var suitableCatalogItemViewModels = GetSuitableCatalogItemViewModels(previousCoreSelection).ToList();
            
            // Check if no catalog item view models suitable on basis areas, then select first article.
            // NOTE: deviceTypeBasisSelectionExpands contains only device types which needs an extra considering (set manually).
            if (!suitableCatalogItemViewModels.Any() && RootCatalogItemArea != null && MultiSelectionCommand != null)
            {
                // No previous item exists in the new tree, so the device type's fallback rule
                // applies.
                SetBasisSelectionExpandCatalogItems();
                return;
            }

            // If none of the conditions is satisfied:
            if (MultiSelectionCommand is null)
            {
                return;
            }

            var foundedCatalogItemViewModels = suitableCatalogItemViewModels.Where(catalogItem => MultiSelectionCommand != null);
            foreach (var catalogItemViewModel in foundedCatalogItemViewModels)
            {
                // Adds the items one by one in the previous selection's order, which rebuilds both
                // the core and the internal selection.
                MultiSelectionCommand.Execute(catalogItemViewModel).Wait();
            }

            _core.InternalCatalogItemSelection = false;
        }

        /// <summary>
        /// Drops the command instances created in RegistCommands after the base cleanup.
        /// </summary>
        internal override void UnregistCommands()
        {
            base.UnregistCommands();
            PlaceCatalogItemCommand = null;
            SingleSelectionCommand = null;
            MultiSelectionCommand = null;
            SelectBeforContextMenuCommand = null;
            ExecuteCatalogItemCommand = null;
            OpenSmartFilterCommand = null;
        }

        /// <summary>
        /// Detaches the slot selection subscription and the layout and context-menu handlers that
        /// RegistEvents attached, so the static helpers stop calling this instance.
        /// </summary>
        internal override void UnregistEvents()
        {
            base.UnregistEvents();
            ServiceHelper.BusinessStateMachine.Unsubscribe<SlotsSelectedState>(
                OnSlotSelected);

            ConfiguratorLayoutHelper.OpenInfoPopup -= OnInfoPopupOpen;
            ConfiguratorLayoutHelper.CloseInfoPopup -= OnInfoPopupClose;
            ConfiguratorLayoutHelper.HighlightSearchItem -= OnHighlightSearchItem;
            ContextMenuHelper.ExecuteContextAction -= OnExecuteContextActionRaised;
            ConfiguratorLayoutHelper.AddItemToPopup -= OnAddItemToPopup;
            ConfiguratorLayoutHelper.RemoveItemToPopup -= OnRemoveItemToPopup;
        }
    }
}
