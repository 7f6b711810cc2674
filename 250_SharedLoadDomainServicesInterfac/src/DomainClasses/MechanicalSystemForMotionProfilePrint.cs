/*
 * Pairs a mechanical system definition with a transmission in one object; object initializers must
 * set both, and neither can change afterwards.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.DomainServices.Interfaces.DomainClasses;

public class MechanicalSystemForMotionProfilePrint
{
    public required MechanicalSystemDefinition MechanicalSystemDefinition { get; init; }
    public required Transmission Transmission { get; init; }
}
