/*
 * Holds a section name, a device type and their accessory visibility connectors. The sequence is
 * stored as passed, not copied or checked.
 */
namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class AccessoryPageConnection
{
    public AccessoryPageConnection(string sectionName, string deviceType, IEnumerable<AccessoryVisibilityInspectorConnector> accessories)
    {
        SectionName = sectionName;
        DeviceType = deviceType;
        Accessories = accessories;
    }

    public IEnumerable<AccessoryVisibilityInspectorConnector> Accessories { get; }

    public string DeviceType { get; }

    public string SectionName { get; }
}
