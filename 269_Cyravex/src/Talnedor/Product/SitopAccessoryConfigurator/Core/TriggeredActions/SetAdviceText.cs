/*
 * Refreshes the advice text whenever the current distribution count, the module list or a module
 * count changes. It fills the text only while the option is visible.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Specific.PowerSupplies;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions
{
    internal class SetAdviceText : SitopTriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public SetAdviceText(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CurrentDistributionCount";
                yield return "SelectivityModules";
                yield return "ModuleCount";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString adviceOption = StructureHelper.GetAdviceOption(model);
            if (adviceOption.Visible)
            {
                var currentDistributionCountOption = StructureHelper.GetCurrentDistributionCountOption(model);
                // Passes the largest "OutputsCount" from the list and the entered distribution
                // count to the power supply helper, which returns the module count to recommend.
                var selectivityModuleCount = Cyravex.Business.SelectionTool.Specific.PowerSupplies.Helper.CalculateRequiredSelectivityModuleCount(StructureHelper.GetMinCurrentDistributionCount(model), currentDistributionCountOption.Value);
                // The program text is a format string, and its {0} placeholder receives the
                // computed module count.
                adviceOption.Value = string.Format(_serviceWrapper.GetProgramText("SitopAccessoryConfigurator.Selectivity.Advice"), selectivityModuleCount);
            }
            else
            {
                // A hidden advice option is cleared, so no stale text remains when it becomes
                // visible again.
                adviceOption.Value = null;
            }
        }
    }
}
