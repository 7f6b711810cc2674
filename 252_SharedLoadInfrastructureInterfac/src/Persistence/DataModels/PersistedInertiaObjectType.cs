/*
 * Inertia body shapes; SolidCylinder is 0, unlike in PersistedObjectType, where it is 2.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedInertiaObjectType
    {
        SolidCylinder,
        HollowCylinder,
        Cuboid,
        HollowCuboid,
        ThinBar,
        TransversalSolidCylinder
    }
}
