/*
 * Holds one alternative geared-motor combination as an immutable record: motor and gearbox order
 * data, an optional product-data id, a connection and optional manufacturer info. Equals compares
 * all nine properties by value, and GetHashCode mixes the same nine, so instances that compare
 * equal also hash alike and can serve as dictionary or set keys. Clone builds new id and
 * manufacturer-info objects for the copy, while strings and the connection are passed across
 * unchanged.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel.GearedMotor
{
    public class AlternativeGearedMotor : EqualityComparerBase<AlternativeGearedMotor>, ICloneable<AlternativeGearedMotor>
    {
        /// <summary>
        /// Null when no product-data id is known; Equals treats two null ids as equal, and Clone
        /// leaves the copy's id null.
        /// </summary>
        public MotorProductDataId? MotorDataId { get; }
        public string MotorOrderNumber { get; }
        public string MotorBasetypeOrdernumberRaw { get; }
        public string MotorShortOptions { get; }
        public string MotorSeries { get; }
        public string GearBoxOrderNumber { get; }
        public string GearBoxShortOptions { get; }
        public Connection? Connection { get; }
        public ManufacturerInfo? ManufacturerInfo { get; }

        /// <summary>
        /// Stores every argument as given, with no null or format checks, so null or empty order
        /// strings are kept and take part in equality and hashing.
        /// </summary>
        public AlternativeGearedMotor(
            MotorProductDataId? motorDataId,
            string motorOrderNumber,
            string motorBasetypeOrdernumberRaw,
            string motorShortOptions,
            string motorSeries,
            string gearBoxOrderNumber,
            string gearBoxShortOptions,
            Connection? connection,
            ManufacturerInfo? manufacturerInfo)
        {
            MotorDataId = motorDataId;
            MotorOrderNumber = motorOrderNumber;
            MotorBasetypeOrdernumberRaw = motorBasetypeOrdernumberRaw;
            MotorShortOptions = motorShortOptions;
            MotorSeries = motorSeries;
            GearBoxOrderNumber = gearBoxOrderNumber;
            GearBoxShortOptions = gearBoxShortOptions;
            Connection = connection;
            ManufacturerInfo = manufacturerInfo;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not AlternativeGearedMotor other)
                return false;

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorDataId, other.MotorDataId))
                return false;
            
            // String != compares ordinal values and is case-sensitive, so two order numbers that
            // differ only in letter case make the motors unequal.
            if (MotorOrderNumber != other.MotorOrderNumber)
                return false;
            if (MotorBasetypeOrdernumberRaw != other.MotorBasetypeOrdernumberRaw)
                return false;
            if (MotorShortOptions != other.MotorShortOptions)
                return false;
            if (MotorSeries != other.MotorSeries)
                return false;
            if (GearBoxOrderNumber != other.GearBoxOrderNumber)
                return false;
            if (GearBoxShortOptions != other.GearBoxShortOptions)
                return false;
            if (Connection != other.Connection)
                return false;

            if (!EqualityComparer<ManufacturerInfo?>.Default.Equals(ManufacturerInfo, other.ManufacturerInfo))
                return false;

            return true;
        }

        /// <summary>
        /// Must add exactly the fields that Equals compares; if a property is added to one method
        /// and not the other, dictionary and set lookups break.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(MotorDataId);
            hash.Add(MotorOrderNumber);
            hash.Add(MotorBasetypeOrdernumberRaw);
            hash.Add(MotorShortOptions);
            hash.Add(MotorSeries);
            hash.Add(GearBoxOrderNumber);
            hash.Add(GearBoxShortOptions);
            hash.Add(Connection);
            hash.Add(ManufacturerInfo);

            return hash.ToHashCode();
        }

        public AlternativeGearedMotor Clone()
        {
            // The id is rebuilt from its four parts, so the copy never shares the id object with
            // the original.
            MotorProductDataId? clonedMotorDataId = null;
            if (this.MotorDataId is not null)
            {
                clonedMotorDataId = new MotorProductDataId(
                    this.MotorDataId.MotorBaseTypeId,
                    this.MotorDataId.MotorConnection,
                    this.MotorDataId.GearboxFullOrderNo,
                    this.MotorDataId.AdapterFullOrderNo);
            }
            // Strings are immutable and shared between original and copy; ManufacturerInfo is
            // cloned when present and stays null otherwise.
            return new AlternativeGearedMotor(
                motorDataId: clonedMotorDataId,
                motorOrderNumber: MotorOrderNumber,
                motorBasetypeOrdernumberRaw: MotorBasetypeOrdernumberRaw,
                motorShortOptions: MotorShortOptions,
                motorSeries: MotorSeries,
                gearBoxOrderNumber: GearBoxOrderNumber,
                gearBoxShortOptions: GearBoxShortOptions,
                connection: Connection,
                manufacturerInfo: this.ManufacturerInfo?.Clone());
        }
    }
}
