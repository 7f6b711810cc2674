/*
 * Holds the hubs and connections a topology generator produced. Equality compares both collections
 * by their contents. Cloning builds a new record from each collection's CloneEnumerable result.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel
{
    public sealed record TopologyGeneratorResult : ICloneable<TopologyGeneratorResult>
    {
        public TopologyGeneratorResult()
        {
            CreatedHubs = [];
            Connections = [];
        }

        private TopologyGeneratorResult(TopologyGeneratorResult other)
        {
            CreatedHubs = other?.CreatedHubs.CloneEnumerable();
            Connections = other?.Connections.CloneEnumerable();
        }

        public IEnumerable<DriveCliqHub> CreatedHubs { get; init; }
        public IEnumerable<DriveCliqConnection> Connections { get; init; }

        /// <summary>
        /// Reachable only through the ICloneable interface; it routes to the private copy
        /// constructor with this instance as the source.
        /// </summary>
        TopologyGeneratorResult ICloneable<TopologyGeneratorResult>.Clone() => new(this);

        /// <summary>
        /// Replaces record member-wise equality, which would compare the collection references, so
        /// two results whose hubs and connections match element by element are equal.
        /// </summary>
        public bool Equals(TopologyGeneratorResult? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null
                && CreatedHubs.SequenceEqualSafe(other.CreatedHubs)
                && Connections.SequenceEqualSafe(other.Connections);
        }

        /// <summary>
        /// Hashes the contents of each collection rather than its reference, keeping the hash
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(CreatedHubs.GetEnumerableHashCode(), Connections.GetEnumerableHashCode());
    }
}
