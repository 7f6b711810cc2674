/*
 * Flags a ScalanceXM400 device with an informational, acknowledgeable violation when its racks
 * together expose more than 24 ports. When narrows the work to XM400 devices through
 * IterateDevices, and OnDeviceSelected counts the ports for each selected device graph.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
    public class Max24PortsSupportedRule : BaseDeviceRuleScalanceXm400, IAcknowledgeableRule
    {
        public const int MaxSupportedPortsCount = 24;

        public Max24PortsSupportedRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Ports are counted per unplugged rack and then summed. Racks with 16 and 8 ports
            // total 24 and pass, while 16 and 10 total 26 and add a violation. A device without
            // racks sums to 0 and passes.
            if (device.GetArticlesUnplugged<Rack>(deviceGraph).Select(rack => rack.GetPorts(deviceGraph)).Select(
                    ports => ports.Count()).Sum() <= MaxSupportedPortsCount)
            {
                return;
            }

            // Exactly one violation is added per device, however far the limit is exceeded.
            ConstraintViolations.Add(new RuleConstraintViolation() { Object = device, Rule = this });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
        }
    }
}
