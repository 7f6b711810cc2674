/*
 * Holds the inputs and result of an extended radial-force check as NullablePinnableDouble values,
 * each of which may be null. The class has no logic, so nothing here ties ResultingRadialForce to
 * the other fields.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ExdendedChecks;

public class ExtendedRadialForceData
{
    public NullablePinnableDouble? MaxTorque { get; set; }
    public NullablePinnableDouble? PitchDiameter { get; set; }
    public NullablePinnableDouble? AdditionalFactor { get; set; }
    public NullablePinnableDouble? ShaftLength { get; set; }
    public NullablePinnableDouble? LeverArm { get; set; }
    public NullablePinnableDouble? TransmissionAngle { get; set; }
    public NullablePinnableDouble? ResultingRadialForce { get; set; }
}
