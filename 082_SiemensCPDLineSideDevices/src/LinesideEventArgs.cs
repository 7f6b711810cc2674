/*
 * Carries the affected device to handlers of the provider's change and removal events. The device
 * is fixed at construction.
 */
using System;

namespace Siemens.CPD.LineSideDevices
{
    public class LinesideEventArgs : EventArgs
    {
        public ILineSideDevice LineSideDevice { get; }

        public LinesideEventArgs(ILineSideDevice lineSideDevice)
        {
            LineSideDevice = lineSideDevice;
        }
    }
}
