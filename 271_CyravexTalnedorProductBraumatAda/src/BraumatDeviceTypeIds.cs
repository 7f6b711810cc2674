/*
 * Holds fixed GUID identifiers for two device types, parsed once when the class is first used.
 */
namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public static class BraumatDeviceTypeIds
{
    public static readonly Guid BraumatDevice = Guid.Parse("56CA5242-F933-47F7-BE55-05CDC38FEDFE");
    public static readonly Guid SoftwareDevice = Guid.Parse("966BBF56-44CD-44F7-A824-5DE204A8D6B1");
}
