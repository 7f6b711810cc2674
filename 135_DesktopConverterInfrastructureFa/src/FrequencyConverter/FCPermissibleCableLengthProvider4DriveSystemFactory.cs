/*
 * Builds the domain service that supplies permissible cable lengths for a frequency-converter
 * drive system, handing it the frequency-converter database adapter received at construction.
 */
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Converter.Infrastructure.Factories.FrequencyConverter
{
    public class FCPermissibleCableLengthProvider4DriveSystemFactory : IFCPermissibleCableLengthProvider4DriveSystemFactory
    {
        private IDBAdapterForFreqConv DBAdapterForFreqConv { get; }

        public FCPermissibleCableLengthProvider4DriveSystemFactory(
            IDBAdapterForFreqConv dBAdapterForFreqConv)
        {
            this.DBAdapterForFreqConv = dBAdapterForFreqConv;
        }
        /// <summary>
        /// Each call returns a new provider instance, and every instance shares the single adapter
        /// injected into this factory.
        /// </summary>
        public IFCPermissibleCableLengthProvider4DriveSystem GetFCPermissibleCableLengthProvider4DriveSystem()
        {
            return new Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation.FCPermissibleCableLengthProvider4DriveSystem(
                this.DBAdapterForFreqConv);
        }
    }
}
