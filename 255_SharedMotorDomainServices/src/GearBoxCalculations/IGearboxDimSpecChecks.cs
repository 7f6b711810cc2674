using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.GearBoxCalculations;

/// <summary>
/// Defines checks for gearboxes options / dimension spec
/// </summary>
public interface IGearboxDimSpecChecks
{
    /// <summary>
    /// Checks the gearbox against dim specs.
    /// </summary>
    /// <param name="gearBoxProductData">The gearbox product data.</param>
    /// <param name="gearedSpecificDimSpecs">The geared motor specific dim specs.</param>
    /// <returns>
    /// result
    /// </returns>
    GearboxDimensioningStatusDimSpecs CheckGearboxAgainstDimSpecs(
        GearBoxProductData gearBoxProductData,
        GearedSpecificDimSpecs gearedSpecificDimSpecs);
}
