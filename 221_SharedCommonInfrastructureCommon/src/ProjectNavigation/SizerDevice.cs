/*
 * Device handle that can be cloned and compared by object ID. Clone makes a new device with the
 * same ID. Equals on object returns false for any object that is not a SizerDevice, even one with
 * the same ID. The typed overload and the hash code use the base comparison by ID.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerDevice : SizerLogicalConnectable, ICloneable<SizerDevice>, IEquatable<SizerDevice>

    {
        public SizerDevice(string objectId) : base(objectId)
        {
        }

        public SizerDevice Clone()
        {
            return new SizerDevice((string)ObjectId.Clone());
        }

        public bool Equals(SizerDevice? other)
        {
            return base.Equals(other);
        }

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

            return Equals(obj as SizerDevice);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
