/*
 * Counts the selectivity modules on the current device and uses that count to fill the current
 * distribution flag and count options. Options that already hold a value are left alone, so only
 * empty options get defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions
{
    internal class RestoreCurrentDistribution : SitopTriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public RestoreCurrentDistribution(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "SitopAccessoryConfigurator";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Counts every article on the device in the "SelectivityModule" group, across all
            // module numbers.
            int selectivityModulesCount = SitopHelper.GetAllSelectivityModules(_serviceWrapper.GlobalSolutionGraph, _serviceWrapper.CurrentDevice, _serviceWrapper.GroupService).Count();

            SetCurrentDistributionOption(model, selectivityModulesCount);
            SetCurrentDistributionCount(model, selectivityModulesCount);
        }

        private void SetCurrentDistributionCount(IGraph model, int selectivityModulesCount)
        {
            UserSelectionConfiguratorOptionalInt currentDistributionCountOption = StructureHelper.GetCurrentDistributionCountOption(model);
            // An existing value, or a missing option, means there is nothing to restore.
            if (null == currentDistributionCountOption || currentDistributionCountOption.HasValue)
            {
                return;
            }

            var minCurrentDistributionCount = StructureHelper.GetMinCurrentDistributionCount(model);

            // Multiplies the number of modules by the largest "OutputsCount" in the list. For
            // example, 2 modules with a largest output count of 4 give 8. If the list lookup
            // throws, the factor falls back to 4.
            var calculatedCurrentDistributionCount = selectivityModulesCount * minCurrentDistributionCount;
            currentDistributionCountOption.Value = calculatedCurrentDistributionCount;
        }

        private void SetCurrentDistributionOption(IGraph model, int selectivityModulesCount)
        {
            UserSelectionConfiguratorOptionalBool currentDistributionOption = StructureHelper.GetCurrentDistributionOption(model);
            if (null == currentDistributionOption || currentDistributionOption.HasValue)
            {
                return;
            }

            // The flag becomes true only when the device carries at least one selectivity module.
            currentDistributionOption.Value = selectivityModulesCount > 0;
        }
    }
}
