// Type names that the V130 AutomationML export writes for IPC thin clients (the literals that V140 uses inline).
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

internal static class KnownDeviceTypeNames
{
    public const string IndustrialThinClients = "IndustrialThinClients";
}

internal static class KnownIdentifierTypeNames
{
    public const string OrderNumber = "OrderNumber";
}
