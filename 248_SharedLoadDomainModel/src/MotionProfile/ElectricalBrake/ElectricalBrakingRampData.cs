/*
 * Holds the inputs for an electrical braking ramp: an enable flag, a selected movement, and eleven
 * pinnable values covering deceleration, direction, maximum velocity and added loads. The
 * parameterless constructor fills in the defaults. GetObjectData and the SerializationInfo
 * constructor write and read the same twelve nameof keys, so a serialized instance can be rebuilt
 * from them. Clone makes a new instance and copies the eleven pinnable members through their own
 * Clone. Equals and GetHashCode cover all twelve members.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Runtime.Serialization;

namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake
{
    /// <summary>
    /// [Serializable] together with ISerializable makes the runtime serializer call GetObjectData
    /// and the (SerializationInfo, StreamingContext) constructor, instead of reading the fields by
    /// reflection.
    /// </summary>
    [Serializable]
    public class ElectricalBrakingRampData : ISerializable, ICloneable<ElectricalBrakingRampData>, IEquatable<ElectricalBrakingRampData>
    {
        #region Inputs

        public bool ElectricalBrakingEnabled { get; set; }

        public BrakeMovementItem SelectedMovement { get; set; }

        public PinableDouble MaximumDeceleration { get; set; }

        public PinableDouble DurationOfDeceleration { get; set; }

        public PinableDouble DistanceOfDeceleration { get; set; }

        public PinableBool IsBackward { get; set; }

        public PinableDouble MaxVelocity { get; set; }

        public PinableDouble AdditionalMass { get; set; }

        public PinableDouble AdditionalMomentOfInertia { get; set; }

        public PinableDouble AdditionalForce { get; set; }

        public PinableDouble AdditionalTorque { get; set; }

        public PinableDouble AdditionalAngleOfInclination { get; set; }
        

        #endregion

        #region constructor

        /// <summary>
        /// Default state: braking is disabled, the movement is BrakeMovementType.CriticalMovement,
        /// IsBackward is false, and every PinableDouble starts at double.NaN.
        /// </summary>
        public ElectricalBrakingRampData()
        {
            ElectricalBrakingEnabled = false;
            SelectedMovement = new BrakeMovementItem(BrakeMovementType.CriticalMovement);
            // MaximumDeceleration differs from DurationOfDeceleration and DistanceOfDeceleration
            // only in its first flag, which is true here and false for those two. MaxVelocity and
            // the five additional-load values use the overload that takes two flags.
            MaximumDeceleration = new PinableDouble(double.NaN, true, true, true, true);
            DurationOfDeceleration = new PinableDouble(double.NaN, false, true, true, true);
            DistanceOfDeceleration = new PinableDouble(double.NaN, false, true, true, true);
            IsBackward = new PinableBool(false, false);
            MaxVelocity = new PinableDouble(double.NaN, false, false);
            AdditionalMass = new PinableDouble(double.NaN, false, false);
            AdditionalMomentOfInertia = new PinableDouble(double.NaN, false, false);
            AdditionalForce = new PinableDouble(double.NaN, false, false);
            AdditionalTorque = new PinableDouble(double.NaN, false, false);
            AdditionalAngleOfInclination = new PinableDouble(double.NaN, false, false);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Rebuilds an instance from data written by GetObjectData. This constructor does not chain
        /// to the parameterless one, so a property whose name is missing from the data keeps its
        /// type default (false or null) rather than the defaults set above.
        /// </summary>
        public ElectricalBrakingRampData(SerializationInfo info, StreamingContext context)
        {
            // Walking the entries, rather than asking for each name in turn, means a missing name
            // raises no exception. Each entry that matches is then read back by its name through
            // GetValue.
            var infoList = info.GetEnumerator();
            while (infoList.MoveNext())
            {
                SerializationEntry entry = infoList.Current;
                // The keys come from nameof, so renaming a property changes its key. Data written
                // under the old name then matches no case and is skipped silently.
                switch (entry.Name)
                {
                    case nameof(ElectricalBrakingEnabled):
                        ElectricalBrakingEnabled = (bool)info.GetValue(nameof(ElectricalBrakingEnabled), typeof(bool));
                        break;
                    case nameof(SelectedMovement):
                        SelectedMovement = (BrakeMovementItem)info.GetValue(nameof(SelectedMovement), typeof(BrakeMovementItem));
                        break;
                    case nameof(MaximumDeceleration):
                        MaximumDeceleration = (PinableDouble)info.GetValue(nameof(MaximumDeceleration), typeof(PinableDouble));
                        break;
                    case nameof(DurationOfDeceleration):
                        DurationOfDeceleration = (PinableDouble)info.GetValue(nameof(DurationOfDeceleration), typeof(PinableDouble));
                        break;
                    case nameof(DistanceOfDeceleration):
                        DistanceOfDeceleration = (PinableDouble)info.GetValue(nameof(DistanceOfDeceleration), typeof(PinableDouble));
                        break;
                    case nameof(IsBackward):
                        IsBackward = (PinableBool)info.GetValue(nameof(IsBackward), typeof(PinableBool));
                        break;
                    case nameof(MaxVelocity):
                        MaxVelocity = (PinableDouble)info.GetValue(nameof(MaxVelocity), typeof(PinableDouble));
                        break;
                    case nameof(AdditionalMass):
                        AdditionalMass = (PinableDouble)info.GetValue(nameof(AdditionalMass), typeof(PinableDouble));
                        break;
                    case nameof(AdditionalMomentOfInertia):
                        AdditionalMomentOfInertia = (PinableDouble)info.GetValue(nameof(AdditionalMomentOfInertia), typeof(PinableDouble));
                        break;
                    case nameof(AdditionalForce):
                        AdditionalForce = (PinableDouble)info.GetValue(nameof(AdditionalForce), typeof(PinableDouble));
                        break;
                    case nameof(AdditionalTorque):
                        AdditionalTorque = (PinableDouble)info.GetValue(nameof(AdditionalTorque), typeof(PinableDouble));
                        break;
                    case nameof(AdditionalAngleOfInclination):
                        AdditionalAngleOfInclination = (PinableDouble)info.GetValue(nameof(AdditionalAngleOfInclination), typeof(PinableDouble));
                        break;
                }
            }
        }

        /// <summary>
        /// Writes all twelve members under the same nameof keys that the deserialization
        /// constructor switches on. The type passed for each value is its runtime type, taken from
        /// GetType.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            info.AddValue(nameof(ElectricalBrakingEnabled), ElectricalBrakingEnabled, ElectricalBrakingEnabled.GetType());
            info.AddValue(nameof(SelectedMovement), SelectedMovement, SelectedMovement.GetType());
            info.AddValue(nameof(MaximumDeceleration), MaximumDeceleration, MaximumDeceleration.GetType());
            info.AddValue(nameof(DurationOfDeceleration), DurationOfDeceleration, DurationOfDeceleration.GetType());
            info.AddValue(nameof(DistanceOfDeceleration), DistanceOfDeceleration, DistanceOfDeceleration.GetType());
            info.AddValue(nameof(IsBackward), IsBackward, IsBackward.GetType());
            info.AddValue(nameof(MaxVelocity), MaxVelocity, MaxVelocity.GetType());
            info.AddValue(nameof(AdditionalMass), AdditionalMass, AdditionalMass.GetType());
            info.AddValue(nameof(AdditionalMomentOfInertia), AdditionalMomentOfInertia, AdditionalMomentOfInertia.GetType());
            info.AddValue(nameof(AdditionalForce), AdditionalForce, AdditionalForce.GetType());
            info.AddValue(nameof(AdditionalTorque), AdditionalTorque, AdditionalTorque.GetType());
            info.AddValue(nameof(AdditionalAngleOfInclination), AdditionalAngleOfInclination, AdditionalAngleOfInclination.GetType());
        }
        #endregion
        #region clone

        public ElectricalBrakingRampData Clone()
        {
            // The eleven pinnable members are copied through their own Clone.
            // ElectricalBrakingEnabled is a bool copied by value. SelectedMovement is assigned as
            // it is, without a Clone call.
            return new ElectricalBrakingRampData
            {
                ElectricalBrakingEnabled = ElectricalBrakingEnabled,
                SelectedMovement = SelectedMovement,
                MaximumDeceleration = MaximumDeceleration.Clone(),
                DurationOfDeceleration = DurationOfDeceleration.Clone(),
                DistanceOfDeceleration = DistanceOfDeceleration.Clone(),
                IsBackward = IsBackward.Clone(),
                MaxVelocity = MaxVelocity.Clone(),
                AdditionalMass = AdditionalMass.Clone(),
                AdditionalMomentOfInertia = AdditionalMomentOfInertia.Clone(),
                AdditionalForce = AdditionalForce.Clone(),
                AdditionalTorque = AdditionalTorque.Clone(),
                AdditionalAngleOfInclination = AdditionalAngleOfInclination.Clone()
            };
        }

        #endregion
        #region Equals & GetHash

        public override bool Equals(object obj)
        {
            // The as cast gives null for null and for any object of another type, so both cases
            // reach the null check in the typed overload and return false.
            return Equals(obj as ElectricalBrakingRampData);
        }

        /// <summary>
        /// Compares the members one by one, starting with the additional-load values and ending
        /// with the enable flag, and returns false at the first difference. The order changes only
        /// how early the method stops, not its result.
        /// </summary>
        public bool Equals(ElectricalBrakingRampData other)
        {
            if (other == null)
            {
                return false;
            }

            if (!AdditionalMass.Equals(other.AdditionalMass))
            {
                return false;
            }

            if (!AdditionalMomentOfInertia.Equals(other.AdditionalMomentOfInertia))
            {
                return false;
            }

            if (!AdditionalForce.Equals(other.AdditionalForce))
            {
                return false;
            }

            if (!AdditionalTorque.Equals(other.AdditionalTorque))
            {
                return false;
            }

            if (!AdditionalAngleOfInclination.Equals(other.AdditionalAngleOfInclination))
            {
                return false;
            }

            if (!MaxVelocity.Equals(other.MaxVelocity))
            {
                return false;
            }

            if (!IsBackward.Equals(other.IsBackward))
            {
                return false;
            }

            if (!DistanceOfDeceleration.Equals(other.DistanceOfDeceleration))
            {
                return false;
            }

            if (!DurationOfDeceleration.Equals(other.DurationOfDeceleration))
            {
                return false;
            }

            if (!MaximumDeceleration.Equals(other.MaximumDeceleration))
            {
                return false;
            }

            if (!SelectedMovement.Equals(other.SelectedMovement))
            {
                return false;
            }

            if (!ElectricalBrakingEnabled.Equals(other.ElectricalBrakingEnabled))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Feeds the same twelve members that Equals compares into System.HashCode. Two instances
        /// that are equal member by member therefore hash alike, provided each member's hash agrees
        /// with its own Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(ElectricalBrakingEnabled);
            hash.Add(SelectedMovement);
            hash.Add(MaximumDeceleration);
            hash.Add(DurationOfDeceleration);
            hash.Add(DistanceOfDeceleration);
            hash.Add(IsBackward);
            hash.Add(MaxVelocity);
            hash.Add(AdditionalMass);
            hash.Add(AdditionalMomentOfInertia);
            hash.Add(AdditionalForce);
            hash.Add(AdditionalTorque);
            hash.Add(AdditionalAngleOfInclination);

            return hash.ToHashCode();
        }

        #endregion
    }
}
