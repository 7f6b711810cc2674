/*
 * Exports its device type with slots starting at index 2 and one leading power-module line
 * carrying the device's power supply option.
 */
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class Et200ProExporter : BaseDeviceExporter
{
    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        return "ET200pro";
    }

    protected override void WriteStartSlots(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        // This slot name contains a space, so it is written inside double quotes, unlike the other
        // start-slot names.
        stringBuilder.AppendLine($"\t{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}\"slot1Power module\" {IsDefinedAs} {GetPowerSupplyOption(optionHandlingDevice)};");
    }
}
