/*
 * Pairs a device's MLFB with the mode used to show its equipment identifier.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class DeviceDetails : IDeviceDetails
    {
        public string Mlfb { get; set; }

        public EquipmentIdentifierDisplayMode EquipmentIdentifierDisplayMode { get; set; }
    }
}
