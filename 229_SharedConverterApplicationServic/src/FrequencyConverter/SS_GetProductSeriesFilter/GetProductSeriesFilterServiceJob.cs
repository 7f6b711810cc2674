using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter
{
    /// <summary>
    /// Builds the series filter list: every catalogue series that shares at least one id with the
    /// allowed ids, each with its initial show flag set to false.
    /// </summary>
    public class GetProductSeriesFilterServiceJob : ServiceJobExBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

        #region Service job creation method

        public GetProductSeriesFilterServiceJob(IServiceInfrastructure serviceInfrastructure,
                                                IDBAdapterForFreqConv dbAdapterForFreqConv)
            : base(serviceInfrastructure)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
        }

        #endregion

        #region Service Job function (overridden)

        /// <summary>
        ///     This method is the "Excecute"-function of the service job and is overridden because the inherited base
        ///     service expects this function when executing the service. The "Excecute"-function is called within the
        ///     framework of the "JobFunction"-method of the service base. The framework of the JobFunction"-method
        ///     handles running the job in the background, starts the progress reports, calls "ProcessQuery" function
        ///     afterwards, inserts the result into the cache, calls the result ready function and notifies waiters of
        ///     the completion.
        /// </summary>
        public override GetProductSeriesFilterResult Execute(GetProductSeriesFilterInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Starts as an empty list rather than null, so a missing or empty allowed list gives
            // an empty filter.
            var result = new GetProductSeriesFilterResult(new List<Tuple<string, bool>>());

            double percent = 1;
            // Reports 1 percent at the start and 100 at the end; there are no reports in between.
            progress?.Report((int)percent, cancelToken);

            if (CheckInputParameters(input))
            {
                var seriesInformationFor4FreqConv = _dbAdapterForFreqConv.GetDistinctFreqConvSeriesInformation();
                cancelToken.ThrowIfCancellationRequested();
                var seriesIds = new List<Tuple<string, bool>>();

                foreach (var entry in seriesInformationFor4FreqConv)
                {
                    // A series is kept if any one of its ids is allowed. Example: series ids {3,
                    // 7} with allowed {7, 9} intersect on 7, so that series is included.
                    if (entry.SeriesIds.Intersect(input.AllowedSeriesIDs).Any())
                    {
                        // Series should available and with "show" false, because they have to be choosen from the dropdown
                        seriesIds.Add(new Tuple<string, bool>(entry.SeriesName, false));
                    }
                }

                result = new GetProductSeriesFilterResult(seriesIds);
            }

            percent = 100;
            progress?.Report((int)percent, cancelToken);

            return result;
        }

        #endregion

        /// <summary>
        /// Null or empty allowed ids mean no series can match, so the database query is skipped. A
        /// null input itself is not checked and would throw when AllowedSeriesIDs is read.
        /// </summary>
        private static bool CheckInputParameters(GetProductSeriesFilterInput input)
        {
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
    }
}
