using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for PulseFrequency enum
/// </summary>
public static class PulseFrequencyEnumExtension
{
    /// <summary>
    ///     Get the text id of a pulseFrequency enum
    /// </summary>
    /// <param name="pulseFrequency">The pulseFrequency enum to make the text from</param>
    /// <returns>The text id of a pulseFrequencyKhz enum</returns>
    public static string GetTextId(this PulseFrequency pulseFrequency)
    {
        // Each key is "ID_<n>_kHz", with n taken from the enum name. An unlisted frequency returns
        // an empty string.
        var result = "";
        switch (pulseFrequency)
        {
            case PulseFrequency.Pulse_2kHz:
                result = "ID_2_kHz";
                break;
            case PulseFrequency.Pulse_4kHz:
                result = "ID_4_kHz";
                break;
            case PulseFrequency.Pulse_6kHz:
                result = "ID_6_kHz";
                break;
            case PulseFrequency.Pulse_8kHz:
                result = "ID_8_kHz";
                break;
            case PulseFrequency.Pulse_10kHz:
                result = "ID_10_kHz";
                break;
            case PulseFrequency.Pulse_12kHz:
                result = "ID_12_kHz";
                break;
            case PulseFrequency.Pulse_14kHz:
                result = "ID_14_kHz";
                break;
            case PulseFrequency.Pulse_16kHz:
                result = "ID_16_kHz";
                break;
        }
        return result;

    }
}
