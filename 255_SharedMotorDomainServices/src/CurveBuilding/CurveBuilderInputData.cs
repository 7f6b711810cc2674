/*
 * Collects the inputs for building one kind of motor curve (continuous, max or voltage limit) from
 * an IMotorCurveDataContent. The inputs are a main relative curve with its reference voltage, an
 * optional second curve with its own voltage, the interpolation direction, the max shift factor
 * and the max-Y reference factor. Construction is internal, so callers go through the static
 * Create4... factories, and each factory returns null when the content is null. The object is
 * immutable and is read by InterpolatingCurveBuilder through its Input property.
 */
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.CurveBuilding
{
    public class CurveBuilderInputData
    {
        /// <summary>
        /// Stores the arguments without checks; a null InterpolationDirection is only caught later,
        /// when InterpolatingCurveBuilder.CreateCurve throws NoValidCurveException.
        /// </summary>
        internal CurveBuilderInputData(MotorRelativeCharacteristicCurve mainCurve,
            SZDouble referenceVoltageMain,
            MotorRelativeCharacteristicCurve? secondaryCurve,
            SZDouble? referenceVoltageSecondary,
            InterpolationDirection? interpolationDirection,
            SZDouble maxShiftFactor,
            SZDouble factor4ReferenceValueMaxY)
        {
            this.MainCurve = mainCurve;
            this.ReferenceVoltageMain = referenceVoltageMain;
            this.SecondaryCurve = secondaryCurve;
            this.ReferenceVoltageSecondary = referenceVoltageSecondary;
            this.InterpolationDirection = interpolationDirection;
            this.MaxShiftFactor = maxShiftFactor;
            this.Factor4ReferenceValue_Max_Y = factor4ReferenceValueMaxY;
        }

        public MotorRelativeCharacteristicCurve MainCurve { get; }
        public SZDouble ReferenceVoltageMain { get; }
        /// <summary>
        /// Null when the content has no secondary curve data, and always null from the
        /// ...UsingRefVoltageCont... factories; InterpolatingCurveBuilder's create methods need it
        /// non-null.
        /// </summary>
        public MotorRelativeCharacteristicCurve? SecondaryCurve { get; }
        /// <summary>
        /// Set together with SecondaryCurve; InterpolatingCurveBuilder uses it as the far end of
        /// its voltage factor fU.
        /// </summary>
        public SZDouble? ReferenceVoltageSecondary { get; }
        public InterpolationDirection? InterpolationDirection { get; }
        public SZDouble MaxShiftFactor { get; }
        /// <summary>
        /// Multiplies the main reference Y in InterpolatingCurveBuilder's max and voltage-limit
        /// paths; the continuous path ignores it.
        /// </summary>
        public SZDouble Factor4ReferenceValue_Max_Y { get; }

        /// <summary>
        /// Takes the continuous curves and reference voltages from the main and, if present,
        /// secondary curve data; the null-conditional calls leave both secondary slots null when
        /// GetSecondaryCurveData returns null.
        /// </summary>
        public static CurveBuilderInputData? Create4Continuous(IMotorCurveDataContent curveDataContent)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    curveDataContent.GetMainCurveData().ContinuousCurve,
                    curveDataContent.GetMainCurveData().ReferenceVoltage,
                    curveDataContent.GetSecondaryCurveData()?.ContinuousCurve,
                    curveDataContent.GetSecondaryCurveData()?.ReferenceVoltage,
                    curveDataContent.InterpolationDirectionContinuous,
                    curveDataContent.GetMainCurveData().MaxShiftFactor,
                    curveDataContent.GetMainCurveData().Factor4ReferenceValue_Max_Y);
            }

        /// <summary>
        /// Builds a single-curve input from the main curve data, using its
        /// ReferenceVoltageContinuous instead of ReferenceVoltage, and returns null when that
        /// voltage is absent.
        /// </summary>
        public static CurveBuilderInputData? Create4ContinuousUsingRefVoltageContMain(IMotorCurveDataContent curveDataContent)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            var mainCurveData = curveDataContent.GetMainCurveData();
            if (mainCurveData.ReferenceVoltageContinuous == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    mainCurveData.ContinuousCurve,
                    mainCurveData.ReferenceVoltageContinuous.Value,
                    null,
                    null,
                    curveDataContent.InterpolationDirectionContinuous,
                    mainCurveData.MaxShiftFactor,
                    mainCurveData.Factor4ReferenceValue_Max_Y);
        }

        /// <summary>
        /// Fills the main slots from the secondary curve data; returns null when there is no
        /// secondary data or it has no ReferenceVoltageContinuous.
        /// </summary>
        public static CurveBuilderInputData? Create4ContinuousUsingRefVoltageContSecondary(IMotorCurveDataContent curveDataContent)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            var secondaryCurveData = curveDataContent.GetSecondaryCurveData();
            if (secondaryCurveData == null)
            {
                return null;
            }
            if (secondaryCurveData.ReferenceVoltageContinuous == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    secondaryCurveData.ContinuousCurve,
                    secondaryCurveData.ReferenceVoltageContinuous.Value,
                    null,
                    null,
                    curveDataContent.InterpolationDirectionContinuous,
                    secondaryCurveData.MaxShiftFactor,
                    secondaryCurveData.Factor4ReferenceValue_Max_Y);
        }

        /// <summary>
        /// Same pattern as Create4Continuous, but with MaxCurve and InterpolationDirectionMax.
        /// </summary>
        public static CurveBuilderInputData? Create4Max(IMotorCurveDataContent curveDataContent)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    curveDataContent.GetMainCurveData().MaxCurve,
                    curveDataContent.GetMainCurveData().ReferenceVoltage,
                    curveDataContent.GetSecondaryCurveData()?.MaxCurve,
                    curveDataContent.GetSecondaryCurveData()?.ReferenceVoltage,
                    curveDataContent.InterpolationDirectionMax,
                    curveDataContent.GetMainCurveData().MaxShiftFactor,
                    curveDataContent.GetMainCurveData().Factor4ReferenceValue_Max_Y);
        }

        /// <summary>
        /// Lets the content pick the main and secondary curves for this terminal voltage, then
        /// takes their max curves; returns null when no main curve is picked, and the secondary
        /// slots stay null when no secondary is.
        /// </summary>
        public static CurveBuilderInputData? Create4MaxExtraLowVoltage(IMotorCurveDataContent curveDataContent, double terminalVoltage)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            (var mainMotorCurve, var secondaryMotorCurve) = curveDataContent.GetMainAndSecondaryMotorCurves(terminalVoltage);
            if (mainMotorCurve == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    mainMotorCurve.MaxCurve,
                    mainMotorCurve.ReferenceVoltage,
                    secondaryMotorCurve?.MaxCurve,
                    secondaryMotorCurve?.ReferenceVoltage,
                    curveDataContent.InterpolationDirectionMax,
                    mainMotorCurve.MaxShiftFactor,
                    mainMotorCurve.Factor4ReferenceValue_Max_Y);
        }

        /// <summary>
        /// Uses the voltage-limit curves, but the interpolation direction comes from the caller
        /// rather than from the content.
        /// </summary>
        public static CurveBuilderInputData? Create4VoltageLimit(IMotorCurveDataContent curveDataContent, InterpolationDirection interpolationDirection)
        {
            if (curveDataContent == null)
            {
                return null;
            }

            return new CurveBuilderInputData(
                    curveDataContent.GetMainCurveData().VoltageLimitCurve,
                    curveDataContent.GetMainCurveData().ReferenceVoltage,
                    curveDataContent.GetSecondaryCurveData()?.VoltageLimitCurve,
                    curveDataContent.GetSecondaryCurveData()?.ReferenceVoltage,
                    interpolationDirection,
                    curveDataContent.GetMainCurveData().MaxShiftFactor,
                    curveDataContent.GetMainCurveData().Factor4ReferenceValue_Max_Y);
        }
    }
}
