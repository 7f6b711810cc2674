/*
 * A view model for one network unit entry in the network component configurator. Its option
 * properties are tied to the user selection model by their attributes. The constructor stores the
 * services, reads the host's unit settings and creates the commands. The
 * "CreateAntennaAccessories" command opens an accessory chooser, passes it FilterCatalog, and adds
 * the chosen accessories as a child inside a core transaction. ShowInfoCommand shows an article
 * popup for an accessory, and Reset clears both commands before the base reset runs.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels
{
    using Microsoft.Practices.Prism.Commands;
    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
    using Cyravex.Base.Services;
    using Cyravex.Base.SelectionTool.Settings;
    using Cyravex.Base.Text;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
    using Cyravex.ComponentModel;
    using Cyravex.Messaging;
    using Cyravex.Text;
    using Cyravex.Windows.Prism.Popup;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides a view model for NetworkUnit options.
    /// </summary>
    public class NetworkUnitViewModel : ListElementViewModel
    {
        /// <summary>
        /// The dialog and popup services are also used by ShowInfoCommand. All the other injected
        /// services below are only passed on to the antenna accessory chooser in
        /// OnCreateAntennaAccessoriesExecute.
        /// </summary>
        private readonly IDialogService _dialogService;

        private readonly IPopupService _popupService;

        private readonly IProductService _productService;

        private readonly ITextAppComponent _textAppComponent;

        private readonly ILocaleAppComponent _localeAppComponent;

        private readonly IAppSettings _settings;

        private readonly ITextProvider<string> _textProvider;

        private readonly ICommercialService _commercialService;

        private readonly ITechnicalCompareService _technicalCompareService;

        private readonly IMessenger _messenger;

        private readonly ISolutionGraph _solutionGraph;

        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        private readonly IGroupService _groupService;

        private readonly ICatalogInfosService _catalogInfosService;

        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;

        private readonly IDeviceFactoryService _deviceFactoryService;

        // constants
        private const string LinkText = "RemoteNetworksConfigurator.Unit.LinkText";

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.UnitName
        /// </summary>
        [UserSelectionTextOption("UnitName", OptionStringDisplayTypes.OptionalString)]
        public TextOptionViewModel UnitNameOption { get; set; }

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.Device
        /// </summary>
        [UserSelectionTextOption("Device", OptionStringDisplayTypes.Product)]
        public TextOptionViewModel DeviceOption { get; set; }

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.ConnectionTo
        /// </summary>
        [UserSelectionTextOption("Connection", OptionStringDisplayTypes.Connection)]
        public TextOptionViewModel ConnectionOption { get; set; }

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.DataTransmission
        /// </summary>
        [UserSelectionTextOption("DataTransmission", OptionStringDisplayTypes.Connection)]
        public TextOptionViewModel DataTransmissionOption { get; set; }

        /// <summary>
        /// A yes/no option tied to the model by the key given in its attribute, in the same way as
        /// the text and number options around it.
        /// </summary>
        [UserSelectionBoolOption("NeedBraridexPlatform")]
        public YesNoOptionViewModel NeedBraridexPlatformOption { get; set; }

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.Accessories
        /// </summary>
        [UserSelectionList("Accessories")]
        public ObservableUserSelectionList Accessories { get; set; }

        /// <summary>
        /// Gets or sets the list option for antenna accessories
        /// </summary>
        [UserSelectionList("AntennaAccessories")]
        public ObservableUserSelectionList AntennaAccessoriesOption { get; set; }

        /// <summary>
        ///     Backed field for the option NetworkUnitViewModel.UnitFactor
        /// </summary>
        [UserSelectionIntegerOption("UnitFactor", NumberOptionDisplayTypes.Default)]
        public NumberOptionViewModel UnitFactorOption { get; set; }

        /// <summary>
        /// Gets a value indicating whether remote network unit may be duplicated, i.e. option "Number of units" shall be visible.
        /// </summary>
        public bool CanHaveMultipleNetworkUnits { get; }

        /// <summary>
        /// Gets a value indicating whether the element's list option is visible.
        /// </summary>
        public bool IsUnitFactorOptionVisible
        {
            // The option is visible only when the host allows several units and the option's own
            // ShowOption is true. The host flag is fixed at construction, so only ShowOption can
            // change the result later. UnitFactorOption must be assigned before this getter is
            // read.
            get { return CanHaveMultipleNetworkUnits && UnitFactorOption.ShowOption; }
        }

        /// <summary>
        /// Field behind ShowDescription, changed only through the property setter.
        /// </summary>
        private bool _showDescription;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public bool ShowDescription
        {
            get { return _showDescription; }
            set { _showDescription = value; RaisePropertyChanged(nameof(ShowDescription)); }
        }
        /// <summary>
        /// Gives the views a single (text, link) pair, where Item1 is the display text and Item2 is
        /// the link target.
        /// </summary>
        public IEnumerable<Tuple<string, string>> CountryAuthorizationLinks
        {
            get
            {
                // The link target is a constant and is not localized. Only the display text goes
                // through translation.
                const string linkUrl = "http://www.vendor.example/mobilfunkzulassungen";

                // this has to be translatable
                var linkTxt = _serviceWrapper.GetProgramText(LinkText);

                // A new list is built on every read, so the link text is looked up again through
                // the service wrapper each time. This means a language change shows up on the next
                // read of the property.
                return new List<Tuple<string, string>>
                {
                    new Tuple<string, string>(linkTxt, linkUrl),
                };
            }
        }

        /// <summary>
        /// Gets or sets the command to show info for accessory.
        /// </summary>
        public DelegateCommand<AccessoriesItemViewModel> ShowInfoCommand { get; set; }

        /// <summary>
        /// Taken from the configurator host in the constructor. FilterCatalog, the accessory
        /// chooser and CountryAuthorizationLinks all depend on it, so none of them work before
        /// construction ends.
        /// </summary>
        private readonly ServiceWrapperBase _serviceWrapper;

        /// <summary>
        /// Forwards the core and list element model to the base class, then keeps every service for
        /// later use. Commands are created last, once the fields they need are set.
        /// </summary>
        public NetworkUnitViewModel(
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel,
            INetworkComponentConfiguratorHost configuratorHost,
            IDialogService dialogService,
            IPopupService popupService,
            IProductService productService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService, 
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService)
            : base(core, listElementModel)
        {
            _dialogService = dialogService;
            _popupService = popupService;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _settings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;

            _deviceFactoryService = deviceFactoryService;

            // Read once here. If the host's answer changes later, CanHaveMultipleNetworkUnits and
            // IsUnitFactorOptionVisible do not follow it.
            CanHaveMultipleNetworkUnits = configuratorHost.CanHaveMultipleNetworkUnits();
            _serviceWrapper = configuratorHost.ServiceWrapper;

            // Register the commands
            RegistCommands();
        }

        /// <summary>
        /// Gets or sets the delegate command for creating a child element of type "AntennaAccessories".
        /// </summary>
        public DelegateCommand CreateAntennaAccessories { get; set; }

        /// <summary>
        /// Creates a child element for option "AntennaAccessories".
        /// </summary>
        public void OnCreateAntennaAccessoriesExecute()
        {
            // FilterCatalog is passed as a delegate, so the chooser shows only catalog items that
            // fit this unit's composition model. The call returns the user's choice as
            // popupAnswer.
            var popupAnswer = NetworkComponentConfiguratorHelper.ChooseAntennaAccessories(_serviceWrapper, _dialogService, _popupService,
                FilterCatalog, _productService, _textAppComponent, _localeAppComponent, _settings, _textProvider,
                _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
                _waitingPopUpService, _deviceFactoryService);

            // A null answer leaves the model untouched, and no transaction is opened.
            if (popupAnswer is null)
            {
                return;
            }

            // The new element creation and its settings are placed between OpenTransaction and
            // CloseTransaction, so the core sees them as one change.
            Core.OpenTransaction();
            // Creates the empty child first. SetNewAntennaAccessoriesChild then fills it from the
            // popup answer, working on the core model and this element's composition model.
            AntennaAccessoriesOption.CreateNewElement();
            NetworkComponentConfiguratorHelper.SetNewAntennaAccessoriesChild(Core, Core.Model, CompositionModel, popupAnswer);
            Core.CloseTransaction();
        }

        /// <summary>
        /// Unregisters commands
        /// </summary>
        public override void Reset()
        {
            // The commands are cleared before the base reset, so bindings cannot run them against
            // a reset element.
            UnregistCommands();
            base.Reset();
        }

        /// <summary>
        /// Turns the catalog entries into their items. If CompositionModel is not a
        /// UserSelectionConfiguratorListElement, the items are returned unfiltered. Otherwise the
        /// helper narrows them using the product service and the core model.
        /// </summary>
        private IEnumerable<CatalogItem> FilterCatalog(IEnumerable<ICatalogItem> catalogItems)
        {
            var products = catalogItems.Select(c => c.Item);

            if (!(CompositionModel is UserSelectionConfiguratorListElement element))
                return products;
            return NetworkComponentConfiguratorHelper.FilterCatalog(_serviceWrapper.ProductService, Core.Model, element, products);
        }

        private void RegistCommands()
        {
            // Both commands are rebuilt on each call. Can-execute for ShowInfoCommand depends only
            // on whether an argument is given, while CreateAntennaAccessories is always
            // executable.
            ShowInfoCommand = new DelegateCommand<AccessoriesItemViewModel>(OnShowInfoCommandExecute, OnShowInfoCommandCanExecute);
            CreateAntennaAccessories = new DelegateCommand(OnCreateAntennaAccessoriesExecute);
        }

        private void UnregistCommands()
        {
            // After this runs, bound controls see null commands until RegistCommands is called
            // again.
            ShowInfoCommand = null;
            CreateAntennaAccessories = null;
        }

        /// <summary>
        /// A null accessory disables the command. An accessory with an empty selected value still
        /// counts as executable, and the execute handler then returns without doing anything.
        /// </summary>
        private bool OnShowInfoCommandCanExecute(AccessoriesItemViewModel accessoryOption)
        {
            return accessoryOption != null;
        }

        private void OnShowInfoCommandExecute(AccessoriesItemViewModel accessoryOption)
        {
            	// No popup is shown when the accessory, its AccessoryMlfbOption or its selected
            	// value is null, or when the value is an empty string.
            	if(string.IsNullOrEmpty(accessoryOption?.AccessoryMlfbOption?.SelectedValue )) 
                    return;
                
                // The selected value of AccessoryMlfbOption is used as the article key for the
                // popup, which is shown through the dialog and popup services.
                InformationHelper.ShowArticlePopup(accessoryOption?.AccessoryMlfbOption?.SelectedValue, _dialogService, _popupService);
        }
    }
}
