/*
 * Reports, as an acknowledgeable info, an ET200_SP device where some consumer found by
 * Dc24VoltNetworkHelper has no network fed by a power supply device. The rule waits until
 * AllAutoRulesCompletedRule is marked done. It marks itself done on every selection so that other
 * rules can test for it.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Linq;
    using Cyravex.Business.Rules;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
    using Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto;

    public class NoPowerModuleRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public NoPowerModuleRule()
        {
            this.RuleType = "Info";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Marked done before the check, so the flag is set whether or not a violation follows.
            this.MarkAsDone<NoPowerModuleRule>();
            var device = this.GetDevice(deviceGraph);
            // All returns true for an empty consumer list, so a device without consumers raises
            // nothing.
            if (Dc24VoltNetworkHelper.FindConsumers(deviceGraph, device).All(this.ModuleHasPowerSupply))
            {
                return;
            }

            this.ConstraintViolations.Add(new()
            {
                Object = device,
                Rule = this
            });
        }

        private bool ModuleHasPowerSupply(Article article)
        {
            // A consumer passes when at least one of its networks yields a non-null supplying
            // power supply device; an article with no networks fails.
            return article.GetNetworks(this.SolutionGraph)
                          .Any(network =>
                               null
                               != Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(this.ProductService,
                                   this.SolutionGraph,
                                   network));
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
