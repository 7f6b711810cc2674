/*
 * Converts a RatedSpeed selection into its rpm number as a long. Unmapped values give 0 rather
 * than null.
 */
namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The extension methods for <see cref="RatedSpeed"/>.
/// </summary>
public static class RatedSpeedExtension
{
    /// <summary>
    /// Gets the value from enum.
    /// </summary>
    /// <param name="ratedSpeedEnum">The rated speed enum.</param>
    public static long GetNumericValueFromEnum(this RatedSpeed ratedSpeedEnum)
    {
        // Starts at 0 instead of null, so an unmapped RatedSpeed yields 0 and any later arithmetic
        // goes ahead with that value.
        long ratedSpeedValue = 0;

        // Each case returns the number in the enum name; e.g. Rpm4500 gives 4500.
        switch (ratedSpeedEnum)
        {
            case RatedSpeed.Rpm750:
                ratedSpeedValue = 750;
                break;
            case RatedSpeed.Rpm1000:
                ratedSpeedValue = 1000;
                break;
            case RatedSpeed.Rpm1500:
                ratedSpeedValue = 1500;
                break;
            case RatedSpeed.Rpm2000:
                ratedSpeedValue = 2000;
                break;
            case RatedSpeed.Rpm3000:
                ratedSpeedValue = 3000;
                break;
            case RatedSpeed.Rpm4500:
                ratedSpeedValue = 4500;
                break;
            case RatedSpeed.Rpm6000:
                ratedSpeedValue = 6000;
                break;
        }

        return ratedSpeedValue;
    }
}
