/*
 * Builds the configurator's graph model and supplies its triggered actions. CreateRootGraph
 * creates a graph with one root composition and adds four page compositions to it in this order:
 * System, Management, Diagnostics and Result. Every option and list on those pages is created
 * through the injected model initializer. Triggered actions come from a deferred iterator that is
 * stored in the constructor, and this configurator has no article actions.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using DiagnosticsActions = Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics;
using ManagementActions = Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal class Factory : IUserSelectionConfiguratorFactory
    {
        /// <summary>
        /// Every AddOptionString and AddList call receives this initializer, so it sets up each
        /// option these pages create.
        /// </summary>
        private readonly IModelInitializer _modelInitializer;

        public IEnumerable<IArticleAction> ArticleActions { get; } = Enumerable.Empty<IArticleAction>();

        public Factory(IModelInitializer modelInitializer, ServiceWrapper serviceWrapper)
        {
            _modelInitializer = modelInitializer;
            // GetTriggeredActions is an iterator, so this stores a deferred sequence. No action is
            // constructed until the sequence is enumerated, and each enumeration constructs new
            // action instances.
            TriggeredActions  = GetTriggeredActions(serviceWrapper);
        }

        public IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// Adds ten option strings and one list to the Diagnostics page, all under a single
        /// composition.
        /// </summary>
        private void CreateDiagnosticsPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var diagnosticsComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Diagnostics", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Layer", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Evaluate", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AnalyzerMlfb", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TapMlfb", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DiagnosticsUpdate", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DiagnosticsUpdateArticles", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DiagnosticsNodeCount", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DiagnosticsDeliveryType", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InfoText", diagnosticsComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DiagnosticsMlfb", diagnosticsComposition, _modelInitializer, false);
            // This name must match the "AccessoriesList" string that Initializer checks. Only
            // elements of that list get an Mlfb option and an AccessoryViewModel.
            UserSelectionConfiguratorCompositionHelper.AddList(model, "AccessoriesList", diagnosticsComposition, _modelInitializer);
        }

        /// <summary>
        /// Adds seven option strings to the Management page. This page has no list.
        /// </summary>
        private void CreateManagementPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var managementComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Management", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementNetworkOption", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementUpgrade", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementNodeCount", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementUpdateArticles", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementDeliveryType", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ManagementMlfb", managementComposition, _modelInitializer, false);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OperatingSystemInfo", managementComposition, _modelInitializer, false);
        }

        /// <summary>
        /// Pages are added to the root in this fixed order.
        /// </summary>
        private void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
        {
            CreateSystemPage(model, root);
            CreateManagementPage(model, root);
            CreateDiagnosticsPage(model, root);
            CreateResultPage(model, root);
        }

        /// <summary>
        /// The Result page is an empty composition with no options. It needs no initializer, so
        /// this method can be static.
        /// </summary>
        private static void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition root) =>
            UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", root);

        public IGraph CreateRootGraph()
        {
            var model = new GraphFactory().CreateGraph();
            // This flag is set before the root and pages are added, so it is already in effect
            // while they are created.
            model.RaiseAggregatesObjectChanged = true;
            var root  = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "Root");

            CreatePages(model, root);

            return model;
        }

        private void CreateSystemPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var systemComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "System", root);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SystemChooser", systemComposition, _modelInitializer, false);
        }

        /// <summary>
        /// Yields the actions in this fixed order. Some actions take the service wrapper and the
        /// others are parameterless.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
        {
            yield return new InitializeSystemPage();
            yield return new InitializeDiagnosticsPage(serviceWrapper);
            yield return new InitializeManagementPage(serviceWrapper);
            yield return new SetPageVisibilities();
            yield return new ShowNodeCount(serviceWrapper);
            yield return new ShowEvaluateOption();
            yield return new ShowAnalyzerMlfbOption(serviceWrapper);
            yield return new ShowTapMlfbOption(serviceWrapper);
            yield return new ShowUpdateOption(serviceWrapper);
            // Both imported TriggeredActions namespaces define ShowUpdateArticles, so the
            // unqualified name would be ambiguous. The alias picks the Diagnostics one here and
            // the Management one below.
            yield return new DiagnosticsActions.ShowUpdateArticles();
            yield return new ShowNodeCountOption(serviceWrapper);
            yield return new ShowDeliveryTypeOption(serviceWrapper);
            yield return new ManagementActions.ShowUpdateArticles();
            yield return new ShowManagementUpgrade();
            yield return new ShowDeliveryType();
            yield return new ShowInfoTextOption(serviceWrapper);
            yield return new ShowManagementMlfb(serviceWrapper);
            yield return new ShowDiagnosticsMlfb(serviceWrapper);
            yield return new ShowTapAccessoriesList();
            yield return new ShowOperatingSystemInfo();
        }
    }
}
