/*
 * Imports one ET200S device from hardware-configuration import data into the solution graph. It
 * registers the device, builds a rack with 64 slots, then walks the import modules in order and
 * resolves each order number. Each resolved number is placed either as a device accessory or as a
 * module in the slot whose name matches the module's slot value. The article groups of each module
 * decide three things: whether the slots are renamed for a CPU layout, whether the module becomes
 * an accessory, and which terminal accessory the accessory-type reader supplies. A module that
 * fails is recorded in the wrong-configured dictionary and logged, and the loop moves on; failsafe
 * properties are set once all modules are placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.Logging;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;

// ReSharper disable once InconsistentNaming
public static class
    HwConfigEt200SImportHelper
{
    /// <summary>
    /// Compared against the name of the rack's second slot to decide whether the CPU slot renaming
    /// is applied.
    /// </summary>
    private const string IMSlotNameCpu = "02";
    /// <summary>
    /// Name the CPU renaming gives the first slot; a CPU module imported with slot value 0 is
    /// placed there.
    /// </summary>
    private const string ImSlotNameCpu = "2";


    /// <summary>
    /// Creates the rack through the graph with proposed order quantity 0 and automatic rack length,
    /// then adds 64 slots whose names come from the S-series helper.
    /// </summary>
    public static Rack CreateRackEt200S(Device device, ISolutionGraph solutionGraph)
    {
        var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rack.ProposedOrderQuantity = 0;
        rack.AddProperty("RackLength", "Auto");

        var slotNames = Cyravex.Business.SelectionTool.Specific.IoSystems.S.Helper.CreateSlotNames(64);

        solutionGraph.CreateSlots(rack, slotNames);

        return rack;
    }

    public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
        IProductService productService, Project project,
        IReadOnlyDictionary<string, object> importPropertyDataList, System.Globalization.CultureInfo currentCulture,
        out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
    {
        unknownGsdFiles = new List<string>();
        wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();

        var accessoryDeviceTypeIds = new List<string> { "Accessory" };

        var currentDevice = new Device(device.DeviceName.Trim(), "ET200_S");
        var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);

        ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

        var rack = CreateRackEt200S(currentDevice, solutionGraph);

        // Slot name of the last handled module; "-1" means the first module is never skipped as a
        // repeat.
        var currentSlotObj = "-1";
        var propertyImIndex = 0;

        // The indexer throws if the key is absent, and that is outside the per-module try, so the
        // whole import fails; a non-string value becomes null and later selects the default
        // accessory branch.
        var connectionTechnology = importPropertyDataList["ConnectionTechnology"] as string;

        if (device.Properties.ContainsKey("Option_Handling") &&
            device.Properties["Option_Handling"] as string == "1")
        {
            currentDevice.AddProperty("ConfigurationControl", bool.TrueString);
        }

        foreach (var module in device.Modules)
        {
            var mlfb = string.Empty;
            try
            {
              
                // A missing or non-string SLOT entry is treated as slot "0".
                var currentSlotValue = module.Properties.TryGetValue("SLOT", out var value)
                    ? value as string ?? "0"
                    : "0";

                // Parsing normalises the value, e.g. "03" becomes "3"; a non-numeric value throws
                // and is caught below as a module error.
                var slotName = $"{int.Parse(currentSlotValue):d}";
                if (slotName == "01") continue;


                // A module without an MLFB entry is skipped without being recorded as an error.
                mlfb = module.Properties.TryGetValue("MLFB", out var v)
                    ? v as string
                    : null;

                if (mlfb == null) continue;
                mlfb = mlfb.Replace(",", "");

                // The order number is resolved against the device type and its family, and that
                // number is what gets placed; the substitute is only used for catalog lookups such
                // as article groups and interfaces.
                var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(
                    new DeviceType(currentDevice.DeviceTypeId, productService.GetDeviceFamily(currentDevice.DeviceTypeId)),
                    mlfb,
                    productService);
                var mlfbOrSubstitute = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);


                if (mlfbToRead == null)
                {
                    GLog.Info((object)nameof(HwConfigEt200SImportHelper), "MLFB == null! HwConfigMlfb=" + mlfb + ", ET200S");
                    continue;
                }

                // A module whose slot name equals the previously handled one is skipped.
                if (currentSlotObj == slotName)
                {
                    continue;
                }

                var articleGroups = productService.GetArticleGroupNames(mlfbOrSubstitute).ToList();

                if (articleGroups == null) continue;

                // For a CPU the slots are renamed, so slot value 0 maps to the first slot's new
                // name "2".
                if (articleGroups.Contains("Cpu"))
                {
                    var listSlots = solutionGraph.GetSlots(rack).ToList();
                    if (listSlots[1].Name != IMSlotNameCpu)
                    {
                        RenameSlotsForCpu(solutionGraph.GetSlots(rack).ToList());
                    }

                    if (slotName == "0")
                    {
                        slotName = ImSlotNameCpu;
                    }
                }

                // Accessories hang on the device rather than on a slot, but their slot still
                // counts as handled.
                if (articleGroups.Any(accessoryDeviceTypeIds.Contains))
                {
                    solutionGraph.CreateAccessory(currentDevice, mlfbToRead);
                    propertyImIndex++;
                    currentSlotObj = slotName;
                    continue;
                }

                // Slots are matched by name, so the CPU renaming changes which slot a later slot
                // value lands in.
                var currentSlot = solutionGraph.GetSlots(rack).FirstOrDefault(slot => slot.Name == slotName.Trim());
                if (currentSlot == null)
                {
                    currentSlotObj = slotName;
                    continue;
                }


                var currentModule = solutionGraph.CreateModule(currentSlot, mlfbToRead);

                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(currentModule, solutionGraph, productService, mlfbOrSubstitute);

                // The terminal accessory depends on the article groups, the connection technology
                // and, for motor starters, the module in the preceding slot.
                var terminalMlfb = GetTerminalModule(articleGroups, connectionTechnology, productService, currentDevice, solutionGraph, currentModule, currentSlot);


                if (terminalMlfb != null)
                {
                    solutionGraph.CreateAccessory(currentModule, terminalMlfb);
                }

                // A module is connected to the device's network if its slot is a network slot or
                // it is an interface module.
                if (networkSlots.Contains(currentSlot.Name) || articleGroups.Contains("Interfacemodule"))
                {
                    device.ConnectNetwork(currentModule, solutionGraph);
                }

                currentSlotObj = slotName;
            }
            catch (Exception e)
            {
                // mlfb is still empty if the exception happened before the MLFB entry was read.
                wrongConfiguredDevice.AddErrorToDictionaryWithErrors(currentDevice, mlfb, HwConfigImportErrorType.Module);
                GLog.Info(nameof(HwConfigEt200SImportHelper), e, "MLFB == " + mlfb);
            }
        }

        SetDeviceProperties(currentDevice, solutionGraph, productService);

        return currentDevice;
    }

    /// <summary>
    /// Marks the device as failsafe with a fixed failsafe type when any module plugged in its racks
    /// has the IsFailsafe article property.
    /// </summary>
    private static void SetDeviceProperties(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        var pluggedFailsafeModule = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(
            currentDevice, "IsFailsafe", solutionGraph, productService);



        if (pluggedFailsafeModule.Any())
        {
            currentDevice["Failsafe"] = bool.TrueString;
            currentDevice["FailsafeType"] = "ProfiSafeAndSolutionLocal";
        }
    }
    /// <summary>
    /// Checks run in a fixed order. A CPU interface module gets the additional accessory.
    /// Electronic, compact interface and power modules get an accessory chosen by connection
    /// technology. Motor starters get an infeed or non-infeed accessory, and everything else gets
    /// the additional accessory.
    /// </summary>
    private static string? GetTerminalModule(IEnumerable<string> articleGroups, string? connectionTechnology,
        IProductService productService, Device device, ISolutionGraph solutionGraph, Module currentModule, Slot currentSlot)
    {
        if (articleGroups.Contains("Interfacemodule") && articleGroups.Contains("Cpu"))
        {
            return GetMlfbByCatalogItem("", currentModule, solutionGraph, device, currentSlot);
        }

        var articleGroupsToEvaluate = new List<string>
        {
            "ElectronicModule",
            "InterfacemoduleCompact",
            "PowermoduleElectronic"
        };
        
        if (articleGroups.Intersect(articleGroupsToEvaluate).Any())
        {
            return GetMlfbByCatalogItem(connectionTechnology, currentModule, solutionGraph, device, currentSlot);
        }

        if (articleGroups.Contains("MotorStarter"))
        {
            // With no preceding slot or no module in it, the motor starter takes the infeed
            // accessory.
            var predecessor = currentSlot.GetPredecessorSlot(solutionGraph, true);
            if (predecessor == null)
            {
                return GetMlfbByCatalogItemMotorstarter(true, currentModule, solutionGraph, device, currentSlot);
            }

            var predecessorModule = predecessor.PluggedModule(solutionGraph);
            if (predecessorModule == null)
            {
                return GetMlfbByCatalogItemMotorstarter(true, currentModule, solutionGraph, device, currentSlot);

            }

            // Falls Startermodule vorhanden dann Terminaladapter davor hängen.
            if (productService.IsMemberOfArticleGroup(predecessorModule.Mlfb, "MotorStarter"))
            {
                var predecessorModuleTerminalmodule = predecessorModule.GetAccessories(solutionGraph)
                    .FirstOrDefault(acc => productService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule"));
                if (predecessorModuleTerminalmodule == null)
                {
                    return GetMlfbByCatalogItemMotorstarter(true, currentModule, solutionGraph, device, currentSlot);

                }
      
                // The non-infeed accessory is used only if its Height matches that of the
                // preceding starter's terminal module; e.g. differing heights fall back to the
                // infeed accessory.
                var motorstarterMlfb = GetMlfbByCatalogItemMotorstarter(false, currentModule, solutionGraph, device,
                    currentSlot);
                var motorstarterHeight =
                    productService.GetArticlePropertyValue(motorstarterMlfb!, "Height");
                var moduleHeight =
                    productService.GetArticlePropertyValue(predecessorModuleTerminalmodule.Mlfb, "Height");

                if (moduleHeight != motorstarterHeight)
                {
                    return GetMlfbByCatalogItemMotorstarter(true, currentModule, solutionGraph, device,
                        currentSlot);
                }
                    
                
                return motorstarterMlfb;
            }
            else
            {
                return GetMlfbByCatalogItemMotorstarter(true, currentModule, solutionGraph, device, currentSlot);
            }

        }

        return GetMlfbByCatalogItem("", currentModule, solutionGraph, device, currentSlot);
    }

    /// <summary>
    /// Returns null when the module has no valid accessory-type reader. Otherwise the reader is
    /// filtered to the device and slot context and the first match is taken. "FastConnect" selects
    /// fast connectors and "SpringContacts" selects spring contacts. Any other value, including
    /// null or "", selects the additional accessory. The result is null if the chosen list is
    /// empty.
    /// </summary>
    private static string? GetMlfbByCatalogItem(
        string? connectionTechnology,
        Module currentModule,
        ISolutionGraph solutionGraph,
        Device device,
        Slot? currentSlot)
    {
        var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
        var reader = accessoryTypeService.GetAccessoryTypeReader(currentModule.Mlfb);

        if (!reader.IsValid)
        {
            return null;
        }

        reader.Filter(solutionGraph, device, currentSlot);

        return connectionTechnology switch
        {
            "FastConnect" => reader.GetFastConnectors().FirstOrDefault(),
            "SpringContacts" => reader.GetSpringContacts().FirstOrDefault(),
            _ => reader.GetAdditionalAccessory().FirstOrDefault()
        };
    }

    /// <summary>
    /// Same lookup as GetMlfbByCatalogItem, but it picks from the non-infeed list when infeed is
    /// false and from the additional-accessory list when infeed is true.
    /// </summary>
    private static string? GetMlfbByCatalogItemMotorstarter(
        bool infeed,
        Module currentModule,
        ISolutionGraph solutionGraph,
        Device device,
        Slot? currentSlot)
    {
        var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
        var reader = accessoryTypeService.GetAccessoryTypeReader(currentModule.Mlfb);

        if (!reader.IsValid)
        {
            return null;
        }
        
        reader.Filter(solutionGraph, device, currentSlot);
        return !infeed ? reader.GetNonInfeedAccessories().FirstOrDefault() : reader.GetAdditionalAccessory().FirstOrDefault();
    }

    /// <summary>
    /// Gives the first slot the CPU name, then numbers each later slot with a positive rack
    /// position and a non-empty name from 4 upward. For example, slots at positions 0, 1 and 2
    /// become "2", "4" and "5". The list must contain at least one slot.
    /// </summary>
    private static void RenameSlotsForCpu(IList<Slot> slots)
    {
        slots[0].Name = ImSlotNameCpu;

        var slotsForDigitalModules = 4;

        foreach (var slot in slots.Where(s => s.SlotPositionInRack > 0))
        {
            if (string.IsNullOrEmpty(slot.Name)) continue;
            slot.Name = $"{Convert.ToInt32(slotsForDigitalModules)}";
            slotsForDigitalModules++;
        }
    }
}
