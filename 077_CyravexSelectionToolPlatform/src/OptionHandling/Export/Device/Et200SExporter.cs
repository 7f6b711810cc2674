/*
 * Exports its device type with slots starting at index 2, preceded by a slot-1 power-module line
 * carrying the device's power supply option.
 */
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class Et200SExporter : BaseDeviceExporter
{
    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        return "ET200S";
    }

    protected override void WriteStartSlots(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        // This has the same shape as the Et200Pro line, but the slot name has no space and needs
        // no quotes.
        stringBuilder.AppendLine($"\t{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}slot1PowerModule {IsDefinedAs} {GetPowerSupplyOption(optionHandlingDevice)};");
    }
}
