using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using System.Collections.Generic;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.Common
{
    /// <summary>
    /// Defines the ReadOnlyConverter Interface
    /// </summary>
    public interface IReadOnlyConverter : IReadOnlyBaseConverter, IReadOnlyNamedIdentifiable
    {
        /// <summary>
        /// Gets the sub entity define simple load settings.
        /// </summary>
        /// <returns>IReadOnlyConverterSimpleLoadSettings</returns>
        IReadOnlyConverterSimpleLoadSettings GetDefineSimpleLoadSettings();

        /// <summary>
        /// Gets the actual pulse frequency.
        /// </summary>
        /// <returns>Null if no actual pulse frequency is set</returns>
        double? GetActualPulseFrequency();

        /// <summary>
        /// Gets the selected pulse frequency,
        ///     if user has selected a pulsefrequency manually in the DCD, the selection will be taken.
        ///     else the RequiredPulseFrequency is taken.
        /// </summary>
        /// <returns>int or null</returns>
        int? GetSelectedPulseFrequency();

        /// <summary>
        /// Gets the pulse frequency validation result.
        /// </summary>
        /// <returns>Null if not pulse frequency validation is set</returns>
        ValidationResult? GetPulseFrequencyValidationResult();

        /// <summary>
        /// Gets the available pulse frequencies.
        /// </summary>
        /// <returns> Empty list if no pulse frequencies could be found</returns>
        IEnumerable<int?> GetAvailablePulseFrequencies();

        /// <summary>
        /// Returns true, if user has selected a BR not recommended by solver.
        /// </summary>
        /// <returns>false, if BR logic is off or automatic BR is turned off.</returns>
        bool IsCustomBrakingResistorSelected();

        /// <summary>
        /// Gets the configuration consequences.
        /// </summary>
        /// <returns>Empty list if there isn't any config consequences</returns>
        Dictionary<string, object> GetConfigurationConsequences();
    }
}
