/*
 * Describes one alternative motor, gearbox and adapter combination: identifiers, order numbers,
 * connection, rated power and speed, and manufacturer data, all fixed at construction. Equals
 * compares every property, using Compare.Double.IsEqual for power and speed, and GetHashCode
 * hashes the same thirteen properties. Clone rebuilds the MotorProductDataId from its four
 * components and clones both manufacturer infos. Strings, the connection and the numbers carry
 * over as they are.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Adapter
{

    public class AlternativeAdapterGearedMotor :EqualityComparerBase<AlternativeAdapterGearedMotor>, ICloneable<AlternativeAdapterGearedMotor>
    {
        /// <summary>
        /// from the DB, unique key (need to keep this when copying an instance:)
        /// </summary>
        public MotorProductDataId MotorDataId { get; }

        public string MotorOrderNumber { get; }

        public string MotorBasetypeOrdernumberRaw { get; }

        public string MotorShortOptions { get; }

        public string MotorSeries { get; }

        public string GearboxOrdernumberRaw { get; }
        public string GearBoxShortOptions { get; }
        public string GearboxAdapterOrdernumberRaw { get; }


        /**
         * <summary>Connection (e.g.50Hz or 60Hz|YY etc) may be null in unmounted motor</summary>
         */
         public Connection? Connection { get; }

        /// <summary>
        /// May be used to display the PowerAndSpeed of the Alternative, as this is another configuratino from the input motor.
        /// </summary>
        public double MotorRatedPower { get; }

        /// <summary>
        /// May be used to display the PowerAndSpeed of the Alternative, as this is another configuratino from the input motor. 
        /// </summary>
        public double MotorRatedSpeed { get; }

        public ManufacturerInfo MotorManufacturerInfo { get; }

        public ManufacturerInfo GearboxManufacturerInfo { get; }

        /// <summary>
        /// The constructor parameters are not in property order: the adapter order number comes
        /// before the gearbox short options. Clone passes them in this constructor order. If a
        /// caller swaps the two strings, each ends up in the other's property with no error.
        /// </summary>
        public AlternativeAdapterGearedMotor(
            MotorProductDataId motorDataId,
            string motorOrderNumber,
            string motorBasetypeOrdernumberRaw,
            string motorShortOptions,
            string motorSeries,
            string gearGearboxOrdernumberRaw,
            string gearboxAdapterOrdernumberRaw,
            string gearBoxShortOptions,
            Connection? connection,
            double  motorRatedPower,
            double  motorRatedSpeed,
            ManufacturerInfo motorManufacturerInfo,
            ManufacturerInfo gearboxManufacturerInfo)
        {
            MotorDataId = motorDataId;
            MotorOrderNumber = motorOrderNumber;
            MotorBasetypeOrdernumberRaw = motorBasetypeOrdernumberRaw;
            MotorShortOptions = motorShortOptions;
            MotorSeries = motorSeries;
            GearboxOrdernumberRaw = gearGearboxOrdernumberRaw;
            GearBoxShortOptions = gearBoxShortOptions;
            GearboxAdapterOrdernumberRaw = gearboxAdapterOrdernumberRaw;
            Connection = connection;
            MotorRatedPower = motorRatedPower;
            MotorRatedSpeed = motorRatedSpeed;
            MotorManufacturerInfo = motorManufacturerInfo;
            GearboxManufacturerInfo = gearboxManufacturerInfo;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is AlternativeAdapterGearedMotor other))
            {
                return false;
            }

            // Together these two checks handle the id. When this side is null, only a null id on
            // the other side passes. When this side is set, the decision is left to
            // MotorDataId.Equals, including the case where the other id is null.
            if (MotorDataId == null && other.MotorDataId != null)
            {
                return false;
            }

            if (MotorDataId != null && !MotorDataId.Equals(other.MotorDataId))
            {
                return false;
            }

            // Strings are compared with ==, which is ordinal and treats null as equal only to
            // null. So, unlike AdapterGearedMotorData.Equals, a null order number and an empty one
            // differ here.
            if (MotorOrderNumber != other.MotorOrderNumber)
            {
                return false;
            }

            if (MotorBasetypeOrdernumberRaw != other.MotorBasetypeOrdernumberRaw)
            {
                return false;
            }

            if (MotorShortOptions != other.MotorShortOptions)
            {
                return false;
            }

            if (MotorSeries != other.MotorSeries)
            {
                return false;
            }

            if (GearboxOrdernumberRaw != other.GearboxOrdernumberRaw)
            {
                return false;
            }

            if (GearboxAdapterOrdernumberRaw != other.GearboxAdapterOrdernumberRaw)
            {
                return false;
            }

            if (GearBoxShortOptions != other.GearBoxShortOptions)
            {
                return false;
            }

            // Connection is nullable. The lifted != treats two nulls as equal and a null versus a
            // value as different.
            if (Connection != other.Connection)
            {
                return false;
            }

            // Rated power and speed are compared through Compare.Double.IsEqual rather than exact
            // floating-point ==.
            if (!Compare.Double.IsEqual(MotorRatedPower, other.MotorRatedPower))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MotorRatedSpeed, other.MotorRatedSpeed))
            {
                return false;
            }

            // The default comparer accepts null on either side, so two missing manufacturer infos
            // are equal.
            if (!EqualityComparer<ManufacturerInfo>.Default.Equals(MotorManufacturerInfo,
                    other.MotorManufacturerInfo))
            {
                return false;
            }

            if (!EqualityComparer<ManufacturerInfo>.Default.Equals(GearboxManufacturerInfo,
                    other.GearboxManufacturerInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The id goes through its default comparer, so a null id hashes without throwing.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(EqualityComparer<MotorProductDataId>.Default.GetHashCode(MotorDataId));
            hash.Add(MotorOrderNumber);
            hash.Add(MotorBasetypeOrdernumberRaw);
            hash.Add(MotorShortOptions);
            hash.Add(MotorSeries);
            hash.Add(GearboxOrdernumberRaw);
            hash.Add(GearboxAdapterOrdernumberRaw);
            hash.Add(GearBoxShortOptions);
            hash.Add(Connection);
            hash.Add(MotorRatedPower);
            hash.Add(MotorRatedSpeed);
            hash.Add(MotorManufacturerInfo);
            hash.Add(GearboxManufacturerInfo);
            return hash.ToHashCode();
        }

        public AlternativeAdapterGearedMotor Clone()
        {
            // A set id is rebuilt from its four components so the clone gets its own
            // MotorProductDataId object; a null id stays null.
            MotorProductDataId motorDataId = null;
            if (MotorDataId != null)
            {
                motorDataId = new MotorProductDataId(MotorDataId.MotorBaseTypeId, MotorDataId.MotorConnection,
                    MotorDataId.GearboxFullOrderNo, MotorDataId.AdapterFullOrderNo);
            }

            // Only the manufacturer infos are cloned. Strings, the connection and the doubles are
            // passed as they are.
            return new AlternativeAdapterGearedMotor(motorDataId, MotorOrderNumber,
                MotorBasetypeOrdernumberRaw, MotorShortOptions, MotorSeries, GearboxOrdernumberRaw,
                GearboxAdapterOrdernumberRaw, GearBoxShortOptions, Connection, MotorRatedPower, MotorRatedSpeed,
                MotorManufacturerInfo?.Clone(), GearboxManufacturerInfo?.Clone());
        }
    }
}
