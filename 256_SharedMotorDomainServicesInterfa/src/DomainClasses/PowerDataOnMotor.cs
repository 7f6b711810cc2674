/*
 * Holds power values at the motor: a power course, its load points, an optional electrical brake
 * peak and a continuous mechanical power. ApplyEfficiency scales these by an efficiency and
 * returns a new object, leaving the original untouched; Clone copies both lists, and Equals and
 * GetHashCode compare the lists element by element. Setters are private, so after construction
 * only the lists' own contents can change.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses
{
    public class PowerDataOnMotor : EqualityComparerBase<PowerDataOnMotor>, ICloneable<PowerDataOnMotor>
    {
        public IList<double> PowerOnMotor { get; private set; }
        public double ContinuousMechanicalPower { get; private set; }
        public IList<double> PowerOnMotorLoadPoints { get; private set; }
        public double? ElectricalBrakePeakPower { get; private set; }

        /// <summary>
        /// Keeps the given list references, so a caller that later edits its list also edits this
        /// object's data.
        /// </summary>
        public PowerDataOnMotor(IList<double> powerOnMotor, IList<double> powerOnMotorLoadPoints, double? electricalBrakePeakPower, double continuousMechanicalPower)
        {
            PowerOnMotor = powerOnMotor;
            ContinuousMechanicalPower = continuousMechanicalPower;
            PowerOnMotorLoadPoints = powerOnMotorLoadPoints;
            ElectricalBrakePeakPower = electricalBrakePeakPower;
        }

        public PowerDataOnMotor Clone()
        {
            // New List<double> instances give the clone its own list storage; a null list stays
            // null and the scalars carry over as they are.
            return new PowerDataOnMotor(PowerOnMotor != null ? new List<double>(PowerOnMotor) : null, PowerOnMotorLoadPoints != null ? new List<double>(PowerOnMotorLoadPoints) : null, ElectricalBrakePeakPower, ContinuousMechanicalPower);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is PowerDataOnMotor other))
            {
                return false;
            }

            // Lists compare by sequence through SequenceEqualSafe, scalars through object.Equals,
            // so ContinuousMechanicalPower must match exactly.
            return PowerOnMotor.SequenceEqualSafe(other.PowerOnMotor) 
                   && Equals(ContinuousMechanicalPower, other.ContinuousMechanicalPower) 
                   && PowerOnMotorLoadPoints.SequenceEqualSafe(other.PowerOnMotorLoadPoints)
                   && Equals(ElectricalBrakePeakPower, other.ElectricalBrakePeakPower);
        }

        public override int GetHashCode()
        {
            // System.HashCode is seeded per process, so these hashes differ between runs and must
            // not be stored.
            var hashCode = new System.HashCode();
            hashCode.Add(PowerOnMotor.GetEnumerableHashCode());
            hashCode.Add(ContinuousMechanicalPower);
            hashCode.Add(PowerOnMotorLoadPoints.GetEnumerableHashCode());
            hashCode.Add(ElectricalBrakePeakPower);
            return hashCode.ToHashCode();
        }

        public PowerDataOnMotor ApplyEfficiency(double? efficiency)
        {
            // A null efficiency returns this very instance, not a copy.
            if (!efficiency.HasValue) return this;

            var powerOnMotor = ApplyEfficiencyToPowerCourse(this.PowerOnMotor, efficiency!.Value); 
            var powerOnMotorLoadPoints = ApplyEfficiencyToPowerCourse(this.PowerOnMotorLoadPoints, efficiency!.Value);

            var electricalBrakePeakPower = ElectricalBrakePeakPower;
            if (electricalBrakePeakPower != null)
            {
                // Same rule as for the lists: a negative peak is multiplied (-50 with 0.8 gives
                // -40), a zero or positive one divided (80 with 0.8 gives 100).
                if (Double.IsLower(electricalBrakePeakPower!.Value, 0))
                {
                    electricalBrakePeakPower = electricalBrakePeakPower.Value * efficiency;
                }
                else
                {
                    electricalBrakePeakPower = electricalBrakePeakPower!.Value / efficiency;
                }
            }

            // ContinuousMechanicalPower passes on unchanged; only the course, the load points and
            // the brake peak are scaled.
            return new PowerDataOnMotor(powerOnMotor, powerOnMotorLoadPoints, electricalBrakePeakPower, ContinuousMechanicalPower);
        }

        /// <summary>
        /// Negative entries are multiplied and all others divided by the efficiency: with 0.9, a
        /// value of 90 becomes 100 and -100 becomes -90, while zero stays zero. The list must not
        /// be null, as its Count is read first.
        /// </summary>
        private IList<double> ApplyEfficiencyToPowerCourse(IList<double> powers, double efficiency)
        {
            var result = new List<double>(powers.Count);
            foreach (var power in powers)
            {
                if (Double.IsLower(power, 0))
                {
                    result.Add(power * efficiency);
                }
                else
                {
                    result.Add(power / efficiency);
                }
            }

            return result;
        }
    }
}
