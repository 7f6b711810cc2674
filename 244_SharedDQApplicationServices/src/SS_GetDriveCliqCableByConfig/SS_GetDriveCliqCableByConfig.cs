/*
 * Answers a DriveCliq cable query by handing the nested CableQueryInput to a QueryDQCablesByConfig
 * built over the injected adapter. If the input or its query is missing, the result is NotPresent
 * with an empty cable array. Otherwise the result pairs the query's own ArticleType with the
 * cables that were found. Cancellation is checked once, before the query runs.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Queries;
using System;
using System.Threading;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;

public sealed class SS_GetDriveCliqCableByConfig : ServiceBase<GetDriveCliqCableByConfigInput, GetDriveCliqCableByConfigResult>, ISS_GetDriveCliqCableByConfig
{
    /// <summary>
    /// Passed to the base as the third argument, in the position where the other two services pass
    /// 5u.
    /// </summary>
    private const int MaxRequestTableSize = 15;
    private readonly IDBAdapterForDriveCliq _dbAdapter;

    public SS_GetDriveCliqCableByConfig(
        IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForDriveCliq dbAdapter) : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
    {
        _dbAdapter = dbAdapter;
    }

    protected override GetDriveCliqCableByConfigResult JobFunction(
        GetDriveCliqCableByConfigInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        if (input is null || input.CableQueryInput is null)
        {
            // NotPresent together with an empty array marks a request that had no query to run.
            return new GetDriveCliqCableByConfigResult(ArticleAtConnectionType.NotPresent, Array.Empty<DriveCliqConfiguratorCableResult>());
        }

        cancelToken.ThrowIfCancellationRequested();

        // A new query object is built for each job, so no query state carries over between calls.
        var driveCliqCableQueries = new QueryDQCablesByConfig(_dbAdapter);
        var cables = driveCliqCableQueries.GetDQCables(input.CableQueryInput);
        // The article type is copied from the query input and not derived from the cables, so it
        // is reported even when no cable matched.
        return new GetDriveCliqCableByConfigResult(input.CableQueryInput.ArticleType, cables);
    }
}
