/*
 * Clears the stored width and height of selected devices in their logical-network,
 * physical-network and Dc24Volt layouts when the current change-tracking transaction holds a
 * relevant edit to them. When drives OnDeviceSelected through IterateDevices, and OnDeviceSelected
 * queues a (device, device graph) pair for each device that needs a reset. When then marks the
 * rule done. Then clears the six dimensions of each queued device and replaces its subgraph in the
 * global solution graph.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.ComponentModel;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class ResetDeviceLocationAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// A device is queued only if at least one of its six dimensions is set and the transaction
        /// holds a change to it that goes beyond network interfaces or non-Mlfb article properties.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (device == null)
                return;

            if (!device.LogicalNetworkProperties.Width.HasValue &&
                !device.LogicalNetworkProperties.Height.HasValue &&
                !device.PhysicalNetworkProperties.Width.HasValue &&
                !device.PhysicalNetworkProperties.Height.HasValue &&
                !device.Dc24VoltProperties.Width.HasValue &&
                !device.Dc24VoltProperties.Height.HasValue)
                return;

            // Each recorded entry is copied into a list so it can be indexed: element 0 is the
            // changed object and element 1 its change argument.
            List<List<object>> recordedObjects = FactLocator.ResolveGlobal<IChangeTrackingService>().Manager.Transaction
                .RecordingStrategy.RecordedObjects
                .Select(list => list.ToList()).ToList();

            // For an OtherDevice, an OtherDeviceGraphic key-value pair, set directly or added
            // through a collection change, queues the device at once and skips the generic checks
            // below.
            if (device.DeviceTypeId == "OtherDevice")
            {                

                List<object> recordedObjectArguments = recordedObjects
                    .Where(list => (list[0] as Device) == device)
                    .Select(list => list[1])
                    .ToList();

                if (recordedObjectArguments.OfType<KeyValuePair<string, object>>().Any(
                    pair => pair.Key == "OtherDeviceGraphic"))
                {

                    this.WhenResults.Add(
                        new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
                    return;
                }

                if (recordedObjectArguments.OfType<NotifyCollectionChangedEventArgs>().ToList()
                    .Where(eventArg => eventArg.NewItems != null)
                    .SelectMany(eventArg => eventArg.NewItems.OfType<KeyValuePair<string, object>>()).Any(
                        pair => pair.Key == "OtherDeviceGraphic"))
                {

                    this.WhenResults.Add(
                        new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
                    return;
                }
            }

            if (recordedObjects.All(list => (list[0] as Device) != device))
                return;

            // Any NetworkInterface entry in the transaction suppresses the reset; otherwise the
            // Article entries, excluding OrderDelta, decide. All is true when there are none, so
            // such a transaction keeps the layout. Example: an article whose only entry is a
            // PropertyChanged on a property other than Mlfb passes, while a single Mlfb change
            // fails All and the device is queued.
            bool onlyChangedNonMlfbProperty = recordedObjects.Where(
                list => list[0] is NetworkInterface).Any();

            if (!onlyChangedNonMlfbProperty)
                onlyChangedNonMlfbProperty = recordedObjects.Where(
                    list => list[0] is Article && !(list[0] is OrderDelta))
                    .All(DidOnlyChangeNonMlfbProperties);

            if (onlyChangedNonMlfbProperty)
                return;

            this.WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
        }

        /// <summary>
        /// Queues the devices whose layout is reset and releases <see cref="PlacementAutoRule"/>, which waits for this rule.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IterateDevices(d => true);
            MarkAsDone<ResetDeviceLocationAutoRule>();
            return true;
        }

        /// <summary>
        /// A three-element entry of article, collection-change arguments and a Replace action
        /// counts as a non-Mlfb change. So does a two-element entry whose ObjectChangedEventArgs is
        /// a PropertyChanged for a property other than Mlfb. Every other shape returns false.
        /// </summary>
        private static bool DidOnlyChangeNonMlfbProperties(List<object> arg)
        {
            if (arg.Count == 3 && arg[0] is Article && arg[1] is NotifyCollectionChangedEventArgs && arg[2] is NotifyCollectionChangedAction && (NotifyCollectionChangedAction)arg[2] == NotifyCollectionChangedAction.Replace)
                return true;
            if (arg.Count != 2)
                return false;
            if (!(arg[1] is ObjectChangedEventArgs objectChangedArgs) || objectChangedArgs.Action != ObjectChangedAction.PropertyChanged)
                return false;
            return objectChangedArgs.PropertyChangedEventArgs.PropertyName != "Mlfb";
        }

        public override void Then()
        {
            base.Then();
            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
                throw new NullReferenceException("solutionGraph");

            List<Tuple<Device, ISolutionGraph>> whenResults =
                GetWhenResultObjects<Tuple<Device, ISolutionGraph>>().ToList();

            List<Device> devices = whenResults.Select(tuple => tuple.Item1).ToList();
            List<Device> confirmedDevices = new List<Device>();
            
            // Setting all six dimensions to null leaves the device in the state that
            // OnDeviceSelected treats as having nothing to reset.
            foreach (Device device in devices)
            {
                device.LogicalNetworkProperties.Width = null;
                device.LogicalNetworkProperties.Height = null;
                device.PhysicalNetworkProperties.Width = null;
                device.PhysicalNetworkProperties.Height = null;
                device.Dc24VoltProperties.Width = null;
                device.Dc24VoltProperties.Height = null;
                
                confirmedDevices.Add(device);

            }

            confirmedDevices = confirmedDevices.Distinct().ToList();

            // Distinct removes repeats only from confirmedDevices. This loop still walks
            // whenResults, so a device queued twice has its subgraph replaced once per tuple, each
            // time with that tuple's graph.
            foreach (Tuple<Device, ISolutionGraph> tuple in whenResults)
            {
                Device device = tuple.Item1;
                ISolutionGraph tupleSubGraph = tuple.Item2;

                if (confirmedDevices.Contains(device))
                    RuleHelper.ReplaceDeviceSubGraph(tupleSubGraph, device, this, solutionGraph, FactLocator);
            }
        }
    }
}
