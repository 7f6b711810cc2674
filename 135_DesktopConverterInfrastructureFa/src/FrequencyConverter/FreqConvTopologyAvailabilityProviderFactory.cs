/*
 * Supplies a DQ topology-availability provider only for devices whose axis carries a frequency
 * converter. If the axis or its converter is missing, the result is null; otherwise a new provider
 * is created without arguments.
 */
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.FrequencyConverter
{
    public sealed class FreqConvTopologyAvailabilityProviderFactory : IFreqConvTopologyAvailabilityProviderFactory
    {
        private readonly IReadOnlyProject _project;

        public FreqConvTopologyAvailabilityProviderFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public ITopologyAvailabilityProviderForDQ? Create(string deviceId)
        {
            //check if it is frequency converter
            var fc = this._project.GetAxisByDevice(deviceId)?.GetFrequencyConverter();
            if (fc is null) { return null; }

            return new TopologyAvailabilityProviderForDQ();
        }
    }
}
