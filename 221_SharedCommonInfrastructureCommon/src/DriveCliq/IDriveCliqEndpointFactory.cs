/*
 * Creates the DriveCliq endpoints for the equipment identified by an accessor id.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.Common.Infrastructure.Commons.DriveCliq;

public interface IDriveCliqEndpointFactory
{
    IEnumerable<DriveCliqEndpoint> Create(string accessorId);
}
