/*
 * Converts a PulseFrequency selection into an integer frequency in hertz, which is the kHz figure
 * in the enum name multiplied by 1000. For example, Pulse_6kHz gives 6000.
 */
namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The pulse frequency enum extension class.
/// </summary>
public static class PulseFrequencyEnumExtension
{
    /// <summary>
    /// Gets the pulse frequency from the enum.
    /// </summary>
    /// <param name="pulseFrequencySelection">The pulse frequency selection.</param>
    public static int? GetPulseFrequencyFromEnum(this PulseFrequency pulseFrequencySelection)
    {
        // Null is returned for any selection without a case below, so callers must treat a missing
        // pulse frequency explicitly.
        int? pulseFrequency = null;

        // Only the eight even steps from 2 kHz to 16 kHz are mapped.
        switch (pulseFrequencySelection)
        {
            case PulseFrequency.Pulse_2kHz:
                pulseFrequency = 2000;
                break;
            case PulseFrequency.Pulse_4kHz:
                pulseFrequency = 4000;
                break;
            case PulseFrequency.Pulse_6kHz:
                pulseFrequency = 6000;
                break;
            case PulseFrequency.Pulse_8kHz:
                pulseFrequency = 8000;
                break;
            case PulseFrequency.Pulse_10kHz:
                pulseFrequency = 10000;
                break;
            case PulseFrequency.Pulse_12kHz:
                pulseFrequency = 12000;
                break;
            case PulseFrequency.Pulse_14kHz:
                pulseFrequency = 14000;
                break;
            case PulseFrequency.Pulse_16kHz:
                pulseFrequency = 16000;
                break;
        }

        return pulseFrequency;
    }
}
