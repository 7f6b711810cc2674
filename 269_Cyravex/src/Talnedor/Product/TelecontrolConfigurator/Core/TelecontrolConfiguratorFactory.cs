/*
 * Builds the telecontrol configurator's option graph and answers the engine's per-element
 * callbacks for it: clearing values, creating list-element view models and filling new list
 * elements. CreateRootGraph adds a root with System, NetworkComponents, Networks and Result pages,
 * and list elements then get their children through InitializeListElement as the engine adds them.
 * Anything that sits under the "Networks" composition is handed to a shared ConfiguratorFactory,
 * which builds that page and receives the same services. The rest is told apart by element type or
 * list name, and those names must match the ones used when the lists were added. Triggered actions
 * from this product come first, followed by those of the shared factory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.NetworkComponents;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.NetworkUnits;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.Antenna;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;

/// <summary>
/// Serves as both the model initializer (through the ModelInitializer base) and the configurator
/// factory, so "this" is passed to every helper call that adds options or lists and to several
/// triggered actions.
/// </summary>
public class TelecontrolConfiguratorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
{
    /// <summary>
    /// These services are kept so they can be handed to the antenna view models built in
    /// CreateNewListElementViewModel; the configuration wizard service is used only there.
    /// </summary>
    private readonly ServiceWrapper                      _serviceWrapper;
    private readonly IDialogService                      _dialogService;
    private readonly ConfiguratorFactory         _configuratorFactory;
    private readonly IAppSettings                        _appSettings;
    private readonly ITextProvider<string>               _textProvider;
    private readonly ICommercialService                  _commercialService;
    private readonly ITechnicalCompareService            _technicalCompareService;
    private readonly IMessenger                          _messenger;
    private readonly ISolutionGraph                      _solutionGraph;
    private readonly IStateMachineClientBusiness         _stateMachineClientBusiness;
    private readonly IGroupService                       _groupService;
    private readonly ICatalogInfosService                _catalogInfosService;
    private readonly IAccessoryTypeService               _accessoryTypeService;
    private readonly IStatisticsService                  _statisticsService;
    private readonly IUserSelectionService               _userSelectionService;
    private readonly IChangeTrackingService              _changeTrackingService;
    private readonly IInfoWaitingPopUpService            _waitingPopUpService;
    private readonly IDeviceFactoryService               _deviceFactoryService;
    private readonly IConfigurationWizardService         _configurationWizardService;

    /// <summary>
    /// The popup service is not stored, because only the shared ConfiguratorFactory uses it.
    /// </summary>
    public TelecontrolConfiguratorFactory(ServiceWrapper                                serviceWrapper,
                                          IDialogService                                dialogService,
                                          IPopupService                                 popupService, 
                                          IAppSettings                                  appSettings,
                                          ITextProvider<string>                         textProvider,
                                          ICommercialService                            commercialService,
                                          ITechnicalCompareService                      technicalCompareService,
                                          IMessenger                                    messenger,
                                          ISolutionGraph                                solutionGraph,
                                          IStateMachineClientBusiness                   stateMachineClientBusiness,
                                          IGroupService                                 groupService,
                                          ICatalogInfosService                          catalogInfosService,
                                          IAccessoryTypeService                         accessoryTypeService,
                                          IStatisticsService                            statisticsService,
                                          IUserSelectionService                         userSelectionService,
                                          IChangeTrackingService                        changeTrackingService,
                                          IInfoWaitingPopUpService                      waitingPopUpService,
                                          IDeviceFactoryService                         deviceFactoryService,
                                          IConfigurationWizardService                   configurationWizardService) 
    {
        _serviceWrapper    = serviceWrapper;
        _dialogService     = dialogService;
        // GetArticleActions and GetTriggeredActions are iterators, so these calls only capture the
        // sequences and run none of their bodies. GetTriggeredActions reads _configuratorFactory,
        // which is assigned further down, so its sequence can only be enumerated once the
        // constructor has finished. Each enumeration then creates new action instances.
        ArticleActions     = GetArticleActions();
        TriggeredActions   = GetTriggeredActions();
        _appSettings                = appSettings;
        _textProvider               = textProvider;
        _commercialService          = commercialService;
        _technicalCompareService    = technicalCompareService;
        _messenger                  = messenger;
        _solutionGraph              = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService               = groupService;
        _catalogInfosService        = catalogInfosService;
        _accessoryTypeService       = accessoryTypeService;
        _statisticsService          = statisticsService;
        _userSelectionService       = userSelectionService;
        _changeTrackingService      = changeTrackingService;
        _waitingPopUpService        = waitingPopUpService;
        _deviceFactoryService       = deviceFactoryService;
        _configurationWizardService = configurationWizardService;
        // This host gives the shared factory its service wrapper and fixes its network-unit rules
        // for this product.
        var host           = new TelecontrolConfiguratorHost(_serviceWrapper);
        _configuratorFactory = new ConfiguratorFactory(
            host, 
            dialogService, 
            popupService, 
            _serviceWrapper.ProductService, 
            _serviceWrapper.TextAppComponent,
            _serviceWrapper.LocaleAppComponent, 
            _appSettings,
            textProvider, 
            commercialService, 
            technicalCompareService, 
            messenger, 
            solutionGraph, 
            stateMachineClientBusiness, 
            groupService, 
            catalogInfosService, 
            accessoryTypeService, 
            statisticsService, 
            userSelectionService, 
            changeTrackingService,
            waitingPopUpService, 
            deviceFactoryService
            );
    }

    #region Model

    /// <summary>
    /// Always empty, because GetArticleActions yields nothing.
    /// </summary>
    public IEnumerable<IArticleAction> ArticleActions { get; }
    /// <summary>
    /// Returns this same object, because the class is its own model initializer.
    /// </summary>
    public IModelInitializer           ModelInitializer   => this;
    public IEnumerable<ITriggeredAction> TriggeredActions { get; }


    /// <summary>
    /// The checks run in order and the first match returns. An element under "Networks" is cleared
    /// by the shared factory whatever its type. If no case matches, nothing is cleared.
    /// </summary>
    public override void ClearSelection(IGraph                                      model, 
                                        UserSelectionConfiguratorBusinessObject element)
    {
        if (IsNetworksPageOption(model, element))
        {
            _configuratorFactory.ClearSelection(model, element);
            return;
        }

        // ClearList, ClearOptionalString and ClearOptionalInt come from the ModelInitializer base.
        // Only the bool case is overridden in this class.
        var list = element as UserSelectionConfiguratorList;
        if (list != null)
        {
            ClearList(model, list);
            return;
        }

        var uscOptionString = element as UserSelectionConfiguratorOptionalString;
        if (uscOptionString != null)
        {
            ClearOptionalString(uscOptionString);
            return;
        }

        var uscOptionInt = element as UserSelectionConfiguratorOptionalInt;
        if (uscOptionInt != null)
        {
            ClearOptionalInt(uscOptionInt);
            return;
        }

        var uscOptionBool = element as UserSelectionConfiguratorOptionalBool;
        if (uscOptionBool != null)
        {
            ClearOptionalBool(uscOptionBool);
        }
    }

    /// <summary>
    /// True when any node found by the breadth-first walk over incoming nodes from element is a
    /// business object named "Networks", the composition that CreateRtuNetworksPage adds. This is
    /// how options owned by the shared factory are recognised.
    /// </summary>
    private static bool IsNetworksPageOption(IGraph                                      model,
                                      UserSelectionConfiguratorBusinessObject element)
    {
        return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(model, element, null)
            .OfType<UserSelectionConfiguratorBusinessObject>()
            .Any(n => n.Name == "Networks");
    }

    /// <summary>
    /// The NetworkComponents page holds a single list. Its elements are filled by
    /// InitializeAntennaCable, in the same way as the System page's AntennaCableProcessor list.
    /// </summary>
    private void CreateNetworkComponentsPage(IGraph                                  model,
                                             UserSelectionConfiguratorComposition root)
    {
        var page0 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "NetworkComponents", root);

        UserSelectionConfiguratorCompositionHelper.AddList(model, "NetworkComponentAntennaItems", page0, this);
    }

    /// <summary>
    /// Calls ClearValue on the bool option directly.
    /// </summary>
    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option) => option.ClearValue();

    /// <summary>
    /// The view model is chosen by the name of the parent list, so a list added under a new name
    /// needs a case here and one in InitializeListElement. Otherwise it throws.
    /// </summary>
    public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore           core, 
                                                                        UserSelectionConfiguratorListElement listElementModel)
    {
        // The parent list is found first so that lists under the Networks page go to the shared
        // factory before the name switch. This also keeps those lists from reaching the default
        // case.
        var parentList = core.GetParentList(listElementModel);
        if (IsNetworksPageOption(core.Model, parentList))
        {
            return _configuratorFactory.CreateNewListElementViewModel(core, listElementModel);
        }

        switch (parentList.Name)
        {
            case "AntennaCableProcessor":
                return new ProcessorAntennaItemViewModel(core, listElementModel, _serviceWrapper, _dialogService,
                       _appSettings, _textProvider,
                       _commercialService, _technicalCompareService,
                       _messenger, _solutionGraph,
                       _stateMachineClientBusiness, _groupService,
                       _catalogInfosService, _accessoryTypeService,
                       _statisticsService,
                       _userSelectionService,
                       _changeTrackingService,
                       _waitingPopUpService, _deviceFactoryService,
                       _configurationWizardService);
            case "NetworkComponentAntennaItems":
                return new NetworkComponentAntennaItemViewModel(core, listElementModel, _serviceWrapper, _dialogService,
                       _appSettings, _textProvider,
                       _commercialService, _technicalCompareService,
                       _messenger, _solutionGraph,
                       _stateMachineClientBusiness, _groupService,
                       _catalogInfosService, _accessoryTypeService,
                       _statisticsService,
                       _userSelectionService,
                       _changeTrackingService,
                       _waitingPopUpService, _deviceFactoryService,
                       _configurationWizardService);
            // Accessory items are the only view model built from core and the element alone,
            // without any services.
            case "Accessories":
                return new AccessoryItemViewModel(core, listElementModel);
            case "Antennas":
                return new AntennaItemTileViewModel(core, listElementModel, _serviceWrapper, _dialogService,
                       _appSettings, _textProvider,
                       _commercialService, _technicalCompareService,
                       _messenger, _solutionGraph,
                       _stateMachineClientBusiness, _groupService,
                       _catalogInfosService, _accessoryTypeService,
                       _statisticsService,
                       _userSelectionService,
                       _changeTrackingService,
                       _waitingPopUpService, _deviceFactoryService,
                       _configurationWizardService);
            // Reached for any list name not added in this file outside the Networks page.
            default:
                throw new TelecontrolConfiguratorException(
                    "Tried to create ViewModel for unknown list type.");
        }
    }

    private static void CreateResultPage(IGraph                                  model,
                                         UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", root);
    }

    /// <summary>
    /// Creates a new graph on each call. Under the "TelecontrolConfigurator" root it adds the
    /// System, NetworkComponents, Networks and Result pages, in that order.
    /// </summary>
    public IGraph CreateRootGraph()
    {
        var configurationModel = new GraphFactory().CreateGraph();

        // Turned on before any nodes are added, so the setting already applies to every node
        // created below.
        configurationModel.RaiseAggregatesObjectChanged = true;

        var rootPage = UserSelectionConfiguratorCompositionHelper.AddRoot(configurationModel, "TelecontrolConfigurator");

        CreateSystemPage(configurationModel, rootPage);
        CreateNetworkComponentsPage(configurationModel, rootPage);
        CreateRtuNetworksPage(configurationModel, rootPage);
        CreateResultPage(configurationModel, rootPage);
        return configurationModel;
    }

    /// <summary>
    /// Only adds the "Networks" composition here. The shared factory fills its contents, and this
    /// object is passed in as the model initializer.
    /// </summary>
    private void CreateRtuNetworksPage(IGraph                                  model,
                                       UserSelectionConfiguratorComposition root)
    {
        var page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Networks", root);

        _configuratorFactory.InitializeUnits(model, page, this);
    }

    /// <summary>
    /// The option names on this page are the trigger names that the triggered actions listen to.
    /// For example, ResetAntennas reacts to NetworkComponent, TelecontrolComponent, RtuType and
    /// RailwayApplication.
    /// </summary>
    private void CreateSystemPage(IGraph                                  model,
                                  UserSelectionConfiguratorComposition root)
    {
        var page1 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "System", root);

        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Controller", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Protocol", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CompactRtuOption", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NetworkType", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TelecontrolComponent", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "RtuType", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BusAdapter", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NetworkComponent", page1, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "RailwayApplication", page1, this, false);
        // Each element of this list is filled by InitializeAntennaCable with a Component string,
        // an AntennasVisibility bool and its own Antennas list.
        UserSelectionConfiguratorCompositionHelper.AddList(model, "AntennaCableProcessor", page1, this);
    }

    /// <summary>
    /// Yields no article actions, so ArticleActions is an empty sequence.
    /// </summary>
    private static IEnumerable<IArticleAction> GetArticleActions()
    {
        yield break;
    }

    /// <summary>
    /// The sequence lists the system option setters first, then the antenna reset. After those come
    /// the antenna actions for the System list and for the NetworkComponent list, and then the
    /// network-unit update. Actions that need to add list elements are given this object as the
    /// model initializer.
    /// </summary>
    private IEnumerable<ITriggeredAction> GetTriggeredActions()
    {
        yield return new SetControllers(_serviceWrapper);
        yield return new SetProtocols(_serviceWrapper);
        yield return new SetCompactRtuOption(_serviceWrapper);
        yield return new SetRtuType(_serviceWrapper);
        yield return new SetNetworkTypes(_serviceWrapper);
        yield return new SetTelecontrolComponent(_serviceWrapper);
        yield return new SetBusAdapter(_serviceWrapper);
        yield return new SetNetworkComponent(_serviceWrapper);
        yield return new SetRailwayApplication(_serviceWrapper);

        yield return new ResetAntennas(_serviceWrapper, this);

        yield return new SetAntennaCable(_serviceWrapper, this);
        yield return new SetSystemAntennaItemAntennasFactor(_serviceWrapper);
        yield return new SetSystemAntennasVisibilityAndCount(_serviceWrapper, this);

        yield return new SetAntennaCableNetworkComponent(_serviceWrapper, this);
        yield return new SetNetworkComponentAntennaItemAntennasFactor(_serviceWrapper);
        yield return new SetNetworkComponentAntennasVisibilityAndCount(_serviceWrapper, this);

        yield return new UpdateNetworkUnits(_serviceWrapper, this);

        // The shared factory's actions are added last. Enumerating this sequence before the
        // constructor assigns _configuratorFactory would fail.
        foreach (var triggeredAction in _configuratorFactory.GetTriggeredActions())
        {
            yield return triggeredAction;
        }
    }

    /// <summary>
    /// Builds the children of a newly added list element. Which children it adds depends on the
    /// list the element belongs to, so the nesting is AntennaCable element, then Antennas, then
    /// Accessories.
    /// </summary>
    public override void InitializeListElement(IGraph                                        model, 
                                               UserSelectionConfiguratorList                 list, 
                                               UserSelectionConfiguratorListElement element)
    {
        // Lists under the Networks page are handed to the shared factory before the name switch,
        // the same way as in CreateNewListElementViewModel.
        if (IsNetworksPageOption(model, list))
        {
            _configuratorFactory.InitializeListElement(model, list, element);
            return;
        }

        switch (list.Name)
        {
            case "AntennaCableProcessor":
                InitializeAntennaCable(model, element);
                break;
            // Both antenna cable lists use the same element layout, which is why they share one
            // initializer but have different view models.
            case "NetworkComponentAntennaItems":
                InitializeAntennaCable(model, element);
                break;
            case "Accessories":
                InitializeAntennaAccessories(model, element);
                break;
            case "Antennas":
                InitializeAntennas(model, element);
                break;
            default:
                throw new TelecontrolConfiguratorException(
                    "Tried to create list element for unknown list type.");
        }
    }

    /// <summary>
    /// Each antenna element holds an AntennaMlfb string, a nested Accessories list and an
    /// AntennaFactor int. The values 1 and 10 are passed to the helper when that int is added.
    /// </summary>
    private void InitializeAntennas(IGraph                                        model, 
                                    UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaMlfb", element, this, false);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "Accessories", element, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "AntennaFactor", element, this, 1, 10, false);
    }

    /// <summary>
    /// Each accessory element holds only an AccessoryMlfb string.
    /// </summary>
    private void InitializeAntennaAccessories(IGraph                                        model, 
                                              UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AccessoryMlfb", element, this, false);
    }

    /// <summary>
    /// Used by both antenna cable lists. The Antennas list added here makes InitializeListElement
    /// run again, this time through InitializeAntennas, for each antenna element.
    /// </summary>
    private void InitializeAntennaCable(IGraph                                        model, 
                                        UserSelectionConfiguratorListElement element)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Component", element, this, false);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AntennasVisibility", element, this, false);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "Antennas", element, this);
    }

    #endregion
}

/// <summary>
/// Host given to the shared ConfiguratorFactory. It exposes the service wrapper and fixed answers
/// about network units.
/// </summary>
internal class TelecontrolConfiguratorHost : INetworkComponentConfiguratorHost
{
    public ServiceWrapperBase ServiceWrapper { get; }

    public TelecontrolConfiguratorHost(ServiceWrapperBase serviceWrapper)
    {
        ServiceWrapper = serviceWrapper;
    }

    /// <summary>
    /// Both answers are constant and do not depend on the model: multiple network units are never
    /// allowed and the VPN limit is never reported as exceeded.
    /// </summary>
    public bool CanHaveMultipleNetworkUnits() => false;
    public bool IsVpnExceeded(IGraph model) => false;
}
