/*
 * Carries four optional speed and workload limits reported for a motor as an immutable result
 * object that can be compared. Values are fixed by the constructor, and Clone passes them back
 * through it. Equals and GetHashCode span the same four values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.DimensioningResults
{
    public class AlienMotorAvailableValues : EqualityComparerBase<AlienMotorAvailableValues>, ICloneable<AlienMotorAvailableValues>
    {
        /// <summary>
        /// The workload value is the last parameter even though its property is declared first, so
        /// callers and Clone must pass arguments in this order.
        /// </summary>
        public AlienMotorAvailableValues(double? maxWorkSpeedWithoutVpm, double? maxWorkSpeedWith2kV, double? maxWorkSpeedAvailable, double? maxMechMotorWorkload)
        {
            MaxWorkSpeedWithoutVpm = maxWorkSpeedWithoutVpm;
            MaxWorkSpeedWith2kV = maxWorkSpeedWith2kV;
            MaxWorkSpeedAvailable = maxWorkSpeedAvailable;
            MaxMechMotorWorkload = maxMechMotorWorkload;
        }

        public double? MaxMechMotorWorkload { get; }

        public double? MaxWorkSpeedWithoutVpm { get; }

        public double? MaxWorkSpeedWith2kV { get; }

        public double? MaxWorkSpeedAvailable { get; }
        
        public AlienMotorAvailableValues Clone()
        {
            // Arguments follow the constructor order, so MaxMechMotorWorkload goes last.
            return new AlienMotorAvailableValues(MaxWorkSpeedWithoutVpm, MaxWorkSpeedWith2kV, MaxWorkSpeedAvailable, MaxMechMotorWorkload);
        }
        

        /// <summary>
        /// Null or another type gives false; each of the four values is then compared through
        /// Double.IsNullableEqual in turn, and the first mismatch returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorAvailableValues;
            if (typed is null) return false;
            if (!Double.IsNullableEqual(MaxWorkSpeedWithoutVpm, typed.MaxWorkSpeedWithoutVpm)) return false;
            if (!Double.IsNullableEqual(MaxWorkSpeedWith2kV, typed.MaxWorkSpeedWith2kV)) return false;
            if (!Double.IsNullableEqual(MaxWorkSpeedAvailable, typed.MaxWorkSpeedAvailable)) return false;
            if (!Double.IsNullableEqual(MaxMechMotorWorkload, typed.MaxMechMotorWorkload)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.MaxWorkSpeedWithoutVpm, this.MaxWorkSpeedWith2kV, this.MaxWorkSpeedAvailable, this.MaxMechMotorWorkload);
        }
        
    }
}
