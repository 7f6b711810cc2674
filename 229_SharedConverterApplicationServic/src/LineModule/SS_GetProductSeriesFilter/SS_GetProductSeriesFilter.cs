// Missing from the first commit: the line-module series filter service; 190 registers it for ISS_GetProductSeriesFilter.
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;

/// <summary>
/// Lists the series of the line modules (no Combi) whose construction the DC link supports.
/// </summary>
public sealed class SS_GetProductSeriesFilter : ServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>, ISS_GetProductSeriesFilter
{
    private const uint CacheSize = 5;

    private readonly IDBAdapterForLineModules _dbForLm;

    public SS_GetProductSeriesFilter(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLineModules dbForLm)
        : base(serviceInfrastructure, TaskPriority.Normal, CacheSize)
    {
        _dbForLm = dbForLm;
    }

    protected override GetProductSeriesFilterResult JobFunction(GetProductSeriesFilterInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        cancelToken.ThrowIfCancellationRequested();
        var series = _dbForLm.GetDistinctLineModuleSeriesInformation(input?.SupportedTypeOfConstructions)
            .Select(x => new Tuple<string, bool>(x.SeriesName, false))
            .OrderBy(x => x.Item1)
            .ToList();
        return new GetProductSeriesFilterResult(series);
    }
}
