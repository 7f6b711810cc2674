using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.DomainModel;

namespace Shared.DQ.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the DRIVE-CLiQ hubs stored on a device.
/// </summary>
public interface IReadOnlyHubAdapter : IReadOnlyIdentifiable
{
    IReadOnlyList<DriveCliqHub> GetHubs();
}

/// <summary>
/// Read and write access to the DRIVE-CLiQ hubs stored on a device.
/// </summary>
public interface IHubAdapter : IReadOnlyHubAdapter
{
    void SaveHubs(IReadOnlyList<DriveCliqHub> hubs);
}
