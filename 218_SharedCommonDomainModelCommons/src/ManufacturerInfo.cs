/*
 * Holds an immutable manufacturer flag and name pair whose value equality covers both properties,
 * so equal instances also share a hash code; Clone yields a separate object with the same two
 * values.
 */
using System;

namespace Shared.Common.DomainModel.Commons
{
    public class ManufacturerInfo : EqualityComparerBase<ManufacturerInfo>, ICloneable<ManufacturerInfo>
    {
        #region [Constructors]

        public ManufacturerInfo(bool isSiemens, string manufacturerName)
        {
            IsSiemens = isSiemens;
            ManufacturerName = manufacturerName;
        }
        #endregion

        #region [Properties]
        public bool IsSiemens { get; }

        public string ManufacturerName { get; }
        #endregion

        public ManufacturerInfo Clone()
        {
            return new ManufacturerInfo(IsSiemens, ManufacturerName);
        }

        #region EqualityComparer
        /// <summary>
        /// Accepts subclasses through the type pattern; the name comparison uses the string
        /// inequality operator, which is ordinal and case-sensitive, and two null names count as
        /// equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj is not ManufacturerInfo other)
            {
                return false;
            }
            if (IsSiemens != other.IsSiemens)
            {
                return false;
            }
            if (ManufacturerName != other.ManufacturerName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines exactly the fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(IsSiemens, ManufacturerName);
        }
        #endregion
    }
}
