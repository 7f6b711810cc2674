using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Puts DRIVE-CLiQ endpoints in the order in which they are connected or shown.
/// </summary>
public interface IEndpointArranger
{
    IReadOnlyList<DriveCliqEndpoint> Arrange(IEnumerable<DriveCliqEndpoint> endpoints);
}
