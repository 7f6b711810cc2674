/*
 * Builds a predefined-connections provider for one device by looking up its DriveCliq adapter in
 * the read-only project. Only single-axis topologies get a provider, which pairs the shared
 * database adapter with frequency-converter info built from the same device id.
 */
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class PredefinedConnectionsProviderFactory : IPredefinedConnectionsProviderFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForDriveCliq _dqDbAdapter;
    private readonly IFreqConvDqInfoFactory _freqConvDqInfoFactory;

    public PredefinedConnectionsProviderFactory(IReadOnlyProject project, IDBAdapterForDriveCliq dqDbAdapter,
        IFreqConvDqInfoFactory freqConvDqInfoFactory)
    {
        _project = project;
        _dqDbAdapter = dqDbAdapter;
        _freqConvDqInfoFactory = freqConvDqInfoFactory;
    }
    
    /// <summary>
    /// Returns null both when the project has no adapter for the device and for any topology other
    /// than SingleAxis, so callers must check for null.
    /// </summary>
    public IPredefinedConnectionsProvider Create(string deviceId)
    {
        var axis = _project.GetDriveCliqAdapter(deviceId);
        if (axis is null) return null;

        if (axis.TopologyType is TopologyType.SingleAxis)
        {
            var freqConvDqInfo = _freqConvDqInfoFactory.Create(deviceId);
            return new PredefinedConnectionsProvider(_dqDbAdapter, freqConvDqInfo);
        }
        
        return null;
    }
}
