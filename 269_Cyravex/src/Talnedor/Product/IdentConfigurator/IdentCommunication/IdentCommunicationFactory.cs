/*
 * Builds the communication configurator of an ident device. The constructor stores the solution
 * graph and current device, then keeps the triggered actions and article actions as lazy
 * sequences. CreatePages adds the properties, communication, connection and overview pages to the
 * root composition in that order. Most triggered actions receive the service wrapper, the
 * inherited model initializer, the solution graph and the device, so they can look up the device's
 * reader in the solution graph rather than in the model alone.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.ArticleActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication
{
    internal class IdentCommunicationFactory : CommonIdentConfiguratorFactory
    {
        /// <summary>
        /// Solution graph passed on to most triggered actions so they can resolve the reader of the
        /// current device.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;
        private readonly Device _currentDevice;

        /// <summary>
        /// Only the product service goes to the base class; the rest of the wrapper is kept for the
        /// triggered actions.
        /// </summary>
        public IdentCommunicationFactory(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph,  Device currentDevice) : base(serviceWrapper.ProductService)
        {
            _solutionGraph = solutionGraph;
            _currentDevice = currentDevice;
            // GetTriggeredActions is an iterator, so this stores a deferred sequence: each
            // enumeration runs its body again, builds new action objects and reads
            // ModelInitializer and both fields at that moment.
            TriggeredActions = GetTriggeredActions(serviceWrapper);
            ArticleActions = GetArticleActions();
        }

        /// <summary>
        /// Both article actions come from GetArticleActions; as with TriggeredActions, the sequence
        /// is rebuilt on each enumeration.
        /// </summary>
        public override IEnumerable<IArticleAction> ArticleActions { get; }

        /// <summary>
        /// Name of the model's root node, taken from IdentCommunicationStructureNames.
        /// </summary>
        protected override string RootNodeName => IdentCommunicationStructureNames.RootName;

        public override IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// Pages are created in this order, with the overview page last, through the base class's
        /// shared static helper.
        /// </summary>
        protected override void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
        {
            CreatePropertiesPage(model,root);
            CreateCommunicationPage(model, root);
            CreateConnectionPage(model,root);
            CommonIdentConfiguratorFactory.CreateOverviewPage(model, root);
        }

        private static IEnumerable<IArticleAction> GetArticleActions()
        {
            yield return new CommunicationModuleArticles();
            yield return new CommunicationPageCables();
        }

        /// <summary>
        /// Yields the actions in a fixed order; four of the 24 take only the wrapper and model
        /// initializer, and all others also take the solution graph and current device.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
        {
            yield return new IdentCommunicationConnectionTypes(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new IdentCommunicationNonModuleConnections(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new IdentCommunicationModuleMlfbs(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new CommunicationModuleRequiredAccessories(serviceWrapper, ModelInitializer );
            yield return new CommunicationModuleAccessories(serviceWrapper, ModelInitializer );
            yield return new CommunicationModulePowerCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new CommunicationModuleProfibusCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new CommunicationModuleSensorCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new CommunicationModuleHybridCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new SensorCables(serviceWrapper, ModelInitializer );
            yield return new CommunicationModuleCommunicationCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new CommunicationCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new PowerCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new HybridCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new ProfibusCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new IdentCommunicationNonModuleConnectionCablesVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new IdentCommunicationNonModuleConnectionCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new IdentCommunicationCommunicationPageInfoTexts(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new HideCommunicationCountOption(serviceWrapper, ModelInitializer );
            yield return new CommunicationModuleCountDefault(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new HideAdditionalNetworkOptions(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new HideReaderCountPerCommunicationModuleOption(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new HideCommunicationModuleCountPerBackplaneBusOption(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
            yield return new OverviewPageVisibilty(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice );
        }
    }
}
