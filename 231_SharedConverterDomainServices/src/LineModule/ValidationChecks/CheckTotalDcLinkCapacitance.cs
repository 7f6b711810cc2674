/*
 * Compares the total capacitance on the DC link with the line module's MaxDriveLineUp limit,
 * giving Irrelevant when no limit is available.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.ProductData;

namespace Shared.Converter.DomainServices.LineModule.ValidationChecks;

public static class CheckTotalDcLinkCapacitance
{
    public static ValidationResult Check(LineModuleAdjustedData lineModuleProductData,
        double totalCapacitanceOnDcLink)
    {
        // A null module or an absent MaxDriveLineUp becomes NaN and ends as Irrelevant.
        var maxDriveList = lineModuleProductData?.MaxDriveLineUp ?? double.NaN;
        if(double.IsNaN(maxDriveList))
        {
            return ValidationResult.Irrelevant;
        }

        // Only a strictly larger total is an error. A total equal to the limit, such as 20000
        // against 20000, is Ok.
        return totalCapacitanceOnDcLink > maxDriveList
            ? ValidationResult.Error
            : ValidationResult.Ok;
    }
}
