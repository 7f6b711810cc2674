/*
 * Asks the cable provider in the input for recommended DriveCliq cables. The connections named for
 * update are collected as a blacklist. The blacklist goes to the provider together with the
 * endpoints and all connections. The provider's answer is copied into an array for the result.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;

public sealed class SS_GetRecommendedDQCables(IServiceInfrastructure serviceInfrastructure)
    : ServiceBase<GetRecommendedDQCablesInput, GetRecommendedDQCablesResult>(serviceInfrastructure, taskPriority: TaskPriority.High, maxRequestCacheSize: MaxRequestTableSize),
        ISS_GetRecommendedDQCables
{
    private const int MaxRequestTableSize = 15;

    /// <summary>
    ///     Executes the service logic to get recommended DQ (DriveCliq) cables.
    /// </summary>
    /// <param name="input">Input containing data required for recommendation.</param>
    /// <param name="progress">Progress reporting.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>The recommended DQ cables result.</returns>
    protected override GetRecommendedDQCablesResult JobFunction(
        GetRecommendedDQCablesInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // A null input or a missing cable provider returns an empty result. AllConnections and
        // ConnectionsToUpdate are not checked here, and IntersectBy throws ArgumentNullException
        // if either is null.
        if (input == null || input.CableProvider == null)
        {
            return new GetRecommendedDQCablesResult();
        }

        cancelToken.ThrowIfCancellationRequested();

        // IntersectBy keeps the connections whose Id appears in ConnectionsToUpdate, distinct by
        // Id and in AllConnections order. For example, ids [1, 2, 3] against [2, 5] give only
        // connection 2.
        var blackList = input.AllConnections
            .IntersectBy(input.ConnectionsToUpdate, x => x.Id)
            .ToArray();

        // ToArray forces the provider's sequence, which may be lazy, so its work and its
        // cancellation happen inside this job.
        var recommendedCables = input.CableProvider
            .SelectRecommendedCables(blackList, input.Endpoints, input.AllConnections, cancelToken)
            .ToArray();

        return new GetRecommendedDQCablesResult(recommendedCables);
    }
}
