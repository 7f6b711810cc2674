/*
 * Holds the values of one load point as plain properties and exposes them a second time under the
 * workload names of ILoadPoint4MaxValues, each of which reads the torque, speed or index property
 * it wraps. Instances come from the full constructor (also used by Json.NET and Clone), from the
 * empty constructor, or from the ISerializable constructor that reads what GetObjectData wrote.
 * Equality compares all twelve stored values, with the doubles going through the Significance
 * library's comparison, and the hash combines the same twelve. After construction only
 * UpdateWorkloadAndOperationMode changes OperationMode, while the other stored values have public
 * setters.
 */
using System;
using Newtonsoft.Json;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons.Load
{
    /// <summary>
    /// Class for loadPoint. This class contains only attribute values.
    /// </summary>
    [Serializable]
    public sealed class LoadPoint4MaxValues : EqualityComparerBase<LoadPoint4MaxValues>, ISerializable, ILoadPoint4MaxValues, ICloneable<ILoadPoint4MaxValues>
    {
        /// <summary>
        /// Torque is the storage behind WorkLoad, so writing either one changes both.
        /// </summary>
        public double Torque { get; set; }
        public double Speed { get; set; }

        /// <summary>
        /// Filled from the constructor's torqueGravity argument and read back as
        /// WorkLoadDueToGravityRegenerative.
        /// </summary>
        public double TorqueGravityRegenerative { get; set; }

        /// <summary>
        /// Filled from the torqueFriction argument and read back as
        /// WorkLoadDueToFrictionRegenerative.
        /// </summary>
        public double TorqueFrictionRegenerative { get; set; }
        public double TorqueGravityWithoutEfficiency { get; set; }

        public double TorqueFrictionWithoutEfficiency { get; set; }
        public double TotalEfficiency { get; set; }
        public double Inertia { get; set; }
        public bool TorqueOff { get; set; }
        public int MovementIndex { get; set; }

        /// <summary>
        /// An alias of Torque: the getter returns Torque and the private setter writes it, so there
        /// is no separate stored workload.
        /// </summary>
        public double WorkLoad
        {
            get => Torque;
            private set => Torque = value;
        }

        /// <summary>
        /// This and the WorkLoadDueTo properties below are read-only aliases with no storage of
        /// their own; they always show the current torque and speed values.
        /// </summary>
        public double WorkSpeed => Speed;
        public double Acceleration { get; set; }

        public double WorkLoadDueToGravityRegenerative => TorqueGravityRegenerative;

        public double WorkLoadDueToFrictionRegenerative => TorqueFrictionRegenerative;

        public double WorkLoadDueToGravityWithoutEfficiency => TorqueGravityWithoutEfficiency;
        public double WorkLoadDueToFrictionWithoutEfficiency => TorqueFrictionWithoutEfficiency;

        public bool IsWorkLoadOff => TorqueOff;

        /// <summary>
        /// A read-only view of MovementIndex, which is changed through its own setter or the
        /// constructors.
        /// </summary>
        public int IndexOfMovement
        {
            get => MovementIndex;
        }

        /// <summary>
        /// Gets the operating mode for the current workload.
        /// </summary>
        public OperationMode OperationMode { get; private set; }

        /// <summary>
        /// Updates the workload and operating mode for the current contribution.
        /// </summary>
        /// <remarks>
        /// This changes the <see cref="OperationMode"/> of a load contribution after the load profile check.
        /// That means if the worst case point is switched during a change of the surrounding conditions.
        /// </remarks>
        /// <param name="workload">The new workload.</param>
        /// <param name="operationMode">The new operation mode.</param>
        public void UpdateWorkloadAndOperationMode(double workload, OperationMode operationMode)
        {
            // Writing Torque moves WorkLoad with it: after UpdateWorkloadAndOperationMode(12.5,
            // mode), Torque and WorkLoad both return 12.5, and the gravity, friction and other
            // values stay unchanged.
            Torque = workload;
            OperationMode = operationMode;
        }

        /// <summary>
        /// Json.NET calls this constructor when deserializing and matches its parameters to JSON
        /// values by name; Clone also uses it. Acceleration comes third, and the gravity and
        /// friction arguments fill the Regenerative properties.
        /// </summary>
        [JsonConstructor]
        public LoadPoint4MaxValues(double torque, double speed, double acceleration,
            double torqueGravity, double torqueFriction, double torqueGravityWithoutEfficiency,
            double torqueFrictionWithoutEfficiency, double totalEfficiency,
            double inertia, bool torqueOff, int movementIndex, OperationMode operationMode)
        {
            this.Torque = torque;
            this.Speed = speed;
            this.Acceleration = acceleration;
            this.TorqueGravityRegenerative = torqueGravity;
            this.TorqueFrictionRegenerative = torqueFriction;
            this.TorqueGravityWithoutEfficiency = torqueGravityWithoutEfficiency;
            this.TorqueFrictionWithoutEfficiency = torqueFrictionWithoutEfficiency;
            this.TotalEfficiency = totalEfficiency;
            this.Inertia = inertia;
            this.TorqueOff = torqueOff;
            this.MovementIndex = movementIndex;
            this.OperationMode = operationMode;
        }

        /// <summary>
        /// ISerializable formatters call this constructor. It walks the stored entries instead of
        /// asking for each name, so a missing entry leaves its property at the default (0, false or
        /// the enum's zero value) rather than throwing, and entries with unknown names are skipped.
        /// </summary>
        private LoadPoint4MaxValues(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;

                // The case labels must match the names GetObjectData writes; renaming a property
                // changes its nameof text, and stored data under the old name would then be
                // skipped.
                switch (item.Name)
                {
                    case nameof(Torque):
                        Torque = (double)info.GetValue(nameof(Torque), typeof(double));
                        break;
                    case nameof(Speed):
                        Speed = (double)info.GetValue(nameof(Speed), typeof(double));
                        break;
                    case nameof(TorqueGravityRegenerative):
                        TorqueGravityRegenerative = (double)info.GetValue(nameof(TorqueGravityRegenerative), typeof(double));
                        break;
                    case nameof(TorqueFrictionRegenerative):
                        TorqueFrictionRegenerative = (double)info.GetValue(nameof(TorqueFrictionRegenerative), typeof(double));
                        break;
                    case nameof(TorqueGravityWithoutEfficiency):
                        TorqueGravityWithoutEfficiency = (double)info.GetValue(nameof(TorqueGravityWithoutEfficiency), typeof(double));
                        break;
                    case nameof(TorqueFrictionWithoutEfficiency):
                        TorqueFrictionWithoutEfficiency = (double)info.GetValue(nameof(TorqueFrictionWithoutEfficiency), typeof(double));
                        break;
                    case nameof(TotalEfficiency):
                        TotalEfficiency = (double)info.GetValue(nameof(TotalEfficiency), typeof(double));
                        break;
                    case nameof(Inertia):
                        Inertia = (double)info.GetValue(nameof(Inertia), typeof(double));
                        break;
                    case nameof(TorqueOff):
                        TorqueOff = (bool)info.GetValue(nameof(TorqueOff), typeof(bool));
                        break;
                    case nameof(MovementIndex):
                        MovementIndex = (int)info.GetValue(nameof(MovementIndex), typeof(int));
                        break;
                    case nameof(Acceleration):
                        Acceleration = (double)info.GetValue(nameof(Acceleration), typeof(double));
                        break;
                    case nameof(OperationMode):
                        OperationMode = (OperationMode)info.GetValue(nameof(OperationMode), typeof(OperationMode));
                        break;

                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadPoint4MaxValues"/> class without attributes.
        /// </summary>
        public LoadPoint4MaxValues()
        {
        }

        /// <summary>
        /// Returns true at once for the same reference, and false for null or any other type,
        /// because the type pattern below fails for both.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is LoadPoint4MaxValues other))
            {
                return false;
            }

            // Doubles are compared with the Significance library's IsEqual instead of ==, and the
            // method returns false at the first value that differs.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Torque, other.Torque))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Speed, other.Speed))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Acceleration, other.Acceleration))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueGravityRegenerative, other.TorqueGravityRegenerative))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueFrictionRegenerative, other.TorqueFrictionRegenerative))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueGravityWithoutEfficiency, other.TorqueGravityWithoutEfficiency))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(TorqueFrictionWithoutEfficiency, other.TorqueFrictionWithoutEfficiency))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalEfficiency, other.TotalEfficiency))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Inertia, other.Inertia))
            {
                return false;
            }

            // The bool, int and enum values must match exactly.
            if (TorqueOff != other.TorqueOff)
            {
                return false;
            }

            if (MovementIndex != other.MovementIndex)
            {
                return false;
            }

            if (OperationMode != other.OperationMode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the same twelve values in the same order as Equals: each step multiplies the
        /// running code by 397 and XORs in the next value's hash. The hash depends on properties
        /// with public setters, so an instance should not be changed while it is a key in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hashCode = Torque.GetHashCode();

                hashCode = (hashCode * 397) ^ Speed.GetHashCode();

                hashCode = (hashCode * 397) ^ Acceleration.GetHashCode();

                hashCode = (hashCode * 397) ^ TorqueGravityRegenerative.GetHashCode();

                hashCode = (hashCode * 397) ^ TorqueFrictionRegenerative.GetHashCode();

                hashCode = (hashCode * 397) ^ TorqueGravityWithoutEfficiency.GetHashCode();

                hashCode = (hashCode * 397) ^ TorqueFrictionWithoutEfficiency.GetHashCode();

                hashCode = (hashCode * 397) ^ TotalEfficiency.GetHashCode();

                hashCode = (hashCode * 397) ^ Inertia.GetHashCode();

                hashCode = (hashCode * 397) ^ TorqueOff.GetHashCode();

                // An int's hash code is the int itself, so MovementIndex is XORed in directly.
                hashCode = (hashCode * 397) ^ MovementIndex;

                hashCode = (hashCode * 397) ^ OperationMode.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// Returns a new instance built through the full constructor with all twelve values; every
        /// stored value is a value type, so later changes to the copy or the original do not affect
        /// the other.
        /// </summary>
        public ILoadPoint4MaxValues Clone()
        {
            return new LoadPoint4MaxValues(Torque, Speed, Acceleration,
                TorqueGravityRegenerative, TorqueFrictionRegenerative, TorqueGravityWithoutEfficiency,
                TorqueFrictionWithoutEfficiency, TotalEfficiency,
                Inertia, TorqueOff, MovementIndex, OperationMode);
        }

        /// <summary>
        /// Writes all twelve values under their property names, and the serialization constructor
        /// reads them back by name, so the order of the entries does not matter.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info raises ArgumentNullException before anything is written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(Torque), Torque, typeof(double));
            info.AddValue(nameof(Speed), Speed, typeof(double));
            info.AddValue(nameof(TorqueGravityRegenerative), TorqueGravityRegenerative, typeof(double));
            info.AddValue(nameof(TorqueFrictionRegenerative), TorqueFrictionRegenerative, typeof(double));
            info.AddValue(nameof(TorqueGravityWithoutEfficiency), TorqueGravityWithoutEfficiency, typeof(double));
            info.AddValue(nameof(TorqueFrictionWithoutEfficiency), TorqueFrictionWithoutEfficiency, typeof(double));
            info.AddValue(nameof(TotalEfficiency), TotalEfficiency, typeof(double));
            info.AddValue(nameof(Inertia), Inertia, typeof(double));
            info.AddValue(nameof(TorqueOff), TorqueOff, typeof(bool));
            info.AddValue(nameof(MovementIndex), MovementIndex, typeof(int));
            info.AddValue(nameof(Acceleration), Acceleration, typeof(double));
            info.AddValue(nameof(OperationMode), OperationMode, typeof(OperationMode));
        }
    }
}
