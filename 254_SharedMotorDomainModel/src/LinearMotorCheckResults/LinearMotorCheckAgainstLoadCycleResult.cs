/*
 * Bundles what a load-cycle check of a linear motor produced: dimensioning results, the load
 * status, a load envelope curve as a read-only list of points, and motor time curves. It only
 * stores the four references it is given, without copying the curve list or checking for null.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.LinearMotor;

namespace Shared.Motor.DomainModel.LinearMotorCheckResults
{
    public class LinearMotorCheckAgainstLoadCycleResult
    {
        public LinearMotorCheckAgainstLoadCycleResult(
            LinearMotorDimensioningResults motorDimensioningResults,
            MotorDimensioningStatusLoadMotor motorDimensioningStatusLoadMotor,
            IReadOnlyList<CurvePoint2D> loadEnvelopeCurve,
            MotorTimeCurves motorTimeCurves)
        {
            MotorDimensioningResults = motorDimensioningResults;
            MotorDimensioningStatusLoadMotor = motorDimensioningStatusLoadMotor;
            LoadEnvelopeCurve = loadEnvelopeCurve;
            MotorTimeCurves = motorTimeCurves;
        }
        public LinearMotorDimensioningResults MotorDimensioningResults { get; }
        /// <summary>
        /// LinearMotorCheckAgainstLoadsResult reads this status's SumState without a null check, so
        /// it must be set when the result is used there.
        /// </summary>
        public MotorDimensioningStatusLoadMotor MotorDimensioningStatusLoadMotor { get; }
        public IReadOnlyList<CurvePoint2D> LoadEnvelopeCurve { get; }
        public MotorTimeCurves MotorTimeCurves { get; }
    }
}
