using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter
{
    /// <summary>
    /// Service job for <see cref="SS_GetProductSeriesFilter"/> service
    /// </summary>
    public class GetProductSeriesFilterServiceJob : ServiceJobExBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        #region Fields
        // ==============================================================================================================================================

        private readonly IDBAdapterForMotorModules _dbAdapterForMotorModule;
        #endregion Fields

        #region Public methods

        /// <summary>
        /// Creates a new instance of <see cref="GetProductSeriesFilterServiceJob" />
        /// </summary>
        /// <param name="serviceInfrastructure">The <see cref="IServiceInfrastructure" /> needed for the service infrastucture.</param>
        /// <param name="dbAdapterForMotorModule"> Interface to access the database for motor module series information</param>
        public GetProductSeriesFilterServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotorModules dbAdapterForMotorModule) : base(serviceInfrastructure)
        {
            _dbAdapterForMotorModule = dbAdapterForMotorModule;
        }

        /// <summary>
        /// Executes the job by doing the work.
        /// </summary>
        /// <param name="input">The <see cref="GetProductSeriesFilterInput" /> with the input data.</param>
        /// <param name="progress">The <see cref="CancelableProgress{TProgressType}" /> to which the job should report the progress.</param>
        /// <param name="cancelToken">The <see cref="CancellationToken" /> that can be used to cancel a long-lasting task.</param>
        /// <returns>The result of the job.</returns>
        public override GetProductSeriesFilterResult Execute(GetProductSeriesFilterInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Starts from an empty list so invalid input yields an empty result rather than null.
            GetProductSeriesFilterResult serviceResult = new GetProductSeriesFilterResult(new List<Tuple<string, bool>>());

            double progressValue = 1.0;
            progress?.Report((int)progressValue, cancelToken);

            // A null or empty set of allowed IDs returns no series at all, not every series.
            if (CheckInputParameters(input))
            {
                List<SeriesInformation> motorModuleSeriesInformation = _dbAdapterForMotorModule.GetDistinctMotorModuleSeriesInformation();
                cancelToken.ThrowIfCancellationRequested();
                var resultList = new List<Tuple<string, bool>>();
                foreach (var item in motorModuleSeriesInformation)
                {
                    // A series is kept when any one of its IDs is allowed; duplicate IDs on either
                    // side make no difference to the check.
                    if (item.SeriesIds.Intersect(input.AllowedSeriesIDs).Any())
                    {
                        // The preferred flag is always set to false here.
                        resultList.Add(new Tuple<string, bool>(item.SeriesName, false));
                    }
                }
                // Sorting by series name gives a fixed order, so equal inputs give equal results
                // under the ordered comparison in Equals.
                serviceResult = new GetProductSeriesFilterResult(resultList.OrderBy(x => x.Item1).ToList());
            }

            progressValue = 100.0;
            progress?.Report((int)progressValue, cancelToken);

            return serviceResult;
        }
        private static bool CheckInputParameters(GetProductSeriesFilterInput input)
        {
            // A null input object is not handled here and would throw.
            if (input.AllowedSeriesIDs == null)
            {
                return false;
            }

            if (input.AllowedSeriesIDs.Count == 0)
            {
                return false;
            }
            return true;
        }
        #endregion Public methods
    }
}
