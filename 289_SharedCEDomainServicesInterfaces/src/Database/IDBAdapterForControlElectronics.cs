using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.DomainServices.Interfaces.Database;

/// <summary>
/// Database access for control electronics: control units, terminal modules, DRIVE-CLiQ hubs
/// (implemented by the database adapter ControlElectronicsDbAdapter).
/// </summary>
public interface IDBAdapterForControlElectronics
{
    DriveCliqHubData GetDriveCliqHubData(string driveCliqHubName);

    MaxEncoderCounts GetMaxEncoderCount(string orderNumber, string shortOptions);
}
