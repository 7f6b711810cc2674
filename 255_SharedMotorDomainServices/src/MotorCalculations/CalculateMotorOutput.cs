/*
 * Carries the results of one motor calculation: dimensioning results and status, the braking-ramp
 * check, adjusted data, loads on the motor, the load envelope curve, frequency values, inertias,
 * option-based speed and torque limits, currents, time curves and print data. All properties are
 * get-only and are filled once by the constructor. SumState is the only derived member; it merges
 * the dimensioning status with the braking-ramp check result each time it is read.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MotorCheckResults;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    // Class represents all calculation relevant output data.
    public class CalculateMotorOutput
    {
        public RotaryMotorDimensioningResults DimensioningResults { get; }
        public MotorCheckAgainstElectricalBrakingRampResult BrakingRampCheckResult { get; }
        public MotorDimensioningStatus DimensioningStatus { get; }
        public MotorDataAdjusted AdjustedData { get; }
        public AllLoadsAtStage LoadsOnMotor { get; }
        public List<CurvePoint2D> LoadEnvelopeCurve { get; }
        /// <summary>
        /// The three frequency values are nullable; null means the building calculation supplied no
        /// value.
        /// </summary>
        public double? RequiredOutputFrequency { get; }
        public double? MinimumOutputFrequency { get; }
        public double? MinConstantFrequency { get; }
        public ICurve2DAccessor AlternativeContinuousCurve { get; }
        public SZDouble SumOfInternalInertia { get; }
        public SZDouble MotorInertia { get; }
        /// <summary>
        /// Nullable, so null stands for no speed or torque value coming from options rather than
        /// for a zero limit.
        /// </summary>
        public SZDouble? MaxSpeedFromOptions { get; }
        public SZDouble? MaxTorqueFromOptions { get; }
        /// <summary>
        /// A plain flag supplied by the caller; nothing in this class derives it.
        /// </summary>
        public bool DropProduct { get; }
        public MotorCurrentsForLoadsWithCourse Currents { get; }

        public MotorTimeCurves MotorTimeCurves { get; }
        public MotorData4Print MotorData4Print { get; }
        /// <summary>
        /// Builds a fresh two-element list and lets SumStateCalculator.GetSumState reduce it on
        /// every access. The result therefore always reflects both sub-results as they currently
        /// are. If either DimensioningStatus or BrakingRampCheckResult is a null reference, reading
        /// this throws.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult> { DimensioningStatus.SumState, BrakingRampCheckResult.SumState });

        /// <summary>
        /// No argument is validated. loadEnvelopeCurve is a mutable List stored as the caller's
        /// instance, so later changes to that list show through LoadEnvelopeCurve.
        /// </summary>
        public CalculateMotorOutput(
            RotaryMotorDimensioningResults dimensioningResults,
            MotorCheckAgainstElectricalBrakingRampResult brakingRampCheckResult,
            MotorDimensioningStatus dimensioningStatus,
            MotorDataAdjusted adjustedData,
            AllLoadsAtStage loadsOnMotor,
            List<CurvePoint2D> loadEnvelopeCurve,
            double? requiredOutputFrequency,
            double? minimumOutputFrequency,
            double? minConstantFrequency,
            ICurve2DAccessor alternativeContinuousCurve,
            SZDouble sumOfInternalInertia,
            SZDouble motorInertia,
            SZDouble? maxSpeedFromOptions,
            SZDouble? maxTorqueFromOptions,
            bool dropProduct,
            MotorCurrentsForLoadsWithCourse currents,    
            MotorTimeCurves motorTimeCurves,
            MotorData4Print motorData4Print)
        {
            DimensioningResults = dimensioningResults;
            BrakingRampCheckResult = brakingRampCheckResult;
            DimensioningStatus = dimensioningStatus;
            AdjustedData = adjustedData;
            LoadsOnMotor = loadsOnMotor;
            LoadEnvelopeCurve = loadEnvelopeCurve;
            RequiredOutputFrequency = requiredOutputFrequency;
            MinimumOutputFrequency = minimumOutputFrequency;
            MinConstantFrequency = minConstantFrequency;
            AlternativeContinuousCurve = alternativeContinuousCurve;
            SumOfInternalInertia = sumOfInternalInertia;
            MotorInertia = motorInertia;
            MaxSpeedFromOptions = maxSpeedFromOptions;
            MaxTorqueFromOptions = maxTorqueFromOptions;
            DropProduct = dropProduct;
            Currents = currents;
            MotorTimeCurves = motorTimeCurves;
            MotorData4Print = motorData4Print;
        }
    }
}
