using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.MotorCalculations;

/// <summary>
/// Interface for portfolio selection checker
/// </summary>
public interface IPortfolioSelectionChecker
{
    /// <summary>
    /// Checks the motor against all portfolio settings.
    /// </summary>
    /// <param name="motorProductData">The motor product data.</param>
    /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
    /// <param name="safetyChecks">The motor encoder 4 safety checks inner implementation.</param>
    /// <returns>MotorDimensioningStatusPortfolioSettings</returns>
    MotorDimensioningStatusPortfolioSettings CheckMotorAgainstAllPortfolioSettings(
        MotorProductData motorProductData,
        MotorPortfolioSelectionSettings portfolioSelectionSettings,
        IMotorEncoderSafetyChecks safetyChecks);

    /// <summary>
    /// Checks the geared motor against all portfolio settings.
    /// </summary>
    /// <param name="motorProductData">The motor product data.</param>
    /// <param name="gearBoxProductData">The gearbox product data.</param>
    /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
    /// <param name="safetyChecks">The motor 4 safety checks inner implementation.</param>
    /// <returns>MotorDimensioningStatusPortfolioSettings</returns>
    MotorDimensioningStatusPortfolioSettings CheckGearedMotorAgainstAllPortfolioSettings(
        MotorProductData motorProductData,
        GearBoxProductData? gearBoxProductData,
        MotorPortfolioSelectionSettings portfolioSelectionSettings,
        IMotorEncoderSafetyChecks safetyChecks);

    /// <summary>
    /// Checks the gearbox against all portfolio settings.
    /// </summary>
    /// <param name="gearBoxProductData">The gearbox product data.</param>
    /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
    /// <returns>gearbox dimensioning status portfolio settings</returns>
    GearBoxDimensioningStatusPortfolioSettings CheckGearboxAgainstAllPortfolioSettings(
        GearBoxProductData? gearBoxProductData,
        MotorPortfolioSelectionSettings portfolioSelectionSettings);
}
