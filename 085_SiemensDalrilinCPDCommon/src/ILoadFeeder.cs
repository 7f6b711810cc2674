/*
 * A feeder group that also exposes its feeder, electrical load, load feeder name and control
 * device status.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ILoadFeeder : IFeederGroup
    {
        ICpdFeeder Feeder { get; }

        ICpdElectricalLoad ElectricalLoad { get; }

        string LoadFeederName { get; }

        bool IsControlDeviceStatusOk { get; }
    }
}
