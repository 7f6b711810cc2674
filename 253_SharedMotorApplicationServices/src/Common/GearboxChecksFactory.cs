/*
 * Picks a gearbox check implementation from the gearbox category in the portfolio selection
 * settings. The calculator given to the constructor is passed to every Standard-category check
 * this factory creates.
 */
using Shared.Common.DomainModel.Commons.Enums;

using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Shared.Motor.ApplicationServices.Common
{
    public class GearboxChecksFactory : IGearboxChecksFactory
    {
        private readonly IHydraCalculator _hydraCalculator;

        public GearboxChecksFactory(IHydraCalculator hydraCalculator)
        {
            _hydraCalculator = hydraCalculator;
        }

        public DomainServices.GearBoxCalculations.IGearboxChecks GetGearboxCheck(
            Shared.Motor.DomainModel.GearedSpecificDimSpecs gearedSpecificDimSpecs,
            Shared.Motor.DomainModel.MotorPortfolioSelectionSettings portfolioSelectionSettings,
            ILoadDataProviderForRotaryMotors loadDataProvider)
        {
            // Without portfolio settings there is no gearbox category to switch on, so the caller
            // gets null instead of a check.
            if (portfolioSelectionSettings == null)
            {
                return null;
            }

            switch (portfolioSelectionSettings.GearboxPortfolio.GearboxCategory)
            {
                case GearboxCategory.Standard:
                    // Standard checks take only the radial force from the load provider; a null
                    // provider passes a null force instead of throwing.
                    return new SimogearGearboxChecks(gearedSpecificDimSpecs, portfolioSelectionSettings,
                        loadDataProvider?.GetRadialForce(), _hydraCalculator);
                case GearboxCategory.Planetary:
                    return new PlanetaryGearboxChecks(gearedSpecificDimSpecs, portfolioSelectionSettings, loadDataProvider);
            }

            // Categories other than Standard and Planetary get no check, so callers must handle a
            // null result.
            return null;
        }
    }
}
