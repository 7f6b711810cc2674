/*
 * Extends PowerConnection with an offset per cable extension, which its summary says is held only
 * for display. Equality first requires the exact runtime type. It then compares the offset through
 * Compare.Double.IsEqual and only after that the base fields. The hash code mixes the offset with
 * the base hash.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainModel.Connections
{
    public class PowerConnectionConverter : PowerConnection
    {
        /// <summary>
        /// Offset per cable extension.
        /// Is used to determine the actual addable length to the max length of
        /// a power connection via SIMOTION cables.
        /// *** Only used for UI presentation. ***
        /// </summary>
        public double OffsetPerCableExtension { get; }

        public PowerConnectionConverter(
            string basicCable,
            HashSet<string> basicCableAddArticles,
            string hint4BasicCable,
            double offsetPerCableExtension) : base(basicCable, basicCableAddArticles, hint4BasicCable)
        {
            OffsetPerCableExtension = offsetPerCableExtension;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            if (obj.GetType() != GetType()) return false;

            return Equals((PowerConnectionConverter) obj);
        }

        /// <summary>
        /// Once the offset matches, this calls the base protected Equals with the same object, so
        /// the basic cable, article set and hint are compared as in PowerConnection.
        /// </summary>
        protected bool Equals(PowerConnectionConverter other)
        {
            if (!Compare.Double.IsEqual(OffsetPerCableExtension, other.OffsetPerCableExtension))
                return false;

            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                OffsetPerCableExtension,
                base.GetHashCode());
        }
    }
}
