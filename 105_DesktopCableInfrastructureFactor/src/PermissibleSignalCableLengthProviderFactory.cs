/*
 * Creates permissible signal-cable length providers. Each one gets the injected cable database
 * adapter along with the caller's motor, converter or encoder selection data.
 */
using CableDomainServicesInterfaceImplementation = Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.Infrastructure.Factories
{
    public class PermissibleSignalCableLengthProviderFactory : IPermissibleSignalCableLengthProviderFactory
    {
        public PermissibleSignalCableLengthProviderFactory(IDBAdapterForCables dbAdapterForCables)
        {
            DbAdapterForCables = dbAdapterForCables;
        }
        private IDBAdapterForCables DbAdapterForCables { get; }

        
        /// <summary>
        /// Every call constructs a new provider, and nothing is cached between calls.
        /// </summary>
        public IPermissibleCableLengthProvider Create(ISelectedMotorInfo motorInfo, ISelectedConverterInfo converterInfo, string baseCableOrderNumber)
        {
            return new CableDomainServicesInterfaceImplementation.PermissibleSignalCableLengthProvider(DbAdapterForCables, motorInfo, converterInfo, baseCableOrderNumber);
        }

        /// <summary>
        /// The DMS variant takes an encoder type in place of the motor info. The converter info and
        /// base cable order number pass through as in Create.
        /// </summary>
        public IPermissibleCableLengthProvider CreateForDms(ISelectedConverterInfo converterInfo, EncoderType encoderType, string baseCableOrderNumber)
        {
            return new CableDomainServicesInterfaceImplementation.PermissibleSignalCableLengthProviderForDms(DbAdapterForCables, converterInfo, encoderType, baseCableOrderNumber);
        }
    }
}
