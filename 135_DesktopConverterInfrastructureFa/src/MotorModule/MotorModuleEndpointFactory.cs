/*
 * Provides DriveCliq endpoints for a motor module under both the motor module interface and the
 * general DriveCliq endpoint factory interface. It forwards the accessor id to the injected
 * endpoint adapter.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public sealed class MotorModuleEndpointFactory: IMotorModuleEndpointFactory, IDriveCliqEndpointFactory
{
    private readonly IMotorModuleEndpointAdapter _endpointAdapter;

    public MotorModuleEndpointFactory(IMotorModuleEndpointAdapter endpointAdapter)
    {
        _endpointAdapter = endpointAdapter;
    }

    /// <summary>
    /// Returns the adapter's sequence as it is, with no filtering or copying.
    /// </summary>
    public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
    {
        return _endpointAdapter.GetEndpoints(accessorId);
    }
}
