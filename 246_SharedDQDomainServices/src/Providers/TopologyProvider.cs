/*
 * Puts together a DRIVE-CLiQ topology from four collaborating providers. ProvideTopology asks the
 * endpoint provider for endpoints and hands them to the connection provider. It can then run the
 * validation provider over both, and packs everything into DQTopologyData. Availability data comes
 * from a separate path through the availability provider. Clone and equality both work over the
 * same four providers.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.Providers
{
    public sealed class TopologyProvider : ITopologyProvider, IEquatable<TopologyProvider>
    {
        private readonly IEndpointProvider _endpointProvider;
        private readonly IConnectionProvider _connectionProvider;
        private readonly ITopologyValidationProvider _validationProvider;
        private readonly ITopologyAvailabilityProviderForDQ _availabilityProvider;

        public TopologyProvider(
            IEndpointProvider endpointProvider,
            IConnectionProvider connectionProvider,
            ITopologyValidationProvider validationProvider,
            ITopologyAvailabilityProviderForDQ availabilityProvider)
        {
            _endpointProvider = endpointProvider;
            _connectionProvider = connectionProvider;
            _validationProvider = validationProvider;
            _availabilityProvider = availabilityProvider;
        }

        #region Implementation of ICloneable<out ITopologyProvider>

        /// <summary>
        /// Each provider is copied through CloneSafe, so the clone does not share these provider
        /// instances with the original.
        /// </summary>
        public ITopologyProvider Clone()
        {
            return new TopologyProvider(
                _endpointProvider.CloneSafe(),
                _connectionProvider.CloneSafe(),
                _validationProvider.CloneSafe(),
                _availabilityProvider.CloneSafe());
        }

        #endregion

        #region Implementation of ITopologyProviderForGraph

        /// <summary>
        /// The cancellation token is not used here. A null availability provider yields null
        /// instead of throwing.
        /// </summary>
        public DqTopologyAvailabilityData? ProvideAvailabilityData(System.Threading.CancellationToken cancelToken)
        {
            var result = _availabilityProvider?.ProvideAvailability();
            return result;
        }

        #endregion

        #region Implementation of ITopologyProvider

        public DQTopologyData ProvideTopology(

            bool runValidation,

            System.Threading.CancellationToken cancelToken)
        {
            // Endpoints must come first, because the connection provider builds its connections
            // from them.
            var endpoints = _endpointProvider.ProvideEndpoints(cancelToken);

            var connections = _connectionProvider.ProvideConnections(endpoints, cancelToken);

            TopologyValidatorResult? validationResult = null;
            if (runValidation)
            {
                validationResult = Validate(endpoints, connections, cancelToken);
            }

            // Without validation, the raw connections are wrapped by ConvertToValidated, and the
            // flags and values are fresh default objects. With validation, all three come from the
            // validator result, and each falls back to these defaults only if the validator left
            // it null.
            var result = new DQTopologyData()
            {
                Endpoints = endpoints,
                Connections = validationResult?.Connections ?? connections.ConvertToValidated(),
                ValidationFlags = validationResult?.ValidationFlags ?? new ValidationFlags(),
                ValidationValues = validationResult?.ValidationValues ?? new ValidationValues()                
            };
            return result;
        }

        /// <summary>
        /// Wraps the endpoints and connections into a validator input, so the validation provider
        /// receives one object along with the token.
        /// </summary>
        private TopologyValidatorResult Validate(
            IEnumerable<DriveCliqEndpoint> endpoints,
            IEnumerable<DriveCliqConnection> connections,
            System.Threading.CancellationToken cancelToken)
        {
            var input = new TopologyValidatorInput()
            {
                Endpoints = endpoints,
                Connections = connections
            };

            var result = _validationProvider.Validate(input, cancelToken);
            return result;
        }

        #endregion

        #region Equals and HashCode

        public override bool Equals(object? obj)
        {
            return Equals(obj as TopologyProvider);
        }

        public bool Equals(TopologyProvider? other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (other is null) return false;

            // Two topology providers are equal only if all four providers are equal by their own
            // Equals.
            return Equals(_endpointProvider, other._endpointProvider)
                && Equals(_connectionProvider, other._connectionProvider)
                && Equals(_validationProvider, other._validationProvider)
                && Equals(_availabilityProvider, other._availabilityProvider);
        }

        /// <summary>
        /// Hashes the same four providers that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
                                                    _endpointProvider,
                                                    _connectionProvider,
                                                    _validationProvider,
                                                    _availabilityProvider);

        #endregion
    }
}
