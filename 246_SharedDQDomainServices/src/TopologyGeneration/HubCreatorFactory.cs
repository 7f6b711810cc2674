/*
 * Chooses a hub creator for a control unit from the CPU type stored in its additional properties,
 * handing its own injected dependencies through to the creator. Only the Sinumerik828D CPU type
 * yields a creator, the HubCreator from the Sinumerik828D namespace; every other value returns
 * null, and callers such as TopologyGeneratorBase then generate without hubs.
 */
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

namespace Shared.DQ.DomainServices.TopologyGeneration;

public sealed class HubCreatorFactory : IHubCreatorFactory
{
    private readonly IHubPropertyProvider _hubPropertyProvider;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IDBAdapterForControlElectronics _ceDbAdapter;
    private readonly IEnumerable<IDriveCliqEndpointCompleter> _endpointCompleters;

    public HubCreatorFactory(IHubPropertyProvider hubPropertyProvider, IDateTimeProvider dateTimeProvider,
        IDBAdapterForControlElectronics ceDbAdapter, IEnumerable<IDriveCliqEndpointCompleter> endpointCompleters)
    {
        _hubPropertyProvider = hubPropertyProvider;
        _dateTimeProvider = dateTimeProvider;
        _ceDbAdapter = ceDbAdapter;
        _endpointCompleters = endpointCompleters;
    }

    public IHubCreator Create(DriveCliqEndpoint controlUnit)
    {
        // The null-conditional makes cpuType null for a null control unit, which falls to the
        // default case.
        var cpuType = controlUnit?.AdditionalProps.GetOrDefault<CpuType>(EndpointProperties.CpuType);

        switch (cpuType)
        {
            case CpuType.Sinumerik828D:
                return new HubCreator(_hubPropertyProvider, _dateTimeProvider, _ceDbAdapter, _endpointCompleters);
            default:
                return null;
        }
    }
}
