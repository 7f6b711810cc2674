/*
 * Lists the gearbox series that can be combined with at least one of the given motor series.
 * Execute checks the input, reads the distinct gearbox series entries through the motor database
 * adapter and keeps each series whose IDs overlap the allowed motor series IDs. Progress is
 * reported at 1 before that work and at 100 after it.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter
{
    /// <summary>
    /// Represents the service job for determining all possible gear units of the given gearbox series ids.
    /// </summary>
    public class GetGearboxSeriesFilterServiceJob : ServiceJobExBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetGearboxSeriesFilterServiceJob"/> class.
        /// </summary>
        public GetGearboxSeriesFilterServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotors) : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
        }

        /// <inheritdoc />
        public override GetGearboxSeriesFilterResult Execute(GetGearboxSeriesFilterInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Returned as it is, with an empty list, when the input fails the check.
            var result = new GetGearboxSeriesFilterResult(new List<Tuple<string, bool>>());

            double progressValue = 1;
            progress?.Report((int) progressValue, cancelToken);

            if (CheckInputParameters(input))
            {
                var possibleGearboxes = _dbAdapterForMotors.GetDistinctGearboxSeriesInformation();
                // Stops before filtering if cancellation was requested during the database read.
                cancelToken.ThrowIfCancellationRequested();

                var seriesIds4Motor = new List<Tuple<string, bool>>();
                foreach (var possibleGearbox in possibleGearboxes)
                {
                    // Example: a gearbox series with IDs {3, 7} and allowed motor IDs {7, 9} share
                    // 7, so its name is kept; a series with only {3} is skipped.
                    if (possibleGearbox.SeriesIds.Intersect(input.AllowedMotorSeriesIDs).Any())
                    {
                        // The selection flag is always false here.
                        seriesIds4Motor.Add(new Tuple<string, bool>(possibleGearbox.SeriesName, false));
                    }
                }

                result = new GetGearboxSeriesFilterResult(seriesIds4Motor);
            }

            progressValue = 100;
            progress?.Report((int) progressValue, cancelToken);

            return result;
        }

        /// <summary>
        /// Accepts only a non-null, non-empty list of allowed motor series IDs.
        /// </summary>
        private static bool CheckInputParameters(GetGearboxSeriesFilterInput input)
        {
            if (input.AllowedMotorSeriesIDs == null)
            {
                return false;
            }

            if (input.AllowedMotorSeriesIDs.Count == 0)
            {
                return false;
            }
            return true;
        }
    }
}
