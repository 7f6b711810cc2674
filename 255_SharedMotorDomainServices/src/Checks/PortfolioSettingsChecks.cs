using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;

using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.Checks
{
    /// <summary>
    /// Represents settings checks filtering and compliance settings
    /// </summary>
    public class PortfolioSettingsChecks : IPortfolioSelectionChecker
    {
        /// <summary>
        /// Checks the motor against all portfolio settings.
        /// NOte: in this call to function CheckGearedMotorAgainstAllPortfolioSettings() the gearBoxProductData is set to null!!!
        /// </summary>
        /// <param name="motorProductData">The motor product data.</param>
        /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
        /// <param name="safetyChecks">The safety checks.</param>
        /// <returns></returns>
        public MotorDimensioningStatusPortfolioSettings CheckMotorAgainstAllPortfolioSettings(
            MotorProductData motorProductData,
            MotorPortfolioSelectionSettings portfolioSelectionSettings,
            IMotorEncoderSafetyChecks safetyChecks)
            // NOte: in this call to function CheckGearedMotorAgainstAllPortfolioSettings() the gearBoxProductData is set to null!!!
            => CheckGearedMotorAgainstAllPortfolioSettings(motorProductData, null, portfolioSelectionSettings, safetyChecks);

        /// <summary>
        /// Checks the geared motor against all portfolio settings.
        /// </summary>
        /// <param name="motorProductData">The motor product data.</param>
        /// <param name="gearBoxProductData">The gear box product data.</param>
        /// <param name="portfolioSelectionSettings">The portfolio selection settings.</param>
        /// <param name="safetyChecks">The safety checks.</param>
        /// <returns></returns>
        public MotorDimensioningStatusPortfolioSettings CheckGearedMotorAgainstAllPortfolioSettings(
            MotorProductData motorProductData,
            GearBoxProductData gearBoxProductData,
            MotorPortfolioSelectionSettings portfolioSelectionSettings,
            IMotorEncoderSafetyChecks safetyChecks)
        {
            // Without portfolio settings nothing can be judged, so a default status is returned
            // instead of throwing. The gearbox-only check below throws in the same case.
            if (portfolioSelectionSettings == null)
                return new MotorDimensioningStatusPortfolioSettings();

            // Motor and gearbox ex-protection results are combined into one sum state at the end,
            // so a missing gearbox (NotApplicable) leaves the motor result to decide.
            ValidationResult motorExProtection = CheckMotorExProtection(
                motorProductData, portfolioSelectionSettings.ExplosionProtectionGas,
                portfolioSelectionSettings.ExplosionProtectionDust);
            ValidationResult gearBoxExProtection = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                // Both the gas and the dust requirement must be offered by the gearbox. One
                // missing flag fails the whole check.
                gearBoxExProtection = CheckGearboxExProtection(
                    gearBoxProductData.GeneralData, portfolioSelectionSettings.ExplosionProtectionGas,
                    portfolioSelectionSettings.ExplosionProtectionDust);
            }

            // Series results for motor and gearbox are also merged into a single sum state in the
            // returned status.
            ValidationResult motorSeriesId = CheckSeriesId(motorProductData, portfolioSelectionSettings.MotorSeries);
            ValidationResult gearboxSeriesId = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                gearboxSeriesId = CheckSeriesId(gearBoxProductData, portfolioSelectionSettings.GearboxSeries);
            }
            ValidationResult gearboxCategory = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                // GearboxPortfolio is dereferenced without a null check, so settings with a
                // gearbox must always carry a gearbox portfolio.
                gearboxCategory = CheckGearboxCategory(gearBoxProductData, portfolioSelectionSettings.GearboxPortfolio.GearboxCategory);
            }
            // Certificates are checked on the motor only. Gearbox certificates take no part in
            // this status.
            ValidationResult productCertificates = CheckProductCertificates(motorProductData.BasicData.ProductCertificates, portfolioSelectionSettings.ProductCertificates);
            ValidationResult serviceFactor = ValidationResult.Irrelevant;
                
            if (gearBoxProductData != null)
            {
                // The actual service factor comes from gearbox ratio, continuous output torque and
                // worm efficiency data, set against the motor's rated speed and torque.
                var actualServiceFactor = GearedMotorChecks.CalculateServiceFactor(
                    gearBoxProductData.GeneralData.TypeId, gearBoxProductData.MechanicalData.Ratio,
                    gearBoxProductData.MechanicalData.OutputTorqueContinuous, gearBoxProductData.WormEtaData,
                    motorProductData.OperationalData.RatedSpeed, motorProductData.OperationalData.RatedTorque);
                // The service factor is judged against the chosen category, coupling and both
                // ex-protection requirements, not against a fixed limit.
                serviceFactor = GearedMotorChecks.StatusCheckServiceFactorSimogearAtex1And21(
                    portfolioSelectionSettings.GearboxPortfolio.GearboxCategory,
                    portfolioSelectionSettings.GearboxPortfolio.Coupling,
                    portfolioSelectionSettings.ExplosionProtectionGas, portfolioSelectionSettings.ExplosionProtectionDust, actualServiceFactor);
            }

            // With no safety checker supplied the encoder result is NotApplicable. The nullable
            // cast is needed so that ?? can apply to the enum result.
            ValidationResult motorEncoder = (ValidationResult?)safetyChecks?.CheckMotorEncoder4Safety() ?? ValidationResult.Irrelevant;

            return new MotorDimensioningStatusPortfolioSettings(SumStateCalculator.GetSumState(motorExProtection, gearBoxExProtection),
                gearboxCategory, SumStateCalculator.GetSumState(motorSeriesId, gearboxSeriesId), productCertificates, serviceFactor,
                motorEncoder);
        }

        public GearBoxDimensioningStatusPortfolioSettings CheckGearboxAgainstAllPortfolioSettings(
            GearBoxProductData gearBoxProductData,
            MotorPortfolioSelectionSettings portfolioSelectionSettings)
        {
            // Unlike the motor path, this method throws on missing settings, so callers must
            // always pass them.
            if (portfolioSelectionSettings == null)
                throw new System.ArgumentNullException(nameof(portfolioSelectionSettings));

            // A null gearbox yields NotApplicable for all three results rather than Failed. The
            // individual checks would return Failed for the same null.
            ValidationResult gearboxCategory = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                gearboxCategory = CheckGearboxCategory(gearBoxProductData, portfolioSelectionSettings.GearboxPortfolio.GearboxCategory);
            }
            ValidationResult gearboxSeriesId = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                gearboxSeriesId = CheckSeriesId(gearBoxProductData, portfolioSelectionSettings.GearboxSeries);
            }
            ValidationResult gearBoxExProtection = ValidationResult.Irrelevant;
            if (gearBoxProductData != null)
            {
                gearBoxExProtection = CheckGearboxExProtection(
                    gearBoxProductData.GeneralData, portfolioSelectionSettings.ExplosionProtectionGas,
                    portfolioSelectionSettings.ExplosionProtectionDust);
            }

            return new GearBoxDimensioningStatusPortfolioSettings(gearboxCategory, gearboxSeriesId, gearBoxExProtection);
        }

        internal ValidationResult CheckGearboxExProtection(GearBoxGeneralData gearBoxGeneralData,
            ExplosionProtectionGasPortfolio exProtectionGas, ExplosionProtectionDustPortfolio exProtectionDust)
        {
            // Missing general data cannot prove ex-protection, so it counts as a failure.
            if (gearBoxGeneralData == null)
            {
                return ValidationResult.Error;
            }

            // required is set, offered flag is set
            if (!((gearBoxGeneralData.ExProtectionGas.HasFlag(exProtectionGas.ToSizerEnum())) &&
                  (gearBoxGeneralData.ExProtectionDust.HasFlag(exProtectionDust.ToSizerEnum()))))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Method to calculate the compliance with the Exproof properties required in the sizer and the ones checked in the CT
        /// </summary>
        /// <returns>returns Passed if they are compliant</returns>
        internal static ValidationResult CheckMotorExProtection(MotorProductData motorProductData,
            ExplosionProtectionGasPortfolio portfolioExplosionProtectionGas, ExplosionProtectionDustPortfolio portfolioExplosionProtectionDust)
        {
            // Null product data or null basic data fails the check rather than passing it.
            if (motorProductData?.BasicData == null)
            {
                return ValidationResult.Error;
            }

            // Both values are flag sets. HasFlag passes when every bit of the required value is
            // offered. A required value with no bits set always passes.
            var productExProtectionGas = motorProductData.BasicData.ExplosionProtectionGas;
            var productExProtectionDust = motorProductData.BasicData.ExplosionProtectionDust;

            // required is set, offered flag is set
            if (!(productExProtectionGas.HasFlag(portfolioExplosionProtectionGas.ToSizerEnum()) &&
                  productExProtectionDust.HasFlag(portfolioExplosionProtectionDust.ToSizerEnum())))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }


        /// <summary>
        /// Checks general data, gear type, gear type is checked agains standard or planetary gears.
        /// </summary>
        /// <param name="gearBoxProductData"></param>
        /// <param name="gearboxCategory"></param>
        /// <returns></returns>
        public ValidationResult CheckGearboxCategory(GearBoxProductData gearBoxProductData, GearboxCategory gearboxCategory)
        {
            // Without general data the gear type is unknown, so the category cannot match.
            if (gearBoxProductData?.GeneralData == null)
            {
                return ValidationResult.Error;
            }

            GearboxType[] matchingGearTypes;
            switch (gearboxCategory)
            {
                case GearboxCategory.Standard:
                    matchingGearTypes = StandardGearboxTypes;
                    break;
                case GearboxCategory.Planetary:
                    matchingGearTypes = PlanetaryGearboxTypes;
                    break;
                // Any category not listed above matches no gear type, so every gearbox fails.
                default:
                    matchingGearTypes = [];
                    break;
            }

            // Only membership of the type list matters. The duplicate SF entry in the standard
            // list has no effect.
            if (!matchingGearTypes.Any(gt => gt == gearBoxProductData.GeneralData.TypeId))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Gear types accepted under the Standard category. A type missing from this list fails the
        /// category check even if the settings allow it.
        /// </summary>
        private static readonly GearboxType[] StandardGearboxTypes = [
            // the gear type codes of the helical (C), parallel shaft (F), bevel helical (K) and helical worm (S)
            // units, as the gearbox data types them
            GearboxType.Helical, GearboxType.ParallelShaft, GearboxType.BevelHelical, GearboxType.HelicalWorm,
            ];
        /// <summary>
        /// LargePlanetary and Planetary share this list.
        /// </summary>
        private static readonly GearboxType[] PlanetaryGearboxTypes = [GearboxType.Planetary, GearboxType.RightAnglePlanetary];


        /// <summary>
        /// Method to calculate the compliance with the motor seriesId provided in checkSeriesId and the seriesId required by the user CT
        /// </summary>
        /// <returns>returns Passed if they are compliant</returns>
        /// <remarks>This function does not check the interface data in the geared motor !</remarks>
        public static ValidationResult CheckSeriesId(GearBoxProductData gearBoxProductData, IReadOnlyList<int> possibleSolutions)
        {
            // The enum series id is cast to int to compare it with the allowed list.
            if (gearBoxProductData?.GeneralData == null)
            {
                return ValidationResult.Error;
            }

            return CheckSeriesId((int)gearBoxProductData.GeneralData.SeriesId, possibleSolutions);
        }

        /// <summary>
        /// Method to calculate the compliance with the motor seriesId provided in checkSeriesId and the seriesId required by the user CT
        /// </summary>
        /// <returns>returns Passed if they are compliant</returns>
        /// <remarks>This function does not check the interface data in the geared motor !</remarks>
        public static ValidationResult CheckSeriesId(MotorProductData motorProductData, IReadOnlyList<int> possibleSolutions)
        {
            // Missing basic data fails the check, as does missing series data.
            if (motorProductData?.BasicData == null)
            {
                return ValidationResult.Error;
            }

            return CheckSeriesId(motorProductData.BasicData.SeriesId, possibleSolutions);
        }

        /// <summary>
        /// Method to calculate the compliance with the motor seriesId provided in checkSeriesId and the seriesId required by the user CT
        /// </summary>
        /// <returns>returns Passed if they are compliant</returns>
        /// <remarks>This function does not check the interface data in the geared motor !</remarks>
        public static ValidationResult CheckSeriesId(int seriesId, IReadOnlyList<int> possibleSolutions)
        {
            // Null or empty allowed series fail every product, so an empty selection excludes
            // everything rather than allowing everything.
            if (possibleSolutions == null || !possibleSolutions.Any())
            {
                return ValidationResult.Error;
            }

            if (!possibleSolutions.Contains(seriesId))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Method to calculate the compliance with the necessary product certificates
        /// </summary>
        /// <returns>returns Passed if they are compliant</returns>
        /// <remarks>This function does not check the interface data in the geared motor !</remarks>
        public static ValidationResult CheckProductCertificates(ProductCertificates motorProductCertificates,
            ProductCertificates portfolioProductCertificates)
        {
            // A motor with no certificates at all always passes, even when certificates are
            // required.
            if (motorProductCertificates != ProductCertificates.None)
            {
                uint motorProductCertificatesInts = (uint)motorProductCertificates;
                uint productCertificatesInts = (uint)portfolioProductCertificates;
                // All required bits must be present on the motor. For example, required 0b0110
                // against motor 0b0010 gives 0b0010, not 0b0110, so the check fails.
                if ((productCertificatesInts & motorProductCertificatesInts) != productCertificatesInts)
                {
                    //missing required certificates
                    return ValidationResult.Error;
                }
            }

            return ValidationResult.Ok;
        }
    }
}
