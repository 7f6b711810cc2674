// Missing service (101's SupplyController calls it, 190 registers it): the country preselections of the portfolio database.
using System.Threading;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Shared.Axis.ApplicationServices.SS_GetCountrySelection
{
    /// <summary>The request takes no values: every call asks for all country preselections.</summary>
    public sealed class GetCountrySelectionInput : ICloneable<GetCountrySelectionInput>, IEquatable<GetCountrySelectionInput>
    {
        /// <summary>
        /// There is nothing to copy, so a fresh instance is an equivalent clone.
        /// </summary>
        public GetCountrySelectionInput Clone() => new();

        /// <summary>
        /// Every non-null input equals every other, and all of them hash to 0. Two requests can
        /// therefore never be told apart.
        /// </summary>
        public bool Equals(GetCountrySelectionInput other) => other != null;

        public override bool Equals(object obj) => Equals(obj as GetCountrySelectionInput);

        public override int GetHashCode() => 0;
    }

    public sealed class GetCountrySelectionResult : ICloneable<GetCountrySelectionResult>
    {
        public GetCountrySelectionResult(IReadOnlyList<IPortSelCountryPreselections> countrySelections)
        {
            // A null list is rejected, while an empty list is a valid result.
            CountrySelections = countrySelections ?? throw new ArgumentNullException(nameof(countrySelections));
        }

        public IReadOnlyList<IPortSelCountryPreselections> CountrySelections { get; }

        /// <summary>
        /// Each preselection is cloned into a new list, so the clone shares no elements with this
        /// result.
        /// </summary>
        public GetCountrySelectionResult Clone() => new(CountrySelections.CloneEnumerable().ToList());
    }

    public sealed class SS_GetCountrySelection : ServiceBaseEx<GetCountrySelectionInput, GetCountrySelectionResult>
    {
        /// <summary>
        /// Passed to the base as its request cache size. Since all inputs compare equal, every
        /// request is the same one.
        /// </summary>
        private const int MaxRequestCacheSize = 1;

        /// <summary>
        /// The work is done by the job passed in, typically the job class below.
        /// </summary>
        public SS_GetCountrySelection(IServiceJobEx<GetCountrySelectionInput, GetCountrySelectionResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestCacheSize)
        {
        }
    }

    public sealed class GetCountrySelectioServiceJob : ServiceJobExBase<GetCountrySelectionInput, GetCountrySelectionResult>
    {
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolioSelection;

        public GetCountrySelectioServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection)
            : base(serviceInfrastructure)
        {
            _dbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
        }

        public override GetCountrySelectionResult Execute(GetCountrySelectionInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null input is rejected before the database is queried.
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            // A null answer from the adapter becomes an empty list, so the result constructor
            // never throws here. `ToList` copies the sequence into the result.
            return new GetCountrySelectionResult(_dbAdapterForPortfolioSelection.GetCountrySelections()?.ToList() ?? []);
        }
    }
}
