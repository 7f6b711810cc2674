/*
 * Assembles the topology validation chain for single-axis main control units from five rules,
 * using single-axis variants for TM54F combinations and hub count, where the hub limit depends on
 * the portfolio database adapter.
 */
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation.Commons.Topology;
using Shared.DQ.DomainServices.Validation.SingleAxis.Topology;

namespace Shared.DQ.DomainServices.Validation.SingleAxis;

public sealed class SingleAxisTopologyValidatorPipe : TopologyValidatorPipeBase
{
    public SingleAxisTopologyValidatorPipe(IDBAdapterForPortfolioSelection portfolioDbAdapter)
    {
        Pipes(
            new CheckUnusedEndpoints(),
            new CheckCycleInTopology(),
            new CheckSingleAxisTM54FCombinations(),
            new CheckIslandInTopology(),
            new CheckSingleAxisMaxHubCount(portfolioDbAdapter)
        );
    }
}
