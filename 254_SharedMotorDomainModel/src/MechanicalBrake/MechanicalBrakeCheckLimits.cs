/*
 * Holds four limit values for a mechanical brake check as read-only SZDouble properties: the
 * gearbox braking torque, rotor speed, gravitational torque and deceleration limits. They are set
 * once, in one of three ways: explicitly, all to zero by the parameterless constructor, or from a
 * MechanicalBrakeCalculationResult. Equality applies Double.IsEqual to all four, and Clone passes
 * the same four values to the full constructor.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    public class MechanicalBrakeCheckLimits : ICloneable<MechanicalBrakeCheckLimits>, IEquatable<MechanicalBrakeCheckLimits>
    {
        public SZDouble BrakingTorqueAtGearboxLimit { get; }
        
        public SZDouble MaximumRotorSpeedLimit { get; }
        
        public SZDouble GravitationalTorqueLimit { get; }
        
        public SZDouble DecelerationLimit { get; }
        
        /// <summary>
        /// Gives the same four zeros as building from a null calculation result.
        /// </summary>
        public MechanicalBrakeCheckLimits()
	        : this(new SZDouble(0), new SZDouble(0), new SZDouble(0), new SZDouble(0))
        {
            
        }
        
        public MechanicalBrakeCheckLimits(
	        SZDouble brakingTorqueAtGearboxLimit, 
	        SZDouble maximumRotorSpeedLimit, 
	        SZDouble gravitationalTorqueLimit,
	        SZDouble decelerationLimit)
        {
            BrakingTorqueAtGearboxLimit = brakingTorqueAtGearboxLimit;
            MaximumRotorSpeedLimit = maximumRotorSpeedLimit;
            GravitationalTorqueLimit = gravitationalTorqueLimit;
            DecelerationLimit = decelerationLimit;
        }
        
        /// <summary>
        /// A null result makes every limit zero. Otherwise each value is taken from a differently
        /// named member; for example, RpmLimit becomes MaximumRotorSpeedLimit and
        /// AntiSlipDecelerationLimit becomes DecelerationLimit.
        /// </summary>
        public MechanicalBrakeCheckLimits(MechanicalBrakeCalculationResult calculationResult)
        {
	        BrakingTorqueAtGearboxLimit = new SZDouble(calculationResult?.BrakingTorqueAtGearboxOutputLimit ?? 0);
	        MaximumRotorSpeedLimit = new SZDouble(calculationResult?.RpmLimit ?? 0);
	        GravitationalTorqueLimit = new SZDouble(calculationResult?.GravitationalTorqueAtRotorLimit ?? 0);
	        DecelerationLimit = new SZDouble(calculationResult?.AntiSlipDecelerationLimit ?? 0);
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as MechanicalBrakeCheckLimits);
        }
        
        /// <summary>
        /// Returns false for null and short-circuits on the first limit that differs.
        /// </summary>
        public bool Equals(MechanicalBrakeCheckLimits other)
        {
            if (other == null)
                return false;

            return Double.IsEqual(BrakingTorqueAtGearboxLimit, other.BrakingTorqueAtGearboxLimit) && 
                   Double.IsEqual(MaximumRotorSpeedLimit, other.MaximumRotorSpeedLimit) && 
                   Double.IsEqual(GravitationalTorqueLimit, other.GravitationalTorqueLimit) && 
                   Double.IsEqual(DecelerationLimit, other.DecelerationLimit);
        }
        
        public MechanicalBrakeCheckLimits Clone()
        {
	        return new MechanicalBrakeCheckLimits(BrakingTorqueAtGearboxLimit, 
		        MaximumRotorSpeedLimit, 
		        GravitationalTorqueLimit, 
		        DecelerationLimit);
        }
        
        /// <summary>
        /// Combines the four limits in the same order that Equals checks them.
        /// </summary>
        public override int GetHashCode()
        {
	        return HashCode.Combine(BrakingTorqueAtGearboxLimit, 
		        MaximumRotorSpeedLimit, 
		        GravitationalTorqueLimit, 
		        DecelerationLimit);
        }
    }
}
