/*
 * Exports its device type in two variants chosen by IsCpuDevice. CPU devices get a distinct type
 * record identifier, a slot-1 CPU line and slots beginning at position 2, while other devices
 * start at position 1. It also writes per-slot base-unit values, and empty slots get 0.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;
using System.Collections.Generic;
using System.Text;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class Et200SpExporter : BaseDeviceExporter
{
    protected override void AppendPossibleBaseUnitValues(string[,] slotValues, KeyValuePair<Slot, SlotArticle> slotArticleTuple,
        int currentSlotPosition, OptionRecord optionRecordPluggedModule, OptionHandlingDevice optionHandlingDevice, Cyravex.SelectionTool.Platform.OptionHandling.Model.BaseUnit lastBaseUnit)
    {
        // Writes only when the slot holds both an article and a base unit, into row
        // currentSlotPosition - 1 and column 1, so slot 1 fills row 0.
        if (slotArticleTuple.Value.Article is not null && slotArticleTuple.Value.BaseUnit != null)
        {
            var baseUnit = slotArticleTuple.Value.BaseUnit;
            // first base unit or base unit different to the previous one (with or without infeed) is set to "True" (1)
            var retainedInfeedValue = lastBaseUnit is not null && baseUnit.WithInfeed == lastBaseUnit.WithInfeed ? 0 : 1;
            slotValues[currentSlotPosition - 1, 1] = $"\t{GetDeviceConfigurationOptionSlotBlock(optionHandlingDevice, optionRecordPluggedModule, currentSlotPosition)}{SlotProperty} {IsDefinedAs} {retainedInfeedValue};";
        }
    }

    protected override int GetSlotNotPresentNumber(OptionHandlingDevice optionHandlingDevice)
    {
        return 0;
    }

    protected override int GetSlotStartIndex(OptionHandlingDevice device)
    {
        return 1;
    }

    /// <summary>
    /// On CPU devices, position 1 is taken by the CPU line from WriteStartSlots.
    /// </summary>
    protected override int GetFirstSlotPosition(OptionHandlingDevice device)
    {
        if (!device.IsCpuDevice) return 1;

        return 2;
    }

    protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
    {
        if (!device.IsCpuDevice) return "ET200SP";

        return "ET200SPcentral";
    }

    protected override void WriteStartSlots(System.Text.StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice, OptionRecord optionRecord)
    {
        if (optionHandlingDevice.IsCpuDevice)
        {
            stringBuilder.AppendLine($"\t{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}slot1CPU {IsDefinedAs} 1;");
        }
    }
}
