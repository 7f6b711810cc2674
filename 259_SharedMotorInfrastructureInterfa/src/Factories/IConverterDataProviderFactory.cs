/*
 * Declares a factory for converter data providers, either looked up by axis alone or built from
 * explicit ramp-up converter input.
 */
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface IConverterDataProviderFactory
    {
        IConverterDataProvider GetConverterDataProvider(string axisId);
        /// <summary>
        /// Takes the converter input data directly, besides the axis id.
        /// </summary>
        IConverterDataProvider CreateForRampUpCurrentConverter(string axisId, RampUpConverterInputData converterInputData);
    }
}
