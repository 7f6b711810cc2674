/*
 * Gives facts value equality: same runtime type and ids that compare as zero; the hash uses only
 * the id, zero when it is null.
 */
using System;

namespace Cyravex.Business.InferenceEngine
{
    public abstract class Fact
    {
        protected abstract IComparable GetId();

        protected virtual bool Equals(Fact other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Subclass and base instances never match, even with equal ids.
            if (other.GetType() != GetType())
            {
                return false;
            }
            var ownId = GetId();
            var otherId = other.GetId();
            // A null id equals only another null id.
            if (ownId == null)
            {
                return otherId == null;
            }

            return ownId.CompareTo(otherId) == 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Fact);
        }

        public override int GetHashCode()
        {
            return GetId()?.GetHashCode() ?? 0;
        }
    }
}
