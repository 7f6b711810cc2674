/*
 * Declares a lookup of connected external sensor module info for a control unit and given ids.
 */
namespace Shared.CE.Infrastructure.Interfaces;

public interface IDriveCliqForCeDataFactory
{
    IEnumerable<SmeConnectionInfoForCe24V> GetConnectedSensorModuleExternalsForCe(string controlUnitId, string[] smeIds);
}
