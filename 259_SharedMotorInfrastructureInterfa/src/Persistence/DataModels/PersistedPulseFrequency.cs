/*
 * Pulse frequency read as a nullable value by GetPulseFrequency; Unknown is 0 and the named
 * frequencies run from 1 to 8 in ascending order.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedPulseFrequency
    {
        Unknown = 0,
        Pulse_2kHz = 1,
        Pulse_4kHz = 2,
        Pulse_6kHz = 3,
        Pulse_8kHz = 4,
        Pulse_10kHz = 5,
        Pulse_12kHz = 6,
        Pulse_14kHz = 7,
        Pulse_16kHz = 8,
    }
}
