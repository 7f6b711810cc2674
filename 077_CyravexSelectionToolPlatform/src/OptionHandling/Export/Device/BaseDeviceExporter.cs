/*
 * Turns an option-handling device into tab-indented declaration and assignment lines written into
 * a StringBuilder. AppendVariables emits the declarations once per device. AppendCodeBlock walks
 * the device's records in order and, for each one, writes the header fields, then the
 * WriteStartSlots hook, then the slot assignments. A selected record with a nonzero option index
 * also gets two selection lines. Every record member is addressed as the device name plus the
 * record's option index in brackets. Subclasses supply the slot start index and the type record
 * suffix, and may override the slot hooks.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Text;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;

internal abstract class BaseDeviceExporter
{
  protected const string Tab              = "\t";
  protected const string TypeRecord       = "typeRecord196";
  protected const string IsDefinedAs      = ":=";
  protected const string SlotNumberReal   = ".slotNumberReal";
  protected const string SlotProperty     = ".slotProperty";

  /// <summary>
  /// When an override returns false, the base WriteSlotValues writes nothing, but WriteStartSlots
  /// still runs for each record.
  /// </summary>
  protected virtual bool ExportSlots => true;

  protected abstract int    GetSlotStartIndex(OptionHandlingDevice device);
  protected abstract string GetTypeRecordIdentifier(OptionHandlingDevice device);

  public void AppendCodeBlock(StringBuilder stringBuilder, OptionHandlingDevice optionHandlingDevice)
  {
    foreach (var optionRecord in optionHandlingDevice.Records)
    {
      WriteBasicInformation(stringBuilder, optionHandlingDevice, optionRecord);
      WriteStartSlots(stringBuilder, optionHandlingDevice, optionRecord);
      WriteSlotValues(stringBuilder, optionHandlingDevice, optionRecord);
      // Records with option index 0 never emit doConfig or variants lines, even when selected;
      // each record that qualifies appends its own pair of lines.
      if (optionRecord.Selected && optionRecord.ConfigurationOptionIndex != 0)
      {
        WriteSelectedConfig(stringBuilder, optionHandlingDevice, optionRecord);
      }
    }
  }

  /// <summary>
  /// Empty hook: overrides may fill column 1 of the slot grid, which the base code leaves empty and
  /// prints right after column 0 of the same row.
  /// </summary>
  protected virtual void AppendPossibleBaseUnitValues(string[,] slotValues,
                                                      KeyValuePair<Cyravex.Business.SelectionTool.Model.Slot, SlotArticle> slotArticleTuple,
                                                      int currentSlotPosition,
                                                      OptionRecord optionRecordPluggedModule,
                                                      OptionHandlingDevice optionHandlingDevice,
                                                      BaseUnit lastBaseUnit)
  {
  }

  public void AppendVariables(StringBuilder builder, OptionHandlingDevice optionHandlingDevice)
  {
    var deviceName = GetTiaPortalDeviceName(optionHandlingDevice.Device);
    var typeRecord = GetTypeRecord196(optionHandlingDevice);
    // With any record the variable is an array, since assignment lines index it as [n];
    // e.g. 3 records declare Array[0..2].
    var isArray    = optionHandlingDevice.OptionRecordCount > 0;

    var typeId = isArray
      ? $"Array[0..{optionHandlingDevice.OptionRecordCount - 1}] of \"{typeRecord}\""
      : $"\"{typeRecord}\"";

    builder.AppendLine($"{Tab}{deviceName} : {typeId};");
    builder.AppendLine($"{Tab}{deviceName}Status : DWord;");
    builder.AppendLine($"{Tab}doConfig{deviceName} : Bool;");
    builder.AppendLine($"{Tab}variants{deviceName} : Int;");
  }

  /// <summary>
  /// Returns the device name, the index in brackets and a trailing dot, so callers append a member
  /// name directly, e.g. "OHX[2].blockID".
  /// </summary>
  protected string GetDeviceConfigurationOptionBlock(OptionHandlingDevice device, int option)
  {
    var deviceName = GetTiaPortalDeviceName(device.Device);
    return $"{deviceName}[{option}].";
  }

  protected string GetDeviceConfigurationOptionBlock(OptionHandlingDevice device, OptionRecord option)
  {
    var deviceName = GetTiaPortalDeviceName(device.Device);
    return $"{deviceName}[{option.ConfigurationOptionIndex}].";
  }

  /// <summary>
  /// Indexes the slot by its Name text, not by its rack position.
  /// </summary>
  protected string GetDeviceConfigurationOptionSlotBlock(OptionHandlingDevice device, OptionRecord option, Cyravex.Business.SelectionTool.Model.Slot slot)
  {
    return GetDeviceConfigurationOptionBlock(device, option) + "slot[" + slot.Name + "]";
  }

  protected string GetDeviceConfigurationOptionSlotBlock(OptionHandlingDevice device, OptionRecord option, int slotIndex)
  {
    return $"{GetDeviceConfigurationOptionBlock(device, option)}slot[{slotIndex}]";
  }

  protected int GetPowerSupplyOption(OptionHandlingDevice device) => device.HasPowerSupply ? 1 : 0;

  /// <summary>
  /// The base value 0 marks an empty slot, and WriteSlotValues compares against it to decide
  /// whether the position counter advances.
  /// </summary>
  protected virtual int GetSlotNotPresentNumber(OptionHandlingDevice optionHandlingDevice)
  {
    return 0;
  }

  protected virtual int GetFirstSlotPosition(OptionHandlingDevice device)
  {
    return GetSlotStartIndex(device);
  }

  /// <summary>
  /// Strips spaces and hyphens and adds the OH prefix, so a device named "Rack A-1" becomes
  /// "OHRackA1"; names that differ only in those characters map to the same result.
  /// </summary>
  private string GetTiaPortalDeviceName(Cyravex.Business.SelectionTool.Model.Device device)
  {
    const string prefix = "OH";
    return prefix + device.Name
                          .Replace(" ", string.Empty)
                          .Replace("-", string.Empty);
  }

  protected string GetTypeRecord196(OptionHandlingDevice device)
  {
    return TypeRecord + GetTypeRecordIdentifier(device);
  }

  private void WriteBasicInformation(StringBuilder stringBuilder,
                                     OptionHandlingDevice optionHandlingDevice,
                                     OptionRecord optionRecord)
  {
    var block = GetDeviceConfigurationOptionBlock(optionHandlingDevice, optionRecord);
    stringBuilder.AppendLine($"{Tab}{block}blockLength {IsDefinedAs} {optionHandlingDevice.BlockLength};");
    stringBuilder.AppendLine($"{Tab}{block}blockID {IsDefinedAs} 196;");
    stringBuilder.AppendLine($"{Tab}{block}\"version\" {IsDefinedAs} {optionHandlingDevice.Version};");
    stringBuilder.AppendLine($"{Tab}{block}versionSub {IsDefinedAs} {optionHandlingDevice.SubVersion};");
  }

  private void WriteSelectedConfig(StringBuilder stringBuilder,
                                   OptionHandlingDevice optionHandlingDevice,
                                   OptionRecord optionRecord)
  {
    var deviceName = GetTiaPortalDeviceName(optionHandlingDevice.Device);
    stringBuilder.AppendLine($"{Tab}doConfig{deviceName} {IsDefinedAs} TRUE;");
    stringBuilder.AppendLine($"{Tab}variants{deviceName} {IsDefinedAs} {optionRecord.ConfigurationOptionIndex};");
  }

  protected virtual void WriteSlotValues(StringBuilder stringBuilder,
                                         OptionHandlingDevice optionHandlingDevice,
                                         OptionRecord optionRecord)
  {
    if (!ExportSlots)
    {
      return;
    }

    var currentSlotPosition = GetFirstSlotPosition(optionHandlingDevice);
    // Grid of 100 rows indexed by slot number minus one, so slot names must parse to 1..100;
    // column 0 holds the slot line and column 1 is left to AppendPossibleBaseUnitValues.
    var slotValues          = new string[100, 2];

    // Keeps slots that are at or past the start index by both rack position and numeric name,
    // ordered by rack position. The name is parsed only when the position test passes, and a
    // non-numeric name throws FormatException.
    var slotTuples = optionRecord.PluggedModule
                                 .Where(p => p.Key.SlotPositionInRack >= GetSlotStartIndex(optionHandlingDevice) &&
                                             !(Convert.ToInt32(p.Key.Name) < GetSlotStartIndex(optionHandlingDevice)))
                                 .OrderBy(p => p.Key.SlotPositionInRack);

    foreach (var slotArticleTuple in slotTuples)
    {
      var slotNumber = Convert.ToInt32(slotArticleTuple.Key.Name);
      // Empty slots get the not-present number and filled slots get the running position; with
      // start 1 and slots empty, filled, filled, the values are 0, 1, 2.
      var slotValue = null == slotArticleTuple.Value.Article
        ? GetSlotNotPresentNumber(optionHandlingDevice)
        : currentSlotPosition;


      // Only ET200_SP devices address the .slotNumberReal member of the slot.
      var slotExtension = optionHandlingDevice.Device.DeviceTypeId == "ET200_SP" ? SlotNumberReal : string.Empty;
      slotValues[slotNumber - 1, 0] = $"{Tab}{GetDeviceConfigurationOptionSlotBlock(optionHandlingDevice, optionRecord, slotArticleTuple.Key)}{slotExtension} {IsDefinedAs} {slotValue};";

      // Looks up the entry whose slot name equals the running position, which need not be the slot
      // being handled. When nothing matches, the default pair has a null Value, so the base unit
      // is null.
      var pluggedModel =
        optionRecord.PluggedModule.FirstOrDefault(p => p.Key.Name == currentSlotPosition.ToString());
      var baseUnit = pluggedModel.Value?.BaseUnit;

      AppendPossibleBaseUnitValues(slotValues,
                                   slotArticleTuple,
                                   currentSlotPosition,
                                   optionRecord,
                                   optionHandlingDevice,
                                   baseUnit);

      // The position advances only for slots that did not get the not-present number, so filled
      // modules are numbered without gaps.
      if (slotValue != GetSlotNotPresentNumber(optionHandlingDevice)) currentSlotPosition++;
    }

    // A rectangular array enumerates row by row, so lines come out by slot number with column 0
    // before column 1, whatever order the slots were processed in; null or empty cells are
    // skipped.
    foreach (var slotValue in slotValues)
    {
      if (!string.IsNullOrEmpty(slotValue))
      {
        stringBuilder.AppendLine(slotValue);
      }
    }
  }

  protected virtual void WriteStartSlots(StringBuilder stringBuilder,
                                         OptionHandlingDevice optionHandlingDevice,
                                         OptionRecord optionRecord)
  {
  }
}
