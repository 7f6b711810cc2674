/*
 * Flat element names for the page, plus BatteryUnit names built from one private prefix.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector;
/// <summary>
/// Structure element ids for the battery selector page control elements on the UPS8600 configurator page
/// </summary>
public struct StructureNames
{
    public const string Ups8600BatterySelector = "Ups8600BatterySelector";
    public const string Ups8600BatterySelectorPage = "Ups8600BatterySelectorPage";
    public const string BufferTimeInMinutes = "BufferTimeInMinutes";
    public const string BufferTimeInSeconds = "BufferTimeInSeconds";
    /// <summary>
    /// The Max entries are separate names from BufferTimeInMinutes and BufferTimeInSeconds, so
    /// limits and values are addressed independently.
    /// </summary>
    public const string BufferTimeInMinutesMax = "BufferTimeInMinutesMax";
    public const string BufferTimeInSecondsMax = "BufferTimeInSecondsMax";
    public const string BufferingLoad = "BufferingLoad";
    public const string AmbientTemperature = "AmbientTemperature";
    public const string LongServiceLifeBatteries = "LongServiceLifeBatteries";
    public const string Ups8600DeviceUnitList = "Ups8600DeviceUnitList";
    public const string BatteryConfigurations = "BatteryConfigurations";
    public const string SelectedBatteryConfiguration = "SelectedBatteryConfiguration";
    public const string BufferTimeSum = "BufferTimeSum";

    public struct BatteryUnit
    {
        /// <summary>
        /// The prefix ends in a dot: Mlfb becomes "BatteryUnit.Mlfb", while Name stays
        /// "BatteryUnit" with no dot.
        /// </summary>
        private const string Base = "BatteryUnit.";

        public const string Name = "BatteryUnit";
        public const string Mlfb = Base + "Mlfb";
        public const string Count = Base + "Count";
        public const string BufferTime = Base + "BufferTime";
        public const string BufferTimeVisible = Base + "BufferTimeVisible";
    }
}
