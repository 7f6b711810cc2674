/*
 * Queries logical connections of one connection type. It can try to get the connection between a
 * source and a target, test whether such a pair is connected, test whether a connectable has any
 * such connection, and list those connections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.ObjectManager;

public interface IReadOnlyLogicalConnectionObjectManager
{
    /// <summary>
    /// NotNullWhen(true) marks the out connection as non-null whenever the method returns true.
    /// </summary>
    bool TryGetLogicalConnection(SizerLogicalConnectable source, SizerLogicalConnectable target, Guid connectionTypeId, [NotNullWhen(true)] out SizerLogicalConnection sizerLogicalConnection);
    bool AreLogicallyConnected(SizerLogicalConnectable source, SizerLogicalConnectable target, Guid connectionTypeId);
    bool IsLogicallyConnected(SizerLogicalConnectable connectable, Guid connectionTypeId);
    IReadOnlyList<SizerLogicalConnection> GetLogicalConnections(SizerLogicalConnectable connectable, Guid connectionTypeId);
}
