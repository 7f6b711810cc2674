// Turns a line module's combi axis validation result into the status it persists (missing from the first commit).
using System.Linq;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.PlugIn.Types.LineModule;

/// <summary>
/// One status item per axis slot, with the fallbacks of AxisValidationResult.GetValidationResults:
/// a missing combi check counts as Ok, missing base type data gives no dimensioning status.
/// </summary>
internal static class AxisValidationHelper
{
    public static AxisValidationStatus GetAxisValidationStatus(AxisValidationResult result)
    {
        if (result?.Axes is null)
        {
            return new AxisValidationStatus();
        }

        return new AxisValidationStatus(result.Axes.Select(x => new AxisValidationStatusItem
        {
            SlotType = x.Key.Type,
            AxisId = x.Key.AxisId,
            RatedCurrentLimitValidation = x.Value?.DimensioningStatusRatedCurrentForCombi?.ValidationResult ?? ValidationResult.Ok,
            TypeOfConstructionValidation = x.Value?.DimensioningStatusTypeOfConstruction?.ValidationResult ?? ValidationResult.Ok,
            MotorConverterCombinationValidation = x.Value?.DimensioningStatusMotorConverterCombination?.ValidationResult ?? ValidationResult.Ok,
            MotorModuleDimensioningStatus = x.Value?.BaseTypeData?.DimensioningStatus,
        }).ToList());
    }
}
