/*
 * Lets the user pick one catalog package from a popup. At construction, every package loads its
 * sub-catalog. When there are two or more packages, a synthetic folder that gathers the children
 * of all of them is placed first in the list. Choosing an enabled item closes the popup with Ok
 * and that item as its result. Showing an item's info can also select the item when the info popup
 * reports a selection. Commands are created in RegistCommands and cleared in UnregistCommands, so
 * any code that touches them has to allow for null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups
{
    internal class PackagesViewModel : BasePopupViewModel
    {
        private const string PackagesAll = "Catalog.Packages.All";
        /// <summary>
        /// Most of these services are kept only so they can be passed to the folder view model
        /// built in DefinePackages.
        /// </summary>
        private readonly CatalogMetaInfos _metaInfos;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IAppSettings _appSettings;
        private ObservableCollection<CatalogItemViewModel> _packages;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;

        public PackagesViewModel(IEnumerable<CatalogItemViewModel> packages, CatalogMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        {
            _metaInfos = metaInfos;
            _dialogService = dialogService;
            _popupService = popupService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _appSettings = appSettings;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _productService = productService;

            DefinePackages(packages);
        }

        /// <summary>
        /// The collection is created on first access, so DefinePackages can fill it from the
        /// constructor.
        /// </summary>
        public ObservableCollection<CatalogItemViewModel> Packages => _packages ?? (_packages = []);
        public DelegateCommand<CatalogItemViewModel> SelectItemCommand { get; private set; }
        public DelegateCommand<CatalogItemViewModel> ShowInfoCommand { get; private set; }
        public bool UseSmartSorting => _appSettings.UseSmartSorting;

        private void DefinePackages(IEnumerable<CatalogItemViewModel> packageVariants)
        {
            // The input is materialized once so it can be counted, changed and enumerated again
            // without re-running the source.
            var packages = packageVariants.ToList();
            if (!packages.Any())
                return;

            // Every package loads its sub-catalog before anything is shown, including a lone
            // package.
            packages.ForEach(package => package.LoadSubCatalog());

            // A single package is shown by itself, without a gathering folder.
            if (packages.Count == 1)
            {
                Packages.AddRange(packages);
                return;
            }

            var packagesText = _textProvider.GetText(PackagesAll);
            // The folder is a new "Folder" catalog item with no parent, titled with the localized
            // text for all packages.
            var packageFolder = new FolderViewModel(new CatalogItem(null, packagesText, null, "Folder", null, true), _metaInfos,
                _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _appSettings, _textProvider,
                _messenger, _solutionGraph, _stateMachineClientBusiness, _commercialService, _technicalCompareService, _accessoryTypeService, _statisticsService, _userSelectionService, 
                _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            // The folder takes the children of every package in input order. For example, packages
            // with 3 and 4 children give a folder with 7 children.
            packageFolder.Children.AddRange(packages.SelectMany(_ => _.Children));
            // The folder goes in front, so with two packages Packages ends up holding three
            // entries: the folder, then both packages.
            packages.Insert(0, packageFolder);
            Packages.AddRange(packages);
        }

        private void OnSelectItemCommandExecute(CatalogItemViewModel catalogItem)
        {
            // Null items, items without a catalog item, and disabled items are ignored, and the
            // popup stays open.
            if (catalogItem?.CatalogItem == null)
                return;
            if (!catalogItem.CatalogItem.IsEnabled)
                return;
            // The chosen view model is returned as the popup result together with the Ok state.
            ClosePopup(PopupCloseStates.Ok, catalogItem);
        }

        private void OnShowInfoCommandExecute(CatalogItemViewModel catalogItem)
        {
            // The item is selected only when the info popup reports that a selection was made
            // there. The call then blocks until the select command finishes.
            if (InformationHelper.ShowCatalogItemPopupWithSelection(catalogItem.CatalogItem.Item, _dialogService, _popupService))
                SelectItemCommand?.Execute(catalogItem).Wait();
        }

        protected override void RefreshCommands()
        {
            base.RefreshCommands();
            // The null-conditional calls are needed because UnregistCommands sets both commands to
            // null.
            ShowInfoCommand?.RaiseCanExecuteChanged();
            SelectItemCommand?.RaiseCanExecuteChanged();
        }

        /// <inheritdoc />
        protected override void RegistCommands()
        {
            base.RegistCommands();

            // Both commands can always execute. Item filtering happens inside the execute handlers
            // instead.
            ShowInfoCommand = new DelegateCommand<CatalogItemViewModel>(OnShowInfoCommandExecute, catalogItem => true);
            SelectItemCommand = new DelegateCommand<CatalogItemViewModel>(OnSelectItemCommandExecute, catalogItem => true);
        }

        /// <inheritdoc />
        protected override void UnregistCommands()
        {
            base.UnregistCommands();

            ShowInfoCommand = null;
            SelectItemCommand = null;
        }
    }
}
