/*
 * Flattens the current values of a rotary or a linear dimensioning result into four read-only
 * nullable doubles for printing. Both constructors read the same member paths with
 * null-conditional access. A null input, or a null link anywhere along a path, therefore leaves
 * that property null instead of throwing.
 */
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;

namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    //Note: this is a proxy class
    public class MotorCurrentsData
    {
        public double? RmsCurrent { get; }

        public double? MaxCurrent { get; }

        public double? MaxRegenerativeCurrent { get; }

        public double? StallCurrent { get; }

        public MotorCurrentsData(MotorCompleteDimensioningData dimensioningData)
        {
            RmsCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.EffectiveCurrentForLoad;
            MaxCurrent = dimensioningData?.MotorCurrents?.AbsoluteMaxCurrent;
            MaxRegenerativeCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.MaxRegenerativeCurrent;

            // The stall current is read through its Value, so a missing stall current object also
            // ends as null.
            StallCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.MotorStallCurrent?.Value;
        }

        public MotorCurrentsData(LinearMotorCompleteDimensioningData dimensioningData)
        {
            RmsCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.EffectiveCurrentForLoad;
            MaxCurrent = dimensioningData?.MotorCurrents?.AbsoluteMaxCurrent;
            MaxRegenerativeCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.MaxRegenerativeCurrent;

            StallCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.MotorStallCurrent?.Value;
        }
    }
}
