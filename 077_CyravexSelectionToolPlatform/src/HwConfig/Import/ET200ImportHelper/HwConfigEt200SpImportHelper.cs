/*
 * Imports one ET200SP device into the solution graph. It creates the device with its rack and
 * slots, then turns each import module's MLFB entry into an order number, either directly or
 * through a GSD id lookup. The result is placed as a device accessory, as a module on the main
 * rack or, for ET200_AL articles, on an extension rack created the first time one appears. Each
 * counted accessory shifts the slot numbers of later modules down by one. After a PROFIBUS
 * interface module is connected, unrecognised entries switch to the blanked GSD lookup. Per-module
 * failures are recorded and logged, and the failsafe property is set at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections.Generic;
using Cyravex.Logging;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;


public static partial class HwConfigEt200SpImportHelper
{
    /// <summary>
    /// Exclusive upper bound for slot numbers on the extension rack, which gets slots from the
    /// first ET200_AL module's position up to 15.
    /// </summary>
    private const int SlotCount = 16;
    private const string DigitalAuxTerminal = nameof(DigitalAuxTerminal);

    const string TemperatureCapture = nameof(TemperatureCapture);
    const string AnalogAuxTerminal = nameof(AnalogAuxTerminal);

    private static IEnumerable<string> AnalogProperties
    {
        get
        {
            yield return TemperatureCapture;
            yield return AnalogAuxTerminal;
        }
    }
    

    /// <summary>
    /// True when any module plugged in the device's racks has an IsFailsafe article property that
    /// reads as true.
    /// </summary>
    private static bool HasFailsafeModules(IProductService productService, ISolutionGraph graph, Device device)
    {
        return device.GetArticlesPluggedInRacks<Module>(graph).Any(article =>
            productService.GetArticlePropertyValue(article.Mlfb, "IsFailsafe").AsBool());
    }
    
    public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
        IProductService productService, Project project,
        IReadOnlyDictionary<string, object> importPropertyDataList,
        out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
    {
        var accessoryDeviceTypeIds = new List<string> { "Accessory" };
        var currentDevice = new Device("", "ET200_SP");
        unknownGsdFiles = new List<string>();
        wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();

        // Set once a connected interface module is also in the Profibus group, which changes how
        // later MLFB entries are resolved.
        var enableInterface = false;
        currentDevice.Name = device.DeviceName.Trim();
        currentDevice.IsOrder = true;

        var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);
        
        ProjectHelper.AddDevice(solutionGraph, project, currentDevice);
        var rack = Et200SpHelper.CreateRackAndSlots(currentDevice, solutionGraph);
        // Number of the last handled slot; -1 means the first module is never skipped.
        var currentSlotObj = -1;

        var propertyImIndex = 0;
        Rack? extensionRack = null;

        if (device.Properties.ContainsKey("configuration control") && device.Properties["configuration control"] as string == "1")
        {
            currentDevice.AddProperty("ConfigurationControl", bool.TrueString);
        }
        
        foreach (var module in device.Modules)
        {
            var slotName = string.Empty;
            var isMotorStarter = false;
            var isRackCreated = false;
            var mlfb = "";
            try
            {
                // A missing or non-string SLOT entry is treated as slot 1.
                var currentSlotValue = (module.Properties.GetKeyValue("SLOT") as string) ?? 1.ToString();

                var startSlot = int.Parse(currentSlotValue);
                // Accessories counted so far shift the target slot down, e.g. SLOT "3" gives slot
                // 4 with no accessories and slot 3 after one; position keeps the raw value for
                // naming extension slots.
                var slot = startSlot - propertyImIndex + 1;
                var position = startSlot;

                if ((mlfb = module.Properties["MLFB"] as string) == null) continue;

                // Resolution order: a valid order number in either check mode is formatted; then
                // the blanked GSD lookup when enabled; then a fixed number for server modules;
                // otherwise the GSD lookup, falling back to the entry with spaces removed.
                // slotName holds this order number, not a slot name.
                if (Mlfbs.Check(mlfb.Trim()) || Mlfbs.Check(mlfb.Trim(), false))
                    slotName = HwConfigImportHelper.FormatMlfbForTst(mlfb.Trim());
                else if (enableInterface)
                    slotName = productService.GetMlfbByGsdIdBlanked(currentDevice.DeviceTypeId, mlfb);
                else if (mlfb.Contains("Servermodule"))
                    slotName = "6ES7193-6PA00-0AA0";
                else
                    slotName = productService.GetMlfbByGsdId(currentDevice.DeviceTypeId,
                                   string.IsNullOrEmpty(slotName) ? mlfb : slotName) ?? mlfb.Replace(" ", "");

                var mlfbOrSubstitute = HwConfigImportHelper.GetMlfbOrSubstitute(slotName, productService);

                if (slotName == null)
                {
                    GLog.Info((object)nameof(HwConfigEt200SpImportHelper), "MLFB == null! GSID=" + slotName + ", ET200Sp");

                    continue;
                }

                if (currentSlotObj == slot) continue;

                var currentArticleGroupsList = productService.GetArticleGroupNames(mlfbOrSubstitute).ToList();
                // Modules whose article has no groups are skipped without an error.
                if (!currentArticleGroupsList.Any()) continue;
                var isTerminalModule = currentArticleGroupsList.Any(accessoryDeviceTypeIds.Contains);

                if (isTerminalModule)
                {
                    // The server module's order number is neither attached nor counted, so it does
                    // not shift later slot numbers.
                    if (slotName != "6ES7193-6PA00-0AA0")
                    {
                        solutionGraph.CreateAccessory(currentDevice, slotName);
                        propertyImIndex++;
                    }

                    continue;
                }

                if (productService.GetDeviceTypeIdsForArticle(mlfbOrSubstitute).Any(dt => dt == "ET200_AL"))
                {
                    isMotorStarter = true;

                    // The extension rack is created only once per device, and from then on rack
                    // refers to it for every later module.
                    if (null == extensionRack)
                    {
                        extensionRack = new Rack("TST_0000014-ET-200-AL")
                        {
                            IsOrder = false,
                            ProposedOrderQuantity = 0,
                            RackType = "Extension"
                        };

                        var slots = new List<Slot>();
                        for (var i = position; i < SlotCount; i++)
                            slots.Add(SolutionFactory.CreateSlot(Convert.ToString(i)));

                        extensionRack.Add(slots.ToArray(), solutionGraph);
                        currentDevice.Add(extensionRack, solutionGraph);

                        rack = extensionRack;
                        isRackCreated = true;
                    }
                }


                // If no slot exists at the computed number, the module is skipped and
                // currentSlotObj is left unchanged.
                var hwConfigImportModule = solutionGraph.GetSlot(rack, slot);
                if (null == hwConfigImportModule) continue;


                var currentModule = solutionGraph.CreateModule(hwConfigImportModule, slotName);

                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(currentModule, solutionGraph, productService, mlfbOrSubstitute);

                if (networkSlots.Contains(hwConfigImportModule.Name) || currentArticleGroupsList.Contains("Interfacemodule"))
                {
                    device.ConnectNetwork(currentModule, solutionGraph);
                    if (currentArticleGroupsList.Contains("Profibus") && currentArticleGroupsList.Contains("Interfacemodule"))
                    {
                        enableInterface = true;
                    }
                }

                if (!currentArticleGroupsList.Contains("Interfacemodule") && !isMotorStarter) 
                {
                    var accessory = GetBaseUnit(currentDevice, currentModule, hwConfigImportModule,
                        currentArticleGroupsList.ToList(), importPropertyDataList, productService, solutionGraph);
                
                    // Without a base unit, the rest of the handling is skipped, including the
                    // extension-rack connection and the currentSlotObj update.
                    if (string.IsNullOrEmpty(accessory))
                        continue;

                    solutionGraph.CreateAccessory(currentModule,  accessory);
                }

                if (isRackCreated)
                {
                    var b1 = currentDevice.GetPluggedModulesInRacksByArticleGroup("BA-Send", solutionGraph, productService).FirstOrDefault();
                    if (null != b1 && null != extensionRack)
                    {
                        var connection = SolutionFactory.CreateEt200AlConnection("0", "0");
                        connection.SetBooleanProperty("AutoGenerate", false);
                        solutionGraph.Add(connection, b1, currentModule);
                    }

                    isRackCreated = false;
                }

                currentSlotObj = slot;
            }
            catch (Exception e)
            {
                wrongConfiguredDevice.AddErrorToDictionaryWithErrors(currentDevice, mlfb, HwConfigImportErrorType.Module);
                GLog.Info(nameof(HwConfigEt200SpImportHelper), e, "MLFB == " + mlfb);
            }
        }

        if (HasFailsafeModules(productService, solutionGraph, currentDevice))
        {
            currentDevice.SetProperty("Failsafe", bool.TrueString, true);
        }

        return currentDevice;
    }
}
