/*
 * Groups a device graph, a device and a sequence of AdjustNetworkIntferfaces. The sequence is
 * stored exactly as passed, so a lazy query is evaluated again each time the property is
 * enumerated.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.ValueObjects
{
    internal class Dc24VNetworkIntferfaceObject
    {
        public Dc24VNetworkIntferfaceObject(ISolutionGraph deviceGraph, Device device, IEnumerable<AdjustNetworkIntferfaces> adjustNetworkInterfaces)
        {
            AdjustNetworkInterfaces = adjustNetworkInterfaces;
            DeviceGraph = deviceGraph;
            Device = device;
        }

        public IEnumerable<AdjustNetworkIntferfaces> AdjustNetworkInterfaces { get; }
        public Device Device { get; }
        public ISolutionGraph DeviceGraph { get; }
    }
}
