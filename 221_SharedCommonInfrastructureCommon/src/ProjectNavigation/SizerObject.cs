/*
 * Base for all project handles, whose identity is the object ID string. Equals compares IDs with
 * ordinal string equality, so handles of different types that share one ID are equal through this
 * overload, and the hash code uses the same ID. Equals dereferences ObjectId, so the ID must not
 * be null.
 */
using System;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public abstract class SizerObject : IEquatable<SizerObject>
    {
        public string ObjectId { get; }

        protected SizerObject(string objectId)
        {
            ObjectId = objectId;
        }

        public bool Equals(SizerObject? other)
        {
            return ObjectId.Equals(other?.ObjectId);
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

            return Equals(obj as SizerObject);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ObjectId);
        }
    }
}
