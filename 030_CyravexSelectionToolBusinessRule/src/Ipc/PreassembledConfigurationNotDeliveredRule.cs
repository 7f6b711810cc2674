/*
 * Posts an Info notice for PanelIpc477DPro and PanelIpc477EPro devices that have at least one
 * unplugged rack. OnDeviceSelected stores each device graph. Then adds a single violation per
 * device with any such rack, with no count or rack detail attached.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class PreassembledConfigurationNotDeliveredRule : PureBaseDeviceRule
    {
        public PreassembledConfigurationNotDeliveredRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(graph);

                if (device.GetArticlesUnplugged<Rack>(graph).Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Only these two types are scanned, so other extension-unit types get no notice from
            // this rule.
            return IterateDevices(d => d.DeviceTypeId == "PanelIpc477DPro" || d.DeviceTypeId == "PanelIpc477EPro");
        }
    }
}
