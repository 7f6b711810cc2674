/*
 * Page-template names used by the tracking models, with values that match targets in PageData's
 * module table. PageData and PageReadyTrackingData compare against DeviceConfig, and
 * PageReadyTrackingData compares against GlobalSearch to validate search events.
 */
namespace Cyravex.Base.Tracking.Models.PageReady;

internal static class Constants
{
    public const string DeviceConfig = "Device-Config";
    public const string Start = "Start";
    public const string NewDevice = "New-Device";
    public const string Solutions = "Solutions";
    public const string Nets = "Nets";
    public const string OrderList = "Order-List";
    public const string GlobalSearch = "Global-Search";
    public const string Settings = "Settings";
    public const string EquipmentIdentifier = "PlantLocations";
    public const string Dc24V = "DC24V";
    public const string ExportTasks = "ExportTasks";
    public const string SizerDriveView = "DriveViews";
    public const string SafetyEvaluation = "SafetyEvaluation";
    public const string MainCircuitView = "MainCircuitView";
}
