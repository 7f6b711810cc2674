/*
 * Eight object kinds; the six shapes after MassPoint repeat InertiaObjectType's names, each at an
 * ordinal two higher.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

public enum ObjectType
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
