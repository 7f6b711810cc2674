/*
 * Holds a basic cable identifier, a set of additional article identifiers and a hint text, all
 * fixed at construction, and gives value equality over those three. Equals(object) accepts only an
 * object of exactly the same runtime type, so a PowerConnection never equals a
 * PowerConnectionConverter.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;


namespace Shared.Cable.DomainModel.Connections
{
    public class PowerConnection : EqualityComparerBase<PowerConnection>
    {
        public string BasicCable { get; }

        public HashSet<string> BasicCableAddArticles { get; }

        public string Hint4BasicCable { get; }

        // ReSharper disable once AssignNullToNotNullAttribute
        public PowerConnection(
            string basicCable,
            HashSet<string> basicCableAddArticles,
            string hint4BasicCable)
        {
            BasicCable = basicCable;
            // The set reference is stored as passed, so later changes the caller makes to that set
            // show up in Equals and GetHashCode.
            BasicCableAddArticles = basicCableAddArticles;
            Hint4BasicCable = hint4BasicCable;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            if (obj.GetType() != GetType()) return false;

            return Equals((PowerConnection) obj);
        }

        protected bool Equals(PowerConnection other)
        {
            if (!string.Equals(BasicCable, other.BasicCable))
                return false;

            // Set contents are compared with the SequenceEqualSafe extension, and the hash below
            // uses GetEnumerableHashCode over the same set.
            if (!BasicCableAddArticles.SequenceEqualSafe(other.BasicCableAddArticles))
                return false;

            if (!string.Equals(Hint4BasicCable, other.Hint4BasicCable))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BasicCable,
                BasicCableAddArticles.GetEnumerableHashCode(),
                Hint4BasicCable
                );
        }
    }
}
