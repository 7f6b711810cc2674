using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using System.Collections.Generic;
using HydraForSizerApi;

namespace Shared.Motor.DomainServices.Hydra;

/// <summary>
/// Defines an interface for a class which is used to calculate with the Hydra.
/// </summary>
public interface IHydraCalculator
{
    /// <summary>
    /// Calculates the filtered result for each gearboxId with the Hydra for a defined number of setpoints.
    /// </summary>
    /// <param name="input4LoadCharacteristics">Wrapper for all the input values that are necessary for the calculation.</param>
    /// <returns>A list of all encapsulated results.</returns>
    IList<HydraResult> CalculateGearBoxes4LoadCharacteristics(HydraInput4LoadCharacteristics input4LoadCharacteristics);

    /// <summary>
    /// Calculates the filtered result for each gearboxId with the Hydra for a defined load cycle.
    /// </summary>
    /// <param name="input4LoadCycleWithSegments">Wrapper for all the input values that are necessary for the calculation.</param>
    /// <returns>A list of HydraResult</returns>
    IList<HydraResult> CalculateGearBoxes4LoadCycleWithSegments(HydraInput4LoadCycleWithSegments input4LoadCycleWithSegments);

    /// <summary>
    /// Calculates the filtered result for each gearboxId with the Hydra for a defined load cycle and radial force.
    /// </summary>
    /// <param name="input4LoadCycleWithSegments">Wrapper for all the input values that are necessary for the calculation.</param>
    /// <returns>A list of HydraResult</returns>
    IList<HydraResult> CalculateGearBoxes4LoadCycleWithSegmentsAndRadialForce(HydraInput4LoadCycleWithSegments input4LoadCycleWithSegments);

    /// <summary>
    /// Checks if the CoolingMethod fits to the MotorVentilation
    /// </summary>
    /// <param name="coolingMethod">The coolingMethod which will be checked.</param>
    /// <param name="motorVentilation">The motorVentilation.</param>
    /// <returns>True if the CoolingMethod fits to the MotorVentilation, false if not.</returns>
    bool CoolingMethodFitsMotorVentilation(CoolingMethod coolingMethod, HydraMotorVentilation motorVentilation);

    /// <summary>
    /// Calculates the corresponding @see HydraMotorVentilation of a @see CoolingMethod.
    /// </summary>
    /// <param name="coolingMethod">The coolingMethod.</param>
    /// <returns>Returns an instance of @see HydraMotorVentilation</returns>
    HydraMotorVentilation GetMotorVentilationFromCoolingMethod(CoolingMethod coolingMethod);
}
