/*
 * Mutable result of a mechanical brake emergency calculation: nine double properties with public
 * setters, each zero until assigned, plus a Clone that copies them into a new instance.
 */
using Shared.Common.DomainModel;

namespace Shared.Motor.DomainModel.MechanicalBrake;

public class MechanicalBrakeEmergencyCalculationResult: ICloneable<MechanicalBrakeEmergencyCalculationResult>
{
    /// <summary>
    /// No ranges or units are enforced here, so negative values or NaN are stored as set.
    /// </summary>
    public double SpeedDeratedBrakingTorque { get; set; }
    public double BrakingEnergy { get; set; }
    public double BrakingTorqueAtGearboxOutput { get; set; }
    public double RpmAtBrakeSignal { get; set; }
    public double RpmWhenBrakingStarts { get; set; }
    public double DecelerationOfPayload { get; set; }
    public double StoppingDistanceAtPayload { get; set; }
    public double ReversalDistanceAtPayload { get; set; }
    public double TotalStoppingDuration { get; set; }

    /// <summary>
    /// Copies each of the nine values into a fresh object; all are doubles, so edits to the copy
    /// never reach the original. A new property must also be added here, or clones keep it at zero.
    /// </summary>
    public MechanicalBrakeEmergencyCalculationResult Clone()
    {
        return new MechanicalBrakeEmergencyCalculationResult
        {
            SpeedDeratedBrakingTorque = this.SpeedDeratedBrakingTorque,
            BrakingEnergy = this.BrakingEnergy,
            BrakingTorqueAtGearboxOutput = this.BrakingTorqueAtGearboxOutput,
            RpmAtBrakeSignal = this.RpmAtBrakeSignal,
            RpmWhenBrakingStarts = this.RpmWhenBrakingStarts,
            DecelerationOfPayload = this.DecelerationOfPayload,
            StoppingDistanceAtPayload = this.StoppingDistanceAtPayload,
            ReversalDistanceAtPayload = this.ReversalDistanceAtPayload,
            TotalStoppingDuration = this.TotalStoppingDuration,
        };
    }
}
