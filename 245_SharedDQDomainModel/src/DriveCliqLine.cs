using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainModel
{
    /// <summary>
    /// A chain of devices fed from one port of the main control unit. It starts with the control
    /// unit as its only endpoint. Each connection adds exactly one new endpoint next to one already
    /// in the line, so Endpoints always holds one more item than Connections.
    /// </summary>
    public sealed class DriveCliqLine : IEquatable<DriveCliqLine>
    {
        /// <summary>
        /// Main control unit of this DRIVE-CLiQ line.
        /// </summary>
        public DriveCliqEndpoint MainControlUnit { get; }

        /// <summary>
        /// Main port of the main control unit.
        /// </summary>
        public DriveCliqPort MainPort { get; }

        /// <summary>
        /// All contributing endpoints in this DRIVE-CLiQ line.
        /// </summary>
        public IList<DriveCliqEndpoint> Endpoints { get; }

        /// <summary>
        /// All component connections in this DRIVE-CLiQ line.
        /// </summary>
        public IList<DriveCliqConnection> Connections { get; }

        /// <summary>
        /// The weighted endpoints in this DRIVE-CLiQ line.
        /// </summary>
        public int WeightedEndpointCount { get; private set; }

        /// <summary>
        /// Indicate whether this line contains any actual endpoint other than the 
        /// main control unit.
        /// </summary>
        public bool IsEmpty => !Endpoints.Except([MainControlUnit]).Any();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainControlUnit">Main control unit in this line</param>
        /// <param name="mainPort">Main port to start the line</param>
        public DriveCliqLine(DriveCliqEndpoint mainControlUnit, DriveCliqPort mainPort)
        {
            ArgumentNullException.ThrowIfNull(mainControlUnit, nameof(mainControlUnit));
            ArgumentNullException.ThrowIfNull(mainPort, nameof(mainPort));

            MainControlUnit = mainControlUnit;
            MainPort = mainPort;
            // The control unit is seeded here so the first connection can attach to it. IsEmpty
            // ignores it, so a new line counts as empty.
            Endpoints = [MainControlUnit];
            Connections = [];
        }

        /// <summary>
        /// Add a DRIVE-CLiQ connections to this DRIVE-CLiQ line.
        /// </summary>
        /// <param name="moduleEnd">The endpoint from module end</param>
        /// <param name="moduleEndPort">The port from module end</param>
        /// <param name="motorEnd">The endpoint to the motor end</param>
        /// <param name="motorEndPort">The port to the motor end</param>
        /// <param name="isPredefined">Indicate whether this connection is prediffined by the user</param>
        public void AddConnection(DriveCliqEndpoint moduleEnd, Port moduleEndPort, DriveCliqEndpoint motorEnd, Port motorEndPort, bool isPredefined = false)
        {
            // Validate inputs.
            ValidateItems([(moduleEnd, moduleEndPort), (motorEnd, motorEndPort)], out var existingItem, out var newItem);

            // Add the item to the lists.
            Endpoints.Add(newItem.endpoint);
            // The end already in the line is always stored as the module end, whatever order the
            // caller used. If motorEnd was the one already present, it ends up in ModuleEndDevice.
            Connections.Add(new DriveCliqConnection
            {
                ModuleEndDevice = existingItem.endpoint,
                ModuleEndPort = existingItem.port,
                MotorEndDevice = newItem.endpoint,
                MotorEndPort = newItem.port,
                IsPredefined = isPredefined
            });

            // Only the newly added endpoint is weighted, so the control unit never adds to the
            // count. For example, adding endpoints weighted 2 and then 1 gives 3.
            WeightedEndpointCount += TopologyDataProvider.GetWeightedEndpointValue(newItem.endpoint);
        }

        /// <summary>
        /// Add a DRIVE-CLiQ connections to this DRIVE-CLiQ line.
        /// </summary>
        /// <param name="connection"></param>
        public void AddConnection(DriveCliqConnection connection)
        {
            // Validate inputs.
            ArgumentNullException.ThrowIfNull(connection, nameof(connection));
            // Unlike the other overload, this one stores the connection as given and does not
            // reorder it. Its module end may be the endpoint that was just added.
            ValidateItems(connection, out var existingItem, out var newItem);

            Endpoints.Add(newItem.endpoint);
            Connections.Add(connection);
            WeightedEndpointCount += TopologyDataProvider.GetWeightedEndpointValue(newItem.endpoint);
        }

        private void ValidateItems(DriveCliqConnection connection, out (DriveCliqEndpoint endpoint, Port port) existingItem, out (DriveCliqEndpoint endpoint, Port port) newItem)
        {
            (DriveCliqEndpoint endpoint, Port port)[] itemsToBeConnected =
                [(connection.ModuleEndDevice, connection.ModuleEndPort), (connection.MotorEndDevice, connection.MotorEndPort)];

            ValidateItems(itemsToBeConnected, out existingItem, out newItem);
        }

        private void ValidateItems((DriveCliqEndpoint endpoint, Port port)[] itemsToBeConnected, out (DriveCliqEndpoint endpoint, Port port) existingItem, out (DriveCliqEndpoint endpoint, Port port) newItem)
        {
            // Exactly one of the items should already exist in the line.
            existingItem = itemsToBeConnected.SingleOrDefault(item => Endpoints.Contains(item.endpoint));
            // If neither endpoint is present, this is the default tuple. If both are present,
            // SingleOrDefault has already thrown InvalidOperationException. Either way the call
            // fails before any list or count changes.
            if (existingItem.endpoint is null)
            {
                throw new InvalidOperationException("Exactly one of the given endpoints must already be present in the line.");
            }

            // The item that does not match the found pair on both endpoint and port becomes the
            // new item.
            newItem = existingItem.endpoint == itemsToBeConnected[0].endpoint && existingItem.port == itemsToBeConnected[0].port
                ? itemsToBeConnected[1]
                : itemsToBeConnected[0];
        }

        public override bool Equals(object? obj) => Equals(obj as DriveCliqLine);

        /// <summary>
        /// Compares the main port, then connections and endpoints in insertion order, then the
        /// weighted count. MainControlUnit is only compared as the first endpoint.
        /// </summary>
        public bool Equals(DriveCliqLine? other)
        {
            // Short circuit if possible.
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other is null)
            {
                return false;
            }

            // Check the properties that have been defined in terms of the equality operators.
            return EqualityComparer<DriveCliqPort>.Default.Equals(MainPort, other.MainPort)
                && Connections.SequenceEqualSafe(other.Connections)
                && Endpoints.SequenceEqualSafe(other.Endpoints)
                && WeightedEndpointCount == other.WeightedEndpointCount;
        }

        /// <summary>
        /// Uses the same members as Equals. The lists grow, so the hash changes after each
        /// AddConnection.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(MainPort, Connections.GetEnumerableHashCode(),
                Endpoints.GetEnumerableHashCode(), WeightedEndpointCount);
    }
}
