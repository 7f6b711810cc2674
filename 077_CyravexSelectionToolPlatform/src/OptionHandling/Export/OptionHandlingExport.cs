/*
 * Builds an option-handling document from a solution graph and returns it as a stream. Export
 * picks the devices whose ConfigurationControl property is true and reads the configuration
 * options once. For each device it collects the rack slots, the module plugged into each, version
 * data, block length, and CPU and power-supply flags into an OptionHandlingDevice. Each device
 * gets one OptionRecord per configuration option, listing every slot but keeping the module only
 * when it is connected to that option. WriteFile runs last, after every device has been added.
 */
using System.IO;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.OptionHandling.Export.Device;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export;

public class OptionHandlingExport
{
  private readonly IProductService _productService;

  public OptionHandlingExport(IProductService productService)
  {
    _productService = productService;
  }


  private void AddOptionHandling(ISolutionGraph solutionGraph,
                                 OptionHandlingDocument document,
                                 Cyravex.Business.SelectionTool.Model.Device device,
                                 IEnumerable<ConfigurationOption> configurationOptions)
  {

    var version    = DeviceTypeOptionHandlingMapping.GetVersion(device.DeviceTypeId);
    var subVersion = DeviceTypeOptionHandlingMapping.GetSubVersion(device.DeviceTypeId);
    var slots      = GetSlots(solutionGraph, device).ToList();

    var blockLength = CalculateBlockLength(slots, device);


    // Keys every slot to its plugged module, which may be null; a slot that the racks list twice
    // makes ToDictionary throw.
    var slotArticleDictionary = slots.ToDictionary(slot => slot, slot => slot.PluggedModule(solutionGraph));

    // True when any plugged module belongs to the Cpu article group; empty slots are skipped.
    var hasCpu = slotArticleDictionary.Select(keyValuePair => keyValuePair.Value)
            .Any(module => module != null && _productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

    var hasPowerSupply = slotArticleDictionary.Select(keyValuePair => keyValuePair.Value)
            .Any(module => module != null && _productService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply"));

    var optionHandlingDevice = new OptionHandlingDevice(device,
                                                        version,
                                                        subVersion,
                                                        hasCpu,
                                                        blockLength,
                                                        hasPowerSupply);

    var optionRecords = GetOptionRecords(solutionGraph, configurationOptions, slotArticleDictionary);

    optionHandlingDevice.Records.AddRange(optionRecords);
    document.AddOptionHandlingDevice(optionHandlingDevice);
  }


  /// <summary>
  /// Four fixed entries plus one per slot, or two per slot for ET200_SP: 8 slots give 12, or 20 on
  /// ET200_SP.
  /// </summary>
  private int CalculateBlockLength(IEnumerable<Slot> slots, Cyravex.Business.SelectionTool.Model.Device device)
  {
    var slotCount = slots.Count();
    var magnifier = device.DeviceTypeId == "ET200_SP" ? 2 : 1;
    return 4 + slotCount * magnifier;
  }


  public Stream Export(OptionHandlingDocument document, ISolutionGraph solutionGraph)
  {
    var optionHandlingDevices    = GetOptionHandlingDevices(solutionGraph);
    // Materialised once so that every device reuses the same options in the same order.
    var configurationOptionsList = ConfigurationOptionHelper.GetConfigurationOptions(solutionGraph).ToList();

    foreach (var device in optionHandlingDevices)
    {
      AddOptionHandling(solutionGraph, document, device, configurationOptionsList);
    }

    return document.WriteFile();
  }

  private IEnumerable<Cyravex.Business.SelectionTool.Model.Device> GetOptionHandlingDevices(ISolutionGraph solutionGraph)
  {
    return solutionGraph.GetIdentifiables<Cyravex.Business.SelectionTool.Model.Device>()
                        .Where(device =>
                               {
                                 return GraphPropertiesHelper.GetBooleanProperty(device, "ConfigurationControl");
                               });
  }

  private IEnumerable<OptionRecord> GetOptionRecords(ISolutionGraph                        solutionGraph,
                                                     IEnumerable<ConfigurationOption>      configurationOptions,
                                                     Dictionary<Slot, Module> slotArticleDictionary)
  {
    var optionRecords = new List<OptionRecord>();

    foreach (var configurationOption in configurationOptions)
    {
      var optionRecord = new OptionRecord(configurationOption);

      foreach (var slotArticleTupel in slotArticleDictionary)
      {
        var module = slotArticleTupel.Value;
        var slot   = slotArticleTupel.Key;

        // A module not connected to this option is recorded as an empty slot, which the exporters
        // write as the not-present number.
        var articleToUse = null != module && ConfigurationOptionHelper.IsConnected(solutionGraph, configurationOption, module)
          ? module
          : null;

        var baseUnit = GetBaseUnit(solutionGraph, articleToUse);

        // Every record gets an entry for every slot, so all records of a device share the same
        // slot set.
        optionRecord.PluggedModule.Add(slot, new SlotArticle(articleToUse, baseUnit));
      }

      optionRecords.Add(optionRecord);
    }

    return optionRecords;
  }

  private BaseUnit GetBaseUnit(ISolutionGraph solutionGraph, Module pluggedModule)
  {
    if (null == pluggedModule)
    {
      return null;
    }

    // Uses the first accessory in the BaseUnit article group and ignores any others.
    var basicUnitArticle = pluggedModule.GetAccessories(solutionGraph)
            .Where(p => _productService.IsMemberOfArticleGroup(p.Mlfb, "BaseUnit")).FirstOrDefault();

    if (null == basicUnitArticle)
    {
      return null;
    }

    // The power-supply flag is set only when the property's string value equals "Mit" exactly.
    var usePowerSupply = _productService.GetArticlePropertyValue(basicUnitArticle.Mlfb, "Einspeisung").AsString() == "Mit";

    return new BaseUnit(usePowerSupply);
  }

  private static IEnumerable<Slot> GetSlots(ISolutionGraph solutionGraph, Cyravex.Business.SelectionTool.Model.Device device)
  {
    return device.GetArticlesUnplugged<Rack>(solutionGraph)
            .SelectMany(rack => rack.GetSlots(solutionGraph, false));
  }
}
