/*
 * Describes a motor power connection as an immutable value, adding a cable tail length, an adapter
 * cable and two flags to the basic cable data held by PowerConnection. Equals(object) first
 * screens out null, the same reference and a different runtime type. The typed Equals then
 * compares the motor fields before deferring to the base comparison, and GetHashCode folds the
 * same fields in together with the base hash.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using static Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.DomainModel.Connections
{
    public class PowerConnectionMotor : PowerConnection
    {
        /// <summary>
        /// Null means no tail length; the typed Equals passes the nullable values straight to
        /// Compare.Double.IsEqual instead of using ==.
        /// </summary>
        public Double? CableTailLength { get; }
        public String AdapterCable { get; }
        public Boolean IsExtensionAllowed { get; }
        public Boolean IsCableTailOnly { get; }

        public PowerConnectionMotor(Double? cableTailLength, String basicCable, HashSet<String> basicCableAddArticles, 
            String adapterCable, Boolean isExtensionAllowed, Boolean isCableTailOnly, String hint4BasicCable) : 
            base(basicCable, basicCableAddArticles, hint4BasicCable)
        {
            CableTailLength = cableTailLength;
            AdapterCable = adapterCable;
            IsExtensionAllowed = isExtensionAllowed;
            IsCableTailOnly = isCableTailOnly;
        }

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

            // An exact runtime type match rather than an is-check, so a PowerConnectionMotor never
            // equals a plain PowerConnection, which keeps equality symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PowerConnectionMotor) obj);
        }

        protected bool Equals(PowerConnectionMotor other)
        {
            if (!Compare.Double.IsEqual(CableTailLength, other.CableTailLength)) return false;
            if (!string.Equals(AdapterCable, other.AdapterCable)) return false;
            if (IsExtensionAllowed != other.IsExtensionAllowed) return false;
            if (IsCableTailOnly != other.IsCableTailOnly) return false;

            // Base fields are checked last, only after every motor-specific field has matched.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CableTailLength, AdapterCable, IsExtensionAllowed, IsCableTailOnly, base.GetHashCode());
        }
    }
}
