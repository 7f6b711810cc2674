/*
 * Raises an error on an ET200SP device that has a plugged CP but lacks the CPU setup for it.
 * OnDeviceSelected tests plugged modules by article group through HasPluggedMemberOfArticleGroup,
 * which asks SolutionProductHelper for any match in the racks.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class CpSupportedCpuRule : BaseDeviceRuleEt200Sp
    {
        public CpSupportedCpuRule()
        {
            RuleType = "Error";
        }

        private bool HasPluggedMemberOfArticleGroup(ISolutionGraph deviceGraph, Device deviceART, string articleGroup)
        {
            return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(deviceART, articleGroup, deviceGraph, ProductService).Any();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device deviceART = GetDevice(deviceGraph);

            if (!HasPluggedMemberOfArticleGroup(deviceGraph, deviceART, "Et200SpCp"))
            {
                return;
            }

            // The device passes only when it has a module in the Cpu group and none in the
            // OpenController group. An open controller or a missing CPU both lead to the
            // violation.
            if (!HasPluggedMemberOfArticleGroup(deviceGraph, deviceART, "OpenController")
                && HasPluggedMemberOfArticleGroup(deviceGraph, deviceART, "Cpu"))
            {
                return;
            }

            RuleConstraintViolation violation = new RuleConstraintViolation();
            violation.Object = deviceART;
            violation.Rule = this;
            ConstraintViolations.Add(violation);
            FactLocator.Retract(deviceART);
            FactLocator.Retract(deviceGraph);
            // The RulePassedFact is inserted only on this violation path; passing devices return
            // before reaching it.
            FactLocator.Insert(new Rule.Fact.RulePassedFact<CpSupportedCpuRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
