/*
 * Overwrites each module list element's count with the number of selectivity modules on the
 * current device that have that element's module number. Counts are grouped once by number, then
 * written per element.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions
{
    internal class RestoreSelectivityModulesCount : SitopTriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public RestoreSelectivityModulesCount(ServiceWrapper serviceWrapper)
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
            UserSelectionConfiguratorList modulesListOption = StructureHelper.GetSelectivityModulesListOption(model);
            
            var modules = SitopHelper.GetAllSelectivityModules(_serviceWrapper.GlobalSolutionGraph, _serviceWrapper.CurrentDevice, _serviceWrapper.GroupService);
            // Groups the modules by number. For example, device articles "A", "A" and "B" give {A:
            // 2, B: 1}.
            Dictionary<string, int> countPerMlfb = modules.GroupBy(article => article.Mlfb).ToDictionary(item => item.Key, item => item.Count());

            foreach (UserSelectionConfiguratorListElement element in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, modulesListOption))
            {
                UserSelectionConfiguratorOptionalString moduleMlfbOption = StructureHelper.GetModuleMlfbOption(model, element);
                // Elements with no number, or with no count option, cannot be matched, so they are
                // skipped.
                if (null == moduleMlfbOption || null == moduleMlfbOption.Value)
                {
                    continue;
                }

                UserSelectionConfiguratorOptionalInt moduleCountOption = StructureHelper.GetModuleCountOption(model, element);
                if (null == moduleCountOption)
                {
                    continue;
                }

                // Numbers that are not found on the device keep their current count instead of
                // being reset to 0.
                if (!countPerMlfb.ContainsKey(moduleMlfbOption.Value))
                {
                    continue;
                }

                var count = countPerMlfb[moduleMlfbOption.Value];
                // If two elements share a number, each one receives the full device count for that
                // number.
                moduleCountOption.Value = count;
            }
        }
    }
}
