/*
 * Checks a linear motor against portfolio selection settings. Only explosion protection, series
 * and product certificates are evaluated, and the other three slots are fixed as Irrelevant. The
 * series and certificate checks hand off to the shared PortfolioSettingsChecks after the
 * linear-specific null handling.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.Checks;
public class LinearPortfolioSettingsChecks : IPortfolioSelectionCheckerLinear

{
    public MotorDimensioningStatusPortfolioSettings CheckMotorAgainstAllPortfolioSettings(LinearMotorProductData? motorProductData, MotorPortfolioSelectionSettings? portfolioSelectionSettings)
    {

        // Without settings, the parameterless status is returned before product data is looked at.
        if (portfolioSelectionSettings == null)
        {
            return new MotorDimensioningStatusPortfolioSettings();
        }

        // Missing basic data yields the single-argument status built with Error.
        if (motorProductData?.BasicData == null)
        {
            return new MotorDimensioningStatusPortfolioSettings(ValidationResult.Error);
        }

        var exProtectionAllowed = CheckExProtection(portfolioSelectionSettings);
        var seriesAllowed = CheckSeriesId(motorProductData, portfolioSelectionSettings.MotorSeries);
        var productCertificatesAllowed = CheckProductCertificates(motorProductData.BasicData.ProductCertificates, portfolioSelectionSettings.ProductCertificates);

        // Argument order: explosion protection, Irrelevant, series, certificates, then two more
        // Irrelevant slots.
        return new MotorDimensioningStatusPortfolioSettings(exProtectionAllowed, ValidationResult.Irrelevant, seriesAllowed, productCertificatesAllowed, ValidationResult.Irrelevant, ValidationResult.Irrelevant);
    }

    internal static ValidationResult CheckSeriesId(LinearMotorProductData? motorProductData, IReadOnlyList<int>? portfolioSeries)
    {
        // Repeats the null guard because this internal method can be called directly, not only
        // through the check above.
        if (motorProductData?.BasicData == null)
        {
            return ValidationResult.Error;
        }

        return PortfolioSettingsChecks.CheckSeriesId(motorProductData.BasicData.SeriesId, portfolioSeries);
    }

    internal static ValidationResult CheckExProtection(MotorPortfolioSelectionSettings portfolioSelectionSettings)
    {
        // Only the settings are read, not the motor. Any dust or gas explosion protection request
        // fails, and only None for both passes.
        if (portfolioSelectionSettings.ExplosionProtectionDust != ExplosionProtectionDustPortfolio.None
            || portfolioSelectionSettings.ExplosionProtectionGas != ExplosionProtectionGasPortfolio.None)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult CheckProductCertificates(ProductCertificates motorProductCertificates, ProductCertificates portfolioProductCertificates)
    {
        return PortfolioSettingsChecks.CheckProductCertificates(motorProductCertificates, portfolioProductCertificates);
    }
}
