/*
 * Hands out DRIVE-CLiQ endpoints for motors under two factory interfaces by forwarding the
 * accessor id to an endpoint adapter.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public sealed class MotorEndpointFactory : IMotorEndpointFactory, IDriveCliqEndpointFactory
    {
        private readonly IMotorEndpointAdapter _endpointAdapter;

        public MotorEndpointFactory(IMotorEndpointAdapter endpointAdapter)
        {
            _endpointAdapter = endpointAdapter;
        }

        /// <summary>
        /// The adapter result is returned as is, with no filtering or caching.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> Create(string accessorId) => _endpointAdapter.GetEndpoints(accessorId);
    }
}
