/*
 * Collects the DRIVE-CLiQ endpoints that belong to one frequency converter. The converter's own
 * endpoints come from the endpoint adapter, and the hub endpoints from the hub factory are
 * appended after them; both are looked up by the same id.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;

namespace Desktop.Converter.Infrastructure.Factories.FrequencyConverter
{
    public sealed class FreqConvEndpointFactory : IFreqConvEndpointFactory
    {
        private readonly IFreqConvEndpointAdapter _endpointAdapter;
        private readonly IHubEndpointFactory _hubEndpointFactory;

        public FreqConvEndpointFactory(
            IFreqConvEndpointAdapter endpointAdapter,
            IHubEndpointFactory hubEndpointFactory)
        {
            _endpointAdapter = endpointAdapter;
            _hubEndpointFactory = hubEndpointFactory;
        }

        /// <summary>
        /// The result order is fixed, with converter endpoints first and hub endpoints after them.
        /// ToArray materializes both sequences at once, so each source is queried once per call
        /// rather than on every enumeration.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> Create(string accessorId)
        {
            var endpoints = new List<DriveCliqEndpoint>();
            endpoints.AddRange(GetFreqConvEndpoints(accessorId));
            endpoints.AddRange(GetHubEndpoints(accessorId));
            return endpoints.ToArray();
        }

        private IEnumerable<DriveCliqEndpoint> GetFreqConvEndpoints(string freqConvId)
        {
            return _endpointAdapter.GetEndpoints(freqConvId);
        }

        private IEnumerable<DriveCliqEndpoint> GetHubEndpoints(string freqConvId)
        {
            return _hubEndpointFactory.Create(freqConvId);
        }
    }
}
