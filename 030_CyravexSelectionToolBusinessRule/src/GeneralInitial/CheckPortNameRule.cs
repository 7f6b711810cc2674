/*
 * Renames the ports of industrial communication devices to the names that ComboSlotPortHelper
 * derives for them. When selects devices whose type is in the IndustrialCommunication group.
 * OnDeviceSelected then visits the ports reached breadth-first from each device and renames those
 * that differ. If any port changed, the device subgraph is replaced through RuleHelper in the
 * global solution graph. Then marks the rule done.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph.Algorithms;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.ComboSlotPort;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
    public class CheckPortNameRule : BaseDeviceAutoRule
    {
        public CheckPortNameRule() => RuleType = "Auto";

        private bool CheckPort(ISolutionGraph solutionGraph, Device device, Port port)
        {
            var portName = ComboSlotPortHelper.GetPortName(ProductService, solutionGraph, device, port);
            // An empty derived name, or a name that already matches, reports no change, so an
            // unchanged device does not cause a subgraph replacement.
            if (string.IsNullOrEmpty(portName) || port.Name == portName)
                return false;

            port.Name = portName;
            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            var modified = false;
            // The ports are copied to a list before any renaming takes place.
            foreach (var port in Search.BreathFirst.OutgoingEdges(deviceGraph, device).OfType<Port>().ToList())
            {
                var subModified = CheckPort(deviceGraph, device, port);
                // The non-short-circuit OR makes sure every port is checked, even after an earlier
                // one has changed.
                modified |= subModified;
            }

            if (modified)
            {
                var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<CheckPortNameRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.IndustrialCommunication.GetAll().Contains(d.DeviceTypeId));
        }
    }
}
