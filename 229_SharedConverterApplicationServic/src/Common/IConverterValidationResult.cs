/*
 * Exposes a single read-only overall validation outcome for a converter.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;

namespace Shared.Converter.ApplicationServices.Common;

public interface IConverterValidationResult
{
    ValidationResult OverallValidationResult { get; }
}
