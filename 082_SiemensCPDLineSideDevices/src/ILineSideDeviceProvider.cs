using System;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.CPD.LineSideDevices
{
    public interface ILineSideDeviceProvider
    {
        string Source { get; }

        /// <summary>
        /// Notification that the ILineSideDevice has changed.
        /// </summary>
        event EventHandler<LinesideEventArgs>? LineSideDeviceChanged;

        /// <summary>
        /// Notification that the ILineSideDevice was deleted.
        /// </summary>
        event EventHandler<LinesideEventArgs>? LineSideDeviceRemoved;

        IEnumerable<ILineSideDevice> GetLineSideDevices();

        /// <summary>
        /// Nullable return: null when no device has the given id.
        /// </summary>
        ILineSideDevice? GetLineSideDevice(string id);

        /// <summary>
        /// Check this before calling CreateLineSideDevice.
        /// </summary>
        bool CanCreateLineSideDevice { get; }

        /// <summary>
        /// Returns an accessor for the new device, not an ILineSideDevice.
        /// </summary>
        IReadOnlyAccessor CreateLineSideDevice(IGraph graph);
    }
}
