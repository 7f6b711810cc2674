/*
 * Exports slot values for its device type starting at slot 2. Each slot gets its running position,
 * or 127 when no article is plugged.
 */
using Cyravex.SelectionTool.Platform.OptionHandling.Model;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class Et200MpExporter : BaseDeviceExporter
{
    protected override bool ExportSlots => true;

    protected override int GetSlotNotPresentNumber(OptionHandlingDevice optionHandlingDevice)
    {
        return 127;
    }

    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        return "ET200MP";
    }

    protected override void WriteSlotValues(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        var currentSlotPosition = GetSlotStartIndex(optionHandlingDevice);
        // Slot names are parsed as integers, so a non-numeric name throws, and slots below 2 are
        // skipped. For example, names 1, 2 and 5 with slot 5 empty give slot2 = 2 and slot3 = 127.
        foreach (var slotArticleTuple in optionRecord.PluggedModule.Where(p => System.Convert.ToInt32(p.Key.Name) >= GetSlotStartIndex(optionHandlingDevice)))
        {
            var slotNotPresentNumber = slotArticleTuple.Value == null ? GetSlotNotPresentNumber(optionHandlingDevice) : currentSlotPosition;
            stringBuilder.AppendLine($"\t{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}slot{currentSlotPosition} {IsDefinedAs} {slotNotPresentNumber};");

            // increment for empty and non-empty slots
            if (slotNotPresentNumber != 0)
            {
                currentSlotPosition++;
            }
        }
    }
}
