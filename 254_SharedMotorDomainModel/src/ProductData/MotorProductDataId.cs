/*
 * Identifies a motor product by its base type id, connection, and gearbox and adapter full order
 * numbers. The order number and short options accessors return an empty string when the base type,
 * its product id or its order number is missing. Equality and hash cover all four members, and
 * Clone copies the base type through its own Clone.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using System;

namespace Shared.Motor.DomainModel.ProductData
{
    public class MotorProductDataId : EqualityComparerBase<MotorProductDataId>, IProductDataID, ICloneable<IProductDataID>
    {
        public MotorBaseTypeId MotorBaseTypeId { get; }

        public Connection MotorConnection { get; }

        /// <summary>
        /// True when the base type or its product id is null, or the order number is null or empty.
        /// </summary>
        public bool IsBaseTypeDataIdNullOrEmpty()
        {
            if (MotorBaseTypeId?.ProductId != null)
            {
                return string.IsNullOrEmpty(MotorBaseTypeId?.ProductId.OrderNumber);
            }
            return true;
        }

        public string GetBaseTypeOrderNumber()
        {
            if (IsBaseTypeDataIdNullOrEmpty())
            {
                return string.Empty;
            }

            return MotorBaseTypeId.ProductId.OrderNumber;
        }

        /// <summary>
        /// Short options are returned only when an order number exists; with an empty order number
        /// this yields an empty string even if short options are set.
        /// </summary>
        public string GetBaseTypeShortOptions()
        {
            if (IsBaseTypeDataIdNullOrEmpty())
            {
                return string.Empty;
            }

            return MotorBaseTypeId.ProductId.ShortOptions;
        }

        public string GearboxFullOrderNo { get; }

        public string AdapterFullOrderNo { get; }

        public MotorProductDataId(MotorBaseTypeId motorBaseTypeId, Connection motorConnection, string gearboxFullOrderNo, string adapterFullOrderNo)
        {
            MotorBaseTypeId = motorBaseTypeId;
            MotorConnection = motorConnection;
            GearboxFullOrderNo = gearboxFullOrderNo;
            AdapterFullOrderNo = adapterFullOrderNo;
        }

         public IProductDataID Clone()
        {
            // Only the base type id is cloned, and a null one stays null. The connection and both
            // strings are passed on as they are.
            return new MotorProductDataId(MotorBaseTypeId?.Clone(), MotorConnection, GearboxFullOrderNo, AdapterFullOrderNo);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not MotorProductDataId other)
                return false;

            // Static object.Equals treats two nulls as equal before calling MotorBaseTypeId's own
            // Equals.
            if (!Equals(MotorBaseTypeId, other.MotorBaseTypeId))
                return false;

            if (!Equals(MotorConnection, other.MotorConnection))
                return false;

            // Ordinal, case-sensitive comparison; two null order numbers are equal.
            if (!String.Equals(GearboxFullOrderNo, other.GearboxFullOrderNo))
                return false;

            if (!String.Equals(AdapterFullOrderNo, other.AdapterFullOrderNo))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Sums the member hashes, skipping null members. Since addition ignores order,
            // swapping gearbox and adapter numbers gives the same hash though Equals differs.
            int hashCode = 0;

            if (MotorBaseTypeId is not null)
                hashCode += MotorBaseTypeId.GetHashCode();

            hashCode += MotorConnection.GetHashCode();

            if (GearboxFullOrderNo is not null)
                hashCode += GearboxFullOrderNo.GetHashCode();

            if (AdapterFullOrderNo is not null)
                hashCode += AdapterFullOrderNo.GetHashCode();

            return hashCode;
        }

        public void Trace(int level)
        {
            string levelStr = "";

            for (int i = 0; i < level; ++i)
                levelStr += "\t";
        }
    }
}
