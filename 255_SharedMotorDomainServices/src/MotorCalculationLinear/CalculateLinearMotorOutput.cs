/*
 * Carries the results of one linear motor calculation: dimensioning results and status, optional
 * braking ramp checks, adjusted data, loads, an envelope curve, output frequencies, a drop flag
 * and time curves. Its only computed member, SumState, combines the dimensioning status with the
 * braking check result through SumStateCalculator.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
    public class CalculateLinearMotorOutput
    {
        public LinearMotorDimensioningResults DimensioningResults { get; }
        public LinearMotorDimensioningStatus DimensioningStatus { get; }
        public LinearMotorElectricalBrakingChecksResult? BrakingRampChecksResult { get; }
        public LinearMotorDataAdjusted AdjustedData { get; }
        public AllLoadsAtStage? LoadsOnMotor { get; }
        public IReadOnlyList<CurvePoint2D>? LoadEnvelopeCurve { get; }
        public double? RequiredOutputFrequency { get; }
        public double? MinimumOutputFrequency { get; }
        public double? MinConstantFrequency { get; }
        public bool DropProduct { get; }
        public MotorTimeCurves? MotorTimeCurves { get; }

        /// <summary>
        /// The value is rebuilt on every read from the two stored results, and nothing is cached.
        /// </summary>
        public ValidationResult SumState
        {
            get
            {
                // A missing braking check result is replaced by Ok rather than left out, so the
                // list passed on always holds two entries.
                List<ValidationResult> resultOfChecks = new() { DimensioningStatus.SumState, BrakingRampChecksResult?.SumState ?? ValidationResult.Ok };
                return SumStateCalculator.GetSumState(resultOfChecks);
            }
        }

        /// <summary>
        /// Each argument is assigned unchecked, and only the parameters declared nullable are meant
        /// to receive null.
        /// </summary>
        public CalculateLinearMotorOutput(LinearMotorDimensioningResults dimensioningResults, LinearMotorDimensioningStatus dimensioningStatus, LinearMotorElectricalBrakingChecksResult? brakingRampChecksResult,
             LinearMotorDataAdjusted adjustedData, AllLoadsAtStage? loadsOnMotor, IReadOnlyList<CurvePoint2D>? loadEnvelopeCurve, double? requiredOutputFrequency, double? minimumOutputFrequency, double? minConstantFrequency, bool dropProduct, MotorTimeCurves? motorTimeCurves)
        {
            DimensioningResults = dimensioningResults;
            DimensioningStatus = dimensioningStatus;
            BrakingRampChecksResult = brakingRampChecksResult;
            AdjustedData = adjustedData;
            LoadsOnMotor = loadsOnMotor;
            LoadEnvelopeCurve = loadEnvelopeCurve;
            RequiredOutputFrequency = requiredOutputFrequency;
            MinimumOutputFrequency = minimumOutputFrequency;
            MinConstantFrequency = minConstantFrequency;
            DropProduct = dropProduct;
            MotorTimeCurves = motorTimeCurves;
        }
    }
}
