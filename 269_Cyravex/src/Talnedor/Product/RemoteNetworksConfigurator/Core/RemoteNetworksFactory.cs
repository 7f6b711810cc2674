/*
 * Builds the option graph for the remote networks configurator and splits per-element work between
 * its own System-page options and a nested ConfiguratorFactory that owns the Networks page.
 * CreateRootGraph adds a root with System, Networks and Result compositions, and the Networks page
 * content comes from ConfiguratorFactory.InitializeUnits. ClearSelection,
 * CreateNewListElementViewModel and InitializeListElement each first ask IsNetworksPageOption
 * whether the element sits below the Networks page. If it does, they hand it to the nested
 * factory; otherwise they handle it here, where BraridexProductUnits is the only list known. The
 * exposed triggered actions are this configurator's own actions followed by the nested factory's,
 * and two of them receive this factory so they can initialise list elements through it.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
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
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.NetworkUnits;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.BraridexRemoteConnectUnit;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core.TriggeredActions.SystemPage;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;
using IDialogService = Cyravex.Base.Windows.Prism.Dialogs.IDialogService;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core
{
    public class RemoteNetworksFactory : ModelInitializer, IUserSelectionConfiguratorFactory
    {
        /// <summary>
        /// Shared with every triggered action created in GetTriggeredActions and with the
        /// RemoteNetworksConfiguratorHost built in the constructor.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        /// <summary>
        /// Nested factory that handles everything under the Networks page. It is created at the end
        /// of the constructor and reached only through the routing checks below.
        /// </summary>
        private readonly ConfiguratorFactory _configuratorFactory;
        /// <summary>
        /// Within this class, the fields from here down to _deviceFactoryService are read only to
        /// be forwarded to each new BraridexRemoteConnectItemViewModel.
        /// </summary>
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

        public RemoteNetworksFactory(ServiceWrapper serviceWrapper, IDialogService dialogService,
            IPopupService popupService, IAppSettings appSettings, ITextProvider<string> textProvider,
            ICommercialService commercialService, ITechnicalCompareService technicalCompareService,
            IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService, ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService,
            IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        {
            _serviceWrapper = serviceWrapper;
            _dialogService = dialogService;
            _popupService = popupService;
            // GetArticleActions runs at once and returns an empty array, so ArticleActions is
            // never null.
            ArticleActions = GetArticleActions();
            // GetTriggeredActions is an iterator, so nothing in it runs here. It first runs when
            // TriggeredActions is enumerated, after the constructor has set _configuratorFactory.
            // Each enumeration creates new action instances.
            TriggeredActions = GetTriggeredActions();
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

            // The nested factory gets this host plus the product, text and locale components taken
            // from the same service wrapper, so both factories work against one set of services.
            RemoteNetworksConfiguratorHost remoteNetworksConfiguratorHost = new RemoteNetworksConfiguratorHost(
                _serviceWrapper);
            _configuratorFactory = new ConfiguratorFactory(remoteNetworksConfiguratorHost,
                                                           dialogService, popupService,
                                                           serviceWrapper.ProductService,
                                                           serviceWrapper.TextAppComponent,
                                                           serviceWrapper.LocaleAppComponent, 
                                                           appSettings, textProvider, commercialService,
                                                           technicalCompareService, messenger,
                                                           solutionGraph, stateMachineClientBusiness,
                                                           groupService, catalogInfosService,
                                                           accessoryTypeService, statisticsService,
                                                           userSelectionService, changeTrackingService,
                                                           waitingPopUpService,
                                                           deviceFactoryService);
        }

        /// <summary>
        /// Yields this configurator's actions grouped by page, then every action from
        /// _configuratorFactory.GetTriggeredActions, which is called only when the enumeration
        /// reaches that point.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions()
        {
            //system page
            yield return new SetRemoteNetworks(_serviceWrapper);
            yield return new SetConnectionType(_serviceWrapper);
            yield return new SetConnectionTypeVisibility(_serviceWrapper);
            // Receives this factory so it can initialise new elements of the BraridexProductUnits
            // list through InitializeListElement.
            yield return new UpdateBraridexProductUnits(_serviceWrapper, this);

            //remote connect unit page
            yield return new SetBraridexUnitFactor(_serviceWrapper);

            //general
            yield return new SetPagesVisibility(_serviceWrapper);

            //networks page
            yield return new UpdateNetworkUnits(_serviceWrapper, this);

            //network component configurator
            foreach (ITriggeredAction triggeredAction in _configuratorFactory.GetTriggeredActions())
            {
                // The nested factory's actions are passed through unchanged and come after all of
                // this configurator's own actions.
                yield return triggeredAction;
            }
        }

        private static IEnumerable<IArticleAction> GetArticleActions()
        {
            return new IArticleAction[] { }; //remote connect configurator doesn't trigger any article actions
        }

        public IEnumerable<IArticleAction> ArticleActions { get; }
        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// Overrides the base handling of optional bools so that ClearSelection clears such an
        /// option by calling ClearValue directly.
        /// </summary>
        protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
        {
            option.ClearValue();
        }

        /// <summary>
        /// Elements below the Networks page are cleared entirely by the nested factory. All other
        /// elements are cleared by their concrete type here.
        /// </summary>
        public override void ClearSelection(IGraph model, UserSelectionConfiguratorBusinessObject element)
        {
            if (IsNetworksPageOption(model, element))
            {
                _configuratorFactory.ClearSelection(model, element);

                return;
            }

            // An element that matches none of the four cases is left unchanged, without an error.
            switch (element)
            {
                case UserSelectionConfiguratorList list:
                    ClearList(model, list);

                    break;
                case UserSelectionConfiguratorOptionalString optionalString:
                    ClearOptionalString(optionalString);

                    break;
                case UserSelectionConfiguratorOptionalInt optionalInt:
                    ClearOptionalInt(optionalInt);

                    break;
                case UserSelectionConfiguratorOptionalBool optionalBool:
                    ClearOptionalBool(optionalBool);

                    break;
            }
        }

        /// <summary>
        /// The parent list decides which view model is used. A list that is neither on the networks
        /// page nor named "BraridexProductUnits" throws, so any new list must be added here.
        /// </summary>
        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core,
                                                                           UserSelectionConfiguratorListElement
                                                                               listElementModel)
        {
            // The view model depends on the list that owns the element, not on the element itself.
            UserSelectionConfiguratorList list = core.GetParentList(listElementModel);

            if (IsNetworksPageOption(core.Model, list))
                return _configuratorFactory.CreateNewListElementViewModel(core, listElementModel);

            // Plain string equality, so the name must match exactly, including case.
            if (list.Name == "BraridexProductUnits")
                return new BraridexRemoteConnectItemViewModel(core, listElementModel, _serviceWrapper, _dialogService,
                                                            _appSettings, _textProvider, _commercialService,
                                                            _technicalCompareService, _messenger, _solutionGraph,
                                                            _stateMachineClientBusiness, _groupService,
                                                            _catalogInfosService, _accessoryTypeService,
                                                            _statisticsService, _userSelectionService,
                                                            _changeTrackingService, _waitingPopUpService,
                                                            _deviceFactoryService
                                                            );

            // Reached for a list that is neither below the Networks page nor named
            // BraridexProductUnits.
            throw new RemoteNetworksConfiguratorException("Tried to create ViewModel for unknown list type.");
        }

        /// <summary>
        /// Runs a breadth-first search over incoming edges from the element and keeps the business
        /// objects it reaches. Membership is decided by name alone.
        /// </summary>
        private static bool IsNetworksPageOption(IGraph model, UserSelectionConfiguratorBusinessObject element)
        {
            IEnumerable<UserSelectionConfiguratorBusinessObject> predecessors =
                Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(model, element)
                            .OfType<UserSelectionConfiguratorBusinessObject>();

            // Example: UnitFactor inside a BraridexProductUnits element is reached from the list,
            // the System page and the root; none is named Networks, so the result is false and the
            // element stays with this factory.
            return predecessors.Any(n => n.Name == "Networks");
        }

        private static void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", root);
        }

        /// <summary>
        /// Produces RemoteNetworksConfigurator → System, Networks, Result. The System page holds
        /// two string options and the BraridexProductUnits list, and the Networks page holds
        /// whatever the nested factory adds.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            IGraph model = new GraphFactory().CreateGraph();
            model.RaiseAggregatesObjectChanged = true;

            UserSelectionConfiguratorComposition root =
                UserSelectionConfiguratorCompositionHelper.AddRoot(model, "RemoteNetworksConfigurator");
            // SetPagesVisibility later looks these pages up by the names "Networks" and "Result",
            // so those names must not change.
            CreateSystemPage(model, root);
            CreateNetworksPage(model, root);
            CreateResultPage(model, root);

            return model;
        }

        private void CreateNetworksPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page =
                UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Networks", root);

            // If InitializeUnits creates list elements through the factory it receives, they come
            // back to InitializeListElement here, which returns them to _configuratorFactory
            // because they sit below this page.
            _configuratorFactory.InitializeUnits(model, page, this);
        }

        private void CreateSystemPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page =
                UserSelectionConfiguratorCompositionHelper.AddComposition(model, "System", root);

            // Names used here ("RemoteNetworks", "RemoteNetworksType", "BraridexProductUnits") are
            // the trigger names the actions listen for, so renaming one means changing both
            // places.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "RemoteNetworks", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "RemoteNetworksType", page, this);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "BraridexProductUnits", page, this);
        }

        /// <summary>
        /// Fills a newly added list element using the same routing as
        /// CreateNewListElementViewModel, and throws for any list it does not recognise.
        /// </summary>
        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list,
                                                   UserSelectionConfiguratorListElement element)
        {
            if (IsNetworksPageOption(model, list))
            {
                _configuratorFactory.InitializeListElement(model, list, element);

                return;
            }

            if (list.Name == "BraridexProductUnits")
            {
                InitializeBraridexProducts(model, element);

                return;
            }

            throw new RemoteNetworksConfiguratorException("Tried to create list element for unknown list type.");
        }

        /// <summary>
        /// Each Braridex unit element gets its own UnitFactor integer option, created with the
        /// arguments 1 and 100, and its own UnitProducts string option. SetBraridexUnitFactor
        /// listens for these options.
        /// </summary>
        private void InitializeBraridexProducts(IGraph model, UserSelectionConfiguratorListElement element)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitFactor", element, this, 1, 100);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitProducts", element, this);
        }
    }
}
