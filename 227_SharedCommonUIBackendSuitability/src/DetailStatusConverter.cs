/*
 * Translates a validation outcome into the matching detail status for display. Any outcome without
 * its own arm falls back to Unknown.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.UI.Backend.Suitability;

public static class DetailStatusConverter
{
    public static DetailStatus ToDetailStatus(this ValidationResult validationResult)
    {
        return validationResult switch
        {
            ValidationResult.Ok => DetailStatus.Ok,
            ValidationResult.Warning => DetailStatus.Warning,
            ValidationResult.Error => DetailStatus.Error,
            ValidationResult.Irrelevant => DetailStatus.Irrelevant,
            _ => DetailStatus.Unknown
        };
    }
}
