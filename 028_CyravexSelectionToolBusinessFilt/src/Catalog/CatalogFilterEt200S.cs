/*
 * Builds the list of catalog entries offered for one slot of a device. GetFilterItems finds the
 * module in the preceding slot, that module's article groups, the device's interface module, and
 * the electronic and motor-starter load groups that hold the preceding module. It computes these
 * once and then walks the catalog. Accessory and signal-converter entries, and articles of type
 * "A", always pass. Other articles go through the chained CheckArticle* rules, and folders go
 * through the CheckFolder* rules. Some rules keep an item but mark it disabled with a text ID. The
 * result is passed through the SIPLUS filter, which is initialized for the device at the start of
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Business.SelectionTool.Specific;
using S = Cyravex.Business.SelectionTool.Specific.IoSystems.S;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
  /// <summary>
  /// Holds no per-call state apart from the SIPLUS filter, which each GetFilterItems call
  /// initializes again for the device it is given.
  /// </summary>
  internal class CatalogFilterEt200S : ICatalogFilter
  {
    /// <summary>
    /// Each GetFilterItems call initializes this with the device first and applies it to the
    /// finished list last.
    /// </summary>
    private readonly SiplusCatalogFilter _siplusCatalogFilter;

    #region CatalogItem-Names

    /// <summary>
    /// Catalog item IDs and article group names, compared with catalogItem.Id, ParentCatalogItem.Id
    /// and article group lists; MotorStarter and DpMasterInterface serve both as folder IDs and as
    /// article group names.
    /// </summary>
    private const string Accessories = "Accessories_Folder";
    private const string BrakeControlModule = "BrakeControlModule";
    private const string CommunicationModules = "CommunicationModules";
    private const string CpuModules = "CpuModules";
    private const string DeviceNet = "DeviceNet";
    private const string DistanceModule = "DistanceModule";
    private const string DpMasterInterface = "DpMasterInterface";
    private const string ElectronicModules = "ElectronicModules";
    private const string EthernetIp = "EthernetIp";
    private const string ForElectronicModules = "ForElectronicModules";
    private const string ForFailsafeShutDownStandardModules = "ForFailsafeShutDownStandardModules";
    private const string Interfacemodules = "Interfacemodules";
    private const string MotorStarter = "MotorStarter";
    private const string PowerModule = "PowerModule";
    private const string Profibus = "Profibus";
    private const string Profinet = "Profinet";
    private const string GoToSignalConverterCommand = "GoToSignalConverterCommand";
    /// <summary>
    /// Text IDs stored in IsEnabledTextIds when an item is kept in the list but marked disabled
    /// rather than removed.
    /// </summary>
    private const string CatalogDisabledTextIdEt200SInterfaceModuleConfigurationControl = "CatalogDisabled.ET_200S.InterfaceModuleConfigurationControl";
    private const string CatalogDisabledTextIdEt200SModuleNotForPowermodule = "CatalogDisabled.ET_200S.ModuleNotForPowermodule";
    #endregion CatalogItem-Names



    public CatalogFilterEt200S()
    {
      this._siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Applies only when the device property ConfigurationControl is exactly the string "True". In
    /// that case an interface module outside the three 151 groups is disabled but still returned.
    /// Example: groups {Interfacemodule} are disabled, then fail the power-module test, so the
    /// method returns true. Three electronic power module groups are removed outright.
    /// </summary>
    private static bool CheckArticleConfigurationControl(Device device, CatalogItem catalogItem, IList<string> catalogItemArticleGroupNames)
    {
      // This is an ordinal string comparison, so "true" in lower case or a missing property counts
      // as off.
      if (device["ConfigurationControl"] as string != bool.TrueString) { return true; }
      if (catalogItemArticleGroupNames.Contains("Interfacemodule"))
      {
        if (
          catalogItemArticleGroupNames.Contains("Interfacmodule151Standard") ||
          catalogItemArticleGroupNames.Contains("Interfacmodule151Fo") ||
          catalogItemArticleGroupNames.Contains("Interfacmodule151HighFeature"))
        {
          return true;
        }
        else
        {
          catalogItem.IsEnabled = false;
          catalogItem.IsEnabledTextIds = new[] {CatalogDisabledTextIdEt200SInterfaceModuleConfigurationControl};
        }
      }
      if (
        catalogItemArticleGroupNames.Contains("PowermoduleElectronicRo") ||
        catalogItemArticleGroupNames.Contains("PowermodulePmeFpm") ||
        catalogItemArticleGroupNames.Contains("PowermodulePmeFpp")
        )
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Throws on a null device, product service or catalog item. The device's Failsafe setting
    /// first filters by the article's failsafe property. The failsafe type then filters the power
    /// modules. Finally, the supply module of the preceding module's load groups restricts which
    /// articles may follow it.
    /// </summary>
    private bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IList<string> catalogItemArticleGroupNames, LoadGroupModule electronicLoadGroup, LoadGroupModule motorstarterLoadGroup, IProductService productService)
    {
      ArgumentNullException.ThrowIfNull(device, nameof(device));
      ArgumentNullException.ThrowIfNull(productService, nameof(productService));
      ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

      var failsafe = device["Failsafe"] as string;
      // A missing or empty Failsafe setting skips every failsafe rule, including the load-group
      // rules further down.
      if (string.IsNullOrEmpty(failsafe))
      {
        return true;
      }

      var failsafeType = device["FailsafeType"] as string;

      if (failsafe.IsFalsy())
      {
        // Non-failsafe device: failsafe articles are excluded. This lookup uses Mlfb, while the
        // load-group checks below use Id.
        if (productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool()) { return false; }
      }
      else if (failsafe.IsTruthy())
      {
        // Failsafe device: interface modules without failsafe support are excluded, unless the
        // failsafe type is SolutionLocal.
        if ("SolutionLocal" != failsafeType && catalogItemArticleGroupNames.Contains("InterfacemoduleNoFailsafe")) { return false; }
      }

      if ("ProfiSafe" == failsafeType)
      {
        // The condition reduces to a motor-starter power module that is neither PmdFprofisafe nor
        // Standard. For example, {PowermoduleMotorstarter, Standard} passes and
        // {PowermoduleMotorstarter} is excluded.
        if (catalogItemArticleGroupNames.Contains("PowermoduleMotorstarter") && !catalogItemArticleGroupNames.Contains("PowermodulePmdFprofisafe") && (!catalogItemArticleGroupNames.Contains("PowermoduleMotorstarter") || !catalogItemArticleGroupNames.Contains("Standard"))) { return false; }
      }
      else if ("SolutionLocal" == failsafeType)
      {
        if (catalogItemArticleGroupNames.Contains("PowermodulePmdFprofisafe")) { return false; }
      }

      // When the electronic load group is fed by a PM-E F power module, electronic and function
      // modules must also be in AvailableForPmeF. Other articles are not affected.
      if (electronicLoadGroup != null && null != electronicLoadGroup.ModuleWithSupply)
      {
        if (productService.IsMemberOfArticleGroup(electronicLoadGroup.ModuleWithSupply.Mlfb, "PowermodulePmeFpm") || productService.IsMemberOfArticleGroup(electronicLoadGroup.ModuleWithSupply.Mlfb, "PowermodulePmeFpp"))
        {
          if (productService.IsMemberOfArticleGroup(catalogItem.Id, "ElectronicModule") || productService.IsMemberOfArticleGroup(catalogItem.Id, "FunctionModule"))
          {
            if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "AvailableForPmeF")) { return false; }
          }
        }
      }

      // A PmdFprofisafe supply admits only non-failsafe motor starters and excludes every other
      // article. A Standard motor-starter power module excludes only failsafe motor starters.
      if (motorstarterLoadGroup != null && null != motorstarterLoadGroup.ModuleWithSupply)
      {
        if (productService.IsMemberOfArticleGroup(motorstarterLoadGroup.ModuleWithSupply.Mlfb, "PowermodulePmdFprofisafe"))
        {
          if (!productService.IsMemberOfArticleGroup(catalogItem.Id, MotorStarter) || productService.GetArticlePropertyValue(catalogItem.Id, "IsFailsafe").AsBool()) { return false; }
        }
        else if (productService.IsMemberOfArticleGroup(motorstarterLoadGroup.ModuleWithSupply.Mlfb, "PowermoduleMotorstarter"))
        {
          if (productService.IsMemberOfArticleGroup(motorstarterLoadGroup.ModuleWithSupply.Mlfb, "Standard"))
          {
            if (productService.IsMemberOfArticleGroup(catalogItem.Id, MotorStarter) && productService.GetArticlePropertyValue(catalogItem.Id, "IsFailsafe").AsBool()) { return false; }
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Only restricts non-interface-module articles when the device's interface module belongs to
    /// the EthernetIp or DeviceNet group. EthernetIp is tested first, so a module in both groups
    /// uses the EthernetIp list.
    /// </summary>
    private static bool CheckArticleDeviceNetEthernetIp(CatalogItem catalogItem, IList<string> catalogItemArticleGroups, Module interfaceModule, IProductService productService)
    {
      if (null == interfaceModule) { return true; }
      if (catalogItemArticleGroups.Contains("Interfacemodule")) { return true; }
      var interfaceModuleArticleGroups = productService.GetArticleGroupNames(interfaceModule.Mlfb).ToList();
      if (interfaceModuleArticleGroups.Contains(EthernetIp))
      {
        return productService.IsMemberOfArticleGroup(catalogItem.Id, "AvailableForEthernetIp");
      }
      else if (interfaceModuleArticleGroups.Contains(DeviceNet))
      {
        return productService.IsMemberOfArticleGroup(catalogItem.Id, "AvailableForDeviceNet");
      }
      return true;
    }
    /// <summary>
    /// Restricts articles only when the interface module has this one article number. Interface
    /// modules themselves are exempt.
    /// </summary>
    private static bool CheckArticleAllowedInHighSpeedIm(CatalogItem catalogItem, IList<string> catalogItemArticleGroups, Module interfaceModule, IProductService productService)
    {
      if (null == interfaceModule) { return true; }
      if (interfaceModule.Mlfb != "6ES7151-3BA60-0AB0") { return true; }
      if (catalogItemArticleGroups.Contains("Interfacemodule")) { return true; }
      return productService.IsMemberOfArticleGroup(catalogItem.Id, "AvailableForIm1513PNHighSpeed");
    }

    /// <summary>
    /// Runs the checks in a fixed order and stops at the first rejection. The
    /// configuration-control, failsafe and voltage checks can disable the item as a side effect, so
    /// a later check does not run, or change the item, once an earlier one rejects it. Folder
    /// checks reuse this method as the test for a folder's child articles.
    /// </summary>
    private bool CheckArticleIsAllowed(Device device, CatalogItem catalogItem, IList<string> catalogItemArticleGroups,
      LoadGroupModule electronicLoadGroup, LoadGroupModule motorstarterLoadGroup,
      Module interfaceModule, IProductService productService)
    {
      if (!CheckArticleConfigurationControl(device, catalogItem, catalogItemArticleGroups)) { return false; }
      if (!CheckArticleFailsafe(device, catalogItem, catalogItemArticleGroups, electronicLoadGroup, motorstarterLoadGroup, productService)) { return false; }
      if (!CheckArticleAllowedInHighSpeedIm(catalogItem, catalogItemArticleGroups, interfaceModule, productService)) { return false; }
      if (!CheckArticleVoltage(catalogItem, catalogItemArticleGroups, electronicLoadGroup, productService)) { return false; }
      if (!CheckArticleDeviceNetEthernetIp(catalogItem, catalogItemArticleGroups, interfaceModule, productService)) { return false; }
      return true;
    }

    /// <summary>
    /// Applies only to electronic modules, function modules and IO-Link masters. These need a load
    /// group whose supply module is not a motor-starter power module. If the helper rejects the
    /// pairing with the power module, the item is disabled but still returned as allowed.
    /// </summary>
    private static bool CheckArticleVoltage(CatalogItem catalogItem, IList<string> catalogItemArticleGroups, LoadGroupModule loadGroup, IProductService productService)
    {
      if (!catalogItemArticleGroups.Contains("ElectronicModule") && !catalogItemArticleGroups.Contains("FunctionModule") && !catalogItemArticleGroups.Contains("IoLinkMaster")) { return true; }
      if (loadGroup == null) { return false; }
      var module = loadGroup.ModuleWithSupply;
      if (null == module) { return false; }
      if (productService.IsMemberOfArticleGroup(module.Mlfb, "PowermoduleMotorstarter")) { return false; }
      if (S.Helper.ModuleIsAllowedForPowerModule(catalogItem.Id, module, productService)) { return true; }
      catalogItem.IsEnabled = false;
      catalogItem.IsEnabledTextIds = new[] { CatalogDisabledTextIdEt200SModuleNotForPowermodule };
      return true;
    }
    
    /// <summary>
    /// Returns a new list, which is empty when no slot is given. In that case the SIPLUS filter has
    /// been initialized but is not applied.
    /// </summary>
    public IEnumerable<CatalogItem> GetFilterItems(
      Slot slot,
      Device device,
      ISolutionGraph solutionGraph,
      CatalogItem parentCatalogItem,
      IEnumerable<CatalogItem> catalogList,
      IProductService productService
    )
    {
      this._siplusCatalogFilter.InitializeFor(device);
      List<CatalogItem> filteredCatalogItemList = new List<CatalogItem>();

      if (slot == null)
      {
        return filteredCatalogItemList;
      }

      //Get the predecessor Module 
      var sourceSlot = slot.GetPredecessorSlot(solutionGraph, true);
      // The group list starts empty rather than null, so when no predecessor exists every Contains
      // test in the folder checks is false.
      Module predecessorModule = null;
      List<string> predecessorModuleArticleGroups = new List<string>();
      if (null != sourceSlot)
      {
        predecessorModule = sourceSlot.PluggedModule(solutionGraph);
      }

      if (null != predecessorModule)
      {
        predecessorModuleArticleGroups = productService.GetArticleGroupNames(predecessorModule.Mlfb).ToList();
      }
      // The interface module, load groups and predecessor groups are worked out once per call and
      // shared by every catalog item in the loop.
      Module interfaceModule = S.Helper.GetInterfacemodule(device, solutionGraph);
      // Each of these is null when there is no predecessor or when the predecessor is in no load
      // group of that kind.
      var electronicLoadGroup = GetElectronicGetLoadGroup(device, predecessorModule, productService, solutionGraph);
      var motorstarterLoadGroup = GetMotorstarterLoadGroup(device, predecessorModule, productService, solutionGraph);

      foreach (CatalogItem catalogItem in catalogList)
      {
        // An item passes if it or its ancestors carry the accessories ID, or if its parent entry's
        // item does.
        if (CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Accessories) || CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem.ParentCatalogItem?.Item, Accessories))
        {
          filteredCatalogItemList.Add(catalogItem);
          continue;
        }
        if (CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, GoToSignalConverterCommand))
        {
          filteredCatalogItemList.Add(catalogItem);
          continue;
        }



        if (catalogItem.IsArticle)
        {
          // The article's groups are looked up by Id, while the type lookup below uses Mlfb.
          var catalogItemArticleGroupNames = productService.GetArticleGroupNames(catalogItem.Id).ToList();

          //always add Art.Nr
          if (productService.GetArticleType(catalogItem.Mlfb) == "A")
          {
            // Articles of type "A" skip every rule check.
            filteredCatalogItemList.Add(catalogItem);
            continue;
          }
          if (!CheckArticleIsAllowed(device: device, catalogItem: catalogItem, catalogItemArticleGroups: catalogItemArticleGroupNames,
            electronicLoadGroup: electronicLoadGroup, motorstarterLoadGroup: motorstarterLoadGroup,
            interfaceModule: interfaceModule, productService: productService))
          {
            continue;
          }
        }
        else
        {
          if (!CheckFolderIsAllowed(device: device, slot: slot, catalogItem: catalogItem,
            interfaceModule: interfaceModule, predecessorModule: predecessorModule, predecessorModuleArticleGroups: predecessorModuleArticleGroups,
            electronicLoadGroup: electronicLoadGroup, motorstarterLoadGroup: motorstarterLoadGroup,
            productService: productService, solutionGraph: solutionGraph))
          {
            continue;
          }
          // The smart-filter command folder is hidden when the device's SiplusCatalog property is
          // truthy.
          if (!catalogItem.IsArticle && CheckCatalogItemsForSmartFilter(catalogItem))
          {
            if (device.GetProperty("SiplusCatalog").IsTruthy()) continue;
          }
        }
        filteredCatalogItemList.Add(catalogItem);
      }
      // The SIPLUS filter receives the fully filtered list, and its result replaces that list.
      filteredCatalogItemList = _siplusCatalogFilter.ApplySiplusFilter(device, filteredCatalogItemList, productService);
      return filteredCatalogItemList;
    }

    private static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
    {
      return "OpenSmartFilterCommand" == catalogItem.Id;
    }

    /// <summary>
    /// Computes every electronic load group of the device and returns the first that contains the
    /// predecessor module, or null.
    /// </summary>
    private static LoadGroupModule GetElectronicGetLoadGroup(Device device, Module predecessorModule, IProductService productService, ISolutionGraph solutionGraph)
    {
      if (null == predecessorModule) { return null; }

      var loadGroups = CalculationServiceEt200S.GetLoadGroups(device, solutionGraph, productService);
      return loadGroups.FirstOrDefault(l => l.Modules.Contains(predecessorModule));
    }

    /// <summary>
    /// Same lookup for the motor-starter load groups, which come from the S helper.
    /// </summary>
    private static LoadGroupModule GetMotorstarterLoadGroup(Device device, Module predecessorModule, IProductService productService, ISolutionGraph solutionGraph)
    {
      if (null == predecessorModule) { return null; }

      var loadGroups = S.Helper.GetLoadGroupsMotorStarter(device, solutionGraph, productService);
      return loadGroups.FirstOrDefault(l => l.Modules.Contains(predecessorModule));
    }
    /// <summary>
    /// Recomputes all load groups on each call, so every folder check that uses this repeats that
    /// work.
    /// </summary>
    private static bool IsInElectronicLoadGroup(Device device, Module predecessorModule, IProductService productService, ISolutionGraph solutionGraph)
    {
      return GetElectronicGetLoadGroup(device, predecessorModule, productService, solutionGraph) != null;
    }

    private static bool IsInMotorstarterLoadGroup(Device device, Module predecessorModule, IProductService productService, ISolutionGraph solutionGraph)
    {
      return GetMotorstarterLoadGroup(device, predecessorModule, productService, solutionGraph) != null;
    }
    /// <summary>
    /// The permission check can veto the folder first. After that, the interface-module,
    /// power-module and electronic-module checks can each admit it. The remaining rules match
    /// specific folder IDs against the predecessor's article groups. ParentCatalogItem.Id is read
    /// without a null check, so every folder reaching here is expected to have a parent.
    /// </summary>
    private bool CheckFolderIsAllowed(
        Device device,
        Slot slot,
        CatalogItem catalogItem,
        Module interfaceModule,
        Module predecessorModule,
        IList<string> predecessorModuleArticleGroups,
        LoadGroupModule electronicLoadGroup,
        LoadGroupModule motorstarterLoadGroup,
        IProductService productService,
        ISolutionGraph solutionGraph
      )

    {
      if (!CheckFolderIsAllowedPermissions(device, catalogItem)) { return false; }
      if (CheckFolderIsAllowedInterfacemodules(device, slot, catalogItem, interfaceModule, electronicLoadGroup, motorstarterLoadGroup, productService, solutionGraph)) { return true; }
      if (CheckFolderIsAllowedPowermodules(device, slot, catalogItem, predecessorModuleArticleGroups)) { return true; }
      if (CheckFolderIsAllowedElectronicmodules(device, slot, catalogItem, interfaceModule, predecessorModule, predecessorModuleArticleGroups, electronicLoadGroup, motorstarterLoadGroup, productService, solutionGraph)) { return true; }
      // Motor starters are blocked after a module that needs a distance module. They are allowed
      // directly after a motor-starter power module or inside a motor-starter load group.
      if (catalogItem.Id == MotorStarter || catalogItem.ParentCatalogItem.Id == MotorStarter)
      {
        if (predecessorModuleArticleGroups.Contains("NeedsDistancemodule")) { return false; }
        if (predecessorModuleArticleGroups.Contains("PowermoduleMotorstarter")) { return true; }
        if (IsInMotorstarterLoadGroup(device, predecessorModule, productService, solutionGraph)) { return true; }
        return false;
      }
      else if (catalogItem.Id == DistanceModule)
      {
        if (predecessorModuleArticleGroups.Contains(MotorStarter)) { return true; }
        return false;
      }
      else if (catalogItem.Id == DistanceModule || catalogItem.Id == BrakeControlModule)
      {
        if (predecessorModuleArticleGroups.Contains("NeedsDistancemodule")) { return false; }
        if (predecessorModuleArticleGroups.Contains(MotorStarter)) { return true; }
        return false;
      }
      else if (catalogItem.Id == DpMasterInterface)
      {
        if (predecessorModuleArticleGroups.Contains("Cpu") && !predecessorModuleArticleGroups.Contains("Interfacmodule151Fo")) { return true; }
        return false;
      }
      else if ("SIPLUS" == catalogItem.Id)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Electronic-module and communication folders must first contain at least one child article
    /// that passes CheckArticleIsAllowed. Then the predecessor must be an electronic power module,
    /// a CPU interface module, a member of an electronic load group, or a compact Profibus
    /// interface module.
    /// </summary>
    private bool CheckFolderIsAllowedElectronicmodules(
      Device device,
        Slot slot,
        CatalogItem catalogItem,
        Module interfaceModule,
        Module predecessorModule,
        IList<string> predecessorModuleArticleGroups,
        LoadGroupModule electronicLoadGroup,
        LoadGroupModule motorstarterLoadGroup,
        IProductService productService,
        ISolutionGraph solutionGraph)
    {
      if (ElectronicModules == catalogItem.Id || ElectronicModules == catalogItem.ParentCatalogItem.Id || CommunicationModules == catalogItem.Id)
      {
        // Article groups are fetched for each child. The article checks may disable child items
        // while this test runs.
        if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, (item) => CheckArticleIsAllowed(device: device, catalogItem: item, catalogItemArticleGroups: productService.GetArticleGroupNames(item.Id).ToList(),
          electronicLoadGroup: electronicLoadGroup, motorstarterLoadGroup: motorstarterLoadGroup,
          interfaceModule: interfaceModule, productService: productService)))
        {
          return false;
        }
        if (predecessorModuleArticleGroups.Contains("PowermoduleElectronic")) { return true; }
        if (predecessorModuleArticleGroups.Contains("Interfacemodule") && predecessorModuleArticleGroups.Contains("Cpu")) { return true; }
        if (IsInElectronicLoadGroup(device, predecessorModule, productService, solutionGraph)) { return true; }
        if (predecessorModuleArticleGroups.Contains("InterfacemoduleCompact") && predecessorModuleArticleGroups.Contains(Profibus)) { return true; }
        return false;
      }
      return false;
    }

    /// <summary>
    /// Interface-module, CPU, Profibus and Profinet folders appear only in rack position 0. For a
    /// non-failsafe device they are allowed directly. Otherwise at least one child article must
    /// pass the article checks.
    /// </summary>
    private bool CheckFolderIsAllowedInterfacemodules(
      Device device,
        Slot slot,
        CatalogItem catalogItem,
        Module interfaceModule,
        LoadGroupModule electronicLoadGroup,
        LoadGroupModule motorstarterLoadGroup,
        IProductService productService,
        ISolutionGraph solutionGraph)
    {
      if (
        Interfacemodules == catalogItem.Id ||
        Interfacemodules == catalogItem.ParentCatalogItem.Id ||
        CpuModules == catalogItem.Id ||
        CpuModules == catalogItem.ParentCatalogItem.Id ||
        Profibus == catalogItem.ParentCatalogItem.Id ||
        Profinet == catalogItem.ParentCatalogItem.Id
        )
      {
        if (slot.SlotPositionInRack == 0)
        {
          if (device["Failsafe"].IsFalsy()) { return true; }
          return catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, (item) => CheckArticleIsAllowed(device: device, catalogItem: item, catalogItemArticleGroups: productService.GetArticleGroupNames(item.Id).ToList(),
            electronicLoadGroup: electronicLoadGroup, motorstarterLoadGroup: motorstarterLoadGroup,
            interfaceModule: interfaceModule, productService: productService));
        }
      }
      return false;
    }

    /// <summary>
    /// Power-module folders never appear in position 0 and never after a module that needs a
    /// distance module. They are allowed after an interface module, a DP master interface, or any
    /// module that is not a power module. After a power module, only PM-E Fpm is accepted. Example:
    /// {Powermodule, PowermodulePmeFpm} is allowed, while {Powermodule} alone is rejected.
    /// </summary>
    private static bool CheckFolderIsAllowedPowermodules(Device device, Slot slot, CatalogItem catalogItem, IList<string> predecessorModuleArticleGroups)
    {
      if (PowerModule == catalogItem.Id || PowerModule == catalogItem.ParentCatalogItem.Id || ForElectronicModules == catalogItem.ParentCatalogItem.Id || ForFailsafeShutDownStandardModules == catalogItem.ParentCatalogItem.Id)
      {
        if (slot.SlotPositionInRack == 0) { return false; }
        // This failsafe-shutdown folder requires the ProfiSafe or ProfiSafeAndSolutionLocal
        // failsafe type.
        if (ForFailsafeShutDownStandardModules == catalogItem.Id && "ProfiSafe" != device["FailsafeType"] as string && "ProfiSafeAndSolutionLocal" != device["FailsafeType"] as string) { return false; }
        if (predecessorModuleArticleGroups.Contains("NeedsDistancemodule")) { return false; }
        if (predecessorModuleArticleGroups.Contains("Interfacemodule")) { return true; }
        if (predecessorModuleArticleGroups.Contains(DpMasterInterface)) { return true; }
        if (!predecessorModuleArticleGroups.Contains("Powermodule")) { return true; }
        if (predecessorModuleArticleGroups.Contains("PowermodulePmeFpm")) { return true; }
        return false;
      }
      return false;
    }

    /// <summary>
    /// Under ConfigurationControl "True", the CPU, DeviceNet and EthernetIp folders are hidden. Any
    /// other folder passes.
    /// </summary>
    private static bool CheckFolderIsAllowedPermissions(Device device, CatalogItem catalogItem)
    {
      if (device["ConfigurationControl"] as string != bool.TrueString) { return true; }
      if (CpuModules == catalogItem.Id || DeviceNet == catalogItem.Id || EthernetIp == catalogItem.Id) { return false; }
      return true;
    }
  }
}
