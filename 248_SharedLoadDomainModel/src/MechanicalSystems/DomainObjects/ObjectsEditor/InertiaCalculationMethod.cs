/*
 * Two methods whose names match the SelectorValueConstants strings ByMass and ByDensity.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

public enum InertiaCalculationMethod
{
    ByMass,
    ByDensity
}
