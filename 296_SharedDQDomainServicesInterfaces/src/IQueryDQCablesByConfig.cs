using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Finds DRIVE-CLiQ cables matching a configuration.
/// </summary>
public interface IQueryDQCablesByConfig
{
    IReadOnlyList<DriveCliqConfiguratorCableResult> GetDQCables(CableQueryInput input);

    DriveCliqCable GetCableByOrderNumber(string orderNumber);
}
