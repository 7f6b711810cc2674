/*
 * Chooses which encoder safety checks apply to an alien motor. Motors flagged as Siemens whose
 * connection signal type is Temperature get database-backed MotorEncoderSafetyChecks, and every
 * other motor gets AlienEncoderSafetyChecks built from its connection data. The injected database
 * adapter is the only state the factory holds, and only the Siemens path uses it.
 */
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.AlienMotor
{
    public class AlienMotorSafetyEncoderChecksFactory : IAlienMotorSafetyEncoderChecksFactory
    {
        public AlienMotorSafetyEncoderChecksFactory(IDBAdapterForMotors dbAdapterForMotor)
        {
            DbAdapterForMotor = dbAdapterForMotor;
        }

        private IDBAdapterForMotors DbAdapterForMotor { get; }

        public IMotorEncoderSafetyChecks Create(
            SelectedSafetyPortfolioSettings portfolioSafetySettings,
            ActiveFeatureInfo activeFeatureInfo,
            AlienMotorProductData motorData)
        {
            // GetValueOrDefault treats a null IsSiemens as false, so a motor with no origin given
            // takes the alien path.
            if (motorData.OrderData.IsSiemens.GetValueOrDefault() && motorData.ConnectionData.SignalType == SignalType.Temperature)
            {
                return CreateForSiemensMotor(portfolioSafetySettings, activeFeatureInfo, motorData);
            }

            return CreateForUnknownMotor(portfolioSafetySettings, activeFeatureInfo, motorData);
        }

        private IMotorEncoderSafetyChecks CreateForUnknownMotor(
            SelectedSafetyPortfolioSettings portfolioSafetySettings, 
            ActiveFeatureInfo activeFeatureInfo, 
            AlienMotorProductData motorData)
        {
            // The alien checks receive the sensing setting, the feature flag and the connection
            // data, but no database adapter or safety integrity level.
            return new AlienEncoderSafetyChecks(
                portfolioSafetySettings.SafetyActualValueSensing,
                activeFeatureInfo.IsSignalConnFeatureActive(),
                motorData.ConnectionData);
        }

        private IMotorEncoderSafetyChecks CreateForSiemensMotor(
            SelectedSafetyPortfolioSettings portfolioSafetySettings,
            ActiveFeatureInfo activeFeatureInfo,
            AlienMotorProductData motorData)
        {
            // This stays null when the signal connection feature is inactive, so the checks then
            // get no article number.
            string articleNumberForFeatureCheck = null;

            if (activeFeatureInfo.IsSignalConnFeatureActive())
            {
                if (motorData.ConnectionData.SignalType == SignalType.Temperature)
                {
                    // The order number is passed on with its hyphens removed.
                    articleNumberForFeatureCheck = ArticleWithQuantity.RemoveHyphens(motorData.OrderData.OrderNumber);
                }
            }

            return new MotorEncoderSafetyChecks(
                DbAdapterForMotor,
                articleNumberForFeatureCheck,
                portfolioSafetySettings.SafetyActualValueSensing,
                portfolioSafetySettings.SafetyIntegrityLevel);
        }
    }
}
