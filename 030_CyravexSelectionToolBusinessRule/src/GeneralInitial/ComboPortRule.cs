/*
 * Adds or removes ports to match the combo slots of industrial communication devices. For each
 * slot reached breadth-first from the device, only combo slots as reported by the product service
 * are handled. If the slot's source and target are different objects, the port with the derived
 * name is disconnected and removed. If they are the same object and that port is missing, a new
 * RJ45 port is created on the source article's first direct network interface. Lookups use the
 * device graph and edits go to the global solution graph, and any change replaces the device
 * subgraph.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.ComboSlotPort;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Collections;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
    public class ComboPortRule : BaseDeviceAutoRule
    {
        public ComboPortRule() => RuleType = "Auto";

        private bool CheckSlot(ISolutionGraph solutionGraph, ISolutionGraph deviceGraph, Device device, Slot slot)
        {
            var slotInfo = ProductService.GetSlotInfo(device.DeviceTypeId, slot);
            if (null == slotInfo || !slotInfo.IsCombo)
            {
                return false;
            }

            // The slot's source and target are compared by reference, not by equality.
            var hasPortToRemove = !ReferenceEquals(slot.Source, slot.Target);
            var portName = ComboSlotPortHelper.GetPortName(ProductService, deviceGraph, device, slot);
            var directPort = GetDirectPort(deviceGraph, slot, portName);
            if (hasPortToRemove && directPort != null)
            {
                NetworkHelper.DisconnectAndRemovePort(solutionGraph, directPort, directPort.NetworkInterface);
                return true;
            }

            // A port is created only if the derived name is non-empty and the source article has a
            // direct network interface.
            if (!hasPortToRemove && null == directPort && !string.IsNullOrEmpty(portName))
            {
                var networkInterface = GetNetworkInterface(deviceGraph, slot);
                if (null != networkInterface)
                {
                    CreatePort(solutionGraph, networkInterface, portName);
                    return true;
                }
            }

            return false;
        }

        private void CreatePort(ISolutionGraph solutionGraph, NetworkInterface networkInterface, string portName)
        {
            // The new port takes the first missing sort number on the interface, so it fills a gap
            // in the existing order.
            var sort = NetworkHelper.GetFirstMissingPortSort(solutionGraph, networkInterface);
            var port = SolutionFactory.CreatePort(portName, networkInterface, "PlugType_IE_RJ45", sort);
            NetworkHelper.AddPorts(solutionGraph, networkInterface, port.Yield());
        }

        /// <summary>
        /// Searches only the interfaces directly under the slot's source article and returns the
        /// first port whose name equals the derived one.
        /// </summary>
        private static Port GetDirectPort(ISolutionGraph deviceGraph, Slot slot, string portName)
        {
            return (slot.Source as Article).GetNetworkInterfacesDirect(deviceGraph)
                .SelectMany(ni => deviceGraph.GetOutgoingEdges(ni)).OfType<Port>().FirstOrDefault(port => port.Name == portName);
        }

        private static NetworkInterface GetNetworkInterface(ISolutionGraph deviceGraph, Slot slot)
        {
            // Only the first direct network interface of the source article is used.
            return (slot.Source as Article).GetNetworkInterfacesDirect(deviceGraph).FirstOrDefault();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            // The global solution graph is resolved even for a device graph with no device, before
            // the null check.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            var modified = false;
            foreach (var slot in Search.BreathFirst.OutgoingEdges(deviceGraph, device).OfType<Slot>().ToList())
            {
                var subModified = CheckSlot(solutionGraph, deviceGraph, device, slot);
                // The non-short-circuit OR makes sure every combo slot is processed, even after an
                // earlier slot has changed.
                modified |= subModified;
            }

            if (modified)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<ComboPortRule>();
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
