/*
 * Models one extra point on a load characteristic: a speed, base and overload torque, and base and
 * overload power, each held as a NullablePinnableDouble with its own bounds, plus an index and a
 * validity flag. The parameterless constructor creates every value empty, with ranges taken from
 * LoadCharacteristicConstants, and then writes the same ranges again through SetMinMax. Binary
 * serialization pairs GetObjectData with the SerializationInfo constructor through string keys, so
 * the two must keep identical key names. AdditionalLoadPointList holds the points and counts as
 * empty when it has no points or only one empty point.
 */
namespace Shared.Load.DomainModel.LoadCharacteristic.DomainObjects
{
    using Newtonsoft.Json;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// represents an additional Load Point
    /// </summary>
    [Serializable]
    public class AdditionalLoadPoint : ISerializable, ICloneable<AdditionalLoadPoint>
    {
        /// <summary>
        /// Gets or sets the LoadSpeed
        /// </summary>
        public NullablePinnableDouble LoadSpeed { get; set; }

        /// <summary>
        /// Gets or sets the Base Load Torque
        /// </summary>
        public NullablePinnableDouble BaseLoadTorque { get; set; }

        /// <summary>
        /// Gets or sets the Overload Torque.
        /// </summary>
        public NullablePinnableDouble OverloadTorque { get; set; }

        /// <summary>
        /// Gets or sets the Base Load Power
        /// </summary>
        public NullablePinnableDouble BaseLoadPower { get; set; }

