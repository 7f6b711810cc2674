using Shared.Motor.DomainModel.GearedMotor.Hydra;

namespace Shared.Motor.DomainServices.Hydra;

/// <summary>
/// Defines a factory for GearboxDescriptors used for the calculation with the Hydra.
/// </summary>
public interface IGearboxDescriptorFactory
{
    /// <summary>
    /// Creates a GearboxDescriptor used for the calculation with the Hydra.
    /// </summary>
    /// <param name="gearBoxData">The data of the gearbox.</param>
    /// <returns>The GearBoxDescriptor</returns>
    HydraForSizerApi.GearboxDescriptor Create(HydraGearBoxData? gearBoxData);
}
