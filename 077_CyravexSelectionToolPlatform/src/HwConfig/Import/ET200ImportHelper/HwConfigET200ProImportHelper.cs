/*
 * Builds an ET200_PRO device in the solution graph from an exported hardware configuration device.
 * ImportDevice creates the device and its rack through CreateRackEt200Pro, plugs an optional power
 * supply, then walks the exported modules in order: it resolves each MLFB through the product
 * service and places the module in the rack slot whose name matches its two-digit position. For
 * each plugged module, GetTerminalModule picks a terminal accessory from the module's article
 * groups and the import options, and the first CPU triggers a one-time renaming of the slots. A
 * failing module is recorded in wrongConfiguredDevice and the loop goes on; SetDeviceProperties
 * runs last because it inspects the modules already plugged.
 */
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Shared;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;

public static class HwConfigEt200ProImportHelper
{
    /// <summary>
    /// Name that RenameSlotsForCpu gives to the rack's second slot, and the slot that a CPU
    /// reported at position "00" is moved to.
    /// </summary>
    private const string IMSlotNameCpu = "02";
    /// <summary>
    /// The first four constants below are keys into importPropertyDataList; PowerSupply is also
    /// used as an article group name.
    /// </summary>
    private const string PowerSupply = "PowerSupply";
    private const string ImConnectionTechnology = "ConnectionTechnology";
    private const string PmConnectionTechnology = "PmConnectionTechnology";
    private const string PlugSet = "PlugSet";

    public static Rack CreateRackEt200Pro(Device device, ISolutionGraph solutionGraph)
    {
        var rack = solutionGraph.CreateRack(device, "6ES7194-4GA00-0AA0");
        // The rack itself is created with an order quantity of 0.
        rack.ProposedOrderQuantity = 0;
        rack.AddProperty("RackLength", "Auto");

        // The format yields "00", so the list starts as "PS", "00".
        var slotNames = new List<string> { "PS", $"{0:d2}" };
        var slotStartValue = 2;
        // Sixteen passes with slotStartValue running 2 to 17 add "02" to "17", giving 18 names and
        // no "01", which is why ImportDevice skips position 01.
        for (var i = 2; i < 18; i++)
        {
            slotNames.Add($"{slotStartValue++:d2}");
        }

        solutionGraph.CreateSlots(rack, slotNames);

        return rack;
    }

    /// <summary>
    /// Load a HwConfgi-Export and build it to an SelectionTool-Device
    /// </summary>
    public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph, IProductService productService,
    Project project, IReadOnlyDictionary<string, object> importPropertyDataList, CultureInfo currentCulture,
        out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
    {
        // unknownGsdFiles is never filled here and is always returned empty.
        unknownGsdFiles = new List<string>();
        var accessoryFilterList = new List<string>() { "Accessory" };
        var currentDevice = new Device(device.DeviceName.Trim(), "ET200_PRO");
        wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();

        currentDevice.IsOrder = true;
        // Read once before the loop; compared at each plugged slot with the zeros stripped from
        // the slot name.
        var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);
        ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

        var lastSlotName = "-1"; // Slot 0 is the rack, so the first entry has to be another slot
        var rack = CreateRackEt200Pro(currentDevice, solutionGraph);

        // These indexer lookups sit outside the per-module try, so a missing key throws out of the
        // whole import; a value that is not a string becomes null through the as cast.
        var powerSupply = importPropertyDataList[PowerSupply] as string;

        var imConnectionTechnology = importPropertyDataList[ImConnectionTechnology] as string;
        var pmConnectionTechnology = importPropertyDataList[PmConnectionTechnology] as string;
        var plugSet = importPropertyDataList[PlugSet] as string;

        // The supply is added only when the value parses as a bool and is true.
        if (bool.TryParse(powerSupply, out var isPowerSupplyUsed) && isPowerSupplyUsed)
        {
            // Only the first member of the PowerSupply group is used; an empty group means no
            // supply is plugged.
            var powerSupplyArticle = productService.GetArticleGroupMembers("ET200_PRO", EditionsFilterMode.Use, [PowerSupply]).FirstOrDefault();
            if (powerSupplyArticle != null)
            {
                var powerSupplySlot = solutionGraph.GetSlots(rack).FirstOrDefault(slot => slot.Name == "PS");
                var powerSupplyModule = solutionGraph.CreateModule(powerSupplySlot, powerSupplyArticle);
            }
        }


