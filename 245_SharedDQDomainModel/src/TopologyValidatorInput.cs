/*
 * Carries the endpoints and connections to be validated as a record whose equality and hash use
 * the collections' contents. A public copy constructor duplicates an existing input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel
{
    public sealed record TopologyValidatorInput
    {
        public TopologyValidatorInput()
        {
            Endpoints = [];
            Connections = [];
        }

        /// <summary>
        /// A null source leaves both properties null. Otherwise each collection goes through
        /// CloneEnumerable and ToArray, so the copy holds a materialized array instead of a lazy
        /// sequence.
        /// </summary>
        public TopologyValidatorInput(TopologyValidatorInput? other)
        {
            Endpoints = other?.Endpoints.CloneEnumerable()?.ToArray();
            Connections = other?.Connections.CloneEnumerable()?.ToArray();
        }

        public IEnumerable<DriveCliqEndpoint>? Endpoints { get; init; }
        public IEnumerable<DriveCliqConnection> Connections { get; init; }

        /// <summary>
        /// Compares the Endpoints and Connections sequences element by element instead of by
        /// reference, as record equality would.
        /// </summary>
        public bool Equals(TopologyValidatorInput? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null
                && Endpoints.SequenceEqualSafe(other.Endpoints)
                && Connections.SequenceEqualSafe(other.Connections);
        }

        /// <summary>
        /// Combines content-based hashes of both collections so that inputs Equals treats as equal
        /// hash alike.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(Endpoints.GetEnumerableHashCode(), Connections.GetEnumerableHashCode());
    }
}
