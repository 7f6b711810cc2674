/*
 * Computes per-axis power curves and group power values for a set of axes. JobFunction checks the
 * input, then derives the shared time step and paraxial flag from every axis and the common cycle
 * time from the selected axes. CalculateAxisInfo then builds one entry per input axis. For
 * TotalPowerRating the job adds summed power values; for any other method it appends a paraxial
 * total power curve to the axis list and leaves the power values at zero. Progress advances by 1,
 * then by 50, then is reported ready.
 */
namespace Shared.DCLink.ApplicationServices.SS_GetPowerGroupData
{
    using System.Collections.Generic;
    using System.Threading;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.ApplicationServices.Commons.Progress;
    using Shared.Common.ApplicationServices.Commons.TaskScheduling;
    using Shared.DCLink.DomainModel;
    using Shared.DCLink.DomainServices;
    using System.Linq;

    /// <summary>
    /// Calculates max power curve, continuous power curve and total power required for the axis.
    /// </summary>
    public class SS_GetPowerGroupData : ServiceBase<GetPowerGroupDataInput, GetPowerGroupDataResult>, ISS_GetPowerGroupData
    {
        /// <summary>
        /// Passed to ServiceBase as the size of its request table, together with normal task
        /// priority.
        /// </summary>
        private const int MaxRequestTableSize = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="SS_GetPowerGroupData" /> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The implementations for TaskScheduler and IServiceSynchronizer needed to run the service.</param>
        public SS_GetPowerGroupData(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        /// <see cref="ServiceBase{TInput,TOutput}.JobFunction"/>
        protected override GetPowerGroupDataResult JobFunction(
            GetPowerGroupDataInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // A null input or null AxisInfo gives a zero cycle time, a false paraxial flag, an
            // empty axis list and null power values.
            if (!CheckInputParameters(input))
            {
                const double cycleTime = 0.0;
                const bool paraxialCalculable = false;
                return new GetPowerGroupDataResult(
                    cycleTime,
                    paraxialCalculable,
                    new List<PowerGroupAxisInfo>(),
                    null);
            }

            // An empty axis list differs from a missing one only in reporting paraxial calculation
            // as possible; the power values are still null.
            if (!input.AxisInfo.Any())
            {
                const double cycleTime = 0.0;
                const bool paraxialCalculable = true;
                return new GetPowerGroupDataResult(
                    cycleTime,
                    paraxialCalculable,
                    new List<PowerGroupAxisInfo>(),
                    null);
            }

            // The reporter is created with both the progress sink and the token, and the first
            // step of 1 marks that work has started.
            var progressReporter = new ProgressReporter(progress, cancelToken);
            progressReporter.StepForwardBy(1);

            // Null selections become empty, so the Contains, Any, Intersect and ToList calls below
            // never receive null.
            IEnumerable<string> continuousPowerSelection = input.ContinuousPowerSelection ?? Enumerable.Empty<string>();
            IEnumerable<string> maxPowerSelection = input.MaxPowerSelection ?? Enumerable.Empty<string>();

            // The time step and the paraxial flag use every axis, whether it is selected or not.
            var commonDeltaT = PowerDataCalculations.CalculateDeltaT(input.AxisInfo.Select(x => x.PowerData));
            var isParaxialCalculable = PowerCurveCalculations.IsParaxialCalculable(input.AxisInfo.Select(x => x.PowerData).ToList());
            // Only axes chosen for continuous or maximum power set the common cycle time; a null
            // selection counts as empty.
            var commonCycleTime = PowerCurveCalculations.MaxCycleTime(input.AxisInfo
                .Where(x => continuousPowerSelection.Contains(x.PowerData.AxisId) || maxPowerSelection.Contains(x.PowerData.AxisId))
                .Select(x => x.PowerData).ToList());

            // These values stay all zero unless the TotalPowerRating branch replaces them.
            var totalPowerValues = new CalculatedPowerValues(0.0, 0.0, 0.0, 0.0);
            List<PowerGroupAxisInfo> axes = new();

            // Cancellation is checked before and after the per-axis pass, so a cancel throws
            // instead of returning a partial result.
            cancelToken.ThrowIfCancellationRequested();
            var response = CalculateAxisInfo(
                input.AxisInfo,
                input.CalculationMethod,
                commonCycleTime,
                commonDeltaT,
                continuousPowerSelection,
                maxPowerSelection);

            axes.AddRange(response);
            cancelToken.ThrowIfCancellationRequested();

            progressReporter.StepForwardBy(50);

            // The false flag and the empty additional-power list are fixed here, so no extra power
            // is added to the totals.
            if (input.CalculationMethod == PowerCalculationMethod.TotalPowerRating)
            {
                totalPowerValues = TotalPowerCalculations.GetTotalPowerValues(
                    input.AxisInfo.Select(x => x.PowerData).ToList(),
                    continuousPowerSelection.ToList(),
                    maxPowerSelection.ToList(),
                    input.PowerFactors,
                    false,
                    new List<AdditionalPower>());
            }
            else
            {
                // Only axes in both selections feed the paraxial total; for example, continuous
                // {A,B} and max {B,C} give {B}.
                var intersection = continuousPowerSelection.Intersect(maxPowerSelection).ToList();
                List<PowerData> axisInfo = input.AxisInfo.Select(x => x.PowerData).ToList();
                // The total curve is appended after the per-axis entries, so in this branch the
                // list has one more entry than the input has axes.
                axes.Add(ParaxialPowerCalculations.CalculateParaxialTotalPowerCurve(
                    input.ConverterDataForDcLink,
                    intersection,
                    axisInfo,
                    commonCycleTime,
                    isParaxialCalculable,
                    commonDeltaT));
            }

            progressReporter.ReportReady();
            return new GetPowerGroupDataResult(commonCycleTime, isParaxialCalculable, axes, totalPowerValues);
        }

        /// <summary>
        /// Only a null input or null AxisInfo fails the check; null selections, dictionary or power
        /// factors pass it.
        /// </summary>
        private bool CheckInputParameters(GetPowerGroupDataInput input)
        {
            if (input?.AxisInfo == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns one entry per input axis in input order, with curve points only for
        /// ParaxialRating and an empty curve for any other method.
        /// </summary>
        private IEnumerable<PowerGroupAxisInfo> CalculateAxisInfo(
            IEnumerable<PowerGroupAxisInfoInput> axisInfoList,
            PowerCalculationMethod calculationMethod,
            double commonCycleTime,
            double commonDeltaT,
            IEnumerable<string> continuousPowerSelection,
            IEnumerable<string> maxPowerSelection)
        {
            List<PowerGroupAxisInfo> axes = new();

            foreach (PowerGroupAxisInfoInput axisInfo in axisInfoList)
            {
                if (calculationMethod == PowerCalculationMethod.ParaxialRating)
                {
                    // An axis counts as evaluated only when its id is in both selections, the same
                    // rule as the intersection used for the total curve.
                    bool curveIsEvaluated = continuousPowerSelection.Any(x => x == axisInfo.PowerData.AxisId) &&
                                            maxPowerSelection.Any(x => x == axisInfo.PowerData.AxisId);

                    PowerCurves paraxialCurve = new(
                        axisInfo.PowerData.AxisId,
                        ParaxialPowerCalculations.CalculateCurvePointsForParaxial(
                            axisInfo.PowerData.PowerValues,
                            axisInfo.PowerData.CycleTime,
                            curveIsEvaluated,
                            commonCycleTime,
                            commonDeltaT));

                    axes.Add(new PowerGroupAxisInfo(
                        axisInfo.PowerData.AxisId,
                        axisInfo.AxisName,
                        paraxialCurve.PowerCurve,
                        axisInfo.PowerData));
                }
                else
                {
                    // Any method other than ParaxialRating keeps the axis data with an empty
                    // curve.
                    axes.Add(new PowerGroupAxisInfo(
                        axisInfo.PowerData.AxisId,
                        axisInfo.AxisName,
                        new List<Shared.Common.DomainModel.Commons.Curves.DataClasses.CurvePoint2D>(),
                        axisInfo.PowerData));
                }
            }

            return axes;
        }
    }
}
