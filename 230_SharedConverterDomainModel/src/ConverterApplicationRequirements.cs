/*
 * Holds the current requirements of an application together with a servo flag, all fixed in the
 * constructor and read-only afterwards. Each current is nullable; the motor stall current is an
 * SZDouble while the others are plain doubles.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel;

public class ConverterApplicationRequirements
{
    public double? EffectiveCurrent { get; }
    public double? MaxCurrent { get; }

    public double? MaxRegenerativeCurrent { get; }

    public SZDouble? MotorStallCurrent { get; }

    public double? MotorRatedCurrent { get; }

    public bool IsServo { get; }

    public ConverterApplicationRequirements(
        double? effectiveCurrent,
        double? maxCurrent,
        double? maxRegenerativeCurrent,
        SZDouble? motorStallCurrent,
        double? motorRatedCurrent,
        bool isServo)
    {
        EffectiveCurrent = effectiveCurrent;
        MaxCurrent = maxCurrent;
        MotorRatedCurrent = motorRatedCurrent;
        MaxRegenerativeCurrent = maxRegenerativeCurrent;
        MotorStallCurrent = motorStallCurrent;
        IsServo = isServo;
    }
}
