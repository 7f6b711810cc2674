/*
 * Positions devices in the logical, physical and 24 V network views once
 * ResetDeviceLocationAutoRule is done. OnDeviceSelected queues each selected device together with
 * its subgraph. Then asks the placement service for free positions in each view and copies any
 * changed coordinates into the device's properties for that view. It then clears the networking
 * group id on every queued device and rebuilds the subgraph only of devices whose placement
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class PlacementAutoRule : BaseDeviceAutoRule
    {
        #region OnDeviceSelected

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph> (device, deviceGraph), this));
        }

        #endregion

        #region SetPlacement

        /// <summary>
        /// Copies X, Y, Visibility and Placement from each free position into the placement object
        /// picked by the selector. It returns only devices where at least one of the four values
        /// differed, so unchanged positions do not cause a subgraph rebuild.
        /// </summary>
        private static IEnumerable<Device> SetPlacement(IEnumerable<Device> devices, IEnumerable<string> supportedNetworkTypes, System.Func<Device, NetworkPlacement> networkPlacementSelector, ImageTypes imageType)
        {
            var modifiedDevices = new List<Device>();
            foreach (var freePositionTuple in ServiceLocator.Current.GetInstance<INetworkDevicePlacementService>().FindFreeDevicePositions(devices, supportedNetworkTypes, networkPlacementSelector, imageType))
            {
                var device = freePositionTuple.Item1;
                var networkPlacementData = freePositionTuple.Item2;
                var networkPlacement = networkPlacementSelector(device);
                if (networkPlacement.X == networkPlacementData.X && networkPlacement.Y == networkPlacementData.Y &&
                    networkPlacement.Visibility == networkPlacementData.Visibility && networkPlacement.Placement == networkPlacementData.Placement)
                {
                    continue;
                }

                networkPlacement.X = networkPlacementData.X;
                networkPlacement.Y = networkPlacementData.Y;
                networkPlacement.Visibility = networkPlacementData.Visibility;
                networkPlacement.Placement = networkPlacementData.Placement;
                modifiedDevices.Add(device);
            }

            return modifiedDevices;
        }

        #endregion

        #region Then

        public override void Then()
        {
            base.Then();

            var deviceGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (deviceGraph == null)
            {
                throw new System.NullReferenceException("solutionGraph");
            }

            var deviceTuples = GetWhenResultObjects<Tuple<Device, ISolutionGraph>>().ToList();
            var devices = deviceTuples.Select(tuple => tuple.Item1).ToList();

            var modifiedDevices = new List<Device>();
            // The three passes share the device list but each edits a different placement object,
            // so one device can be returned by more than one pass.
            modifiedDevices.AddRange(SetPlacement(devices, Cyravex.Business.SelectionTool.Model.Network.NetworkTypes.LogicalPhysicalTypes, d => d.LogicalNetworkProperties, ImageTypes.Logical));
            modifiedDevices.AddRange(SetPlacement(devices, Cyravex.Business.SelectionTool.Model.Network.NetworkTypes.LogicalPhysicalTypes, d => d.PhysicalNetworkProperties, ImageTypes.Physical));
            modifiedDevices.AddRange(SetPlacement(devices, Cyravex.Business.SelectionTool.Model.Network.NetworkTypes.Dc24VoltTypes, d => d.Dc24VoltProperties, ImageTypes.Dc24Volt));

            // This runs for every queued device, whether or not its placement changed.
            foreach (var device in devices)
            {
                // after setting the placement the networking group ids are removed.
                device.RemoveProperty("NetworkingGroupId");
            }

            // Removes duplicates across the three passes, so each changed subgraph is replaced
            // only once.
            modifiedDevices = modifiedDevices.Distinct().ToList();

            foreach (var deviceTuple in deviceTuples)
            {
                var device = deviceTuple.Item1;
                var deviceSubGraph = deviceTuple.Item2;
                // A device whose only change is the removed networking group id does not get its
                // subgraph replaced.
                if (modifiedDevices.Contains(device))
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceSubGraph, device, this, deviceGraph, FactLocator);
                }
            }
        }

        #endregion

        #region When

        /// <summary>
        /// Run <see cref="PlacementAutoRule"/> only when <see cref="ResetDeviceLocationAutoRule"/>
        /// has run before.
        /// </summary>
        public override bool When()
        {
            // When the base check fails, the rule is marked done even though it did nothing.
            if (!base.When())
            {
                MarkAsDone<PlacementAutoRule>();
                return false;
            }

            // Returns false without marking done, so the rule is not done until the reset rule has
            // run.
            if (!IsDone<ResetDeviceLocationAutoRule>())
            {
                return false;
            }

            // Every device is iterated and the result is ignored. The rule returns true and is
            // marked done before Then runs.
            IterateDevices(d => true);
            MarkAsDone<PlacementAutoRule>();
            return true;
        }

        #endregion
    }
}
