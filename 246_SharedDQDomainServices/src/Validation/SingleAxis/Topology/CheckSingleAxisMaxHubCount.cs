/*
 * Supplies the single-axis hub limit to the shared hub-count rule, allowing up to 8 hubs unless
 * the portfolio data forbids hubs for the converter series.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SingleAxis.Topology;

public sealed class CheckSingleAxisMaxHubCount(IDBAdapterForPortfolioSelection portfolioDbAdapter) : CheckMaxHubCount
{
    private readonly IDBAdapterForPortfolioSelection _portfolioDbAdapter = portfolioDbAdapter;

    protected override int GetMaxHubCount(TopologyValidationPipeInput input)
    {
        if (input is null || input.ConnectableEndpoints is null)
        {
            return 0;
        }

        var converterId = input.ConnectableEndpoints.GetMainControlUnit()?.AdditionalProps
            .GetOrDefault<int?>(EndpointProperties.ConverterSeriesId);

        // With a known series the limit is 8 if the portfolio allows hubs for it, and 0 otherwise;
        // no main control unit or no series id gives 8, and missing input gives 0.
        if (converterId is not null)
        {
            return _portfolioDbAdapter.IsDQHubAllowedForSeriesId(converterId.Value) ? 8 : 0;
        }
        else
        {
            return 8;
        }
    }
}
