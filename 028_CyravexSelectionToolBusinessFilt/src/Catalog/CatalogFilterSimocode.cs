/*
 * Decides which catalog entries a Simocode device offers for a slot and whether each one is
 * enabled, setting IsEnabled and IsEnabledTextIds on the items it returns. For each call it looks
 * up once whether a Profibus module is plugged and which base unit is plugged first. For each item
 * it applies a slot whitelist when the parent folder id is SimocodeProV or SimocodeProS, and in
 * slot "BB" it drops display modules that the base unit rejects. It then builds the enabled state
 * in order: the addressing-plug rule resets it, and the base-unit and measuring-module
 * compatibility checks can only disable it, each replacing the text id list. Compatibility is read
 * from the configuration table as relation groups between two simple MLFBs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterSimocode : ICatalogFilter
{
  /// <summary>
  /// A pair of articles counts as compatible only when some relation group returned for them allows
  /// more than zero modules.
  /// </summary>
  private readonly ISimocodeConfigurationTable _configurationTable;

  private const string CatalogDisabledAddressingPlug = "CatalogDisabled.IndustrialControl.AddressingPlugDisabled";
  private const string SimocodeVGrundgeraet = "SimocodeVGrundgeraet";
  private const string SimocodeVStrom = "SimocodeVStrom";
  private const string SimocodeVStromSpannungV2 = "SimocodeVStromSpannungV2";
  private const string SimocodeVStromSpannungV2Trockenlaufschutz = "SimocodeVStromSpannungV2Trockenlaufschutz";
  private const string SimocodeVDigitalmodule = "SimocodeVDigitalmodule";
  private const string SimocodeVBedienbaustein = "SimocodeVBedienbaustein";
  private const string SimocodeVErdschlussmodul = "SimocodeVErdschlussmodul";
  private const string SimocodeVTemperaturmodul = "SimocodeVTemperaturmodul";
  private const string SimocodeVAnalogmodul = "SimocodeVAnalogmodul";
  private const string Accessories = "Zubehör";
  private const string SimocodeSStromerfassung = "SimocodeSStromerfassung";
  private const string SimocodeSGrundgeraete = "SimocodeSGrundgeraete";
  private const string SimocodeSBedienbausteine = "SimocodeSBedienbausteine";
  private const string SimocodeSModule = "SimocodeSModule";
  private const string SimocodeImUmSlotName = "IM/UM";
  private const string SimocodeGgSlotName = "GG";
  private const string SimocodeMmSlotName = "MM";
  private const string SimocodeBbSlotName = "BB";

  private const string SimocodeModuleIncompatibleTextId = "Simocode.ModuleIncompatible";
  private const string SimocodeBasicUnitIncompatibleTextId = "Simocode.BasicUnitIncompatible";
  private const string SimocodeCurrentVoltageModuleIncompatibleTextId = "Simocode.VoltageCurrentIncompatible";

  /// <summary>
  /// Used for every article-group lookup in this class, including the Profibus check.
  /// </summary>
  protected IProductService ProductService { get; }

  public CatalogFilterSimocode(
    ISimocodeConfigurationTable configurationTable,
    IProductService productService)
  {
    ProductService = productService;
    _configurationTable = configurationTable;
  }

  public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
    CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
  {
    ArgumentNullException.ThrowIfNull(device);
    ArgumentNullException.ThrowIfNull(productService);

    // A module of article group "Profibus" plugged in any of the device's racks lifts the
    // addressing-plug restriction for every item in this call.
    bool isProfibusGateway = device.GetPluggedModulesInRacksByArticleGroup("Profibus", solutionGraph, ProductService)
      .Any();

    var filteredCatalog = new List<CatalogItem>();

    // The first plugged module in group "BaseUnit" supplies the MLFB for both the slot rules and
    // the compatibility checks. Without one, slot "BB" offers nothing, and under the two
    // SimocodePro folders only slots "IM/UM" and "GG" offer anything.
    var hasBasicUnit = CheckForBasicUnit(solutionGraph, device, out string basicUnitMlfb);

    foreach (var catalogItem in catalogList)
    {
      var addressingPlugRequired = ProductService.IsMemberOfArticleGroup(catalogItem.Mlfb, "AddressingPlug");

      // The slot whitelist applies only below these two folders; items under any other parent go
      // straight to the checks below.
      if (parentCatalogItem.Id.Equals("SimocodeProV") || parentCatalogItem.Id.Equals("SimocodeProS"))
      {
        // Ids are compared ordinally and case-sensitively. "IM/UM" takes the current-measuring
        // ids, and "GG" takes the two basic-unit ids. "MM", "BB" and any other slot also need a
        // plugged base unit. Example: SimocodeVDigitalmodule in slot "MM" is rejected, because
        // "MM" lists only SimocodeSModule and accessories.
        bool isAllowedInSlot = slot.Name switch
        {
          SimocodeImUmSlotName => catalogItem.Id.Equals(SimocodeSStromerfassung)
                                  || catalogItem.Id.Equals(SimocodeVStrom)
                                  || catalogItem.Id.Equals(SimocodeVStromSpannungV2)
                                  || catalogItem.Id.Equals(SimocodeVStromSpannungV2Trockenlaufschutz)
                                  || catalogItem.Id.Equals(Accessories),

          SimocodeGgSlotName => catalogItem.Id.Equals(SimocodeSGrundgeraete)
                                || catalogItem.Id.Equals(SimocodeVGrundgeraet)
                                || catalogItem.Id.Equals(Accessories),

          SimocodeMmSlotName => hasBasicUnit
                                && (catalogItem.Id.Equals(SimocodeSModule)
                                    || catalogItem.Id.Equals(Accessories)),

          SimocodeBbSlotName => hasBasicUnit
                                && (catalogItem.Id.Equals(SimocodeSBedienbausteine)
                                    || catalogItem.Id.Equals(SimocodeVBedienbaustein)
                                    || catalogItem.Id.Equals(Accessories)),

          _ => hasBasicUnit
               && catalogItem.Id is SimocodeVDigitalmodule or SimocodeVErdschlussmodul
                 or SimocodeVAnalogmodul or SimocodeVTemperaturmodul
                 or Accessories
        };

        if (!isAllowedInSlot)
        {
          continue;
        }
      }

      // && binds tighter than ||, so every slot except "BB" passes. "BB" passes only with a
      // plugged base unit and a display module that unit accepts. Items that fail here are left
      // out of the result, not disabled.
      if (!slot.Name.Equals(SimocodeBbSlotName) || hasBasicUnit && CanShowDisplayControlModule(basicUnitMlfb, catalogItem))
      {
        // These assignments also clear any disabled state already on the item, so the checks below
        // start from a fresh state.
        if (!addressingPlugRequired || isProfibusGateway)
        {
          catalogItem.IsEnabled = true;
          catalogItem.IsEnabledTextIds = [];
        }
        else
        {
          catalogItem.IsEnabled = false;
          catalogItem.IsEnabledTextIds = [CatalogDisabledAddressingPlug];
        }

        if (hasBasicUnit)
        {
          DisableByBasicUnitCompatibility(basicUnitMlfb, catalogItem);
        }

        // Evaluated again for each item that reaches this point; the first plugged module in one
        // of the measuring groups decides the result.
        if (CheckForCurrentVoltageMeasuring(solutionGraph, device, out string currentVoltageMeasuringMlfb))
        {
          DisableByCurrentVoltageMeasuringCompatibility(currentVoltageMeasuringMlfb, catalogItem);
        }

        filteredCatalog.Add(catalogItem);
      }
    }

    return filteredCatalog;
  }

  /// <summary>
  /// Disables base-unit entries that cannot work with the plugged measuring module. Folders and
  /// items outside "BaseUnit" return untouched, and an empty relation list counts as incompatible.
  /// The table is queried with the catalog base unit first and the measuring module second, the
  /// same base-unit-first order used elsewhere in this class.
  /// </summary>
  private void DisableByCurrentVoltageMeasuringCompatibility(string currentVoltageMeasuringMlfb,
    CatalogItem catalogItem)
  {
    if (catalogItem.IsFolder || !ProductService.IsMemberOfArticleGroup(catalogItem.Mlfb, "BaseUnit"))
    {
      return;
    }

    string currentVoltageMeasuringSimpleMlfb =
      MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(currentVoltageMeasuringMlfb);

    string catalogItemSimpleMlfb = MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(catalogItem.Mlfb);

    if (_configurationTable.RelationsGroupsFor(catalogItemSimpleMlfb, currentVoltageMeasuringSimpleMlfb)
      .Any(x => x.AmountOfAllowedModules > 0))
    {
      return;
    }

    catalogItem.IsEnabled = false;
    catalogItem.IsEnabledTextIds = [SimocodeBasicUnitIncompatibleTextId];
  }

  /// <summary>
  /// Disables modules that the plugged base unit does not accept, skipping folders, accessories and
  /// base units. The text id depends on whether the rejected item is a measuring module or any
  /// other module.
  /// </summary>
  private void DisableByBasicUnitCompatibility(string basicUnitMlfb, CatalogItem catalogItem)
  {
    if (catalogItem.IsFolder || ProductService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Accessory") ||
        ProductService.IsMemberOfArticleGroup(catalogItem.Mlfb, "BaseUnit"))
    {
      return;
    }

    string basicUnitSimpleMlfb = MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(basicUnitMlfb);

    string catalogItemSimpleMlfb = MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(catalogItem.Mlfb);

    if (_configurationTable.RelationsGroupsFor(basicUnitSimpleMlfb, catalogItemSimpleMlfb)
      .Any(x => x.AmountOfAllowedModules > 0))
    {
      return;
    }

    catalogItem.IsEnabled = false;
    catalogItem.IsEnabledTextIds =
    [
      IsCurrentVoltageMeasuring(catalogItem.Mlfb)
        ? SimocodeCurrentVoltageModuleIncompatibleTextId
        : SimocodeModuleIncompatibleTextId
    ];
  }

  /// <summary>
  /// Groups "CurrentMeasuring", "CurrentVoltageMeasuring" and "CurrentVoltageMeasuring2" all count,
  /// so a plain current-measuring module is treated as a measuring module too.
  /// </summary>
  private bool IsCurrentVoltageMeasuring(string mlfb)
  {
    var moduleArticleGroups = ProductService.GetArticleGroupNames(mlfb).ToList();
    return moduleArticleGroups.Contains("CurrentMeasuring") || moduleArticleGroups.Contains("CurrentVoltageMeasuring")
           || moduleArticleGroups.Contains("CurrentVoltageMeasuring2");
  }

  /// <summary>
  /// Checks whether the display control module is allowed with the given basic control.
  /// </summary>
  /// <param name="pluggedBasicUnitMlfb">The mlfb of the plugged basic control.</param>
  /// <param name="catalogItem">The catalog item which shall be checked for validity.</param>
  /// <returns><c>True</c> if the display control module can be placed onto the basic control.</returns>
  private bool CanShowDisplayControlModule(string pluggedBasicUnitMlfb, ICatalogItem catalogItem)
  {
    // Folders and non-display articles return true, so the "BB" gate restricts only display
    // modules.
    if (catalogItem.IsFolder || !ProductService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Display"))
    {
      return true;
    }

    string basicSimpleMlfb = MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(pluggedBasicUnitMlfb);
    string catalogItemSimpleMlfb = MlfbHelper.ConvertSeparatedMlfbToSimpleMlfb(catalogItem.Mlfb);

    return _configurationTable.RelationsGroupsFor(basicSimpleMlfb, catalogItemSimpleMlfb)
      .Any(y => y.AmountOfAllowedModules > 0);
  }

  /// <summary>
  /// Returns false, with the out value null, when no plugged module belongs to one of the measuring
  /// groups.
  /// </summary>
  private bool CheckForCurrentVoltageMeasuring(
    ISolutionGraph solutionGraph,
    Device device,
    out string? currentVoltageMeasuringMlfb)
  {
    currentVoltageMeasuringMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
      .FirstOrDefault(module => IsCurrentVoltageMeasuring(module.Mlfb))?.Mlfb;

    return !string.IsNullOrEmpty(currentVoltageMeasuringMlfb);
  }

  /// <summary>
  /// Takes the first "BaseUnit" module in the order the racks enumerate them; with several base
  /// units, only that first one is compared.
  /// </summary>
  private bool CheckForBasicUnit(
    ISolutionGraph solutionGraph,
    Device device,
    out string? basicUnitMlfb)
  {
    basicUnitMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
      .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "BaseUnit"))?.Mlfb;

    return !string.IsNullOrEmpty(basicUnitMlfb);
  }
}
