/*
 * Builds a TopologyValidationProvider from the DRIVE-CLiQ and portfolio database adapters, the
 * topology generator factory and the arrangement info the caller passes in. Unlike the other
 * factories here, it needs neither a project nor a device id and never returns null. A null
 * arrangement provider is passed through as is.
 */
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQTopologyValidationProviderFactory : IDQTopologyValidationProviderFactory
{
    private readonly IDBAdapterForDriveCliq _dqDbAdapter;

    private readonly IDBAdapterForPortfolioSelection _portfolioDbAdapter;

    private readonly ITopologyGeneratorFactory _topologyGeneratorFactory;

    public DQTopologyValidationProviderFactory(IDBAdapterForDriveCliq dqDbAdapter, IDBAdapterForPortfolioSelection portfolioDbAdapter, ITopologyGeneratorFactory topologyGeneratorFactory)
    {
        _dqDbAdapter = dqDbAdapter;
        _portfolioDbAdapter = portfolioDbAdapter;
        _topologyGeneratorFactory = topologyGeneratorFactory;
    }

    public ITopologyValidationProvider Create(IDQArrangementInfoProvider? arrangementInfoProvider)
    {
        return new TopologyValidationProvider(_dqDbAdapter, _portfolioDbAdapter, _topologyGeneratorFactory, arrangementInfoProvider);
    }
}
