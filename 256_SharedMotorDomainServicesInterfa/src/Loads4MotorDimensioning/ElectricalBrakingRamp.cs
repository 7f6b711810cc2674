using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Siemens.Sizer.Significance;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// DO representing electrical braking characteristics immediately after the load has been switched off.
    /// <param name="BrakingTorque">Braking torque in Newton metre.</param>
    /// <param name="LoadSpeed">Speed in RPM.</param>
    /// <param name="BrakingDeceleration">Deceleration in RPM/s.</param>
    /// </summary>
    public class ElectricalBrakingRamp : EqualityComparerBase<ElectricalBrakingRamp>, ICloneable<ElectricalBrakingRamp>, IElectricalBrakingRamp, ICloneable<IElectricalBrakingRamp>
    {
        /// <summary>
        /// Gets Braking Torque in Nm.
        /// </summary>
        public double BrakingTorque { get; }

        /// <summary>
        /// Gets Braking Deceleration.
        /// </summary>
        public double BrakingDeceleration { get; }

        /// <summary>
        /// Peak power in W.
        /// </summary>
        public double PeakPower => this.LoadSpeed.Rpm2Angular() * this.BrakingTorque;

        /// <summary>
        /// Gets braking load in Nm.
        /// </summary>
        public double BrakingLoad => this.BrakingTorque;

        /// <summary>
        /// Speed in rpm.
        /// </summary>
        public double LoadSpeed { get; }

        /// <summary>
        /// Gets Braking deceleration.
        /// </summary>
        public double Deceleration => this.BrakingDeceleration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalBrakingRamp"/> class.
        /// </summary>
        /// <param name="brakingTorque">Braking Torque.</param>
        /// <param name="loadSpeed">Load Speed.</param>
        /// <param name="brakingDeceleration">Braking Deceleration.</param>
        [JsonConstructor]
        public ElectricalBrakingRamp(double brakingTorque, double loadSpeed, double brakingDeceleration)
        {
            // Values are stored without validation. Zero or negative torque, speed or deceleration
            // are accepted as they are.
            BrakingTorque = brakingTorque;
            LoadSpeed = loadSpeed;
            BrakingDeceleration = brakingDeceleration;
        }

        /// <summary>
        /// Returns a cloned copy of this object.
        /// </summary>
        /// <returns>Cloned object as ElectricalBrakingRamp.</returns>
        public ElectricalBrakingRamp Clone()
        {
            // Every member is a double, so the clone holds no shared state with this instance.
            return new ElectricalBrakingRamp(this.BrakingTorque, this.LoadSpeed, this.BrakingDeceleration);
        }

        /// <inheritdoc />
        IElectricalBrakingRamp ICloneable<IElectricalBrakingRamp>.Clone()
        {
            // The explicit interface implementation lets callers that hold an
            // IElectricalBrakingRamp clone it without casting. It still returns a new
            // ElectricalBrakingRamp.
            return Clone();
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // The type test also rejects null. There is no reference-equality shortcut, so
            // comparing an instance with itself goes through every field.
            if (obj is not ElectricalBrakingRamp other)
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.BrakingTorque, other.BrakingTorque))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.LoadSpeed, other.LoadSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.BrakingDeceleration, other.BrakingDeceleration))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares.
            return HashCode.Combine(this.BrakingTorque, this.LoadSpeed, this.BrakingDeceleration);
        }

        /// <summary>
        /// Calculates the electric braking ramp.
        /// </summary>
        /// <param name="maxLoadRatio">Maximum load ratio.</param>
        /// <returns>Divided electrical braking ramp data.</returns>
        public IElectricalBrakingRamp GetDividedElectricalBrakingRampData(double maxLoadRatio) 
        {
            // Only the load is scaled; speed and deceleration are kept. For example, 200 Nm with a
            // ratio of 0.25 gives 50 Nm at the same speed and deceleration.
            return new ElectricalBrakingRamp(
                this.BrakingLoad * maxLoadRatio,
                this.LoadSpeed,
                this.Deceleration);
        }
    }
}
