/*
 * Reports an Info-level finding for each module with one fixed order number on an ET200_SP device.
 * When adds a device-type filter to the base checks. OnDeviceSelected gathers the matching modules
 * from the device graph and records one violation for each match, with that module as the involved
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     6ES7 134-6PA01-0BD0 (Ai Energy Meter 400VAC standard) is not compatible with the
    ///     energy suite.
    /// </summary>
    public class AiEnergyMeter400VacStNotCompatibleWithEnergySuiteRule : BaseDeviceRuleEt200Sp
    {
        public AiEnergyMeter400VacStNotCompatibleWithEnergySuiteRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Only articles whose Mlfb equals this exact string match, so two such modules on one
            // device yield two separate violations.
            IEnumerable<Module> incompatibleModules = device
                .GetArticlesAllWithOrderOnly<Module>(deviceGraph)
                .Where(p => p.Mlfb == "6ES7134-6PA01-0BD0");

            foreach (Module incompatibleModule in incompatibleModules)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new[] {incompatibleModule}
                });
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
