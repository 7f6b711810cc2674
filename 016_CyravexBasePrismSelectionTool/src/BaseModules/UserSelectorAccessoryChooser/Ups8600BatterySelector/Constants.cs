/*
 * String keys for the UPS8600 battery selector page: page title and description, popup headers,
 * input labels, buffer time texts and the three battery life options.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector;

public static class Constants
{
    /// <summary>
    /// These are const, so the compiler copies each value into every caller, and changing one needs
    /// those callers rebuilt.
    /// </summary>
    public const string BatterySelectorPageTitleId = "MDC.AccessoriesChooser.Ups8600Batteries";
    public const string BatterySelectorPageDescriptionId = "MDC.AccessoriesChooser.Ups8600Batteries.Description";
    public const string PopupHeaderBuf = "PsuAssistant.UPS8600.PopupHeaderBuf";
    public const string PopupHeaderBat = "PsuAssistant.UPS8600.PopupHeader";

    public const string BufferingLoad = "PsuAssistant.Ups8600Page.BufferingLoad";
    public const string AmbientTemperature = "PsuAssistant.Ups8600Page.AmbientTemperature";

    public const string ActualBufferTime = "PsuAssistant.Ups8600Page.BatteryConfiguration.ActualBufferTime";

    public const string ActualBufferTimeInSeconds = "PsuAssistant.Ups8600Page.BatteryConfiguration.ActualBufferTimeInSeconds";

    public const string BufferTimeInMinutesDescription = "PsuAssistant.Ups8600Page.BufferTimeInMinutes.Description";

    public const string BufferTimeInSecondsDescription = "PsuAssistant.Ups8600Page.BufferTimeInSeconds.Description";

    public const string BufferTimeInMinutes = "PsuAssistant.Ups8600Page.BufferTimeInMinutes";

    public const string BufferTimeInSeconds = "PsuAssistant.Ups8600Page.BufferTimeInSeconds";

    /// <summary>
    /// This top-level key shares its name with the nested
    /// Ups8600BatterySelector.UseLongServiceLifeBatteries struct, but they are separate members, so
    /// references must be qualified to pick one.
    /// </summary>
    public const string UseLongServiceLifeBatteries = "PsuAssistant.Ups8600Page.UseLongServiceLifeBatteries";

    public struct Ups8600BatterySelector
    {
        public struct UseLongServiceLifeBatteries
        {
            public struct AvailableOptions
            {
                /// <summary>
                /// The option values do not extend the parent key; each one is a complete key of
                /// its own under PsuAssistant.Ups8600Page.
                /// </summary>
                public const string Yes = "PsuAssistant.Ups8600Page.LongLastingBatteries";
                public const string No = "PsuAssistant.Ups8600Page.NormalLastingBatteries";
                public const string Indifferent = "PsuAssistant.Ups8600Page.AnyBatteries";
            }
        }
    }
}
