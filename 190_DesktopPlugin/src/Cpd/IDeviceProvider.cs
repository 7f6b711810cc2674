/*
 * Contract for a per-device-type provider, keyed by a type id, that turns graph devices into
 * lineside devices, manages its subscriptions and receives the current graph.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Plugin.Cpd
{
    interface IDeviceProvider
    {
        string DeviceTypeId { get; }

        ILineSideDevice ToLineSideDevice(IReadOnlyDevice device);
        IEnumerable<ILineSideDevice> ToLineSideDevices();

        void Subscribe();
        void Unsubscribe();

        void SetGraph(IReadOnlyGraph graph);
    }
}
