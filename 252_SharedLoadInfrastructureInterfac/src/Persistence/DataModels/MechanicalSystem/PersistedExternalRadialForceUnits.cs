/*
 * Holds the unit identifier for each radial force quantity, including max torque and radial force,
 * which have no value in the data record. All five are required, so an instance cannot be built
 * without every unit.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

public sealed record PersistedExternalRadialForceUnits
{
    public required PersistedUnitId PitchDiameterUnit { get; init; }

    public required PersistedUnitId TransmissionAngleUnit { get; init; }

    public required PersistedUnitId MaxTorqueUnit { get; init; }

    public required PersistedUnitId RadialForceUnit { get; init; }

    public required PersistedUnitId LeverArmUnit { get; init; }
}
