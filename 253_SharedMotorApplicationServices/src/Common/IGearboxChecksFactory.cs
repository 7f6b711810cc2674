using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.ApplicationServices.Common;

/// <summary>
/// Creates an instance implementing the logic for wheter the checks are applicable for generating the geared motor variants and checking the completeness.
/// </summary>
public interface IGearboxChecksFactory
{
    /// <summary>
    /// Builds the gearbox check for one set of geared dimensioning specifications, using the chosen
    /// portfolio and the given load data.
    /// </summary>
    IGearboxChecks GetGearboxCheck(GearedSpecificDimSpecs gearedSpecificDimSpecs,
        MotorPortfolioSelectionSettings portfolioSelectionSettings,
        ILoadDataProviderForRotaryMotors loadDataProvider);
}
