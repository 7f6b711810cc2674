/*
 * Holds two independent flags, VPM820 and VPM410, as a value-like object. Clone returns a new
 * instance with both flags copied, Equals counts two instances as equal only when both flags
 * match, and GetHashCode combines the same two flags so that equal instances hash alike.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel
{
    public class DefaultVPM : EqualityComparerBase<DefaultVPM>, ICloneable<DefaultVPM>
    {
        public bool VPM820 { get; set; }
        public bool VPM410 { get; set; }

        public DefaultVPM Clone()
        {
            return new DefaultVPM
            {
                VPM820 = VPM820,
                VPM410 = VPM410

            };
        }

        public override bool Equals(object obj)
        {
            var o = obj as DefaultVPM;
            if (o == null) return false;

            if (VPM410 != o.VPM410) return false;
            if (VPM820 != o.VPM820) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(VPM820, VPM410);
        }
    }
}
