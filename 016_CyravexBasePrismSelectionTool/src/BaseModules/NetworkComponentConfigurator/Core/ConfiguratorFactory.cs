/*
 * Builds the option tree of a network component configurator and the view models for its list
 * rows. InitializeUnits seeds the top level with a NetworksUnits list and a VpnExceeded flag.
 * InitializeListElement takes a new list element and picks an initializer by the owning list's
 * Name. That initializer adds the row's options and any child lists, so the tree nests from a
 * network unit row to its Accessories and AntennaAccessories lists, and from an antenna
 * accessories row to its UnitAccessories list. CreateNewListElementViewModel uses the same list
 * names to pick a view model for a row. The triggered actions share the configurator host that the
 * network unit view models also receive.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.ComponentModel;
using Cyravex.Base.Services;
using Cyravex.Text;
using Cyravex.Messaging;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkPage;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.AntennaAccessoriesUnit;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core
{
    /// <summary>
    /// Twenty of the stored services are used only to be passed on: all of them go to
    /// NetworkUnitViewModel together with the host, and all of them go to
    /// AntennaAccessoriesItemViewModel together with the host's ServiceWrapper instead of the host.
    /// </summary>
    public class ConfiguratorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
    {
        private readonly INetworkComponentConfiguratorHost _configuratorHost;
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

        public ConfiguratorFactory(INetworkComponentConfiguratorHost configuratorHost,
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
        {
            _configuratorHost = configuratorHost;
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
            // This runs after every field is set. GetTriggeredActions is an iterator, so this line
            // stores a deferred sequence and builds no action here. Each enumeration of
            // TriggeredActions builds a fresh set of ten action objects, in the listed order.
            TriggeredActions = GetTriggeredActions();
            // No article actions exist here; the property is never null, only empty.
            ArticleActions = Enumerable.Empty<IArticleAction>();

        }
        public IEnumerable<IArticleAction> ArticleActions { get; }
        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// The switch keys must match the names given to AddList in the initializers below. A list
        /// renamed on one side only ends in the throwing default. The explicit cast expects the
        /// parent list to be a GraphElement.
        /// </summary>
        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        {
            // Dispatch is by parent list name. BraridexProductUnits has no view model here and falls
            // into the throwing default, although InitializeListElement does accept it.
            return ((GraphElement)core.GetParentList(listElementModel)).Name switch
            {
                "NetworksUnits" => new NetworkUnitViewModel(core, listElementModel, _configuratorHost, _dialogService, _popupService,
                                                            _productService, _textAppComponent, _localeAppComponent, _settings,
                                                            _textProvider, _commercialService, _technicalCompareService, _messenger,
                                                            _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, 
                                                            _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
                                                            _waitingPopUpService, _deviceFactoryService),
                "Accessories" => new AccessoriesItemViewModel(core, listElementModel),
                "UnitAccessories" => new AccessoryItemViewModel(core, listElementModel),
                "AntennaAccessories" => new AntennaAccessoriesItemViewModel(core, listElementModel, _configuratorHost.ServiceWrapper, _dialogService, _popupService,
                                                                            _productService, _textAppComponent, _localeAppComponent, _settings,
                                                                            _textProvider, _commercialService, _technicalCompareService, _messenger,
                                                                            _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService,
                                                                            _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
                                                                            _waitingPopUpService, _deviceFactoryService),
                _ => throw new NetworkComponentConfiguratorException("Tried to create ViewModel for unknown list type."),
            };
        }

        /// <summary>
        /// Always throws NotSupportedException, so no caller can obtain a root graph from this
        /// factory.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Every action gets the configurator host, and SetUnitAccessories alone also receives this
        /// factory. The actions are yielded one at a time, so a caller enumerating TriggeredActions
        /// sees them in exactly this order.
        /// </summary>
        public IEnumerable<ITriggeredAction> GetTriggeredActions()
        {
            yield return new SetUnitNameAndFactor(_configuratorHost);
            yield return new SetVpnExceeded(_configuratorHost);
            yield return new SetUnitConnections(_configuratorHost);
            yield return new SetUnitDataTransmissions(_configuratorHost);
            yield return new SetUnitDevices(_configuratorHost);
            yield return new SetUnitAccessories(_configuratorHost, this);
            yield return new SetKeyPlugAccessory(_configuratorHost);
            yield return new SetNeedBraridexRemoteVisibility(_configuratorHost);
            yield return new SetAntennaAccessoriesUnitFactor(_configuratorHost);
            yield return new SetAntennaAccessoriesVisibility(_configuratorHost);
        }

        /// <summary>
        /// Gives a row of a unit's Accessories list the bool options Ordered and Enabled and the
        /// string option AccessoryMlfb. StructureHelper reads these back through
        /// GetAccessoryOrderedOption, GetAccessoryEnabledOption and GetAccessoryMlfbOption.
        /// </summary>
        private void InitializeAccessories(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Ordered", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Enabled", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryMlfb", element, this, false);
        }

        /// <summary>
        /// A row of AntennaAccessories gets its own UnitFactor bounded 1 to 100, a UnitMlfb string
        /// and a nested UnitAccessories list. Rows of that nested list reach
        /// InitializeAntennaAccessoryItem through InitializeListElement.
        /// </summary>
        private void InitializeAntennaAccessories(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitFactor", element, this, 1, 100, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitMlfb", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "UnitAccessories", element, this);

        }

        /// <summary>
        /// A UnitAccessories row holds only AccessoryMlfb, the same child name that Accessories
        /// rows use, so one name lookup serves both kinds of row.
        /// </summary>
        private void InitializeAntennaAccessoryItem(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryMlfb", element, this, false);
        }

        /// <summary>
        /// Nesting comes from initializers that add child lists. For example, a NetworksUnits row
        /// adds AntennaAccessories, and a row of that list, passed here, arrives under the name
        /// "AntennaAccessories" and adds UnitAccessories. A row of UnitAccessories then arrives as
        /// "UnitAccessories".
        /// </summary>
        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            switch (((GraphElement)list).Name)
            {
                case "NetworksUnits":
                    InitializeNetworkUnits(model, element);
                    return;
                case "Accessories":
                    InitializeAccessories(model, element);
                    return;
                case "AntennaAccessories":
                    InitializeAntennaAccessories(model, element);
                    return;
                case "BraridexProductUnits":
                    InitializeBraridexProducts(model, element);
                    return;
                case "UnitAccessories":
                    InitializeAntennaAccessoryItem(model, element);
                    return;
                // Any name not listed, including a misspelt name in an AddList call, throws here
                // instead of leaving the element without options.
                default:
                    throw new NetworkComponentConfiguratorException("Tried to create list element for unknown list type.");
            }
        }

        /// <summary>
        /// A network unit row gets four string options, a UnitFactor bounded 1 to 100, the
        /// NeedBraridexPlatform flag and two child lists, Accessories and AntennaAccessories.
        /// </summary>
        private void InitializeNetworkUnits(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitName", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Connection", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DataTransmission", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Device", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitFactor", element, this, 1, 100, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "NeedBraridexPlatform", element, this, false);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "Accessories", element, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "AntennaAccessories", element, this);
        }

        /// <summary>
        /// A BraridexProductUnits row gets a UnitFactor bounded 1 to 100 and a UnitProducts string,
        /// and no child lists.
        /// </summary>
        private void InitializeBraridexProducts(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitFactor", element, this, 1, 100, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitProducts", element, this, false);
        }

        /// <summary>
        /// Unlike the other initializers, this one registers the list and the flag with the
        /// modelInitializer argument rather than with this factory. StructureHelper looks both up
        /// on a page named "Networks", so the page passed here must carry that name for
        /// GetNetworkUnitsList and GetVpnExceededOption to find them.
        /// </summary>
        public void InitializeUnits(IGraph model, UserSelectionConfiguratorComposition page, IModelInitializer modelInitializer)
        {
            UserSelectionConfiguratorCompositionHelper.AddList(model, "NetworksUnits", page, modelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "VpnExceeded", page, modelInitializer, false);

        }

    }
}