        foreach (var module in device.Modules)
        {
            string mlfb = string.Empty;
            try
            {

                // The position, defaulting to "00", is parsed and re-padded, so "3" becomes "03";
                // a non-numeric position throws and is caught below while mlfb is still empty.
                var slotName = $"{int.Parse(HwConfigImportHelper.GetSlotPosition(module, "00")):d2}";

                //Module 1 does not exist on rack
                if (slotName == "01")
                {
                    continue;
                }

                // Modules without a string MLFB property are skipped without being recorded as
                // errors.
                if ((mlfb = module.Properties["MLFB"] as string) == null)
                {
                    continue;
                }
                mlfb = mlfb.Replace(",", "");

                var deviceType = new DeviceType(currentDevice.DeviceTypeId, productService.GetDeviceFamily(currentDevice.DeviceTypeId));
                var readMlfb = HwConfigImportHelper.GetMlfbToRead(deviceType, mlfb, productService);
                // currentMlfb, the substitute, drives the group lookups and the network
                // interfaces, while readMlfb is the article actually plugged.
                var currentMlfb = HwConfigImportHelper.GetMlfbOrSubstitute(readMlfb, productService);

                if (readMlfb == null)
                {
                    GLog.Info((object)nameof(HwConfigEt200ProImportHelper), "MLFB == null! HwConfigMlfb=" + mlfb + ", ET200Pro");
                    continue;
                }

                // Only the first of consecutive entries reporting the same slot is handled; later
                // ones with the same name are ignored until a different slot appears.
                if (lastSlotName != slotName)
                {
                    var articleGroups = productService.GetArticleGroupNames(currentMlfb);

                    // When no article groups are found, nothing is plugged but lastSlotName is
                    // still updated.
                    if (articleGroups != null)
                    {
                        if (articleGroups.Contains("Cpu"))
                        {
                            // Im155-5 exist two times on rack, so the third position must be shifted!
                            if (solutionGraph.GetSlots(rack).ToList()[1].Name != IMSlotNameCpu)
                            {
                                RenameSlotsForCpu(solutionGraph.GetSlots(rack).ToList());
                            }

                            if (slotName == "00")
                            {
                                slotName = IMSlotNameCpu;
                            }
                        }

                        // Accessory articles are attached to the device, not to a slot.
                        if (articleGroups.Any(accessoryFilterList.Contains))
                        {
                            solutionGraph.CreateAccessory(currentDevice, readMlfb);
                        }
                        else
                        {
                            // This way of writing the symbolic name by name is INCLUDING and EXCLUDING spaces.
                            // That's why we use Trim here, since some editions have spaces, other not.
                            var correspondingSlot = solutionGraph.GetSlots(rack).FirstOrDefault(slot => slot.Name == slotName.Trim());
                            // A slot name that is not on the rack drops the module silently.
                            if (correspondingSlot != null)
                            {
                                var createModule = solutionGraph.CreateModule(correspondingSlot, readMlfb);
                                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(createModule, solutionGraph, productService, currentMlfb);

                                var terminalModule = GetTerminalModule(articleGroups,
                                    imConnectionTechnology, pmConnectionTechnology, plugSet,
                                    productService, currentDevice, solutionGraph,
                                    createModule, correspondingSlot);

                                if (terminalModule != null)
                                {
                                    solutionGraph.CreateAccessory(createModule, terminalModule);
                                }

                                // Network slot names are compared without any '0' characters, so
                                // slot "03" is looked up as "3".
                                if (networkSlots.Contains(correspondingSlot.Name.Replace("0", "")) || articleGroups.Contains("Interfacemodule"))
                                {
                                    HwConfigImportHelper.ConnectNetwork(device, createModule, solutionGraph);
                                }
                            }
                        }
                    }

                    lastSlotName = slotName;
                }
            }
            catch (Exception e)
            {
                // The error keys on mlfb, which is empty if the failure came before the MLFB was
                // read.
                HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, currentDevice, mlfb, HwConfigImportErrorType.Module);
                GLog.Info(nameof(HwConfigEt200ProImportHelper), e, "MLFB == " + mlfb);
            }
        }
        SetDeviceProperties(currentDevice, solutionGraph, productService);
        return currentDevice;
    }

    /// <summary>
    /// Sets the device's "Failsafe" property to "True" when any plugged module belongs to the
    /// RepairSwitchSaftyLocal or Fswitch article group; otherwise the property is left untouched.
    /// </summary>
    private static void SetDeviceProperties(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        var repairSwitchSaftyLocalModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(currentDevice,
            "RepairSwitchSaftyLocal",
            solutionGraph, productService);

        if (repairSwitchSaftyLocalModules.Any())
        {
            currentDevice["Failsafe"] = true.ToString();
            // The early return skips the second query once the first group already matched.
            return;
        }

        var fSwitchModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(currentDevice,
            "Fswitch",
            solutionGraph, productService);

        if (fSwitchModules.Any())
        {
            currentDevice["Failsafe"] = true.ToString();
        }
    }

    /// <summary>
    /// Tests the article groups in a fixed order and returns the MLFB of the first matching rule,
    /// or null when no rule applies or no candidate article is found.
    /// </summary>
    private static string GetTerminalModule(IEnumerable<string> articleGroups,
        string imConnectionTechnology, string pmConnectionTechnology, string plugSet,
        IProductService productService,
        Device device, ISolutionGraph solutionGraph,
        Module currentModule, Slot currentSlot)
    {
        if (articleGroups.Contains("Interfacemodule") && !articleGroups.Contains("InterfacemoduleWlan"))
        {
            if (articleGroups.Contains("Cpu"))
            {
                return GetMlfbByCatalogItem(currentModule, solutionGraph, device, currentSlot);
            }

            var networkInterfaceType = productService.GetArticlePropertyValue(currentModule.Mlfb, "NetworkInterfaceType");

            // For a non-CPU interface module, the result is the first article that is in the
            // TerminalModuleInterface group, in the group named by the chosen IM connection
            // technology, and in the group named by the module's network interface type.
            return productService
                .GetArticleGroupMembers(
                    "ET200_PRO",
                    EditionsFilterMode.Use,
                    ["TerminalModuleInterface"])
                .Intersect(
                    productService
                        .GetArticleGroupMembers(
                            "ET200_PRO",
                            EditionsFilterMode.Use,
                            [imConnectionTechnology]))
                .Intersect(productService
                    .GetArticleGroupMembers(
                        "ET200_PRO",
                        EditionsFilterMode.Use,
                        [networkInterfaceType.AsString()]))
                .FirstOrDefault();

        }

        if (articleGroups.Contains("PowermoduleOut"))
        {
            return "6ES7194-4BH00-0AA0";
        }

        if (articleGroups.Contains("PowermoduleElectronic"))
        {
            // Power modules of the electronic kind take the first TerminalModulePowerModule
            // article that is also in the group for the chosen PM connection technology.
            return productService
                .GetArticleGroupMembers(
                    "ET200_PRO",
                    EditionsFilterMode.Use,
                    ["TerminalModulePowerModule"])
                .Intersect(
                    productService
                        .GetArticleGroupMembers(
                            "ET200_PRO",
                            EditionsFilterMode.Use,
                            [pmConnectionTechnology]))
                .FirstOrDefault();
        }

        if (articleGroups.Contains("ElectronicModule"))
        {
            return GetMlfbByCatalogItem(currentModule, solutionGraph, device, currentSlot);
        }

        if (articleGroups.Contains("Fswitch"))
        {
            return "6ES7194-4DA00-0AA0";
        }

        if (articleGroups.Contains("Module400V"))
        {
            // A full 400V load group gets a supply plug from the chosen plug set; otherwise the
            // first bridge plug is used.
            var loadGroup400VIsFull = CalculationServiceEt200Pro.CalculateLoadGroup400VIsFull(
                device, solutionGraph, currentModule, productService);

            if (loadGroup400VIsFull)
            {
                return productService
                    .GetArticleGroupMembers(
                        "ET200_PRO",
                        EditionsFilterMode.Use,
                        [ "SupplyPlug" ])
                    .Intersect(
                        productService.GetArticleGroupMembers(
                            "ET200_PRO",
                            EditionsFilterMode.Use,
                            [plugSet]))
                    .FirstOrDefault();
            }

            return productService
                .GetArticleGroupMembers(
                    "ET200_PRO",
                    EditionsFilterMode.Use,
                    [ "BridgePlug" ])
                .FirstOrDefault();
        }

        return null;
    }

    /// <summary>
    /// Resolves the accessory type service from the service locator, returns null for an invalid
    /// reader, and otherwise filters by graph, device and slot before taking the first additional
    /// accessory.
    /// </summary>
    private static string GetMlfbByCatalogItem(Module currentModule, ISolutionGraph solutionGraph, Device device, Slot currentSlot)
    {
        var accessoryTypeService = ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
        var accessoryTypeReader = accessoryTypeService.GetAccessoryTypeReader(currentModule.Mlfb);

        if (!accessoryTypeReader.IsValid)
        {
            return null;
        }

        accessoryTypeReader.Filter(solutionGraph, device, currentSlot);

        return accessoryTypeReader.GetAdditionalAccessory().FirstOrDefault();
    }

    private static void RenameSlotsForCpu(IList<Slot> slots)
    {
        // The rack's second slot, created as "00", takes the CPU name "02".
        slots[1].Name = IMSlotNameCpu;

        var slotsWithoutImModule = slots.Where(s => s.SlotPositionInRack >= 2);
        foreach (var slot in slotsWithoutImModule)
        {
            // Each slot with a rack position of at least 2 has 3 added to its number, so "02"
            // becomes "05" and "17" becomes "20".
            slot.Name = $"{Convert.ToInt32(slot.Name) + 3:D2}";
        }
    }
}
