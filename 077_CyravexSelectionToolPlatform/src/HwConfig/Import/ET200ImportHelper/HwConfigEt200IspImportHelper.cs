/*
 * Builds an ET 200iSP device in the solution graph from one imported hardware-configuration
 * device. ImportDevice creates a rack from a fixed article and puts a fixed module with a fixed
 * accessory into the slot named "1". It then walks the imported modules: accessories go on the
 * device, and every other module goes into the slot named after its slot number, or onto the
 * device itself when no slot matches. Each non-interface module also gets a terminal module chosen
 * by connection technology. SetDeviceProperties flags failsafe and SIPLUS content at the end, and
 * a failing module is logged and recorded while the loop continues.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper
{
    public static class HwConfigEt200IspImportHelper
    {
        /// <summary>
        ///     Imports the hw config device into the selection tool solution
        /// </summary>
        /// <returns></returns>
        public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
            IProductService productService, Project project, IReadOnlyDictionary<string, object> importPropertyDataList,
            out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
        {
            var accessoryGroup = new List<string> { "Accessory" };
            var selectionToolDevice = new Device("", "ET200_ISP");
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            selectionToolDevice.Name = device.DeviceName.Trim();
            selectionToolDevice.IsOrder = true;
            var hardWareConfigNetworkSlots = HwConfigImportHelper.GetNetworkSlots(device);
            ProjectHelper.AddDevice(solutionGraph, project, selectionToolDevice);

            var rack = Helper.CreateRack(selectionToolDevice, solutionGraph, "6ES7390-1AE80-0AA0");

            // Slot number, as text, of the last non-accessory module placed; a later module with
            // the same number is skipped. Numbers are normalized first, so "03" and "3" count as
            // the same slot.
            var lastSlotNumber = "-1";
            // Requires a slot named "1"; First throws otherwise, and because this runs outside the
            // per-module try, the whole import fails.
            var slot = solutionGraph.GetSlots(rack).First(slot => slot.Name == "1");
            var module2 = solutionGraph.CreateModule(slot, "6ES7138-7EA01-0AA0");
            solutionGraph.CreateAccessory(module2, "6ES7193-7DA20-0AA0");
            foreach (var module in device.Modules)
            {
                // Declared outside the try so the catch can record the MLFB; it is still empty
                // when slot parsing fails first.
                string mlfbProperty = string.Empty;
                try
                {
                    // The slot number defaults to "2" and is parsed and turned back into text to
                    // normalize it, so "05" becomes "5". Non-numeric text throws, and the module
                    // is recorded as wrongly configured.
                    var slotNumber = $"{int.Parse(HwConfigImportHelper.GetSlotPosition(module, "2"))}";
                    mlfbProperty = module.Properties["MLFB"] as string;
                    if (mlfbProperty == null)
                        continue;

                    // Commas are stripped once here, so later lookups use the MLFB unchanged.
                    mlfbProperty = mlfbProperty.Replace(",", "");
                    var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(
                        new DeviceType(selectionToolDevice.DeviceTypeId,
                            productService.GetDeviceFamily(selectionToolDevice.DeviceTypeId)), mlfbProperty, productService);
                    var mlfb = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);
                    // An unresolved MLFB is only logged, with no error entry.
                    if (mlfbToRead == null)
                    {
                        GLog.Info((object)$"{nameof(HwConfigEt200IspImportHelper)}",
                            $"MLFB == null! HwConfigMlfb={mlfbProperty}, ET200Isp");
                        continue;
                    }

                    if (lastSlotNumber == slotNumber)
                    {
                        continue;
                    }


                    var groups = productService.GetArticleGroupNames(mlfb).ToList();
                    // Accessories leave lastSlotNumber unchanged.
                    if (groups.Any(accessoryGroup.Contains))
                    {
                        // Accessory devices are added to device not to slot
                        solutionGraph.CreateAccessory(selectionToolDevice, mlfbToRead);
                    }
                    else
                    {
                        // When no slot carries the module's slot number, the module is created
                        // directly on the device instead of being dropped, and lastSlotNumber is
                        // still updated.
                        var slot2 = solutionGraph.GetSlots(rack).FirstOrDefault(sloty => sloty.Name == slotNumber);
                        var importedModule = slot2 != null ? solutionGraph.CreateModule(slot2, mlfbToRead) : solutionGraph.CreateModule(selectionToolDevice, mlfbToRead);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(importedModule, solutionGraph, productService, mlfb);
                        // ConnectionTechnology must be present in the import options; a null value
                        // stays null through the null-conditional and later selects spring
                        // contacts.
                        string connectionTechnology = importPropertyDataList["ConnectionTechnology"] as string;
                        connectionTechnology = connectionTechnology?.Replace(",", "").Trim();

                        // Every "0" is removed from the slot name before it is compared with the
                        // network slots, so slot "10" matches "1" and "20" matches "2". Interface
                        // modules are connected in any slot.
                        if ((slot2 != null && hardWareConfigNetworkSlots.Contains(slot2.Name.Replace("0", "")))
                            || groups.Contains("Interfacemodule"))
                        {
                            HwConfigImportHelper.ConnectNetwork(device, importedModule, solutionGraph);
                        }

                        // Non-interface modules get the first ET200_ISP article that is in both
                        // the TerminalModuleInterfaceElectronic group and the screw- or
                        // spring-contact terminal group. When no article is in both, nothing is
                        // added.
                        if (!groups.Contains("Interfacemodule"))
                        {
                            var terminalModuleMlfb = productService
                                .GetArticleGroupMembers("ET200_ISP", EditionsFilterMode.Use,
                                    new[] { "TerminalModuleInterfaceElectronic" })
                                .Intersect(productService.GetArticleGroupMembers("ET200_ISP",
                                    EditionsFilterMode.Use,
                                    new[] { GetConnectionTechnolgyTerminalModuleGroup(connectionTechnology) })).FirstOrDefault();
                            if (terminalModuleMlfb != null)
                            {
                                solutionGraph.CreateAccessory(importedModule, terminalModuleMlfb);
                            }
                        }
                        lastSlotNumber = slotNumber;
                    }
                }
                catch (Exception ex)
                {
                    HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, selectionToolDevice,
                        mlfbProperty, HwConfigImportErrorType.Module);
                    GLog.Info(nameof(HwConfigEt200IspImportHelper), ex, "MLFB == " + mlfbProperty);
                }
            }
            SetDeviceProperties(selectionToolDevice, solutionGraph, productService);
            return selectionToolDevice;
        }

        /// <summary>
        /// Sets Failsafe and SiplusCatalog to "True" only when a plugged module qualifies; neither
        /// is ever set to false here.
        /// </summary>
        private static void SetDeviceProperties(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            var failsafeModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(currentDevice, "IsFailsafe", solutionGraph, productService);
            if (failsafeModules.Any())
            {
                currentDevice["Failsafe"] = bool.TrueString;
            }

            if (SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroup(currentDevice, "Siplus", solutionGraph, productService).Any())
            {
                currentDevice["SiplusCatalog"] = bool.TrueString;
            }
        }

        /// <summary>
        /// Only the exact string "ScrewContacts" selects the screw terminal group; any other value,
        /// including null, selects the spring terminal group.
        /// </summary>
        private static string GetConnectionTechnolgyTerminalModuleGroup(string connectionTechnology)
        {
            return connectionTechnology == "ScrewContacts" ? "TerminalModuleScrewContacts" : "TerminalModuleSpringContacts";
        }
    }
}
