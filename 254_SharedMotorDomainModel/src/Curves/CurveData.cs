/*
 * Read-only bundle of one motor's relative characteristic curves (continuous, maximum and voltage
 * limit) with their scalar values, all set once by the primary constructor. MotorCurveDataContent
 * compares ReferenceVoltage when it picks curves for a requested voltage.
 * ReferenceVoltageContinuous may be null.
 */
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.Curves;

public class CurveData(
    MotorRelativeCharacteristicCurve continuousCurve,
    MotorRelativeCharacteristicCurve maxCurve,
    MotorRelativeCharacteristicCurve voltageLimitCurve,
    SZDouble maxShiftFactor,
    SZDouble referenceVoltage,
    SZDouble? referenceVoltageContinuous,
    SZDouble factor4ReferenceValueMaxY)
{
    public MotorRelativeCharacteristicCurve ContinuousCurve { get; } = continuousCurve;
    public MotorRelativeCharacteristicCurve MaxCurve { get; } = maxCurve;
    public MotorRelativeCharacteristicCurve VoltageLimitCurve { get; } = voltageLimitCurve;

    public SZDouble Factor4ReferenceValue_Max_Y { get; } = factor4ReferenceValueMaxY;
    public SZDouble MaxShiftFactor { get; } = maxShiftFactor;
    public SZDouble ReferenceVoltage { get; } = referenceVoltage;
    public SZDouble? ReferenceVoltageContinuous { get; } = referenceVoltageContinuous;
}
