using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Drops the DRIVE-CLiQ endpoints that take no part in a topology.
/// </summary>
public interface IEndpointFilter
{
    IEnumerable<DriveCliqEndpoint?> Filter(IEnumerable<DriveCliqEndpoint?> endpoints);
}
