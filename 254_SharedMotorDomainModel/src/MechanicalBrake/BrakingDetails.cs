/*
 * Carries the braking figures for one movement. The figures are either passed in one by one or
 * copied out of a MechanicalBrakeCalculationResult, where missing parts of that result become
 * zero, -1 or ModelType.Undefined. Equality compares value by value: Double.IsEqual for the eight
 * SZDouble members, and exact comparison for the movement index and model type. The hash combines
 * the same ten members. Clone rebuilds the object through the full constructor, so a new member
 * has to be added to the constructors, Equals, GetHashCode and Clone together.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    /// <summary>
    /// Every property is settable and GetHashCode reads every member, so an instance stored in a
    /// hashed collection must not be changed afterwards.
    /// </summary>
    [Serializable]
    public class BrakingDetails : ICloneable<BrakingDetails>, IEquatable<BrakingDetails>
    {
        public SZDouble RotorSpeedAtStartOfBrakeDelay { get; set; }
        
        public SZDouble RotorSpeedAtActivation { get; set; }

        public SZDouble PayloadDeceleration { get; set; }

        public SZDouble StoppingDuration { get; set; }
        
        /// <summary>
        /// Holds -1 when built from a null calculation result; otherwise the value comes unchanged
        /// from the caller or from the result.
        /// </summary>
        public int MovementIndex { get; set; }
        
        public SZDouble SpeedDeratedBrakingTorque { get; set; }

        public SZDouble DelayUntilBrakeApplication { get; set; }
        
        public SZDouble StoppingDistance { get; set; }
        
        public SZDouble ReversalDistance { get; set; }

        public ModelType MechanicalSystemModelType { get; set; }

        /// <summary>
        /// Stores each argument as given, with no null or range checks; Clone relies on this
        /// constructor taking every member.
        /// </summary>
        public BrakingDetails(
            SZDouble rotorSpeedAtStartOfBrakeDelay,
            SZDouble rotorSpeedAtActivation,
            SZDouble payloadDeceleration,
            SZDouble stoppingDuration,
            int movementIndex,
            SZDouble speedDeratedBrakingTorque,
            SZDouble delayUntilBrakeApplication, 
            SZDouble stoppingDistance, 
            SZDouble reversalDistance,
            ModelType mechanicalSystemModelType)
        {
	        RotorSpeedAtStartOfBrakeDelay = rotorSpeedAtStartOfBrakeDelay;
	        RotorSpeedAtActivation = rotorSpeedAtActivation;
	        PayloadDeceleration = payloadDeceleration;
	        StoppingDuration = stoppingDuration;
	        MovementIndex = movementIndex;
	        SpeedDeratedBrakingTorque = speedDeratedBrakingTorque;
	        DelayUntilBrakeApplication = delayUntilBrakeApplication;
	        StoppingDistance = stoppingDistance;
	        ReversalDistance = reversalDistance;
	        MechanicalSystemModelType = mechanicalSystemModelType;
        }
        
        /// <summary>
        /// Null-conditional access lets a null result or a null EmergencyCheckResults fall back to
        /// defaults. For example, a result with MovementIndex 3 but no EmergencyCheckResults yields
        /// six zero values (both speeds, the deceleration, the duration and both distances), while
        /// MovementIndex 3, the derated torque, the brake delay and the model type still come from
        /// the result.
        /// </summary>
        public BrakingDetails(MechanicalBrakeCalculationResult calculationResult)
        {
            RotorSpeedAtStartOfBrakeDelay = new SZDouble(calculationResult?.EmergencyCheckResults?.RpmAtBrakeSignal ?? 0);
            RotorSpeedAtActivation = new SZDouble(calculationResult?.EmergencyCheckResults?.RpmWhenBrakingStarts ?? 0);
            PayloadDeceleration = new SZDouble(calculationResult?.EmergencyCheckResults?.DecelerationOfPayload ?? 0);
            StoppingDuration = new SZDouble(calculationResult?.EmergencyCheckResults?.TotalStoppingDuration ?? 0);
            // The fallback is -1 rather than 0, so a missing result does not read as movement
            // index 0.
            MovementIndex = calculationResult?.MovementIndex ?? -1;
            SpeedDeratedBrakingTorque = new SZDouble(calculationResult?.SpeedDeratedBrakingTorque ?? 0);
            DelayUntilBrakeApplication = new SZDouble(calculationResult?.BrakeDelay ?? 0);
            StoppingDistance = new SZDouble(calculationResult?.EmergencyCheckResults?.StoppingDistanceAtPayload ?? 0);
            ReversalDistance = new SZDouble(calculationResult?.EmergencyCheckResults?.ReversalDistanceAtPayload ?? 0);
            MechanicalSystemModelType = calculationResult?.ModelType ?? ModelType.Undefined;
        }
        
        /// <summary>
        /// Returns false for null; otherwise checks the members in declaration order and stops at
        /// the first mismatch.
        /// </summary>
        public bool Equals(BrakingDetails other)
        {
            if (other == null)
                return false;

            return Double.IsEqual(RotorSpeedAtStartOfBrakeDelay, other.RotorSpeedAtStartOfBrakeDelay)
	            && Double.IsEqual(RotorSpeedAtActivation, other.RotorSpeedAtActivation)
	            && Double.IsEqual(PayloadDeceleration, other.PayloadDeceleration)
	            && Double.IsEqual(StoppingDuration, other.StoppingDuration)
	            && MovementIndex == other.MovementIndex
	            && Double.IsEqual(SpeedDeratedBrakingTorque, other.SpeedDeratedBrakingTorque)
	            && Double.IsEqual(DelayUntilBrakeApplication, other.DelayUntilBrakeApplication)
	            && Double.IsEqual(StoppingDistance, other.StoppingDistance)
	            && Double.IsEqual(ReversalDistance, other.ReversalDistance)
	            && MechanicalSystemModelType == other.MechanicalSystemModelType;
        }

        /// <summary>
        /// The as cast turns null, or any object of another type, into null, which the typed Equals
        /// answers with false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as BrakingDetails);
        }

        public override int GetHashCode()
        {
	        var hash = new HashCode();
	        hash.Add(RotorSpeedAtStartOfBrakeDelay);
	        hash.Add(RotorSpeedAtActivation);
	        hash.Add(PayloadDeceleration);
	        hash.Add(StoppingDuration);
	        hash.Add(MovementIndex);
	        hash.Add(SpeedDeratedBrakingTorque);
	        hash.Add(DelayUntilBrakeApplication);
	        hash.Add(StoppingDistance);
	        hash.Add(ReversalDistance);
	        hash.Add((int) MechanicalSystemModelType);
	        return hash.ToHashCode();
        }
        
        public BrakingDetails Clone()
        {
	        return new BrakingDetails(RotorSpeedAtStartOfBrakeDelay,
		        RotorSpeedAtActivation,
		        PayloadDeceleration,
		        StoppingDuration,
		        MovementIndex,
		        SpeedDeratedBrakingTorque,
		        DelayUntilBrakeApplication,
		        StoppingDistance,
		        ReversalDistance,
		        MechanicalSystemModelType);
        }
    }
}
