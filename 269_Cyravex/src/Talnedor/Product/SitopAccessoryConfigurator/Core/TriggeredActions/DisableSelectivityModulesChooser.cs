/*
 * Checks whether any selectivity module chosen in the configurator list is placed on the current
 * device and wired to another article over a "Dc24Volt" network. If so, it shows an info text and
 * deactivates the current distribution, count, monitoring and module list options. Otherwise it
 * clears and hides the text and reactivates those options. The connection check reads the global
 * solution graph and the current device through the service wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions
{
    internal class DisableSelectivityModulesChooser : SitopTriggeredAction
    {
        /// <summary>
        /// Supplies the solution graph, the current device and the localized program texts.
        /// </summary>
        private readonly ServiceWrapper _serviceWrapper;

        public DisableSelectivityModulesChooser(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        /// <summary>
        /// The action runs only for the single trigger name "SitopAccessoryConfigurator".
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SitopAccessoryConfigurator";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString disableOption = StructureHelper.GetSelectivityModulesDisableOption(model);
            // Without the info option, the method returns early and none of the active states are
            // changed.
            if (null == disableOption)
            {
                return;
            }
            
            var connectedDistributions = GetConnectedModulesByConsumers(model, _serviceWrapper);

            // With nothing connected, the info text is cleared and hidden. The options are
            // reactivated, since no module is wired any more.
            if (!connectedDistributions.Any())
            {
                disableOption.ClearValue();
                disableOption.Visible = false;
                SetActivState(StructureHelper.GetCurrentDistributionOption(model), true);
                SetActivState(StructureHelper.GetCurrentDistributionCountOption(model), true);
                SetActivState(StructureHelper.GetMonitoringOption(model), true);
                SetActivState(StructureHelper.GetSelectivityModulesListOption(model), true);
                return;
            }

            // The info text is looked up by key from the program texts before the option is made
            // visible.
            disableOption.Value = _serviceWrapper.GetProgramText("SitopAccessoryConfigurator.Selectivity.ConnectedConsumersInfo");
            disableOption.Visible = true;

            UserSelectionConfiguratorOptionalBool currentDistributionOption = StructureHelper.GetCurrentDistributionOption(model);
            SetActivState(currentDistributionOption, false);

            UserSelectionConfiguratorOptionalInt currentDistributionCountOption = StructureHelper.GetCurrentDistributionCountOption(model);
            SetActivState(currentDistributionCountOption, false);

            UserSelectionConfiguratorOptionalString monitoringOption = StructureHelper.GetMonitoringOption(model);
            SetActivState(monitoringOption, false);

            UserSelectionConfiguratorList selectivityModulesListOption = StructureHelper.GetSelectivityModulesListOption(model);
            SetActivState(selectivityModulesListOption, false);
        }

        /// <summary>
        /// Gathers the connected device articles for every list element that has a module number.
        /// Two elements with the same number add the same articles twice, which is harmless because
        /// the caller only tests Any().
        /// </summary>
        private IEnumerable<Article> GetConnectedModulesByConsumers(IGraph model, ServiceWrapper serviceWrapper)
        {
            UserSelectionConfiguratorList selectivityModulesListOption = StructureHelper.GetSelectivityModulesListOption(model);

            List<UserSelectionConfiguratorListElement> selectedSelectivityModulesInModel =
                UserSelectionConfiguratorListHelper.GetOrderedChildren(model, selectivityModulesListOption).ToList();

            List<Article> result = new List<Article>();

            foreach (UserSelectionConfiguratorListElement element in selectedSelectivityModulesInModel)
            {
                UserSelectionConfiguratorOptionalString moduleMlfbOption = StructureHelper
                    .GetModuleMlfbOption(model, element);
                // Elements with no number option or no value cannot be matched to a device
                // article, so they are skipped.
                if (null == moduleMlfbOption || !moduleMlfbOption.HasValue)
                {
                    continue;
                }
                // ToList runs the lazy iterator once, so Any and AddRange do not evaluate it
                // twice.
                List<Article> connectedModul = GetConnectedModulesByConsumers(moduleMlfbOption.Value, serviceWrapper.GlobalSolutionGraph, serviceWrapper.CurrentDevice).ToList();
                if (connectedModul.Any())
                {
                    result.AddRange(connectedModul);
                }
            }

            return result;
        }

        /// <summary>
        /// This is a lazy iterator. It yields each device article with exactly this number that
        /// shares a "Dc24Volt" network with at least one other article.
        /// </summary>
        private IEnumerable<Article> GetConnectedModulesByConsumers(string articleNumber, ISolutionGraph solutionGraph, Device device)
        {
            IEnumerable<Article> selectivityModules = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(article => article.Mlfb == articleNumber);

            foreach (var article in selectivityModules)
            {
                if (article.GetNetworks(solutionGraph).Where(network => "Dc24Volt" == network.NetworkType)
                    .Select(network => NetworkHelper.GetConnectedArticles(solutionGraph, network).Except(article.Yield()))
                    .Any(members => members.Any()))
                {
                    yield return article;
                }
            }
        }

        /// <summary>
        /// A null option is ignored, so a missing option does not stop the other state updates.
        /// </summary>
        private void SetActivState(UserSelectionConfiguratorBusinessObject option, bool isActive)
        {
            if (null == option)
            {
                return;
            }

            option.Active = isActive;
        }
    }
}
