/*
 * Network handle that can be cloned and compared by object ID. It derives directly from
 * SizerObject, so it cannot be the end of a logical connection. Equals on object returns false for
 * anything that is not a SizerNetwork, even an object with the same ID.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerNetwork : SizerObject, ICloneable<SizerNetwork>, IEquatable<SizerNetwork>

    {
        public SizerNetwork(string objectId) : base(objectId)
        {
        }

        public SizerNetwork Clone()
        {
            return new SizerNetwork((string)ObjectId.Clone());
        }

        public bool Equals(SizerNetwork? other)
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

            return Equals(obj as SizerNetwork);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
