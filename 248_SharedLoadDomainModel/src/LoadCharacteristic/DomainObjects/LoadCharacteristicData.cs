/*
 * Holds one load characteristic: nine NullablePinnableDouble speed, torque and power values, a
 * list of extra load points, an input type, a characteristic type and two flags. It can be built
 * in three ways: with defaults and value limits, from JSON through the annotated constructor, or
 * from a SerializationInfo that GetObjectData filled under matching key names. Clone, Equals and
 * GetHashCode work by content. Equals goes through PinnableEquals, OverloadEquals and
 * LoadPointListEquals in turn. LoadCharacteristicDataPoint is a separate immutable torque, speed
 * and power triple.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Runtime.Serialization;

namespace Shared.Load.DomainModel.LoadCharacteristic.DomainObjects
{
    /// <summary>
    /// Class which defines various properties
    /// for reading load characteristic information.
    /// </summary>
    [Serializable]
    public class LoadCharacteristicData : ISerializable, ICloneable<LoadCharacteristicData>
    {
        /// <summary>
        /// Each value property is a mutable reference. Only the parameterless constructor gives
        /// each one a fresh instance; the other constructors keep whatever object they are handed,
        /// which may be null.
        /// </summary>
        public NullablePinnableDouble MinLoadSpeed { get; set; }

		public NullablePinnableDouble CornerLoadSpeed { get; set; }

		public NullablePinnableDouble MaxLoadSpeed { get; set; }

		public NullablePinnableDouble BaseLoadTorque { get; set; }

		public NullablePinnableDouble OverloadTorqueAtCornerLoadSpeed { get; set; }

		public NullablePinnableDouble OverloadTorqueAtMaxLoadSpeed { get; set; }

		public NullablePinnableDouble OverloadPowerAtCornerLoadSpeed { get; set; }

		public NullablePinnableDouble OverloadPowerAtMaxLoadSpeed { get; set; }

		/// <summary>
		/// This list can be null after JSON or binary deserialization. Clone, Equals and
		/// GetHashCode handle null, but IsEmpty dereferences the list without a check.
		/// </summary>
		public AdditionalLoadPointList AdditionalLoadPoints { get; set; }

		/// <summary>
		/// The parameterless constructor sets this to InputType.Torque.
		/// </summary>
		public InputType LoadCharacteristicInputType { get; set; }

		public NullablePinnableDouble BaseLoadPower { get; set; }

		/// <summary>
		/// This is a stored flag and is not derived from the values in this class. The
		/// parameterless constructor sets it to true.
		/// </summary>
		public bool IsValid { get; set; }

		/// <summary>
		/// This selects which values IsEmpty inspects. The parameterless constructor sets
		/// LinearTorque.
		/// </summary>
		public CharacteristicType CharacteristicType { get; set; }

		/// <summary> 
		///   Defines adaption behavior of the SignificanceSizinginterface. 
		///   True means the interface is defines and presented to the user in a more or less simple way (eg. udpating based on interaction e.g.) 
		/// </summary>
		public bool IsSimpleSelection { get; set; }

		/// <summary>
		/// Newtonsoft.Json matches these parameters to JSON property names. All fourteen must be
		/// supplied or they fall back to their defaults, and SetMinMax is not applied on this path.
		/// </summary>
		[JsonConstructor]
        public LoadCharacteristicData(NullablePinnableDouble minLoadSpeed, NullablePinnableDouble cornerLoadSpeed,
	        NullablePinnableDouble maxLoadSpeed, 
	        NullablePinnableDouble baseLoadTorque,  NullablePinnableDouble overloadTorqueAtCornerLoadSpeed,
	        NullablePinnableDouble overloadTorqueAtMaxLoadSpeed, 
	        NullablePinnableDouble overloadPowerAtCornerLoadSpeed,
	        NullablePinnableDouble overloadPowerAtMaxLoadSpeed,
	        AdditionalLoadPointList additionalLoadPoints, InputType loadCharacteristicInputType, 
	        NullablePinnableDouble baseLoadPower, bool isValid, 
			CharacteristicType characteristicType,
			bool isSimpleSelection)
        {
            // Arguments are stored as given, with no cloning, so the caller and this object share
            // the same NullablePinnableDouble and list instances.
            MinLoadSpeed = minLoadSpeed;
            CornerLoadSpeed = cornerLoadSpeed;
            MaxLoadSpeed = maxLoadSpeed;
            BaseLoadTorque = baseLoadTorque;
            OverloadTorqueAtCornerLoadSpeed = overloadTorqueAtCornerLoadSpeed;
            OverloadTorqueAtMaxLoadSpeed = overloadTorqueAtMaxLoadSpeed;
            OverloadPowerAtCornerLoadSpeed = overloadPowerAtCornerLoadSpeed;
            OverloadPowerAtMaxLoadSpeed = overloadPowerAtMaxLoadSpeed;
            AdditionalLoadPoints = additionalLoadPoints;
            LoadCharacteristicInputType = loadCharacteristicInputType;
            BaseLoadPower = baseLoadPower;
            IsValid = isValid;
            CharacteristicType = characteristicType;
            IsSimpleSelection = isSimpleSelection;
        }

        /// <summary>
        /// Answers whether the user has entered anything. Which fields count depends on
        /// CharacteristicType, and every inspected property must be non-null.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // For OnlyLoadPoints, only the extra point list matters, and the nine single
                // values are ignored.
                if (CharacteristicType == CharacteristicType.OnlyLoadPoints)
                {
                    return AdditionalLoadPoints.IsEmpty;
                }

                // For ConstantTorque and LinearTorque, only max speed, base power, base torque and
                // the two overload values at max speed are checked. Min speed, corner speed, the
                // corner overloads and the point list are ignored, so a value set only in
                // MinLoadSpeed still reports empty.
                if (CharacteristicType is CharacteristicType.ConstantTorque or CharacteristicType.LinearTorque)
                {
                    return !MaxLoadSpeed.Value.HasValue && !BaseLoadPower.Value.HasValue && !BaseLoadTorque.Value.HasValue && !OverloadPowerAtMaxLoadSpeed.Value.HasValue && !OverloadTorqueAtMaxLoadSpeed.Value.HasValue;
                }
                // For any other characteristic type, all nine values must lack a value and the
                // point list must be empty. One filled field is enough to make this false.
                return !MinLoadSpeed.Value.HasValue && !MaxLoadSpeed.Value.HasValue && !CornerLoadSpeed.Value.HasValue && !BaseLoadTorque.Value.HasValue && !BaseLoadPower.Value.HasValue && !OverloadTorqueAtMaxLoadSpeed.Value.HasValue && !OverloadTorqueAtCornerLoadSpeed.Value.HasValue && !OverloadPowerAtMaxLoadSpeed.Value.HasValue && !OverloadPowerAtCornerLoadSpeed.Value.HasValue && AdditionalLoadPoints.IsEmpty;
            }
        }

        /// <summary>
        /// Constructor which initializes all data
        /// to the default values.
        /// </summary>
        public LoadCharacteristicData()
        {
            // Every value starts with a null Value, so a freshly built instance reports IsEmpty
            // true. With the default LinearTorque, all five inspected fields are null.
            MinLoadSpeed = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0.0, 60000.0));
            MaxLoadSpeed = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0.012, 60000.0));
            CornerLoadSpeed = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0.0, 60000.0));
            BaseLoadTorque = new NullablePinnableDouble(null, true, true, true, false, 3, new CalculationValidationProperty(0.0, 999999.9));
            BaseLoadPower = new NullablePinnableDouble(null, true, true, true, false, 3, new CalculationValidationProperty(0.0, 9999.0));
            OverloadTorqueAtMaxLoadSpeed = new NullablePinnableDouble(null, false, true, true, false, 3, new CalculationValidationProperty(0.0, 999999.9));
            OverloadTorqueAtCornerLoadSpeed = new NullablePinnableDouble(null, false, true, true, false, 3, new CalculationValidationProperty(0.0, 999999.9));
            OverloadPowerAtMaxLoadSpeed = new NullablePinnableDouble(null, true, true, true, false, 3, new CalculationValidationProperty(0.0, 9999.0));
            OverloadPowerAtCornerLoadSpeed = new NullablePinnableDouble(null, true, true, true, false, 3, new CalculationValidationProperty(0.0, 9999.0));
            IsValid = true;
            AdditionalLoadPoints = new AdditionalLoadPointList();
            LoadCharacteristicInputType = InputType.Torque;
            CharacteristicType = CharacteristicType.LinearTorque;
            // This must run after the nine values exist, because it writes MinValue and MaxValue
            // into those same objects.
            SetMinMax();
            IsSimpleSelection = false;
        }

        /// <summary>
        /// Writes fixed lower and upper limits into each value object. It is called only from the
        /// parameterless constructor, so deserialized instances keep whatever limits arrived with
        /// their value objects.
        /// </summary>
        private void SetMinMax()
        {
            MinLoadSpeed.MinValue = 0.0;
            MinLoadSpeed.MaxValue = 60000.0;
            // Corner and max speed get a minimum of 0.012 here, while the
            // CalculationValidationProperty built for CornerLoadSpeed starts at 0.0. The two
            // settings are assigned independently.
            CornerLoadSpeed.MinValue = 0.012;
            CornerLoadSpeed.MaxValue = 60000.0;
            MaxLoadSpeed.MinValue = 0.012;
            MaxLoadSpeed.MaxValue = 60000.0;
            BaseLoadTorque.MinValue = 0.0;
            BaseLoadTorque.MaxValue = 999999.9;
            BaseLoadPower.MinValue = 0.0;
            BaseLoadPower.MaxValue = 9999.0;
            // The four overload values get a minimum of 1e-07 rather than 0, so their lowest
            // accepted value is just above zero.
            OverloadTorqueAtCornerLoadSpeed.MinValue = 1e-07;
            OverloadTorqueAtCornerLoadSpeed.MaxValue = 999999.9;
            OverloadTorqueAtMaxLoadSpeed.MinValue = 1e-07;
            OverloadTorqueAtMaxLoadSpeed.MaxValue = 999999.9;
            OverloadPowerAtCornerLoadSpeed.MinValue = 1e-07;
            OverloadPowerAtCornerLoadSpeed.MaxValue = 9999.0;
            OverloadPowerAtMaxLoadSpeed.MinValue = 1e-07;
            OverloadPowerAtMaxLoadSpeed.MaxValue = 9999.0;
        }

        /// <summary>
        /// Constructor which initializes all data
        /// with data from an SerializationInfo object.
        /// </summary>
        public LoadCharacteristicData(SerializationInfo info, StreamingContext context)
        {
            // Key strings must match those written in GetObjectData. SerializationInfo looks
            // values up by name, so read order does not matter, but a missing key throws
            // SerializationException.
            MinLoadSpeed = (NullablePinnableDouble)info.GetValue("MinLoadSpeed", typeof(NullablePinnableDouble));
            MaxLoadSpeed = (NullablePinnableDouble)info.GetValue("MaxLoadSpeed", typeof(NullablePinnableDouble));
            CornerLoadSpeed = (NullablePinnableDouble)info.GetValue("CornerLoadSpeed", typeof(NullablePinnableDouble));
            BaseLoadTorque = (NullablePinnableDouble)info.GetValue("BaseLoadTorque", typeof(NullablePinnableDouble));
            BaseLoadPower = (NullablePinnableDouble)info.GetValue("BaseLoadPower", typeof(NullablePinnableDouble));
            OverloadTorqueAtMaxLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadTorqueAtMaxLoadSpeed", typeof(NullablePinnableDouble));
            OverloadTorqueAtCornerLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadTorqueAtCornerLoadSpeed", typeof(NullablePinnableDouble));
            OverloadPowerAtMaxLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadPowerAtMaxLoadSpeed", typeof(NullablePinnableDouble));
            OverloadPowerAtCornerLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadPowerAtCornerLoadSpeed", typeof(NullablePinnableDouble));
            // The boxed value is unboxed by the cast. This fails if the stored entry is not a
            // bool.
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            AdditionalLoadPoints = (AdditionalLoadPointList)info.GetValue("AdditionalLoadPoints", typeof(AdditionalLoadPointList));
            LoadCharacteristicInputType = (InputType)info.GetValue("LoadCharacteristicInputType", typeof(InputType));
            CharacteristicType = (CharacteristicType)info.GetValue("CharacteristicType", typeof(CharacteristicType));
            IsSimpleSelection = (bool)info.GetValue("IsSimpleSelection", typeof(bool));
        }

        /// <summary>
        /// Returns a deep copy of this LoadCharacteristicData object.
        /// </summary>
        /// <returns>a deep copy of this LoadCharacteristicData object</returns>
        public LoadCharacteristicData Clone()
        {
            // The parameterless constructor runs first, building default values and limits. The
            // initializer then replaces every one of them, so the copy carries the source's values
            // and nulls, not fresh defaults.
            return new LoadCharacteristicData
            {
                MinLoadSpeed = MinLoadSpeed?.Clone(),
                CornerLoadSpeed = CornerLoadSpeed?.Clone(),
                MaxLoadSpeed = MaxLoadSpeed?.Clone(),
                BaseLoadTorque = BaseLoadTorque?.Clone(),
                BaseLoadPower = BaseLoadPower?.Clone(),
                OverloadTorqueAtCornerLoadSpeed = OverloadTorqueAtCornerLoadSpeed?.Clone(),
                OverloadTorqueAtMaxLoadSpeed = OverloadTorqueAtMaxLoadSpeed?.Clone(),
                OverloadPowerAtCornerLoadSpeed = OverloadPowerAtCornerLoadSpeed?.Clone(),
                OverloadPowerAtMaxLoadSpeed = OverloadPowerAtMaxLoadSpeed?.Clone(),
                AdditionalLoadPoints = CloneAdditionalLoadPoints(AdditionalLoadPoints),
                LoadCharacteristicInputType = LoadCharacteristicInputType,
                CharacteristicType = CharacteristicType,
                IsValid = IsValid,
                IsSimpleSelection = IsSimpleSelection,
            };
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The runtime fills info during ISerializable serialization. A direct call with null
            // is rejected before any value is written.
            if (info == null)
                throw new ArgumentNullException("info");

            // These fourteen names are the contract with the serialization constructor. Renaming
            // one here without renaming it there breaks reading of the data.
            info.AddValue("MinLoadSpeed", MinLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("CornerLoadSpeed", CornerLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("MaxLoadSpeed", MaxLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("BaseLoadTorque", BaseLoadTorque, typeof(NullablePinnableDouble));
            info.AddValue("BaseLoadPower", BaseLoadPower, typeof(NullablePinnableDouble));
            info.AddValue("OverloadTorqueAtCornerLoadSpeed", OverloadTorqueAtCornerLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("OverloadTorqueAtMaxLoadSpeed", OverloadTorqueAtMaxLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("OverloadPowerAtCornerLoadSpeed", OverloadPowerAtCornerLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("OverloadPowerAtMaxLoadSpeed", OverloadPowerAtMaxLoadSpeed, typeof(NullablePinnableDouble));
            info.AddValue("AdditionalLoadPoints", AdditionalLoadPoints, typeof(AdditionalLoadPointList));
            info.AddValue("LoadCharacteristicInputType", LoadCharacteristicInputType, typeof(InputType));
            info.AddValue("CharacteristicType", CharacteristicType, typeof(CharacteristicType));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("IsSimpleSelection", IsSimpleSelection, typeof(bool));
        }

        /// <summary>
        /// Returns null for a null list. Otherwise it builds a new list holding item.Clone() of
        /// each entry in the same order, so adding or removing points on the copy leaves the source
        /// list unchanged.
        /// </summary>
        private AdditionalLoadPointList CloneAdditionalLoadPoints(AdditionalLoadPointList additionalLoadPoints)
        {
            if (additionalLoadPoints == null)
            {
                return null;
            }

            var clone = new AdditionalLoadPointList();
            foreach (var item in additionalLoadPoints)
            {
                clone.Add(item.Clone());
            }

            return clone;
        }

        /// <summary>
        /// Check if the current instance of
        /// LoadCharacteristicData is equal to the instance passed as parameter.
        /// </summary>
        /// <param name="obj">the instance with which to compare.</param>
        /// <returns>true if the instances are equal.</returns>
        public override bool Equals(object obj)
        {
            // Any non-LoadCharacteristicData argument, including null, is unequal.
            if (obj is not LoadCharacteristicData loadCharacteristic)
            {
                return false;
            }

            // The && chain stops at the first mismatch, so the value comparisons in PinnableEquals
            // run before the cheaper flag and enum checks.
            return PinnableEquals(loadCharacteristic) && IsValid == loadCharacteristic.IsValid && LoadCharacteristicInputType.Equals(loadCharacteristic.LoadCharacteristicInputType) && CharacteristicType.Equals(loadCharacteristic.CharacteristicType) && LoadPointListEquals(loadCharacteristic.AdditionalLoadPoints) && IsSimpleSelection == loadCharacteristic.IsSimpleSelection;
        }

        /// <summary>
        /// Check the AdditionalLoadPointList of both instances if these contains the same content.
        /// </summary>
        /// <param name="y">the AdditionalLoadPointList to compare with.</param>
        /// <returns>true if the AdditionalLoadPointLists are equal.</returns>
        private bool LoadPointListEquals(AdditionalLoadPointList y)
        {
            // If either list is null the result is false, even when both are null. An instance
            // whose list is null is therefore not equal to itself.
            if (AdditionalLoadPoints == null)
            {
                return false;
            }

            if (y == null)
            {
                return false;
            }

            // Runtime types must match exactly, so a subclass of AdditionalLoadPointList never
            // equals a plain list with the same points.
            if (AdditionalLoadPoints.GetType() != y.GetType())
            {
                return false;
            }

            if (AdditionalLoadPoints.Count != y.Count)
            {
                return false;
            }

            // Points are compared by position using ValueEquals on five fields. Lists [A, B] and
            // [B, A] are unequal even though they hold the same points.
            for (var i = 0; i < AdditionalLoadPoints.Count; i++)
            {
                if (!AdditionalLoadPoints[i].BaseLoadTorque.ValueEquals(y[i].BaseLoadTorque) 
                    || !AdditionalLoadPoints[i].BaseLoadPower.ValueEquals(y[i].BaseLoadPower) 
                    || !AdditionalLoadPoints[i].OverloadPower.ValueEquals(y[i].OverloadPower) 
                    || !AdditionalLoadPoints[i].LoadSpeed.ValueEquals(y[i].LoadSpeed) 
                    || !AdditionalLoadPoints[i].OverloadTorque.ValueEquals(y[i].OverloadTorque))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check the pinnable fields of both instances if these contains the same content.
        /// </summary>
        /// <param name="y">the LoadCharacteristic instance to compare with.</param>
        /// <returns>true if the PinnableFields are equal.</returns>
        private bool PinnableEquals(LoadCharacteristicData y)
        {
            // First phase: a value that is null on one side and set on the other makes the
            // instances unequal. Both null counts as a match.
            if ((BaseLoadTorque != null && y.BaseLoadTorque == null) || (BaseLoadTorque == null && y.BaseLoadTorque != null))
            {
                return false;
            }
            if ((BaseLoadPower != null && y.BaseLoadPower == null) || (BaseLoadPower == null && y.BaseLoadPower != null))
            {
                return false;
            }
            if ((CornerLoadSpeed != null && y.CornerLoadSpeed == null) || (CornerLoadSpeed == null && y.CornerLoadSpeed != null))
            {
                return false;
            }
            if ((MaxLoadSpeed != null && y.MaxLoadSpeed == null) || (MaxLoadSpeed == null && y.MaxLoadSpeed != null))
            {
                return false;
            }
            if ((MinLoadSpeed != null && y.MinLoadSpeed == null) || (MinLoadSpeed == null && y.MinLoadSpeed != null))
            {
                return false;
            }

            // Overload fields are checked completely, with null and value phases, before the base
            // values get their value comparison.
            if (!OverloadEquals(y))
            {
                return false;
            }

            // Second phase: only pairs where both sides are non-null are compared with
            // NullablePinnableDouble.Equals. Pairs where both are null were already accepted
            // above.
            if ((BaseLoadTorque != null && y.BaseLoadTorque != null) && !BaseLoadTorque.Equals(y.BaseLoadTorque))
            {
                return false;
            }
            if ((BaseLoadPower != null && y.BaseLoadPower != null) && !BaseLoadPower.Equals(y.BaseLoadPower))
            {
                return false;
            }
            if ((CornerLoadSpeed != null && y.CornerLoadSpeed != null) && !CornerLoadSpeed.Equals(y.CornerLoadSpeed))
            {
                return false;
            }
            if ((MaxLoadSpeed != null && y.MaxLoadSpeed != null) && !MaxLoadSpeed.Equals(y.MaxLoadSpeed))
            {
                return false;
            }
            if ((MinLoadSpeed != null && y.MinLoadSpeed != null) && !MinLoadSpeed.Equals(y.MinLoadSpeed))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the overload fields of both instances if these contains the same content.
        /// </summary>
        /// <param name="y">the LoadCharacteristic instance to compare with.</param>
        /// <returns>true if the overload fields are equal.</returns>
        private bool OverloadEquals(LoadCharacteristicData y)
        {
            // The same two-phase rule applies to the four overload values: a null mismatch first,
            // then Equals on pairs where both are set.
            if ((OverloadTorqueAtCornerLoadSpeed != null && y.OverloadTorqueAtCornerLoadSpeed == null) || (OverloadTorqueAtCornerLoadSpeed == null && y.OverloadTorqueAtCornerLoadSpeed != null))
            {
                return false;
            }
            if ((OverloadTorqueAtMaxLoadSpeed != null && y.OverloadTorqueAtMaxLoadSpeed == null) || (OverloadTorqueAtMaxLoadSpeed == null && y.OverloadTorqueAtMaxLoadSpeed != null))
            {
                return false;
            }
            if ((OverloadPowerAtCornerLoadSpeed != null && y.OverloadPowerAtCornerLoadSpeed == null) || (OverloadPowerAtCornerLoadSpeed == null && y.OverloadPowerAtCornerLoadSpeed != null))
            {
                return false;
            }
            if ((OverloadPowerAtMaxLoadSpeed != null && y.OverloadPowerAtMaxLoadSpeed == null) || (OverloadPowerAtMaxLoadSpeed == null && y.OverloadPowerAtMaxLoadSpeed != null))
            {
                return false;
            }

            if ((OverloadTorqueAtCornerLoadSpeed != null && y.OverloadTorqueAtCornerLoadSpeed != null) && !OverloadTorqueAtCornerLoadSpeed.Equals(y.OverloadTorqueAtCornerLoadSpeed))
            {
                return false;
            }
            if ((OverloadTorqueAtMaxLoadSpeed != null && y.OverloadTorqueAtMaxLoadSpeed != null) && !OverloadTorqueAtMaxLoadSpeed.Equals(y.OverloadTorqueAtMaxLoadSpeed))
            {
                return false;
            }
            if ((OverloadPowerAtMaxLoadSpeed != null && y.OverloadPowerAtMaxLoadSpeed != null) && !OverloadPowerAtMaxLoadSpeed.Equals(y.OverloadPowerAtMaxLoadSpeed))
            {
                return false;
            }
            if ((OverloadPowerAtCornerLoadSpeed != null && y.OverloadPowerAtCornerLoadSpeed != null) && !OverloadPowerAtCornerLoadSpeed.Equals(y.OverloadPowerAtCornerLoadSpeed))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Provides a hash code for this LoadCharacteristicData. Need to recalculate
        /// this manually, since the hash is based on the content of the Object and not
        /// on the reference in the memory.
        /// </summary>
        /// <returns>Hash code for LoadCharacteristicData</returns>
        public override int GetHashCode()
        {
            // Every field that Equals compares is added here. System.HashCode is seeded randomly
            // per process, so these values must not be stored or compared across runs.
            var hashCode = new HashCode();
            hashCode.Add(BaseLoadTorque);
            hashCode.Add(BaseLoadPower);
            hashCode.Add(CornerLoadSpeed);
            hashCode.Add(MaxLoadSpeed);
            hashCode.Add(MinLoadSpeed);
            hashCode.Add(OverloadTorqueAtCornerLoadSpeed);
            hashCode.Add(OverloadTorqueAtMaxLoadSpeed);
            hashCode.Add(LoadCharacteristicInputType);
            hashCode.Add(CharacteristicType);
            hashCode.Add(OverloadPowerAtCornerLoadSpeed);
            hashCode.Add(OverloadPowerAtMaxLoadSpeed);
            // The list is reduced to one int first, so its contents affect the hash rather than
            // its reference.
            hashCode.Add(LoadPointListGetHashCode(AdditionalLoadPoints));
            hashCode.Add(IsValid);
            hashCode.Add(IsSimpleSelection);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Provides a custom hash code calculation for the AdditionalLoadPointList
        /// </summary>
        /// <param name="loadPoints">the load points to generate hash code for</param>
        /// <returns>hash code of the load points</returns>
        private static int LoadPointListGetHashCode(AdditionalLoadPointList loadPoints)
        {
            // A null list and an empty list both produce the hash of an unfilled HashCode, so they
            // hash alike within one process.
            var hashCode = new HashCode();
            if (loadPoints == null)
            {
                return hashCode.ToHashCode();
            }

            // Items are added in list order with five fields each, matching the order-sensitive
            // comparison in LoadPointListEquals.
            foreach (var item in loadPoints)
            {
                hashCode.Add(item.BaseLoadTorque);
                hashCode.Add(item.OverloadTorque);
                hashCode.Add(item.BaseLoadPower);
                hashCode.Add(item.OverloadPower);
                hashCode.Add(item.LoadSpeed);
            }

            return hashCode.ToHashCode();
        }
    }

    /// <summary>
	/// Class which holds a certain Speed, Torque and Power point.
	/// </summary>
	public class LoadCharacteristicDataPoint
	{
		/// <summary>
		/// Gets the Torque value.
		/// </summary>
		public double Torque { get; }
		/// <summary>
		/// Gets the Speed value.
		/// </summary>
		public double Speed { get; }
		/// <summary>
		/// Gets the Power value.
		/// </summary>
		public double Power { get; }

		/// <summary>
		/// Constructor that uses the initial values.
		/// </summary>
		/// <param name="torque">the torque value</param>
		/// <param name="speed">the speed value</param>
		/// <param name="power">the power value</param>
		public LoadCharacteristicDataPoint(double torque, double speed, double power)
		{
			// Values are stored exactly as passed, with no range or consistency check between
			// torque, speed and power.
			Torque = torque;
			Speed = speed;
			Power = power;
		}
	}
}
