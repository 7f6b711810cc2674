using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the Converter Interface
    /// </summary>
    public interface IConverter : IBaseConverter, IReadOnlyConverter
    {
        /// <summary>
        /// Gets the DefineSimpleLoadSettings
        /// </summary>
        /// <returns>The simple load settings</returns>
        IConverterSimpleLoadSettings GetDefineSimpleLoadSettings();

        /// <summary>
        /// Sets the required pulse frequency.
        /// </summary>
        /// <param name="pulseFrequency">The required pulse frequency that should be set.</param>
        void SetRequiredPulseFrequency(int? pulseFrequency);

        /// <summary>
        /// Sets the converters dimensioning specifications (SimpleLoadSettings, VoltageProfile, ExtraCurrents24V, LineVoltage, DimSpecType, required pulse frequency).
        /// </summary>
        /// <param name="converterDimensioningSpecifications">The Dimensioning Specifications.</param> 
        void SetDimensioningSpecifications(ConverterDimSpecs converterDimensioningSpecifications);
    }
}
