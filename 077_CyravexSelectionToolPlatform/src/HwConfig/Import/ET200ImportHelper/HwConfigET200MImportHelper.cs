/*
 * Builds an ET 200M device in the solution graph from one imported hardware-configuration device.
 * ImportDevice adds the device to the project, creates its central rack through CreateRack and
 * walks the imported modules in order. Accessories are attached to the device, and every other
 * module is plugged into the rack slot whose name matches its SLOT property. Interface modules are
 * sent to a fixed slot name instead, and a Profinet one first has RenameSlotsForProfinet renumber
 * the rack. Front connectors and cables come from the import options, and SetDeviceProperties runs
 * once after the loop to flag failsafe and SIPLUS content.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.M;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper
{
    public static class HwConfigEt200MImportHelper
    {
        /// <summary>
        /// Slot names that receive an interface module: a Profibus one goes to the slot named "2",
        /// a Profinet one to the slot named "0" once RenameSlotsForProfinet has renumbered the
        /// rack.
        /// </summary>
        private const string ProfibusImSlotName = "2";
        private const string ProfinetImSlotName = "0";

        /// <summary>
        /// Creates ET 200M Rack
        /// </summary>
        /// <param name="device"></param>
        /// <param name="solutionGraph"></param>
        /// <param name="productService"></param>
        /// <param name="isCentralRack"></param>
        /// <returns></returns>
        public static Rack CreateRack(Device device, ISolutionGraph solutionGraph, IProductService productService, bool isCentralRack = false)
        {
            // Uses the first entry of HwConfigConstants.S7300Racks; the isCentralRack flag only
            // decides the RackType text.
            var rack = solutionGraph.CreateRack(device, HwConfigConstants.S7300Racks.FirstOrDefault());
            rack.RackType = isCentralRack ? "Central" : "Extension";
            rack.AddProperty("RackLength", "Auto");

            // ImportDevice later finds slots by these names, so module placement depends on them.
            var slotNames = Helper.CreateSlotNames(false, false, 12);
            solutionGraph.CreateSlots(rack, slotNames);
            return rack;
        }

        /// <summary>
        /// Only the exact string "ScrewContacts" selects the screw-contact front connector group;
        /// any other value, including null, selects spring contacts.
        /// </summary>
        private static string GetConnectionTechnologyFrontConnectorGroup(string connectionTechnology)
        {
            return connectionTechnology == "ScrewContacts" ? "FrontConnectorScrewContacts" : "FrontConnectorSpringContacts";
        }

        /// <summary>
        /// GSD files used by ET200 M devices
        /// </summary>
        /// <returns>a list of GSD files.</returns>
        public static IEnumerable<string> GsdFileNames(IProductService productService)
        {
            // Lists the GSD files registered for "ET200_M".
            return productService.GetGsdFilesForImport("ET200_M").ToList();
        }

        /// <summary>
        /// Returns the created device even when modules fail: each failing module is caught, logged
        /// and recorded under the device in wrongConfiguredDevice, and the loop moves on.
        /// unknownGsdFiles is always returned empty here.
        /// </summary>
        public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph, IProductService productService, Project project, IReadOnlyDictionary<string, object> importPropertyDataList, CultureInfo currentCulture, out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
        {
            var accessoryGroup = new List<string> { "Accessory" };
            var selectionToolDevice = new Device("", "ET200_M");
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            selectionToolDevice.Name = device.DeviceName.Trim();
            selectionToolDevice.IsOrder = true;
            // Slot names marked as network slots in the hardware configuration; a module plugged
            // into a slot with one of these names is connected to the network below.
            var hardWareConfigNetworkSlots = HwConfigImportHelper.GetNetworkSlots(device);
            ProjectHelper.AddDevice(solutionGraph, project, selectionToolDevice);

            var rack = CreateRack(selectionToolDevice, solutionGraph, productService, true);
            // Holds the parsed SLOT position of the last module placed in a rack slot. A later
            // module with the same position is skipped, so two entries that both have SLOT "4"
            // yield one module. Accessories and skipped modules leave it unchanged.
            var lastSlotNumber = -1; // lastSlotNumber is the number of The Slot Where the Device is plugged in.
            foreach (HwConfigImportModule module in device.Modules)
            {
                // Declared outside the try so the catch can report the MLFB; it stays empty when
                // the failure happens before the MLFB is read.
                string mlfbProperty = string.Empty;
                try
                {
                    string slotPositionString;

                    // A missing or non-string SLOT property falls back to "0". Commas and spaces
                    // are stripped before parsing, so "1, 2" becomes 12, and non-numeric text
                    // throws into the catch.
                    if (!module.Properties.TryGetValue("SLOT", out var test))
                        slotPositionString = "0";//its a master default no Slot position. default better than unhandled exception
                    else
                        slotPositionString = test as string ?? "0";

                    var slotPosition =
                        int.Parse(slotPositionString.Replace(",", "").Replace(" ", ""));
                    // A null or non-string MLFB skips the module without recording an error.
                    mlfbProperty = module.Properties["MLFB"] as string;
                    if (mlfbProperty == null)
                        continue;
                    // GetMlfbOrSubstitute turns the resolved article into mlfb, which is used for
                    // the catalog lookups below, while mlfbToRead is the article that is actually
                    // created.
                    var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(new DeviceType(selectionToolDevice.DeviceTypeId, productService.GetDeviceFamily(selectionToolDevice.DeviceTypeId)), mlfbProperty, productService);
                    var mlfb = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);
                    // An unresolved MLFB is only logged and is not recorded as a wrongly
                    // configured module.
                    if (mlfbToRead == null)
                    {
                        GLog.Info((object)$"{nameof(HwConfigEt200MImportHelper)}",
                            "MLFB == null!" + mlfbProperty + ", ET200M");
                        continue;
                    }
                    // Compares the parsed SLOT position, not slotPositionString, so an interface
                    // module redirected below still counts under its original SLOT value.
                    if (lastSlotNumber == slotPosition)
                        continue;

                    // Commas are stripped from mlfb before every catalog lookup in this loop.
                    var groups = productService.GetArticleGroupNames(mlfb.Replace(",", "")).ToList();
                    // Interface modules ignore their SLOT value: the target slot name becomes "0"
                    // for Profinet and "2" for any other interface type.
                    if (groups.Contains("Interfacemodule"))
                    {
                        var NetworkInterfaceType = productService.GetArticlePropertyValue(mlfb.Replace(",", ""), "NetworkInterfaceType");
                        // The rack is renumbered only while the second slot in the list is not yet
                        // named "0", so a second Profinet interface module does not renumber it
                        // again.
                        if (NetworkInterfaceType.AsString() == "Profinet")
                        {
                            //checking if the slotnames have to be changed 

                            if (solutionGraph.GetSlots(rack).ToList()[1].Name != ProfinetImSlotName)
                                RenameSlotsForProfinet(solutionGraph.GetSlots(rack).ToList());

                            slotPositionString = ProfinetImSlotName;

                        }
                        else
                        {
                            slotPositionString = ProfibusImSlotName;

                        }



                    }

                    // Accessories do not update lastSlotNumber.
                    if (groups.Any(accessoryGroup.Contains))
                    {
                        // Accessory devices are added to device not to slot
                        solutionGraph.CreateAccessory(selectionToolDevice, mlfbToRead);
                    }
                    else
                    {

                        // Looks the slot up by name after stripping commas and spaces. If no slot
                        // has that name, the module is dropped without an error entry and
                        // lastSlotNumber is not updated.
                        var slot = rack.GetSlot(solutionGraph, sl => sl.Name == slotPositionString.Replace(",", "").Replace(" ", ""));
                        if (null == slot) // no slot free for module  
                            continue;
                        var module2 = solutionGraph.CreateModule(slot, mlfbToRead.Replace(",", ""));
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module2, solutionGraph, productService, mlfb);
                        // Read for every plugged module; a missing key makes the indexer throw
                        // into the catch, and a null value stays null and later selects spring
                        // contacts.
                        string connectionTechnology = importPropertyDataList["ConnectionTechnology"] as string;
                        if (connectionTechnology != null)
                            connectionTechnology = connectionTechnology.Replace(",", "").Trim();

                        // Connects the module when its slot name is one of the network slots, or
                        // when it is an interface module in any slot.
                        if (hardWareConfigNetworkSlots.Contains(slot.Name) || groups.Contains("Interfacemodule"))
                        {
                            HwConfigImportHelper.ConnectNetwork(device, module2, solutionGraph);
                        }

                        // A Profinet interface module gets a fixed accessory article and no front
                        // connector; this repeats the NetworkInterfaceType lookup made above.
                        if (groups.Contains("Interfacemodule")
                            && productService.GetArticlePropertyValue(mlfb.Replace(",", ""), "NetworkInterfaceType").AsString() == "Profinet")
                        {
                            solutionGraph.CreateAccessory(module2, "6ES7953-8LF31-0AA0");
                        }
                        else
                        {
                            // Modules listed in Mlfbs.S7300.Bit64Modules get a front connector,
                            // and maybe a cable, only when at least one import option has a
                            // non-null value.
                            if (Mlfbs.S7300.Bit64Modules.Contains(mlfbToRead) && importPropertyDataList.Values.Any(p => p != null))
                            {
                                SetFrontConnector(productService, module2, solutionGraph, selectionToolDevice, slot, connectionTechnology, currentCulture);

                                bool connectionCable = false;
                                // ConnectionCable must be the text "true" or "false" in any case;
                                // a missing key, null or other text leaves it false and no cable
                                // is added.
                                if (importPropertyDataList.ContainsKey("ConnectionCable"))
                                    bool.TryParse(importPropertyDataList["ConnectionCable"] as string, out connectionCable);
                                if (connectionCable)
                                {
                                    var connectorCableMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService, "", "ET200_M", module2, solutionGraph, selectionToolDevice, slot);
                                    solutionGraph.CreateAccessory(module2, connectorCableMlfb.ToString(CultureInfo.InvariantCulture));
                                }
                            }
                            else if (groups.Contains("ElectronicModule"))
                            {
                                if (importPropertyDataList.Values.Any(p => p != null))
                                {
                                    SetFrontConnector(productService, module2, solutionGraph, selectionToolDevice, slot, connectionTechnology, currentCulture);
                                }
                            }
                        }


                        lastSlotNumber = slotPosition;
                    }
                }
                catch (Exception ex)
                {
                    // The error is keyed by the device and the raw MLFB text; the loop then
                    // continues with the next module.
                    HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, selectionToolDevice, mlfbProperty, HwConfigImportErrorType.Module);
                    GLog.Info(nameof(HwConfigEt200MImportHelper), ex, "MLFB == " + mlfbProperty);
                }
            }
            // Runs after the loop because both flags are derived from the modules now plugged into
            // the device's racks.
            SetDeviceProperties(selectionToolDevice, solutionGraph, productService);
            return selectionToolDevice;
        }

        /// <summary>
        /// Renames slots if slot 0 is occupied by the PN ImModul.
        /// All ET200 Devices have the Im Modul in Slot 0. Because of this the first used module
        /// would be occupied by mistake. According to this the slots are renamed after each PN ImModul
        /// inserted.
        /// </summary>
        /// <param name="slots"></param>
        private static void RenameSlotsForProfinet(IEnumerable<Slot> slots)
        {
            // Renumbers the slots after position zero in their given order: each slot with a
            // non-empty name takes the next index, so slots at positions 1, 2 and 3 become "0",
            // "1" and "2". Slots with a null or empty name keep it and use up no index, and
            // position zero is left as it is.
            var currentSlotNameIndex = 0; //indicates which slot is the one after the slot the next im modul is placed. If im is placed in 0 then 0 in the current func.

            var slots1 = slots.Where(s => s.SlotPositionInRack > 0);
            foreach (var slot in slots1)
            {
                if (!string.IsNullOrEmpty(slot.Name))
                {
                    slot.Name = $"{Convert.ToInt32(currentSlotNameIndex)}";
                    currentSlotNameIndex++;
                }
            }

        }

        /// <summary>
        /// Sets Failsafe and SiplusCatalog to "True" when any plugged module has the IsFailsafe
        /// property or belongs to the Siplus group; otherwise the keys are left untouched, not set
        /// to false.
        /// </summary>
        private static void SetDeviceProperties(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            var failsafeModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(currentDevice, "IsFailsafe", solutionGraph, productService);
            if (failsafeModules.Any())
            {
                currentDevice["Failsafe"] = bool.TrueString;
            }
            if (SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(currentDevice, "Siplus", solutionGraph, productService).Any())
            {
                currentDevice["SiplusCatalog"] = bool.TrueString;
            }
        }

        /// <summary>
        /// Picks a front connector from the contact-type group for this module, slot and device. It
        /// returns null and adds nothing when no article is found, otherwise it returns the created
        /// accessory.
        /// </summary>
        private static Article SetFrontConnector(IProductService productService, Module currentModule, ISolutionGraph solutionGraph, Device currentDevice, Slot slot, string connectionTechnology, CultureInfo currentCulture)
        {
            var frontConnectorMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService, GetConnectionTechnologyFrontConnectorGroup(connectionTechnology), "ET200_M", currentModule, solutionGraph, currentDevice, slot);

            if (string.IsNullOrEmpty(frontConnectorMlfb))
                return null;
            return solutionGraph.CreateAccessory(currentModule, frontConnectorMlfb.ToString(CultureInfo.InvariantCulture));
        }
    }
}
