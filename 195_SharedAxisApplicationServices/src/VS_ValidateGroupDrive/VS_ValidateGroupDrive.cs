/*
 * Checks a group drive setup against the parallel-motor limits of the selected motor series. When
 * group drive is on and a series collection is present, JobFunction loads the limits for those
 * series from the portfolio database adapter. It copies the three limit values into a values
 * object and passes the limits, motor count and mounting to ValidateGroupDriveLimits. That method
 * runs six checks through a pipeline that yields the validation flags. The result carries both the
 * flags and the copied limit values.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Axis.DomainServices.Validation.GroupDrive;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Common.DomainServices.Interfaces.Database;
using System.Linq;
using System.Threading;

namespace Shared.Axis.ApplicationServices.VS_ValidateGroupDrive
{
    public class VS_ValidateGroupDrive : ServiceBase<ValidateGroupDriveInput, ValidateGroupDriveResult>, IVS_ValidateGroupDrive
    {
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;

        /// <summary>
        /// Passed to the base constructor together with the VeryLow task priority.
        /// </summary>
        private const int CacheSize = 10;

        public VS_ValidateGroupDrive(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForPortfolioSelection dbAdapterForPortfolio)
            : base(serviceInfrastructure, TaskPriority.VeryLow, CacheSize)
        {
            this._dbAdapterForPortfolio = dbAdapterForPortfolio;
        }

        protected override ValidateGroupDriveResult JobFunction(ValidateGroupDriveInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            // Returns a default result with no database access when group drive is off or no
            // series collection was given.
            if (!input.IsGroupDriveEnabled || input.SelectedMotorSeries is null)
            {
                return new ValidateGroupDriveResult();
            }

            GroupDriveLimits? groupDriveLimits = null;
            // An empty, non-null series collection skips the lookup. The limits then stay null,
            // but the pipeline still runs on null limits, and the values object keeps its
            // defaults.
            if (input.SelectedMotorSeries.Any())
            {
                // This is the last cancellation point before the database query, which is the only
                // external call here.
                cancelToken.ThrowIfCancellationRequested();
                groupDriveLimits = _dbAdapterForPortfolio.GetGroupDriveLimits(input.SelectedMotorSeries);
            }

            // Created even when no limits were found, so every result from this path carries a
            // values object.
            var limitValidationValues = new GroupDriveLimitsValidationValues();
            if (groupDriveLimits != null)
            {
                limitValidationValues.MaxNumberParallelMotorsUf = groupDriveLimits.MaxParallelMotorsUf;
                limitValidationValues.MaxNumberParallelMotorsVector = groupDriveLimits.MaxParallelMotorsVector;
                limitValidationValues.MaxNumberParallelMotorsServo = groupDriveLimits.MaxParallelMotorsServo;
            }

            return new ValidateGroupDriveResult(ValidateGroupDriveLimits(groupDriveLimits, input.NumberOfMotors, input.PortfolioFcMounting), limitValidationValues);
        }

        private GroupDriveLimitsValidationFlags ValidateGroupDriveLimits(
            GroupDriveLimits? groupDriveLimits,
            int numberOfMotors,
            PortfolioFcMounting mounting)
        {
            GroupDriveLimitsValidationPipeInput pipeInput = new(groupDriveLimits, numberOfMotors, mounting);

            // The pipeline starts from a new, empty flags object. The six checks are handed to it
            // in the order listed, and all of them receive the same pipeInput.
            return new Pipeline<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>()
                .SetInitialForResult(new GroupDriveLimitsValidationFlags())
                .Pipes(
                    new ValidateAgainstPortfolioSettings(),
                    new ValidateMaxParallelMotorsIsWarningOnly(),
                    new ValidateMaxParallelMotorsUf(),
                    new ValidateMaxParallelMotorsVector(),
                    new ValidateMaxParallelMotorsServoHigher(),
                    new ValidateMaxParallelMotorsServoEquals()
                    )
                .GetResultFor(pipeInput);
        }
    }
}
