/*
 * Reports an error for an ET200_SP device when a rack whose RackType is not "Extension" holds a
 * plugged module whose article lists the ET200_AL device type. Extension racks are skipped, so
 * such modules there raise nothing.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class NoAlModulesInSpRackRule : BaseDeviceRuleEt200Sp
    {
        public NoAlModulesInSpRackRule()
        {
            RuleType = "Error";
        }

        private bool HasNonExtensionRacksWithAlModules(ISolutionGraph deviceGraph, Device device)
        {
            // Any stops at the first matching rack, so at most one violation is added per device
            // however many racks carry such modules.
            return deviceGraph.GetRacks(device)
                .Where(rack => rack.RackType != "Extension")
                .Any(nonExtensionRack => RackHasAlModules(deviceGraph, nonExtensionRack));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (HasNonExtensionRacksWithAlModules(deviceGraph, device))
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }

        /// <summary>
        /// A module matches when any of its article's device type ids equals ET200_AL, even if the
        /// article also lists other device types.
        /// </summary>
        private bool RackHasAlModules(ISolutionGraph deviceGraph, Rack rack) => rack
            .GetPluggedModules(deviceGraph)
            .Any(mod => ProductService.GetDeviceTypeIdsForArticle(mod.Mlfb).Any(dt => dt == "ET200_AL"));

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
