/*
 * Holds the mutable state of one export: two SystemCounter instances and the accessory flag copied
 * from AmlExportSettings.
 */
using Cyravex.SelectionTool.Platform.AutomationMl.Common.Export;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

namespace Cyravex.SelectionTool.Platform.AutomationMl
{
    class ExportState
    {
        /// <summary>
        /// Always starts at 1 and steps by 1, while the PROFINET counter takes its start and step
        /// from the settings.
        /// </summary>
        public SystemCounter ProfibusSystemCounter { get; } = new (1, 1);

        public SystemCounter ProfinetSystemCounter { get; }

        public bool ExportAccessories { get; }

        public ExportState(AmlExportSettings settings)
        {
            ExportAccessories = settings.ExportAccessories;
            ProfinetSystemCounter = new SystemCounter(settings.ProfinetSystemCounterStartIndex, settings.ProfinetSystemCounterIncrement);
        }
    }
}
