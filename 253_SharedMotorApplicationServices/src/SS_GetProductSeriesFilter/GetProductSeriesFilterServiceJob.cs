/*
 * Builds the product-series filter. It reads the distinct motor series from the database adapter
 * and keeps the name of each series whose ids overlap the input's allowed series ids. Each kept
 * name is paired with false. Progress is reported as 1 before any work and 100 at the end. If the
 * allowed ids are null or empty, the database read is skipped and the result holds an empty list
 * rather than null. Cancellation is checked once, right after the database read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter
{
    public class GetProductSeriesFilterServiceJob : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        public GetProductSeriesFilterServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotors) : base(serviceInfrastructure)
        {
            _dbAdapterForMotors = dbAdapterForMotors;
        }

        public override GetProductSeriesFilterResult Execute(GetProductSeriesFilterInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // This default result, holding an empty list, is what the method returns when the
            // input check fails.
            var result = new GetProductSeriesFilterResult(seriesIds4Motor: new List<Tuple<string, bool>>());

            var percentCompleted = (double)1;
            progress?.Report(value: (int)percentCompleted, cancelToken: cancelToken);

            if (CheckInputParameters(input))
            {
                var distinctMotorSeriesInformation = _dbAdapterForMotors.GetDistinctMotorSeriesInformation();
                // A cancellation requested during the database read throws here, before any series
                // is filtered.
                cancelToken.ThrowIfCancellationRequested();

                var motorSeriesNames = new List<Tuple<string, bool>>();
                foreach (var motorSeriesInformation in distinctMotorSeriesInformation)
                {
                    // Keeps a series when any of its ids is also allowed. For example, ids {3, 7}
                    // against allowed ids {7, 9} share 7, so the name is kept; Any stops at the
                    // first shared id.
                    var intersect = motorSeriesInformation.SeriesIds.Intersect(input.AllowedMotorSeriesIDs);

                    if (intersect.Any())
                    {
                        // The flag is always false when an entry is created here.
                        motorSeriesNames.Add(new Tuple<string, bool>(motorSeriesInformation.SeriesName, false));
                    }
                }

                result = new GetProductSeriesFilterResult(seriesIds4Motor: motorSeriesNames);
            }

            percentCompleted = 100;
            progress?.Report(value: (int)percentCompleted, cancelToken: cancelToken);

            return result;
        }

        /// <summary>
        /// Returns false for null or empty allowed ids. With no allowed ids, no series could pass
        /// the intersection test in any case.
        /// </summary>
        private static bool CheckInputParameters(GetProductSeriesFilterInput input)
        {
            if (input.AllowedMotorSeriesIDs == null || input.AllowedMotorSeriesIDs.Count == 0)
            {
                return false;
            }

            return true;
        }
    }
}
