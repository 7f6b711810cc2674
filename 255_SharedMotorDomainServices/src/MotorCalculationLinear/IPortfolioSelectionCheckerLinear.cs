using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductDataLinear;

namespace Shared.Motor.DomainServices.MotorCalculationLinear;

/// <summary>
/// Interface for portfolio selection checker
/// </summary>
public interface IPortfolioSelectionCheckerLinear
{
    /// <summary>
    /// Checks the motor against all portfolio settings.
    /// </summary>
    /// <param name="motorProductData">The motor product data.</param>
    /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
    /// <returns>MotorDimensioningStatusPortfolioSettings</returns>
    MotorDimensioningStatusPortfolioSettings CheckMotorAgainstAllPortfolioSettings(
        LinearMotorProductData motorProductData,
        MotorPortfolioSelectionSettings portfolioSelectionSettings);
}
