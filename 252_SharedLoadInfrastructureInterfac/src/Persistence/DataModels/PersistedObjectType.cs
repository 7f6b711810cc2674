/*
 * Adds SpecificMomentOfInertia and MassPoint before the shapes, so each shared shape name's value
 * is two higher than in PersistedInertiaObjectType.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedObjectType
    {
        SpecificMomentOfInertia,
        MassPoint,
        SolidCylinder,
        HollowCylinder,
        Cuboid,
        HollowCuboid,
        ThinBar,
        TransversalSolidCylinder
    }
}
