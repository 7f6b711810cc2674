/*
 * Wraps LoadCycleCalculator.LoadCalc in a service. The job reports 0% progress and checks for
 * cancellation. It then sets the calculated load cycle with Ok, or Error when the input or its
 * load cycle is null, and reports 100%. The result type clones deeply through LoadCycleData.Clone.
 * SS_CalculateLoadCycle injects the job into ServiceBaseEx at normal priority with a request table
 * size of 5.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainServices.LoadCycle;
using System;
using System.Threading;

namespace Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle
{
    /// <inheritdoc />
    public class CalculateLoadCycleServiceJob : ServiceJobExBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>
    {
        /// <inheritdoc />
        public CalculateLoadCycleServiceJob(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure)
        {
        }

        /// <inheritdoc />
        public override CalculateLoadCycleServiceResult Execute(CalculateLoadCycleServiceInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // progress may be null; the report is skipped without error in that case.
            progress?.Report(0, cancelToken);
            // Both branches below overwrite Unknown, so Execute itself only ever returns Ok or
            // Error.
            var result = new CalculateLoadCycleServiceResult
            {
                ValidationResult = ValidationResult.Unknown,
            };

            // Cancellation is checked after the 0% report and before the calculation; a cancelled
            // call returns no result at all.
            cancelToken.ThrowIfCancellationRequested();

            if (input?.LoadCycle != null)
            {
                // Ok is set only after LoadCalc returns; if LoadCalc throws, the exception
                // propagates and no result is produced.
                result.LoadCycle = LoadCycleCalculator.LoadCalc(input.LoadCycle);
                result.ValidationResult = ValidationResult.Ok;
            }
            else
            {
                // On Error, LoadCycle is left null.
                result.ValidationResult = ValidationResult.Error;
            }

            progress?.Report(100, cancelToken);
            return result;
        }
    }


    /// <inheritdoc />
    public class CalculateLoadCycleServiceResult : ICloneable<CalculateLoadCycleServiceResult>
    {
        /// <inheritdoc />
        public CalculateLoadCycleServiceResult()
        {
            // Clone relies on this default and then overwrites it with the source value.
            ValidationResult = ValidationResult.Unknown;
        }

        /// <inheritdoc />
        public LoadCycleData? LoadCycle { get; set; }

        /// <inheritdoc />
        public ValidationResult ValidationResult { get; set; }

        /// <inheritdoc />
        public CalculateLoadCycleServiceResult Clone()
        {
            var copy = new CalculateLoadCycleServiceResult();
            // A null LoadCycle stays null in the copy instead of being cloned.
            if (this.LoadCycle != null)
            {
                copy.LoadCycle = this.LoadCycle.Clone();
            }

            copy.ValidationResult = this.ValidationResult;

            return copy;
        }
    }

    /// <inheritdoc />
    public class SS_CalculateLoadCycle : ServiceBaseEx<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>
    {
        /// <summary>
        /// Passed to ServiceBaseEx together with TaskPriority.Normal.
        /// </summary>
        const uint MaxRequestTableSize = 5;

        /// <inheritdoc />
        public SS_CalculateLoadCycle(IServiceJobEx<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