        /// <summary>
        /// Gets or sets the OverLoad Power
        /// </summary>
        public NullablePinnableDouble OverloadPower { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is the value valid.
        /// Used for Conversion between Legacy and Cloud Load Characteristic
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the Index.
        /// Used for Conversion between Legacy and Cloud Load Characteristic
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// True only when none of the five values holds a number; Index and IsValid play no part.
        /// JsonIgnore keeps this derived flag out of JSON output.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => !this.LoadSpeed.Value.HasValue
            && !this.BaseLoadPower.Value.HasValue
            && !this.OverloadPower.Value.HasValue
            && !this.BaseLoadTorque.Value.HasValue
            && !this.OverloadTorque.Value.HasValue;

        /// <summary>
        /// Deserialization constructor that reads back the keys written by GetObjectData; lookups
        /// go by name, so the reading order need not match the writing order. SetMinMax is not
        /// called here, so each value keeps the bounds that were stored with it. A key absent from
        /// the stream makes GetValue throw.
        /// </summary>
        public AdditionalLoadPoint(SerializationInfo info, StreamingContext context) : base()
        {
            this.BaseLoadTorque = (NullablePinnableDouble)info.GetValue("BaseLoadTorque", typeof(NullablePinnableDouble));
            this.OverloadTorque = (NullablePinnableDouble)info.GetValue("OverloadTorque", typeof(NullablePinnableDouble));
            this.BaseLoadPower = (NullablePinnableDouble)info.GetValue("BaseLoadPower", typeof(NullablePinnableDouble));
            this.OverloadPower = (NullablePinnableDouble)info.GetValue("OverloadPower", typeof(NullablePinnableDouble));
            this.LoadSpeed = (NullablePinnableDouble)info.GetValue("LoadSpeed", typeof(NullablePinnableDouble));
            this.Index = (int)info.GetValue("Index", typeof(int));
            this.IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        }

        /// <summary>
        /// Defaults are Index 0, IsValid true and all five values null. Base torque and base power
        /// ranges start at 0.0, while both overload ranges start at OVERLOAD_MIN instead.
        /// </summary>
        public AdditionalLoadPoint() : base()
        {
            this.BaseLoadTorque = new NullablePinnableDouble((double?)null, true, false, true, false, 3, new CalculationValidationProperty(0.0, LoadCharacteristicConstants.LOADTORQUE_MAX));
            this.BaseLoadPower = new NullablePinnableDouble((double?)null, true, false, true, false, 3, new CalculationValidationProperty(0.0, LoadCharacteristicConstants.LOADPOWER_MAX));
            this.OverloadPower = new NullablePinnableDouble((double?)null, true, false, true, false, 3, new CalculationValidationProperty(LoadCharacteristicConstants.OVERLOAD_MIN, LoadCharacteristicConstants.LOADPOWER_MAX));
            this.OverloadTorque = new NullablePinnableDouble((double?)null, true, false, true, false, 3, new CalculationValidationProperty(LoadCharacteristicConstants.OVERLOAD_MIN, LoadCharacteristicConstants.LOADTORQUE_MAX));
            this.LoadSpeed = new NullablePinnableDouble((double?)null, true, false, true, false, 3, new CalculationValidationProperty(LoadCharacteristicConstants.LOADSPEED_MIN, LoadCharacteristicConstants.LOADSPEED_MAX));
            this.Index = 0;
            this.IsValid = true;
            this.SetMinMax();
        }

        /// <summary>
        /// Sets MinValue and MaxValue on each value to the same limits already given to its
        /// CalculationValidationProperty. When a limit changes, keep this method and the
        /// constructor in step.
        /// </summary>
        private void SetMinMax()
        {
            this.BaseLoadTorque.MinValue = 0.0;
            this.BaseLoadTorque.MaxValue = LoadCharacteristicConstants.LOADTORQUE_MAX;

            this.BaseLoadPower.MinValue = 0.0;
            this.BaseLoadPower.MaxValue = LoadCharacteristicConstants.LOADPOWER_MAX;

            this.OverloadPower.MinValue = LoadCharacteristicConstants.OVERLOAD_MIN;
            this.OverloadPower.MaxValue = LoadCharacteristicConstants.LOADPOWER_MAX;

            this.OverloadTorque.MinValue = LoadCharacteristicConstants.OVERLOAD_MIN;
            this.OverloadTorque.MaxValue = LoadCharacteristicConstants.LOADTORQUE_MAX;

            this.LoadSpeed.MinValue = LoadCharacteristicConstants.LOADSPEED_MIN;
            this.LoadSpeed.MaxValue = LoadCharacteristicConstants.LOADSPEED_MAX;
        }

        /// <summary>
        /// The object initializer first runs the parameterless constructor, which builds default
        /// values and calls SetMinMax. It then replaces all five values with clones of this
        /// instance's values, so the clone ends up with the source's bounds rather than the
        /// defaults.
        /// </summary>
        public AdditionalLoadPoint Clone()
        {
            var clone = new AdditionalLoadPoint
            {
                LoadSpeed = (NullablePinnableDouble)this.LoadSpeed.Clone(),
                BaseLoadTorque = (NullablePinnableDouble)this.BaseLoadTorque.Clone(),
                BaseLoadPower = (NullablePinnableDouble)this.BaseLoadPower.Clone(),
                OverloadPower = (NullablePinnableDouble)this.OverloadPower.Clone(),
                OverloadTorque = (NullablePinnableDouble)this.OverloadTorque.Clone(),
                Index = this.Index,
                IsValid = this.IsValid,
            };
            return clone;
        }

        /// <summary>
        /// Writes the keys that the serialization constructor reads and rejects a null info. Each
        /// value is stored with its runtime type taken from GetType.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("LoadSpeed", this.LoadSpeed, this.LoadSpeed.GetType());
            info.AddValue("BaseLoadTorque", this.BaseLoadTorque, this.BaseLoadTorque.GetType());
            info.AddValue("BaseLoadPower", this.BaseLoadPower, this.BaseLoadPower.GetType());
            info.AddValue("OverloadPower", this.OverloadPower, this.OverloadPower.GetType());
            info.AddValue("OverloadTorque", this.OverloadTorque, this.OverloadTorque.GetType());
            info.AddValue("IsValid", this.IsValid, this.IsValid.GetType());
            info.AddValue("Index", this.Index, this.Index.GetType());
        }
    }

    /// <summary>
    /// Represents a Re-sizeable table of additional Load Point.
    /// A Container type to store Additional Load Points
    /// </summary>
    [Serializable]
    public class AdditionalLoadPointList : List<AdditionalLoadPoint>
    {
        /// <summary>
        /// Capacity only reserves space; Count still starts at 0, so IsEmpty is true.
        /// </summary>
        public AdditionalLoadPointList(int capacity) : base(capacity)
        {
        }

        public AdditionalLoadPointList()
        {
        }

        /// <summary>
        /// Only a list of zero entries, or of exactly one entry with all five values null, counts
        /// as empty. For example, [empty] gives true, but [empty, empty] gives false because Count
        /// is 2.
        /// </summary>
        public bool IsEmpty => this.Count == 0 || (this.Count == 1 && this[0].IsEmpty);
    }

    /// <summary>
    /// Limits shared by the constructor and SetMinMax: speed runs from 0.012 to 60000, torque up to
    /// 999999.9, power up to 9999, and the overload values start at 1e-7.
    /// </summary>
    public class LoadCharacteristicConstants
    {
        public const double LOADSPEED_MIN = 0.012;
        public const double LOADSPEED_MAX = 60000;
        public const double LOADTORQUE_MAX = 999999.9;
        public const double LOADPOWER_MAX = 9999;
        public const double OVERLOAD_MIN = 0.0000001;
    }
}
