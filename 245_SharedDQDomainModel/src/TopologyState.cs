using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainModel
{
    /// <summary>
    /// This class maintains the configuration including selected lines list.
    /// </summary>
    public sealed class TopologyState : IEquatable<TopologyState>
    {
        /// <summary>
        /// Endpoint information of the selected main control unit.
        /// </summary>
        public DriveCliqEndpoint MainControlUnit { get; }

        /// <summary>
        /// All endpoints of this topology.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> Endpoints { get; }

        /// <summary>
        /// Selected lines list.
        /// </summary>
        public IList<DriveCliqLine> Lines { get; }

        /// <summary>
        /// Gets all connections of all selected lines.
        /// </summary>
        public IEnumerable<DriveCliqConnection> Connections => Lines.SelectMany(line => line.Connections);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="endpoints">Endpoints to build this topology from</param>
        public TopologyState(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            ArgumentNullException.ThrowIfNull(endpoints, nameof(endpoints));

            // Store main control unit and endpoints.
            MainControlUnit = endpoints.FirstOrDefault();
            // An empty sequence gives null here and fails with the same ArgumentException as a
            // first endpoint that is not a control unit.
            if (MainControlUnit == null || !MainControlUnit.EndpointDevice.IsControlUnit())
            {
                throw new ArgumentException("The first endpoint must be a control unit");
            }
           
            // The sequence is kept as passed. Equals and GetHashCode enumerate it again on every
            // call.
            Endpoints = endpoints;

            // Build the lines that match the selected main ports.
            Lines = MainControlUnit.Ports.Select(port => new DriveCliqLine(MainControlUnit, port)).ToArray();
        }

        /// <summary>
        /// Constructor with lines.
        /// </summary>
        /// <param name="endpoints">Endpoints to build this topology from</param>
        /// <param name="lines">Lines to include in this topology</param>
        public TopologyState(IEnumerable<DriveCliqEndpoint> endpoints, IList<DriveCliqLine> lines) : this(endpoints)
        {
            ArgumentNullException.ThrowIfNull(lines, nameof(lines));
            // This runs after the chained constructor has checked the endpoints and built one
            // empty line per port. Those lines are then replaced, and the given lines are not
            // checked against the control unit.
            Lines = lines;
        }

        public override bool Equals(object? obj) => Equals(obj as TopologyState);

        public bool Equals(TopologyState? other)
        {
            // Short circuit the easy cases.
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other is null)
            {
                return false;
            }

            // Endpoints and lines must match in order, not just as sets.
            return EqualityComparer<DriveCliqEndpoint>.Default.Equals(MainControlUnit, other.MainControlUnit)
                && Endpoints.SequenceEqualSafe(other.Endpoints)
                && Lines.SequenceEqualSafe(other.Lines);
        }

        public override int GetHashCode() =>
            HashCode.Combine(MainControlUnit, Endpoints.GetEnumerableHashCode(), Lines.GetEnumerableHashCode());
    }
}
