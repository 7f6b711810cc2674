/*
 * Looks up DriveCliq cables, accessories, hub consumptions and predefined connection data by order
 * number, and filters cables by module-end and motor-end connectors, length and optional cable
 * properties. The single-item lookups can return null.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces.Database;

/// <summary>
/// Database access for DRIVE-CLiQ cables, accessories, hubs and predefined connections
/// (implemented by the database adapter DriveCliqDbAdapter).
/// </summary>
public interface IDBAdapterForDriveCliq
{
    DriveCliqCable? GetDriveCliqCableByOrderNumber(string orderNumber);

    /// <summary>
    /// Connector lists are given for both cable ends, module end first; has24VCore and isTrailable
    /// are nullable.
    /// </summary>
    List<DriveCliqCable> GetRelevantDriveCliqCables(IList<DriveCliqConnector> moduleEndConnectors, IList<DriveCliqConnector> motorEndConnectors, double length, bool? has24VCore, bool? isTrailable);

    List<DriveCliqAccessory> GetDriveCliqAccessories();

    DriveCliqAccessory? GetDriveCliqAccessory(string orderNumber);

    IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string orderNumber, string shortOptions);

    /// <summary>
    /// Overload that additionally takes the connector lists, length and has24VCore, but no
    /// isTrailable.
    /// </summary>
    IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string orderNumber, string shortOptions, IList<DriveCliqConnector> moduleEndConnectors, IList<DriveCliqConnector> motorEndConnectors, double length, bool? has24VCore);

    /// <summary>
    /// Returns a nullable consumption per order number.
    /// </summary>
    IReadOnlyDictionary<string, double?> GetHubConsumptions(IEnumerable<string> orderNumbers);

    IList<PredefinedDQConnectionData> GetPredefinedDqConnectionData(string orderNumber, string shortOptions);
}
