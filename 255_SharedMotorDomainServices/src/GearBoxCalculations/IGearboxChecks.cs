using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

/// <summary>
/// Defines checks for gearboxes
/// </summary>
public interface IGearboxChecks
{
    /// <summary>
    /// Checks the gearbox
    /// </summary>
    /// <param name="gearboxProductData">The gearbox product data.</param>
    /// <param name="loadsOnGearboxOutput">The loads on the gearbox output.</param>
    /// <param name="primaryConfigurationConsequences">The primary configuration consequences.</param>
    /// <param name="coolingMethod">The cooling method.</param>
    /// <param name="ratedPower">The rated power.</param>
    /// <param name="shaftHeight">The shaft height.</param>
    /// <param name="filterApplicator">The filter applicator.</param>
    /// <param name="portfolioSelectionChecker">portfolio selection checker</param>
    /// <param name="gearboxDimSpecChecks">dim spec checks</param>
    /// <param name="adapterInfo">adapter Information</param>
    /// <param name="useThermalModel">value determines whether a thermal model should be used for checking overload</param>
    /// <returns>
    /// result of gearbox checks
    /// </returns>
    GearBoxWithResults CheckGearbox(
        GearBoxProductData gearboxProductData,
        AllLoadsAtStage loadsOnGearboxOutput,
        IDictionary<string, object> primaryConfigurationConsequences,
        CoolingMethod? coolingMethod,
        SZDouble? ratedPower,
        SZDouble? shaftHeight,
        IFilterApplication filterApplicator,
        IPortfolioSelectionChecker portfolioSelectionChecker,
        IGearboxDimSpecChecks? gearboxDimSpecChecks,
        AdapterInfoForGearboxCheck adapterInfo,
        bool useThermalModel);
}
