using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using System;
using System.ComponentModel;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.CurveBuilding
{
    /// <summary>
    /// Factory for motor curve builders 
    /// </summary>
    public class CurveBuilderFactory : ICurveBuilderFactory
    {
        /// <summary>
        /// Create curve builder for continuous curve
        /// </summary>
        /// <param name="motorCurveDataContent">information about the motor curves</param>
        /// <param name="motorTechnology"></param>
        /// <param name="hasInterpolationCurve">indicates whether the motor curve data has an interpolation curve (can be determined by calling GetInterpolationCurveData())</param>
        /// <param name="terminalVoltage">terminal voltage used for calculation (not taken into account by <paramref name="hasInterpolationCurve"/>).</param>
        public ICurveBuilder4Continuous? Create4Continuous(IMotorCurveDataContent motorCurveDataContent, MotorTechnology motorTechnology, bool hasInterpolationCurve, double terminalVoltage)
        {
            if (hasInterpolationCurve)
            {
                // A null InterpolationContinuousAllowed counts as allowed; only an explicit false
                // takes this branch.
                if (!(motorCurveDataContent.InterpolationContinuousAllowed ?? true))
                {
                    // if "interpolation not allowed", create a curve with the reference voltage of the continuous curve of the
                    // correct curve in the motor catalog. This ensures we don't interpolate with (hard coded) 400/690 V when we
                    // need 460/480V
                    return Create4ContinuousUsingRefVoltageContinuous(motorCurveDataContent, motorTechnology, terminalVoltage);
                }
            }
            return CreateMotorCurveBuilder(CurveBuilderInputData.Create4Continuous(motorCurveDataContent),
                                    motorTechnology,
                                    hasInterpolationCurve,
                                    terminalVoltage) as ICurveBuilder4Continuous;
        }

        internal static ICurveBuilder4Continuous? Create4ContinuousUsingRefVoltageContinuous(IMotorCurveDataContent motorCurveDataContent, MotorTechnology motorTechnology, double terminalVoltage)
        {
            SZDouble? mainRefVolt = motorCurveDataContent.GetMainCurveData().ReferenceVoltageContinuous;
            SZDouble? secondaryRefVolt = motorCurveDataContent.GetSecondaryCurveData().ReferenceVoltageContinuous;
            // Both curves must carry a continuous reference voltage, because the choice below
            // compares the two.
            if (!mainRefVolt.HasValue || !secondaryRefVolt.HasValue)
            {
                throw new ArgumentException("No reference voltages given for continuous curve");
            }
            // If the two reference voltages are equal, neither branch runs and the code goes
            // straight to scaling or shifting.
            if (Compare.Double.IsGreater(mainRefVolt.Value, secondaryRefVolt.Value))
            {
                if (Compare.Double.IsLower(mainRefVolt.Value, terminalVoltage))
                {
                    return new SimpleCurveBuilder(CurveBuilderInputData.Create4ContinuousUsingRefVoltageContMain(motorCurveDataContent));
                }
                else if (Compare.Double.IsLower(secondaryRefVolt.Value, terminalVoltage))
                {
                    return new SimpleCurveBuilder(CurveBuilderInputData.Create4ContinuousUsingRefVoltageContSecondary(motorCurveDataContent));
                }
            }
            else if (Compare.Double.IsGreater(secondaryRefVolt.Value, mainRefVolt.Value))
            {
                if (Compare.Double.IsLower(secondaryRefVolt.Value, terminalVoltage))
                {
                    return new SimpleCurveBuilder(CurveBuilderInputData.Create4ContinuousUsingRefVoltageContSecondary(motorCurveDataContent));
                }
                else if (Compare.Double.IsLower(mainRefVolt.Value, terminalVoltage))
                {
                    return new SimpleCurveBuilder(CurveBuilderInputData.Create4ContinuousUsingRefVoltageContMain(motorCurveDataContent));
                }
            }
            // Reached when the terminal voltage is not above either reference voltage. It then
            // scales or shifts from the lower reference voltage; when the two are equal, the main
            // data is used.
            return CreateCurveBuilderViaScalingOrShifting(
                Compare.Double.IsLower(secondaryRefVolt.Value, mainRefVolt.Value) ?
                    CurveBuilderInputData.Create4ContinuousUsingRefVoltageContSecondary(motorCurveDataContent) :
                    CurveBuilderInputData.Create4ContinuousUsingRefVoltageContMain(motorCurveDataContent),
                motorTechnology,
                terminalVoltage) as ICurveBuilder4Continuous;
        }

        /// <summary>
        /// Create curve builder for max. curve
        /// </summary>
        /// <param name="motorCurveDataContent">information about the motor curves</param>
        /// <param name="motorTechnology"></param>
        /// <param name="hasInterpolationCurve">indicates whether the motor curve data has an interpolation curve (can be determined by calling GetInterpolationCurveData())</param>
        /// <param name="terminalVoltage">terminal voltage used for calculation (not taken into account by <paramref name="hasInterpolationCurve"/>).</param>
        public ICurveBuilder4Max? Create4Max(IMotorCurveDataContent motorCurveDataContent, MotorTechnology motorTechnology, bool hasInterpolationCurve, double terminalVoltage)
        {
            return CreateMotorCurveBuilder(CurveBuilderInputData.Create4Max(motorCurveDataContent),
                                           motorTechnology,
                                           hasInterpolationCurve,
                                           terminalVoltage) as ICurveBuilder4Max;
        }
        /// <summary>
        /// Create the curve builder for max. curve (for extra low voltage).
        /// </summary>
        /// <param name="motorCurveDataContent">information about the motor curves</param>
        /// <param name="motorTechnology"></param>
        /// <param name="hasInterpolationCurve">indicates whether the motor curve data has an interpolation curve (can be determined by calling GetInterpolationCurveData())</param>
        /// <param name="terminalVoltage">terminal voltage used for calculation (not taken into account by <paramref name="hasInterpolationCurve"/>).</param>
        public ICurveBuilder4Max Create4MaxExtraLowVoltage(IMotorCurveDataContent motorCurveDataContent, MotorTechnology motorTechnology, bool hasInterpolationCurve, double terminalVoltage)
        {
            // Returns null when no input can be built for this terminal voltage, even though the
            // return type is non-nullable, so callers must handle null.
            CurveBuilderInputData? curveBuilderInput = CurveBuilderInputData.Create4MaxExtraLowVoltage(motorCurveDataContent, terminalVoltage);
            if (curveBuilderInput == null)
                return null;

            return CreateMotorCurveBuilder(curveBuilderInput,
                                           motorTechnology,
                                           hasInterpolationCurve,
                                           terminalVoltage) as ICurveBuilder4Max;
        }

        /// <summary>
        /// Create curve builder for voltage limit curve
        /// </summary>
        /// <param name="motorCurveDataContent">information about the motor curves</param>
        /// <param name="motorTechnology"></param>
        /// <param name="hasInterpolationCurve">indicates whether the motor curve data has an interpolation curve (can be determined by calling GetInterpolationCurveData())</param>
        /// <param name="terminalVoltage">terminal voltage used for calculation (not taken into account by <paramref name="hasInterpolationCurve"/>).</param>
        /// <param name="isDriveSystem">inverter mode of motor</param>
        public ICurveBuilder4VoltageLimit? Create4VoltageLimit(IMotorCurveDataContent motorCurveDataContent,
                                                              MotorTechnology motorTechnology,
                                                              bool hasInterpolationCurve,
                                                              double terminalVoltage,
                                                              bool isDriveSystem)
        {
           // The interpolation direction for the voltage limit curve depends on the motor
           // technology and, for reluctance motors, on whether a drive system is used.
           return CreateMotorCurveBuilder(
                    CurveBuilderInputData.Create4VoltageLimit(motorCurveDataContent, GetInterpolationDirection4VoltageLimit(motorTechnology, isDriveSystem)),
                                           motorTechnology,
                                           hasInterpolationCurve,
                                           terminalVoltage) as ICurveBuilder4VoltageLimit;
        }

        internal static ICurveBuilder? CreateMotorCurveBuilder(CurveBuilderInputData curveBuilderInput, MotorTechnology motorTechnology, bool hasInterpolationCurve, double terminalVoltage)
        {
            ICurveBuilder? motorCurveBuilder = null;
            if (hasInterpolationCurve)
            {
                // A terminal voltage equal to the main reference voltage uses the catalog curve
                // directly, without scaling or interpolation.
                if (Compare.Double.IsEqual(terminalVoltage, curveBuilderInput.ReferenceVoltageMain))
                {
                    motorCurveBuilder = new SimpleCurveBuilder(curveBuilderInput);
                }
                else
                {
                    // ReferenceVoltageSecondary.Value is read whenever an interpolation curve
                    // exists, so the secondary voltage must then be set.
                    bool terminalVoltageGreaterThanAnyVoltage = Compare.Double.IsLower(curveBuilderInput.ReferenceVoltageMain, terminalVoltage) ||
                                                                Compare.Double.IsLower(curveBuilderInput.ReferenceVoltageSecondary.Value, terminalVoltage);
                    bool terminalVoltageSmallerThanAnyVoltage = Compare.Double.IsGreater(curveBuilderInput.ReferenceVoltageMain, terminalVoltage) ||
                                                                Compare.Double.IsGreater(curveBuilderInput.ReferenceVoltageSecondary.Value, terminalVoltage);
                    // Both flags being true means one reference voltage lies below the terminal
                    // voltage and the other above it. For example, 400 V and 690 V with 480 V
                    // interpolate; 400 V and 690 V with 750 V scale or shift.
                    if (terminalVoltageGreaterThanAnyVoltage && terminalVoltageSmallerThanAnyVoltage)
                    {
                        // V_terminal is in the middle of two reference voltages -> use linear interpolation
                        motorCurveBuilder = CreateCurveBuilderViaInterpolation(curveBuilderInput, terminalVoltage);
                    }
                    else
                    {
                        motorCurveBuilder = CreateCurveBuilderViaScalingOrShifting(curveBuilderInput, motorTechnology, terminalVoltage);
                    }
                }
            }
            else
            {
                // No interpolation possible in this case
                motorCurveBuilder = CreateCurveBuilderViaScalingOrShifting(curveBuilderInput, motorTechnology, terminalVoltage);
            }
            return motorCurveBuilder;
        }

        private static ICurveBuilder? CreateCurveBuilderViaScalingOrShifting(CurveBuilderInputData curveBuilderInput,
                                                                             MotorTechnology motorTechnology,
                                                                             double terminalVoltage)
        {
            // A MotorTechnology value not listed in the switch leaves this null, and the callers'
            // casts return null as well.
            ICurveBuilder? motorCurveBuilder = null;
            switch (motorTechnology)
            {
                case MotorTechnology.Asynchronous:
                    motorCurveBuilder = new ScalingCurveBuilder(curveBuilderInput, terminalVoltage);
                    break;
                // Synchronous and reluctance motors shift from the edge point; only asynchronous motors scale.
                case MotorTechnology.Synchron:
                    motorCurveBuilder = new ShiftingCurveBuilder(curveBuilderInput, terminalVoltage, ShiftPoint.EdgePoint);
                    break;
                case MotorTechnology.Reluctance:
                    motorCurveBuilder = new ShiftingCurveBuilder(curveBuilderInput, terminalVoltage, ShiftPoint.EdgePoint);
                    break;
            }
            return motorCurveBuilder;
        }

        private static ICurveBuilder CreateCurveBuilderViaInterpolation(CurveBuilderInputData curveBuilderInput, double terminalVoltage)
        {
            return new InterpolatingCurveBuilder(curveBuilderInput, terminalVoltage);
        }

        internal static InterpolationDirection GetInterpolationDirection4VoltageLimit(MotorTechnology motorTechnology, bool isDriveSystem)
        {
            switch (motorTechnology)
            {
                case MotorTechnology.Asynchronous:
                    return InterpolationDirection.Y;
                case MotorTechnology.Synchron:
                    return InterpolationDirection.X;
                case MotorTechnology.Reluctance:
                    // Reluctance motors follow synchronous ones (X) in a drive system and asynchronous
                    // ones (Y) otherwise.
                    return isDriveSystem ? InterpolationDirection.X : InterpolationDirection.Y;
            }
            // Any MotorTechnology value not handled in the switch ends here with an exception.
            throw new InvalidEnumArgumentException("Invalid value of MotorTechnology");
        }
    }
}
