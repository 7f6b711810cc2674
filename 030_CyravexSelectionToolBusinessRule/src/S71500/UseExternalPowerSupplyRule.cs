/*
 * Shows an acknowledgeable info message with navigation to the DC 24 V configurator when an S1500
 * device has a module that needs a 2L network interface. When waits for AllAutoRulesCompletedRule
 * to be done. OnDeviceSelected records each selected device graph, and Then checks each graph's
 * modules through the DC 24 V calculation service, adding one violation per device that needs the
 * interface, before marking the rule done.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.S71500.Auto;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class UseExternalPowerSupplyRule : BaseDeviceRuleS71500, IAcknowledgeableRule, IRuleWithNavigation
    {
        public UseExternalPowerSupplyRule()
        {
            RuleType = RuleTypes.Info;
        }

        public string ModuleName
        {
            get
            {
                return "Dc24VoltConfigurator";
            }
        }

        public string TextId
        {
            get
            {
                return "SolutionNavigation.Dc24VConfigurator";
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // No filtering happens here: every graph is collected, and the module check is
            // deferred to Then.
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();
            foreach (var deviceGraph in deviceGraphs)
            {
                var device = GetDevice(deviceGraph);
                var modules = device.GetArticlesPluggedAnywhere<Module>(deviceGraph);
                var dc24VCalculationService = CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

                // Any stops at the first module that needs the interface, so a device yields at
                // most one violation however many modules match.
                var needsNetworkInterface2L = modules.Any(m => dc24VCalculationService.NeedsNetworkInterface2L(deviceGraph, m));
                if (needsNetworkInterface2L)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                    });
                }
            }

            MarkAsDone<UseExternalPowerSupplyRule>();
        }



        public override bool When()
        {
            if (!base.When())
                return false;

            if (!IsDone<AllAutoRulesCompletedRule>())
                return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
