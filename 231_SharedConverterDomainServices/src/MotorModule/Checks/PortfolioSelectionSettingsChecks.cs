/*
 * Checks a motor module against the user's portfolio selection. Only the series is actually
 * tested; technology and product certificates are reported as Irrelevant.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule.ProductData;

namespace Shared.Converter.DomainServices.MotorModule.Checks;

public static class PortfolioSelectionSettingsChecks
{
    public static DimensioningStatusPortfolioSettings CheckAgainstAllPortfolioSettings(
        MotorModuleProductData productData,
        BasePortfolioSelectionSettings portfolioSelectionSettings
    )
    {
        if (portfolioSelectionSettings == null)
        {
            // Without settings, a default-constructed status is returned and no series check runs.
            return new DimensioningStatusPortfolioSettings();
        }

        var seriesValidationResult = CheckSeries(productData, portfolioSelectionSettings.Series);
        return new DimensioningStatusPortfolioSettings(
            okTechnology: ValidationResult.Irrelevant,
            okSelectedSolutions: seriesValidationResult,
            okProductCertificates: ValidationResult.Irrelevant
        );
    }

    private static ValidationResult CheckSeries(MotorModuleProductData productData, IReadOnlyList<int> series)
    {
        // Missing product data, a null series list or an empty one all give Error, so an empty
        // selection admits no product.
        if (productData?.GeneralData == null || series == null || series.Count == 0)
        {
            return ValidationResult.Error;
        }

        // The result is Ok only when the product's SeriesId is among the selected ids. Example:
        // series [1, 3] accepts 3 and rejects 2.
        return !series.Contains(productData.GeneralData.SeriesId) ? ValidationResult.Error : ValidationResult.Ok;
    }
}
