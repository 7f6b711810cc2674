/*
 * Pairs one motor's product data with its thermal parameter data as a read-only value whose
 * equality and hash code come from both parts. Two instances are equal when they have the same
 * runtime type and each part compares equal under its type's default equality comparer. The hash
 * code folds the two parts' hash codes together, so equal pairs hash alike.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.ThermalParameterData;

namespace Shared.Motor.DomainModel.ProductData
{
    public class MotorProductDataWithThermalParameter : EqualityComparerBase<MotorProductDataWithThermalParameter>, IMotorListSortable
    {

        #region Properties
        public MotorProductData MotorProductData { get; }
        public MotorThermalParameterData MotorThermalParameter { get; }
        #endregion
        #region Constructor / Destructor
        public MotorProductDataWithThermalParameter(MotorProductData productData, MotorThermalParameterData thermalParameter)
        {
            MotorProductData = productData;
            MotorThermalParameter = thermalParameter;
        }

        #endregion

        #region EqualityComparerBase

        /// <summary>
        /// Both parts go through EqualityComparer&lt;T&gt;.Default, so two null parts count as
        /// equal, and a null on one side only makes the pair unequal without throwing.
        /// </summary>
        protected bool Equals(MotorProductDataWithThermalParameter other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (!EqualityComparer<MotorProductData>.Default.Equals(MotorProductData, other.MotorProductData))
            {
                return false;
            }
            if (!EqualityComparer<MotorThermalParameterData>.Default.Equals(MotorThermalParameter, other.MotorThermalParameter))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Object overrides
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

            // This requires an exact runtime type match, so an instance of a derived type never
            // equals a base instance even when both parts match.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((MotorProductDataWithThermalParameter)obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = 0;
                // Starting from 0, the first step leaves just the product data hash. For example,
                // parts hashing to 2 and 3 give (2*397)^3 = 794^3 = 793. Because the block is
                // unchecked, the multiply wraps on overflow instead of throwing.
                hashCode = (hashCode * 397) ^ (MotorProductData != null ? MotorProductData.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MotorThermalParameter != null ? MotorThermalParameter.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
