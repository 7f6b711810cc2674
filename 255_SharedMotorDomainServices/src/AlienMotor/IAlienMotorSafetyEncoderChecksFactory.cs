/*
 * Builds the encoder safety checks for an alien motor from the portfolio safety settings, with
 * optional feature info and motor data.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.AlienMotor;

public interface IAlienMotorSafetyEncoderChecksFactory
{
    IMotorEncoderSafetyChecks Create(SelectedSafetyPortfolioSettings portfolioSafetySettings,
                                     ActiveFeatureInfo? activeFeatureInfo,
                                     AlienMotorProductData? motorData);
}
