/*
 * Page view model for the system step of the remote networks configurator. It exposes the
 * connection type and remote network options, localized texts for the connection type, a single
 * customer services link and the list of product units. Its create command runs the same product
 * choice as the unit tiles through RemoteNetworksHelper, passing on the services received in its
 * constructor. On a confirmed choice it appends a list element and assigns the chosen product to
 * it. CanRemoveBraridexRemoteConnectUnit reports whether the list holds more than one unit.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;

public class SystemPageViewModel : PageViewModel
{
    /// <summary>
    /// The wrapper supplies program texts, the current culture and the popup service; the remaining
    /// services are only handed on to the product choice.
    /// </summary>
    private readonly ServiceWrapper _serviceWrapper;
    private readonly IDialogService _dialogService;
    private readonly IAppSettings _appSettings;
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

    /// <summary>
    /// These are text keys, not display strings; each one is resolved through GetProgramText when
    /// its property is read.
    /// </summary>
    private const string RemoteNetworkTypeScalance= "RemoteNetworksConfigurator.SystemPage.RemoteNetworksType.Scalance";
    private const string RemoteNetworkTypeScalanceInfo = "RemoteNetworksConfigurator.SystemPage.RemoteNetworksType.Scalance.Info";
    private const string LinkText = "RemoteNetworksConfigurator.SystemPage.LinkText";

    public SystemPageViewModel(
        IUserSelectionConfiguratorCore core,
        ServiceWrapper serviceWrapper,
        IDialogService dialogService,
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
        IDeviceFactoryService deviceFactoryService
    )
        : base(core, core.GetPage("System"), "RemoteNetworksConfigurator")
    {
        _serviceWrapper = serviceWrapper;
        _dialogService = dialogService;
        _appSettings = appSettings;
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
        CreateNewBraridexConnectCommand = new DelegateCommand(OnCreateNewBraridexConnectCommandExecute);
    }

    /// <summary>
    /// The attribute names the option "RemoteNetworksType" and marks it NotEditable, so the
    /// connection type is shown on this page but not changed there.
    /// </summary>
    [UserSelectionTextOption("RemoteNetworksType", OptionStringDisplayTypes.NotEditable)]
    public TextOptionViewModel ConnectionTypeOption { get; set; }

    public DelegateCommand CreateNewBraridexConnectCommand { get; private set; }

    [UserSelectionTextOption("RemoteNetworks", OptionStringDisplayTypes.NotEditable)]
    public TextOptionViewModel RemoteNetworksOption { get; set; }

    /// <summary>
    /// A new list is built on every read, holding one pair of the localized link text and the
    /// address returned by CreateLink.
    /// </summary>
    public IEnumerable<Tuple<string, string>> CustomerServicesLinks
    {
        get
        {
            var link = CreateLink();
            var textLink = _serviceWrapper.GetProgramText(LinkText);
            return new List<Tuple<string, string>>
            {
                Tuple.Create(textLink, link)
            };
        }
    }

    private string CreateLink()
    {
        // The address ends in the current culture of LocaleAppComponent, so the link changes with
        // the application's current culture.
        return $"http://www.industry-services.example/services/global/{_serviceWrapper.LocaleAppComponent.CurrentCulture}";
    }

    /// <summary>
    /// This property and RemoteNetworkTypeText look their text up on every get rather than caching
    /// it.
    /// </summary>
    public string RemoteNetworkTypeDescription
    {
        get
        {
            return _serviceWrapper.GetProgramText(RemoteNetworkTypeScalanceInfo);
        }
    }

    public string RemoteNetworkTypeText
    {
        get
        {
            return _serviceWrapper.GetProgramText(RemoteNetworkTypeScalance);
        }
    }

    /// <summary>
    /// The attribute names the list "BraridexProductUnits"; the create command adds new elements to
    /// it through CreateNewElement.
    /// </summary>
    [UserSelectionList("BraridexProductUnits")]
    public ObservableUserSelectionList BraridexRemoteConnectUnits { get; set; }

    /// <summary>
    /// The new list element is created first so that SetBraridexRemoteConnectItem can put the chosen
    /// product on it; a cancelled choice adds nothing.
    /// </summary>
    private void OnCreateNewBraridexConnectCommandExecute()
    {
        var mlfb = RemoteNetworksHelper.ChooseBraridexRemoteConnect(_serviceWrapper, _dialogService, _serviceWrapper.PopupService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

        if (mlfb != null)
        {
            BraridexRemoteConnectUnits.CreateNewElement();
            // The new element is not handed to the helper; it receives the core, the core's model
            // and CompositionModel together with mlfb.
            RemoteNetworksHelper.SetBraridexRemoteConnectItem(base.Core, base.Core.Model, CompositionModel, mlfb);
        }
    }

    public bool CanRemoveBraridexRemoteConnectUnit
    {
        get
        {
            // The property pattern is false when the list is null; for example, a Count of 1 gives
            // false and a Count of 2 gives true, so this check never allows the last unit to be
            // removed.
            return BraridexRemoteConnectUnits is { Count: > 1 };
        }
    }
}
