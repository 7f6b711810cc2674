using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    /// <summary>
    /// Warns, and can be acknowledged, when a Siwarex module from the incompatible list sits in a
    /// device networked with an S7-1500 or S7-1200.
    /// </summary>
    public class SiwarexWithS71500Rule : BaseDeviceRuleEt200S, IAcknowledgeableRule
    {
        public SiwarexWithS71500Rule() => RuleType = "Warning";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            Device device = GetDevice(deviceGraph);

            // get siwarex modules plugged in the device
            var devicePlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            // Modules are matched by exact article number against a fixed list.
            var siwarexModules = devicePlugged.Where(module => SiwarexModules.GetIncompatibleWithS71500.Contains(module.Mlfb)).ToList();
            if (!siwarexModules.Any())
            {
                return;
            }

            // now check if the device is member of a network that has an S7-1500 or S7-1200 device
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // The global solution graph is needed because networks span devices beyond this
            // device's own graph.
            if (solutionGraph == null)
            {
                throw new System.NullReferenceException("solutionGraph");
            }

            // get devices that are in the networks that this device belongs to. Then check if there is an S7-1500 or S7-1200 in any of those networks
          
            if (device.GetNetworks(solutionGraph).SelectMany(network => NetworkHelper.GetConnectedDevices(solutionGraph, network)).Any(d => d.DeviceTypeId == "S7_1500" || d.DeviceTypeId == "S7_1200"))
            {
                // Being a warning, this does not retract the device, so other rules keep checking
                // it.
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When() =>
           base.When() &&
           IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
