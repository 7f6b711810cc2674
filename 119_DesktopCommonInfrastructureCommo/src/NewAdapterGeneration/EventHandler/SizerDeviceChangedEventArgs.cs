/*
 * Event data pairing a changed SizerDevice with the TstDeviceId string passed as tstDevice. Both
 * are fixed at construction.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public class SizerDeviceChangedEventArgs : EventArgs
    {
        public SizerDevice ChangedDevice { get; }
        public string TstDeviceId { get; }

        public SizerDeviceChangedEventArgs(string tstDevice, SizerDevice changedDevice)
        {
            TstDeviceId = tstDevice;
            ChangedDevice = changedDevice;
        }
    }
}
