/*
 * Exposes a setter for a graph and a globalization service, next to a query that returns the
 * endpoints of the equipment with a given accessor id.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;

namespace Shared.Common.Infrastructure.Commons.DriveCliq;

public interface IDriveCliqEndpointAdapter
{
    void SetTstDependencies(IReadOnlyGraph graph, ISizerGlobalization sizerGlobalization);
    
    /// <summary>
    /// Returns all endpoints of given equipment.
    /// </summary>
    IEnumerable<DriveCliqEndpoint> GetEndpoints(string accessorId);
}
