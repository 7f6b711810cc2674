/*
 * Writes the ET200_AL slot section of each record, spreading slots over two connections: counter
 * values 2 to 17 fall on connection 1 and 18 onward on connection 2. A running counter starting at
 * 2 feeds GetInterfaceIndex and GetSlotIndex, and an interface pair is written before slot 1 of
 * each connection. Every slot yields a slotNumberReal line and a slotProperty line whose value is
 * always 0.
 */
using System.Text;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal class Et200AlExporter : BaseDeviceExporter
{
  private const int Slot1Index = 1;
  private const int Slot2Index = 2;

  /// <summary>
  /// Last counter value on connection 1; values above it move to connection 2.
  /// </summary>
  private const int RackLength = 17;

  protected override int GetSlotStartIndex(OptionHandlingDevice device)
  {
    return Slot2Index;
  }

  protected override string GetTypeRecordIdentifier(OptionHandlingDevice device)
  {
    return "ET200AL";
  }

  /// <summary>
  /// Replaces the base slot logic entirely, so ExportSlots and AppendPossibleBaseUnitValues have no
  /// effect for this device type.
  /// </summary>
  protected override void WriteSlotValues(StringBuilder stringBuilder,
                                          OptionHandlingDevice optionHandlingDevice,
                                          OptionRecord optionRecord)
  {
    var slotCounter = Slot2Index;

    // Skips only rack position 0 and applies no sorting, so slots are numbered in the record's
    // enumeration order.
    var slotConfigurations = optionRecord.PluggedModule
                                         .Where(p => p.Key.SlotPositionInRack != 0);
    foreach (var slotArticleTuple in slotConfigurations)
    {
      var interfaceIndex = GetInterfaceIndex(slotCounter);
      var slotIndex      = GetSlotIndex(slotCounter);
      // Empty slots print the base not-present number 0 and do not advance the counter, so the
      // next module takes the same slot index.
      var slotValue      = null == slotArticleTuple.Value.Article ? GetSlotNotPresentNumber(optionHandlingDevice) : slotCounter;

      // Interface lines are written before the first slot of each connection: index 1 starts
      // connection 1 and connection 2.
      if (slotIndex is Slot1Index)
      {
        // write interface index
        WriteInterfaceLines(stringBuilder, optionHandlingDevice, optionRecord, interfaceIndex);
      }

      var slotLine      = GetSlotLine(SlotNumberReal, interfaceIndex, slotIndex, slotValue, optionHandlingDevice, optionRecord);
      var slotLineProp  = GetSlotLine(SlotProperty, interfaceIndex, slotIndex, slotValue: 0, optionHandlingDevice, optionRecord);

      stringBuilder.AppendLine(slotLine);
      stringBuilder.AppendLine(slotLineProp);

      if (slotValue != GetSlotNotPresentNumber(optionHandlingDevice)) slotCounter++;
    }
  }

  private void WriteInterfaceLines(StringBuilder stringBuilder,
                                   OptionHandlingDevice optionHandlingDevice,
                                   OptionRecord optionRecord,
                                   int interfaceIndex)
  {
    // Connection 1's interface line gets the value 0 and connection 2's gets 1; the property line
    // always gets 0.
    const int indexOffset = 1;
    var interfaceSlotIndex = interfaceIndex - indexOffset;

    var interfaceLine     = GetInterfaceLine(SlotNumberReal, interfaceIndex, interfaceSlotIndex, optionHandlingDevice, optionRecord);
    var interfaceLineProp = GetInterfaceLine(SlotProperty, interfaceIndex, 0, optionHandlingDevice, optionRecord);

    stringBuilder.AppendLine(interfaceLine);
    stringBuilder.AppendLine(interfaceLineProp);
  }

  private int GetInterfaceIndex(int slotCounter)
  {
    // Counter 17 stays on connection 1, while 18 returns 2.
    if (slotCounter > (RackLength))
    {
      return Slot2Index;
    }

    return Slot1Index;
  }

  /// <summary>
  /// Connection 1 maps counter n to n-1 (2 becomes 1); connection 2 maps n to n-17 (18 becomes 1).
  /// So index 1 marks the first slot of each connection.
  /// </summary>
  private int GetSlotIndex(int slotCounter)
  {
    if (slotCounter > (RackLength))
    {
      return slotCounter - RackLength;
    }

    return slotCounter - 1;
  }

  private string GetSlotLine(string propertyString,
                             int    interfaceIndex,
                             int    slotIndex,
                             int    slotValue,
                             OptionHandlingDevice optionHandlingDevice,
                             OptionRecord optionRecord)
  {
    // For counter 4 this yields a tab followed by OHName[k].ETcon1Slot[3].slotNumberReal := 4;.
    return $"{Tab}{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}ETcon{interfaceIndex}Slot[{slotIndex}]{propertyString} {IsDefinedAs} {slotValue};";
  }

  private string GetInterfaceLine(string propertyString,
                                  int    interfaceIndex,
                                  int    slotValue,
                                  OptionHandlingDevice optionHandlingDevice,
                                  OptionRecord optionRecord)
  {
    return $"{Tab}{GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord)}ETcon{interfaceIndex}Interface{propertyString} {IsDefinedAs} {slotValue};";
  }
}
