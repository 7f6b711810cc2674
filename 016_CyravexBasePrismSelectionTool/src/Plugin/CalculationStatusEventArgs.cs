/*
 * Event data for a device id and its calculation status; both are set at construction and are
 * read-only afterwards.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class CalculationStatusEventArgs : EventArgs
    {
        public CalculationStatusEventArgs(string deviceId, CalculationStatus status)
        {
            DeviceId = deviceId;
            Status = status;
        }

        public string DeviceId { get; }

        public CalculationStatus Status { get; }
    }
}
