/*
 * Exposes a read-only effective voltage as an integer.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public interface INetVoltage
    {
        int EffectiveVoltage { get; }
    }
}
