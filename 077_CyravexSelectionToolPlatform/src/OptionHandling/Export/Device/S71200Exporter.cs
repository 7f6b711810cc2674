/*
 * Exports its device type as a single slot-1 CPU line. Slot export is switched off and
 * WriteSlotValues is overridden to write nothing, so no module slots appear.
 */
using Cyravex.SelectionTool.Platform.OptionHandling.Model;
using System.Text;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class S71200Exporter : BaseDeviceExporter
{
    protected override bool ExportSlots => false;

    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        return "S71200central";
    }

    protected override void WriteSlotValues(StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
    }

    /// <summary>
    /// The CPU slot value is a fixed 1 and is not derived from the device.
    /// </summary>
    protected override void WriteStartSlots(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        stringBuilder.AppendLine($"\t{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}slot1CPU {IsDefinedAs} 1;");
    }
}
