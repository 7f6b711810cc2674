/*
 * Derives the inverter output frequency a motor needs for a load speed. Rotary motors use the
 * pole-count relation f = n·p/120 with speed in rpm, and asynchronous motors add an allowance for
 * slip. Linear motors divide velocity by 120 times the pole pitch. The rotary entry point
 * dispatches on motor technology to the internal per-technology formulas.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Enums = Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.FrequencyCalculations;

public static class FrequencyCalculator
{
    public static double? CalculateRequiredOutputFrequencyRotary(Enums.MotorTechnology motorTechnology, double maxLoadSpeed, SZDouble? motorRatedFrequency,
        long numberOfPoles, SZDouble ratedMotorSpeed)
    {
        double? reqOutputFrequencyMax = null;
        // Technologies other than Asynchronous and Synchron skip both cases and return null.
        switch (motorTechnology)
        {
            case Enums.MotorTechnology.Asynchronous:
                // An asynchronous motor needs its rated frequency to derive synchronous speed, so
                // a missing value throws instead of returning null.
                if (!motorRatedFrequency.HasValue)
                {
                    throw new ArgumentNullException($"CalculateRequiredOutputFrequency: {nameof(motorRatedFrequency)} is null for an asynchronous motor! " +
                                                    $"Should normally been prevented by data checktool rules");
                }

                reqOutputFrequencyMax = CalculateRequiredOutputFrequency4AsyncMotor(maxLoadSpeed, motorRatedFrequency.Value,
                    numberOfPoles, ratedMotorSpeed);
                break;

            case Enums.MotorTechnology.Synchron:
                reqOutputFrequencyMax = CalculateRequiredOutputFrequency4SyncMotor(maxLoadSpeed, numberOfPoles);
                break;
        }

        return reqOutputFrequencyMax;
    }

    internal static double? CalculateRequiredOutputFrequency4AsyncMotor(double loadSpeed, SZDouble motorRatedFrequency,
        long numberOfPoles, SZDouble ratedMotorSpeed)
    {
        // Zero poles returns null, which also keeps the division below from running with a zero
        // divisor.
        if (numberOfPoles == 0L)
        {
            return null;
        }

        // A standstill load needs zero frequency, so no slip allowance is added.
        if (0d == loadSpeed)
        {
            return 0d;
        }

        var synchronousMotorSpeed = motorRatedFrequency.Value * 120d / numberOfPoles;
        // Slip (synchronous minus rated speed) is enlarged by 5% and added to the load speed.
        // Example: 50 Hz and 4 poles give 1500 rpm synchronous; rated 1450 leaves slip 50, which
        // becomes 52.5; a load of 1000 then needs 1052.5·4/120 ≈ 35.08 Hz.
        return (loadSpeed + (synchronousMotorSpeed - ratedMotorSpeed.Value) * 1.05) * numberOfPoles / 120d;
    }

    internal static double? CalculateRequiredOutputFrequency4SyncMotor(double maxLoadSpeed, long numberOfPoles)
    {
        // Example: 1500 rpm with 4 poles gives 1500·4/120 = 50 Hz.
        return numberOfPoles == 0L 
            ? null 
            : maxLoadSpeed * numberOfPoles / 120d;
    }

    public static double? CalculateRequiredOutputFrequencyLinear(double velocity, double polePitch)
    {
        // Example: velocity 240 with pole pitch 0.5 gives 240/60 = 4.
        return velocity / (120.0d * polePitch);
    }
}
