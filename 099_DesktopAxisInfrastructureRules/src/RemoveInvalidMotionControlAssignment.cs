using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Cyravex.Plugin;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Shared.Common.PlugIn;

namespace Desktop.Axis.Infrastructure.Rules
{
    /*
     * Goal: If an axis group or the motion control device were created or copied, the assignment
     * of the motion control network to the devices needs to be removed, if they are invalid.
     */

    [DebuggerDisplay("{Name}")]
    public class RemoveInvalidMotionControlAssignment : IGraphManipulationRule
    {
        private IMotionControl _motionControl;

        public string Name
        {
            get { return GetType().Name; }
        }

        public RemoveInvalidMotionControlAssignment(IMotionControl motionControl)
        {
            _motionControl = motionControl;
        }

        public bool When(GraphChangeSet changeSet)
        {
            // changeSet. does not contain information if a Network was connected, so we need to check the added/disconnected/removed devices

            var isnetworkChange = false;
            foreach (var networkChange in changeSet.NetworkChanges)
            {
                // The loop stops at the first motion-control network change.
                isnetworkChange = networkChange.Network.Type is MotionControlNetworkType;
                if (isnetworkChange) break;
            }
            var isdeviceChange = false; 
            foreach (var deviceChange in changeSet.DeviceChanges)
            {
                // As above, the loop stops at the first device with a motion-control network;
                // GetConnectedNetworks is called with true, matching the calls in Then.
                isdeviceChange =
                deviceChange.Device.GetConnectedNetworks(true).Any(x => x.Type is MotionControlNetworkType);
                if (isdeviceChange) break;
            }
            return isnetworkChange || isdeviceChange;
        }

        public void Then(IGraph graph,
                         GraphChangeSet changeSet)
        {
            // Materialized so Contains below compares against one fixed snapshot of the
            // controllers.
            var motionControlDevices = _motionControl.GetControllers().ToList(); 
            var axisGroups = graph.GetExtensibleGroups().Where(group => group.Type is AxisGroupType).ToList();
            var disConnectedNetworks = changeSet.NetworkChanges.Where(networkChange => networkChange.Network.Type is MotionControlNetworkType)
                                           .ToList();
            var deviceChangedNetworks = changeSet.DeviceChanges
                                                 .Where(deviceChange => deviceChange.Device
                                                                                    .GetConnectedNetworks(true)
                                                                                    .Any(x =>
                                                                                             x.Type is
                                                                                                 MotionControlNetworkType))
                                                 .ToList();

            // The list can hold the same network more than once, since the three passes below may
            // each add it; graph.Remove is then called for each entry.
            var networksToRemove = new List<IReadOnlyNetwork>();
            foreach (var deviceChange in deviceChangedNetworks)
            {
                // A changed device that is not a motion controller loses every motion-control
                // network it is connected to.
                if (!motionControlDevices.Contains(deviceChange.Device))
                {
                    networksToRemove.AddRange(
                        deviceChange.Device.GetConnectedNetworks(true).Where(x => x.Type is MotionControlNetworkType));
                }
            }

            foreach (var networkChange in disConnectedNetworks)
            {
                // A motion-control network with a null or empty set of connected groups is
                // removed.
                if (networkChange.Network.GetConnectedExtensibleGroups() == null ||
                    !networkChange.Network.GetConnectedExtensibleGroups().Any())
                {
                    networksToRemove.Add(networkChange.Network);
                }
            }

            foreach (var networkChange in disConnectedNetworks)
            {
                // Any motion-control network that lost at least one device in this change set is
                // removed as well.
                if (networkChange.DisconnectedDevices !=null && networkChange.DisconnectedDevices.Count>0)
                {
                    networksToRemove.Add(networkChange.Network);
                }
            }

            foreach (var network in networksToRemove)
            {
                graph.Remove(network);
            }
        }
    }
}
