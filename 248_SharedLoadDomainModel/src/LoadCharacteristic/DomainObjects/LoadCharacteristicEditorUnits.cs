using Siemens.Sizer.UnitHandling.Ids;
using System;
namespace Shared.Load.DomainModel.LoadCharacteristic.DomainObjects
{
    /// <summary>
    /// The load characteristic editor units, only used by the load characteristic editor
    /// </summary>
    public class LoadCharacteristicEditorUnits : IEquatable<LoadCharacteristicEditorUnits>
    {
        /// <summary>
        /// Unit for Min load speed
        /// </summary>
        public UnitId MinLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for corner load speed
        /// </summary>
        public UnitId CornerLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for max load speed
        /// </summary>
        public UnitId MaxLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for Base load torque
        /// </summary>
        public UnitId BaseLoadTorqueUnit { get; set; }
        /// <summary>
        /// Unit for Base load power
        /// </summary>
        public UnitId BaseLoadPowerUnit { get; set; }
        /// <summary>
        /// Unit for overload at corner load speed torque
        /// </summary>
        public UnitId OverloadTorqueAtCornerLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for overload at max load speed torque
        /// </summary>
        public UnitId OverloadTorqueAtMaxLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for overload at corner load speed power
        /// </summary>
        public UnitId OverloadPowerAtCornerLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit for overload at max load speed power
        /// </summary>
        public UnitId OverloadPowerAtMaxLoadSpeedUnit { get; set; }
        /// <summary>
        /// Unit  for Further load points Base Load torque
        /// </summary>
        public UnitId FurtherLoadPointsBaseTorqueUnit { get; set; }
        /// <summary>
        /// Unit for Further load points Base Load power
        /// </summary>
        public UnitId FurtherLoadPointsBasePowerUnit { get; set; }
        /// <summary>
        /// Unit for Further load points overload power
        /// </summary>
        public UnitId FurtherLoadPointsOverloadPowerUnit { get; set; }
        /// <summary>
        /// Unit for Further load points overload torque
        /// </summary>
        public UnitId FurtherLoadPointsOverloadTorqueUnit { get; set; }
        /// <summary>
        /// Unit for Further load points load speed
        /// </summary>
        public UnitId FurtherLoadPointsLoadSpeedUnit { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCharacteristicEditorUnits"/> class.
        /// </summary>
        public LoadCharacteristicEditorUnits()
        {
            // A new instance shows speeds in revolutions per minute, torques in newton metres and
            // powers in kilowatts. Two freshly constructed instances are equal under Equals, since
            // it compares unit values, not references.
            MinLoadSpeedUnit = UnitId.RevolutionsPerMinute;
            CornerLoadSpeedUnit = UnitId.RevolutionsPerMinute;
            MaxLoadSpeedUnit = UnitId.RevolutionsPerMinute;
            BaseLoadTorqueUnit = UnitId.NewtonMeter;
            BaseLoadPowerUnit = UnitId.Kilowatts;
            OverloadTorqueAtCornerLoadSpeedUnit = UnitId.NewtonMeter;
            OverloadTorqueAtMaxLoadSpeedUnit = UnitId.NewtonMeter;
            OverloadPowerAtCornerLoadSpeedUnit = UnitId.Kilowatts;
            OverloadPowerAtMaxLoadSpeedUnit = UnitId.Kilowatts;
            // The further load points start in the same units as the matching main fields: torque
            // in newton metres, power in kilowatts, and load speed in revolutions per minute.
            FurtherLoadPointsBaseTorqueUnit = UnitId.NewtonMeter;
            FurtherLoadPointsBasePowerUnit = UnitId.Kilowatts;
            FurtherLoadPointsOverloadPowerUnit = UnitId.Kilowatts;
            FurtherLoadPointsOverloadTorqueUnit = UnitId.NewtonMeter;
            FurtherLoadPointsLoadSpeedUnit = UnitId.RevolutionsPerMinute;
        }
        #region Equals/HashCode Implementation
        /// <summary>
        /// overrides default object equals methode
        /// </summary>
        /// <param name="obj">value to compare</param>
        public override bool Equals(object obj) => Equals(obj as LoadCharacteristicEditorUnits);
        /// <summary>
        /// Tests if the instance value to compare are equal
        /// </summary>
        /// <param name="other">value to compare</param>
        public bool Equals(LoadCharacteristicEditorUnits other) =>
               other != null &&
               BaseLoadTorqueUnit == other.BaseLoadTorqueUnit &&
               BaseLoadPowerUnit == other.BaseLoadPowerUnit &&
               CornerLoadSpeedUnit == other.CornerLoadSpeedUnit &&
               MaxLoadSpeedUnit == other.MaxLoadSpeedUnit &&
               MinLoadSpeedUnit == other.MinLoadSpeedUnit &&
               OverloadTorqueAtCornerLoadSpeedUnit == other.OverloadTorqueAtCornerLoadSpeedUnit &&
               OverloadTorqueAtMaxLoadSpeedUnit == other.OverloadTorqueAtMaxLoadSpeedUnit &&
               OverloadPowerAtCornerLoadSpeedUnit == other.OverloadPowerAtCornerLoadSpeedUnit &&
               OverloadPowerAtMaxLoadSpeedUnit == other.OverloadPowerAtMaxLoadSpeedUnit &&
               FurtherLoadPointsBaseTorqueUnit == other.FurtherLoadPointsBaseTorqueUnit &&
               FurtherLoadPointsBasePowerUnit == other.FurtherLoadPointsBasePowerUnit &&
               FurtherLoadPointsOverloadTorqueUnit == other.FurtherLoadPointsOverloadTorqueUnit &&
               FurtherLoadPointsOverloadPowerUnit == other.FurtherLoadPointsOverloadPowerUnit &&
               FurtherLoadPointsLoadSpeedUnit == other.FurtherLoadPointsLoadSpeedUnit;
        /// <summary>
        /// returns the instances value hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Every property that Equals compares is also added here, so equal unit sets always
            // get the same hash. A new property must go into both Equals and this method, or equal
            // instances can land in different hash buckets.
            var hash = new HashCode();
            // The order of these Add calls differs from Equals. That is harmless, because only the
            // set of fields has to match, but HashCode is order-sensitive, so reordering these
            // calls changes the hash values produced.
            hash.Add(BaseLoadPowerUnit);
            hash.Add(CornerLoadSpeedUnit);
            hash.Add(MaxLoadSpeedUnit);
            hash.Add(MinLoadSpeedUnit);
            hash.Add(BaseLoadTorqueUnit);
            hash.Add(OverloadTorqueAtCornerLoadSpeedUnit);
            hash.Add(OverloadTorqueAtMaxLoadSpeedUnit);
            hash.Add(OverloadPowerAtCornerLoadSpeedUnit);
            hash.Add(OverloadPowerAtMaxLoadSpeedUnit);
            hash.Add(FurtherLoadPointsBaseTorqueUnit);
            hash.Add(FurtherLoadPointsBasePowerUnit);
            hash.Add(FurtherLoadPointsOverloadTorqueUnit);
            hash.Add(FurtherLoadPointsOverloadPowerUnit);
            hash.Add(FurtherLoadPointsLoadSpeedUnit);
            // System.HashCode seeds its hashing per process, so this value must not be stored or
            // compared across runs. Because every property has a public setter, reassigning a unit
            // changes the hash. An instance should not be changed while it is a dictionary key or
            // set member.
            return hash.ToHashCode();
        }
        #endregion
    }
}
