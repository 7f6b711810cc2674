// Missing service (101/102's gearbox compare dialog calls it, 190 registers it): the data of the gearbox series shown for comparison.
using System.Threading;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare
{
    /// <summary>
    /// The service contract that callers depend on; the class below implements it.
    /// </summary>
    public interface ISS_GetGearboxDataForCompare : IServiceBase<GetGearboxDataForCompareInput, GetGearboxDataForCompareResult>
    {
    }

    public sealed class GetGearboxDataForCompareInput : ICloneable<GetGearboxDataForCompareInput>, IEquatable<GetGearboxDataForCompareInput>
    {
        /// <summary>
        /// A null list becomes an empty one, so `Equals`, `GetHashCode` and `Clone` never meet
        /// null.
        /// </summary>
        public GetGearboxDataForCompareInput(IReadOnlyList<int> gearboxSeriesIds)
        {
            GearboxSeriesIds = gearboxSeriesIds ?? [];
        }

        /// <summary>Series ids of the gearboxes to compare, in the order they are shown.</summary>
        public IReadOnlyList<int> GearboxSeriesIds { get; }

        /// <summary>
        /// `ToArray` copies the ids, so the clone does not change when the caller's list does.
        /// </summary>
        public GetGearboxDataForCompareInput Clone() => new(GearboxSeriesIds.ToArray());

        /// <summary>
        /// Order matters: ids `[1, 2]` and `[2, 1]` are different requests.
        /// </summary>
        public bool Equals(GetGearboxDataForCompareInput other) => other != null && GearboxSeriesIds.SequenceEqual(other.GearboxSeriesIds);

        public override bool Equals(object obj) => Equals(obj as GetGearboxDataForCompareInput);

        /// <summary>
        /// Folds the ids into a seed of 17. For ids `[5, 8]` the hash is
        /// `HashCode.Combine(HashCode.Combine(17, 5), 8)`, which follows the same order-sensitive
        /// rule as `Equals`.
        /// </summary>
        public override int GetHashCode() => GearboxSeriesIds.Aggregate(17, HashCode.Combine);
    }

    public sealed class GetGearboxDataForCompareResult : ICloneable<GetGearboxDataForCompareResult>
    {
        /// <summary>
        /// A null list is rejected, while an empty list is a valid result.
        /// </summary>
        public GetGearboxDataForCompareResult(IList<IPortSelGearboxSeries> gearboxes)
        {
            Gearboxes = gearboxes ?? throw new ArgumentNullException(nameof(gearboxes));
        }

        public IList<IPortSelGearboxSeries> Gearboxes { get; }

        public GetGearboxDataForCompareResult Clone() => new(Gearboxes.CloneEnumerable().ToList());
    }

    public sealed class SS_GetGearboxDataForCompare : ServiceBase<GetGearboxDataForCompareInput, GetGearboxDataForCompareResult>, ISS_GetGearboxDataForCompare
    {
        /// <summary>
        /// Passed to the base as its request table size.
        /// </summary>
        private const int MaxRequestTableSize = 20;

        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolioSelection;

        public SS_GetGearboxDataForCompare(IServiceInfrastructure serviceInfrastructure, IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
            _dbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
        }

        /// <summary>The gearbox series with the asked ids, in the order of the ids; unknown ids are skipped.</summary>
        protected override GetGearboxDataForCompareResult JobFunction(GetGearboxDataForCompareInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // All series are loaded on every call. Grouping by `SeriesId` and taking the first of
            // each group keeps `ToDictionary` from throwing when the database holds an id twice.
            var seriesById = _dbAdapterForPortfolioSelection.GetAllGearboxSeries()
                                                            .GroupBy(series => series.SeriesId)
                                                            .ToDictionary(group => group.Key, group => group.First());
            // Walks the asked ids, not the database. For ids `[7, 99, 3]` with 99 unknown, the
            // result is `[series 7, series 3]`. A repeated id returns the same series again, and
            // no ids give an empty list.
            return new GetGearboxDataForCompareResult(input.GearboxSeriesIds.Where(seriesById.ContainsKey)
                                                                             .Select(id => seriesById[id])
                                                                             .ToList());
        }
    }
}
