/*
 * Sets slot information on every unplugged rack of each IPC device. OnDeviceSelected stores the
 * device graph. Then calls RuleHelper.SetAndChangeSlots for each rack and, if any rack reported a
 * change, replaces the device subgraph once. The final MarkAsDone is what SetKp12ModuleAutoRule
 * and AllAutoRulesCompletedRule wait for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class SetRackInfosAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(graph);

                var racks = device.GetArticlesUnplugged<Rack>(graph);

                var changed = false;

                foreach (var rack in racks)
                {
                    bool ipcRackChanged;

                    RuleHelper.SetAndChangeSlots(ProductService, SolutionGraph, device, rack, out ipcRackChanged);

                    // The |= keeps a change reported by any rack. With three racks where only the
                    // second changes, changed ends true and one replacement follows.
                    changed |= ipcRackChanged;
                }

                if (changed)
                    RuleHelper.ReplaceDeviceSubGraph(graph, device, this, SolutionGraph, FactLocator);        
            }

            this.MarkAsDone<SetRackInfosAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId));
        }
    }
}
