// CatalogItemViewModel: the base of the catalog's entry view models (folders, articles, device types, commands, ...),
// written from its subclasses and callers (missing from the first commit).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details
{
    /// <summary>
    /// Base view model for one catalog entry: it wraps an ICatalogItem, holds the services its
    /// subclasses need, and turns user actions into messenger messages. Selecting an entry
    /// publishes a SelectCatalogItemsMessage, and toggling the compare mark publishes a
    /// CompareItemMessage, so whatever listens on the messenger decides what follows.
    /// LoadSubCatalog builds child view models through ViewModelFactory, links each back through
    /// Parent and replaces the previous children. Commands are created in the constructor by
    /// RegistCommands and dropped by UnregistCommands during Dispose, which also disposes the whole
    /// child tree.
    /// </summary>
    public abstract class CatalogItemViewModel : Cyravex.Windows.Prism.ViewModelBase, IDisposable
    {
        /// <summary>
        /// Stores every dependency unchanged, then creates the two collections and the commands;
        /// the last two parameters are optional, so GroupService and CatalogInfosService may be
        /// null.
        /// </summary>
        protected CatalogItemViewModel(
            ICatalogItem catalogItem, CatalogMetaInfos metaInfos,
            IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
            ITextProvider<string> textProvider, IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService,
            IGroupService groupService = null,
            ICatalogInfosService catalogInfosService = null)
        {
            GroupService = groupService;
            CatalogInfosService = catalogInfosService;
            CatalogItem = catalogItem;
            MetaInfos = metaInfos;
            DialogService = dialogService;
            PopupService = popupService;
            ProductService = productService;
            TextAppComponent = textAppComponent;
            LocaleAppComponent = localeAppComponent;
            AppSettings = appSettings;
            TextProvider = textProvider;
            Messenger = messenger;
            SolutionGraph = solutionGraph;
            BusinessStateClient = stateMachineClientBusiness;
            CommercialService = commercialService;
            TechnicalCompareService = technicalCompareService;
            AccessoryTypeService = accessoryTypeService;
            StatisticsService = statisticsService;
            UserSelectionService = userSelectionService;
            ChangeTrackingService = changeTrackingService;
            WaitingPopUpService = waitingPopUpService;
            DeviceFactoryService = deviceFactoryService;
            // Both collections are created once and exposed get-only, so bindings keep the same
            // instances; LoadSubCatalog and Dispose only clear and refill them.
            Children = new ObservableCollection<CatalogItemViewModel>();
            Performances = new ObservableCollection<PerformanceViewModel>();
            // RegistCommands is virtual and runs from this constructor, so a subclass override
            // executes before the subclass's own constructor body and cannot rely on fields that
            // body sets.
            RegistCommands();
        }

        private bool _isCompareItem;
        private bool _isPreSelect;
        /// <summary>
        /// Items start selectable; selection is disabled only by setting IsSelectable to false.
        /// </summary>
        private bool _isSelectable = true;
        private bool _isHighlighted;

        public ICatalogItem CatalogItem { get; protected set; }
        public CatalogMetaInfos MetaInfos { get; }
        public IDialogService DialogService { get; }
        public IPopupService PopupService { get; }
        public IProductService ProductService { get; }
        public ITextAppComponent TextAppComponent { get; }
        public ILocaleAppComponent LocaleAppComponent { get; }
        public IAppSettings AppSettings { get; }
        public ITextProvider<string> TextProvider { get; }
        public IMessenger Messenger { get; }
        public ISolutionGraph SolutionGraph { get; }
        public IStateMachineClientBusiness BusinessStateClient { get; }
        public ICommercialService CommercialService { get; }
        public ITechnicalCompareService TechnicalCompareService { get; }
        public IAccessoryTypeService AccessoryTypeService { get; }
        public IStatisticsService StatisticsService { get; }
        public IUserSelectionService UserSelectionService { get; }
        public IChangeTrackingService ChangeTrackingService { get; }
        public IInfoWaitingPopUpService WaitingPopUpService { get; }
        public IDeviceFactoryService DeviceFactoryService { get; }
        public IGroupService GroupService { get; }
        public ICatalogInfosService CatalogInfosService { get; }

        /// <summary>True for the catalog's highlighted entries, shown above the others.</summary>
        public bool IsTopItem => CatalogItem?.IsTopItem ?? false;

        /// <summary>Whether the entries below this one may be sorted by the smart assistant.</summary>
        public bool IsSmartSortAllowed => CatalogItem?.IsSmartSortAllowed ?? false;

        public ObservableCollection<CatalogItemViewModel> Children { get; }

        /// <summary>The view model whose LoadSubCatalog created this one (null for the shown item).</summary>
        public CatalogItemViewModel Parent { get; internal set; }

        /// <summary>Optional performances shown with the item (filled by the catalog items converter).</summary>
        public ObservableCollection<PerformanceViewModel> Performances { get; }

        public virtual string Text => CatalogItem?.Text;

        public virtual string Name => CatalogItem?.Id;

        public virtual string? Description => CatalogItem?.Description;

        public bool IsFolder => CatalogItem?.IsFolder ?? false;

        /// <summary>False for entries (compare bar, filter, ...) that can't be chosen as a catalog result.</summary>
        public bool IsDirectSelectable { get; protected set; } = true;

        public bool SubCatalogLoaded { get; protected set; }

        /// <summary>Search text and selected child of this folder, kept for the device-creation statistics.</summary>
        public string SearchText { get; set; }

        public int SelectedChildIndex { get; set; }

        public bool IsSelectable
        {
            get => _isSelectable;
            set
            {
                _isSelectable = value;
                RaisePropertyChanged(nameof(IsSelectable));
                // Notifies on every assignment, even an unchanged value, and refreshes the select
                // command so a bound button updates its enabled state.
                SelectItemCommand?.RaiseCanExecuteChanged();
            }
        }

        public virtual bool IsPreSelect
        {
            get => _isPreSelect;
            protected set
            {
                _isPreSelect = value;
                RaisePropertyChanged(nameof(IsPreSelect));
            }
        }

        public bool IsHighlighted
        {
            get => _isHighlighted;
            private set
            {
                _isHighlighted = value;
                RaisePropertyChanged(nameof(IsHighlighted));
            }
        }

        /// <summary>Marks the item for the technical comparison; the catalog's compare bar collects it.</summary>
        public bool IsCompareItem
        {
            get => _isCompareItem;
            set
            {
                // The equality guard means setting the same value twice publishes only one
                // CompareItemMessage.
                if (_isCompareItem == value) return;
                _isCompareItem = value;
                RaisePropertyChanged(nameof(IsCompareItem));
                // Published on both marking and unmarking, with this item as sender and payload,
                // so a receiver reads IsCompareItem to tell which happened; with no messenger the
                // change stays local.
                Messenger?.Publish(new CompareItemMessage(this, MetaInfos, this));
            }
        }

        public DelegateCommand<CatalogItemViewModel> SelectItemCommand { get; private set; }

        public DelegateCommand<CatalogItemViewModel> ShowInfoCommand { get; private set; }

        /// <summary>Builds the child view models from the catalog item's children.</summary>
        public virtual void LoadSubCatalog()
        {
            // Without a catalog item nothing is built and SubCatalogLoaded keeps its previous
            // value.
            if (CatalogItem == null) return;

            // Each child gets the group and catalog-infos services from ServiceLocator.Current,
            // not from this item's properties, so children receive them even when this item was
            // built without them.
            var locator = ServiceLocator.Current;
            // The whole list is built before the current children are touched, so if the factory
            // throws, the old children stay in place; entries the factory returns as null are
            // dropped.
            var temp = GetSubCatalogItems()
                .Select(item => ViewModelFactory.GetInstance(item, MetaInfos, DialogService, PopupService, ProductService, TextAppComponent, LocaleAppComponent, AppSettings, TextProvider, Messenger, SolutionGraph, BusinessStateClient,
                    CommercialService, TechnicalCompareService, locator.GetInstance<IGroupService>(), locator.GetInstance<ICatalogInfosService>(), AccessoryTypeService, StatisticsService, UserSelectionService, ChangeTrackingService,
                    WaitingPopUpService, DeviceFactoryService))
                .Where(item => item != null)
                .ToList();

            // Old children are disposed before removal, which in turn drops their commands and
            // disposes their own subtree.
            foreach (var child in Children) child.Dispose();
            Children.Clear();
            foreach (var child in temp)
            {
                // Parent is set before the child enters the collection, so handlers reacting to
                // the collection change already see the link.
                child.Parent = this;
                Children.Add(child);
            }
            // Set even when the new list is empty, so it means loading ran, not that children
            // exist.
            SubCatalogLoaded = true;
        }

        /// <summary>The catalog items shown below this one.</summary>
        protected virtual IEnumerable<ICatalogItem> GetSubCatalogItems() => CatalogItem.GetChildren();

        /// <summary>Called when the catalog shows this item.</summary>
        internal virtual void OnSelected()
        {
        }

        /// <summary>Highlights the item in the catalog tree without selecting it.</summary>
        internal void HighlightSelection() => IsHighlighted = true;

        /// <summary>
        /// Declared new, so it hides the base Refresh: a call through a ViewModelBase reference
        /// runs the base method, and only calls typed to this class reach this override chain;
        /// RegistCommands, UnregistCommands and RefreshCommands behave the same way.
        /// </summary>
        public new virtual void Refresh()
        {
            RaisePropertyChanged(nameof(Text));
            RaisePropertyChanged(nameof(Description));
            RefreshCommands();
        }

        /// <summary>Choosing an item hands it to the catalog presenter, which navigates or finishes.</summary>
        protected virtual void OnSelectItemCommandExecute(CatalogItemViewModel catalogItem)
        {
            // Repeats the CanExecute test because OnShowInfoCommandExecute calls Execute directly;
            // the message carries the argument's catalog item, which may be a child, while this
            // item is the sender.
            if (catalogItem?.CatalogItem == null || !catalogItem.IsSelectable) return;
            Messenger.Publish(new SelectCatalogItemsMessage(this, MetaInfos, catalogItem.CatalogItem));
        }

        /// <summary>Shows the product information of the item; choosing it there selects it.</summary>
        protected virtual void OnShowInfoCommandExecute(CatalogItemViewModel catalogItem)
        {
            if (catalogItem?.CatalogItem?.Item == null) return;
            // Selection follows only when the helper returns true; otherwise the popup just shows
            // information.
            if (InformationHelper.ShowCatalogItemPopupWithSelection(catalogItem.CatalogItem.Item, DialogService, PopupService))
                SelectItemCommand?.Execute(catalogItem);
        }

        internal new virtual void RegistCommands()
        {
            // CanExecute reads IsSelectable on the argument, not on this item, so a null argument
            // or an unselectable item disables the command.
            SelectItemCommand = new DelegateCommand<CatalogItemViewModel>(OnSelectItemCommandExecute, item => item?.IsSelectable ?? false);
            ShowInfoCommand = new DelegateCommand<CatalogItemViewModel>(OnShowInfoCommandExecute);
        }

        internal new virtual void UnregistCommands()
        {
            // After this, the null-conditional calls in IsSelectable and RefreshCommands do
            // nothing.
            SelectItemCommand = null;
            ShowInfoCommand = null;
        }

        internal new virtual void RefreshCommands()
        {
            SelectItemCommand?.RaiseCanExecuteChanged();
            ShowInfoCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Because the class lists IDisposable itself, a call through IDisposable maps to this
        /// method, while a call through a ViewModelBase reference runs only the base Dispose.
        /// </summary>
        public new virtual void Dispose()
        {
            // Base cleanup runs first, then commands are dropped and children are disposed
            // recursively; Performances are only cleared, not disposed.
            base.Dispose();
            UnregistCommands();
            foreach (var child in Children) child.Dispose();
            Children.Clear();
            Performances.Clear();
        }
    }
}
