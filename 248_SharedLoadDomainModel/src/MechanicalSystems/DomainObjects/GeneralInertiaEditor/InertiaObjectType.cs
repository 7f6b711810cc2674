/*
 * Six body shapes; ObjectType uses the same names at ordinals two higher.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;

public enum InertiaObjectType
{
    SolidCylinder,
    HollowCylinder,
    Cuboid,
    HollowCuboid,
    ThinBar,
    TransversalSolidCylinder
}
