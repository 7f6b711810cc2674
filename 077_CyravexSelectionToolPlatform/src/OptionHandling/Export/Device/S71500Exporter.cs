/*
 * Exports its device type with two start lines, a slot-0 power module carrying the power supply
 * option and a slot-1 CPU. Slots then start at index 2, with 255 as the slot-not-present number.
 */
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class S71500Exporter : BaseDeviceExporter
{
    protected override int GetSlotNotPresentNumber(OptionHandlingDevice optionHandlingDevice)
    {
        return 255;
    }

    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        return "S71500central";
    }

    protected override void WriteStartSlots(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        // The option block is computed once and shared by both lines, which keep the power module
        // before the CPU.
        var configId = GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord);
        stringBuilder.AppendLine($"\t{configId}slot0PowerModule {IsDefinedAs} {GetPowerSupplyOption(optionHandlingDevice)};");
        stringBuilder.AppendLine($"\t{configId}slot1CPU {IsDefinedAs} 1;");
    }
}
