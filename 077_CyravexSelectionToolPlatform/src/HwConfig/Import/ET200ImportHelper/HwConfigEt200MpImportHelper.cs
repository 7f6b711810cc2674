/*
 * Builds an ET200_MP device in the solution graph from an exported hardware configuration device.
 * After creating the device and its rack, it walks the exported modules in order, turning each
 * MLFB entry into an orderable MLFB either by the GSD id inside angle brackets or, when there is
 * none, by a blanked lookup on the whole text, with one retry for certain id endings. A resolved
 * module is plugged into the slot named by its position, shifted down by one once a
 * "Leistungsstatus" entry has been seen. Accessory articles go to the device, and most other
 * modules also get a front connector chosen by the ConnectionTechnology import option. A failing
 * module is recorded in wrongConfiguredDevice and the import continues.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;

public static class HwConfigEt200MpImportHelper
{
    /// <summary>
    /// A TMCount2 M entry is looked up as TMCount2 C.
    /// </summary>
    const string TmCount2C = "TMCount2 C";
    const string TmCount2M = "TMCount2 M";

    private static string GetConnectionTechnolgyTerminalModuleGroup(string connectionTechnology)
    {
        // Any value other than "ScrewContacts", null included, selects the push-in front connector
        // group.
        return connectionTechnology == "ScrewContacts"
            ? "FrontConnectorScrewContacts"
            : "FrontConnectorPushIn";
    }

    /// <summary>
    /// This methods create from a HwConfig the ET200 Device Object and create racks and the modules.
    /// </summary>
    public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph, IProductService productService,
        Project project, IReadOnlyDictionary<string, object> importPropertyDataList,
        out Dictionary<Device, System.Collections.Generic.HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
    {
        // Once set, this stays true for the rest of the loop and shifts every later module down
        // one slot.
        var containsDiscreteStatus = false;
        var accessoryFilterList = new List<string>() { "Accessory" };
        var currentDevice = new Device("", "ET200_MP");
        unknownGsdFiles = new List<string>();
        wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();

        currentDevice.Name = device.DeviceName.Trim();
        currentDevice.IsOrder = true;

        var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);
        ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

        var rack = Cyravex.Business.SelectionTool.Specific.IoSystems.Mp.Helper.CreateRackEt200Mp(currentDevice, solutionGraph);
        var lastSlotNameWithContainsTestCounter = "-1"; // Slot 0 is the rack, so the first entry has to be another slot
        foreach (var module in device.Modules)
        {
            string mlfb = string.Empty;
            try
            {
                // Unlike the rack slots, the position is used as read, without padding; an empty
                // position skips the module.
                var slotName = HwConfigImportHelper.GetSlotPosition(module);
                if (string.IsNullOrEmpty(slotName))
                {
                    continue;
                }

                if ((mlfb = module.Properties["MLFB"] as string) == null)
                {
                    continue;
                }

                // Such entries are never plugged; they only set the slot shift.
                if (mlfb.Contains("Leistungsstatus"))
                {
                    containsDiscreteStatus = true;
                    continue;
                }

                // The greedy match takes everything from the first '<' to the last '>' and strips
                // the brackets; no match gives an empty id. "<X QI>" yields "X QI", trimmed below
                // to "X " with a trailing space.
                var gsdId = Regex.Match(mlfb, @"(?<GsdId>\<.+\>)").ToString().Replace("<", "").Replace(">", "");
                
                if (gsdId.EndsWith("QI"))
                {
                    gsdId = gsdId.Substring(0, gsdId.Length - 2);
                }
                else if (gsdId.Contains(TmCount2M))
                {
                    gsdId = TmCount2C;
                }

                string readMlfb;
                // Without a GSD id, the same normalisations are applied to the whole MLFB text
                // before the blanked lookup.
                if (string.IsNullOrEmpty(gsdId))
                {
                    if (mlfb.EndsWith("QI"))
                    {
                        mlfb = mlfb.Substring(0, mlfb.Length - 2);
                    }
                    else if (mlfb.Contains(TmCount2M))
                    {
                        mlfb = TmCount2C;
                    }
                    else if (mlfb.Contains("Leistungsstatus"))
                    {
                        containsDiscreteStatus = true;
                        continue;
                    }
                    else if (mlfb.Contains("IM-Kopfmodul"))
                    {
                        mlfb = "IM 155-5 DP ST V2.0";
                    }
                    readMlfb = productService.GetMlfbByGsdIdBlanked(currentDevice.DeviceTypeId, mlfb);
                    
                }
                else
                {
                    readMlfb = productService.GetMlfbByGsdId(currentDevice.DeviceTypeId, gsdId);
                }

                // On a miss, an id ending in "MSI" loses its last four characters ("A MSI" becomes
                // "A") and one ending in "S " loses two, and the lookup is tried once more.
                if (readMlfb == null)
                {
                    var gsdIdWithOutAdditionalSpace = String.Empty;
                    if (gsdId.EndsWith("MSI"))
                    {
                        gsdIdWithOutAdditionalSpace = gsdId.Substring(0, gsdId.Length - (4));
                    }
                    if (gsdId.EndsWith("S "))
                    {
                        gsdIdWithOutAdditionalSpace = gsdId.Substring(0, gsdId.Length - (2));
                    }
                    if (!String.IsNullOrEmpty(gsdIdWithOutAdditionalSpace))
                    {
                        readMlfb = productService.GetMlfbByGsdId(currentDevice.DeviceTypeId, gsdIdWithOutAdditionalSpace);
                    }
                    // A match on the retry is placed below like a first-try match; only a miss
                    // reaches the log.
                    if (readMlfb == null)
                    {
                        GLog.Info((object)"HwConfigEt200MImportHelper", "MLFB == null! GSID=" + gsdId + ", ET200Mp");
                    }
                }

                if (readMlfb != null)
                {
                    // Convert symbolic name to mlfb
                    string currentMlfb = readMlfb;
                    currentMlfb = HwConfigImportHelper.GetMlfbOrSubstitute(readMlfb, productService);

                    Slot slot;
                    if (containsDiscreteStatus)
                    {
                        // With the shift active, position "5" looks for slot "4"; a non-numeric
                        // position throws and is caught below.
                        var decrementSlotPosition = Convert.ToInt32(slotName) - 1;
                        slot = solutionGraph.GetSlots(rack).FirstOrDefault(sl => sl.Name == decrementSlotPosition.ToString());
                    }
                    else
                    {
                        slot = solutionGraph.GetSlots(rack).FirstOrDefault(sl => sl.Name == slotName);
                    }
                    
                    // Modules whose slot is not on the rack are skipped without an error entry.
                    if (slot == null)
                    {
                        continue;
                    }

                    // Consecutive entries on the same slot are handled once; accessory entries
                    // return before the slot is recorded, so repeated accessories are each added.
                    if (lastSlotNameWithContainsTestCounter != slot.Name)
                    {
                        var articleGroups = productService.GetArticleGroupNames(currentMlfb).ToList();

                        if (articleGroups != null && articleGroups.Any())
                        {

                            if (articleGroups.Any(accessoryFilterList.Contains))
                            {
                                solutionGraph.CreateAccessory(currentDevice, readMlfb);
                                continue;
                            }

                            // Read for every module; a missing key throws inside the try, so each
                            // such module is recorded as an error.
                            var terminalConnectionTechnolgy =
                                importPropertyDataList["ConnectionTechnology"].ToString()?.Replace(",", "").Trim() ?? "";

                            var createModule = solutionGraph.CreateModule(slot, readMlfb);
                            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(createModule, solutionGraph,
                                productService,
                                currentMlfb);

                            // Here the slot name is compared with the network slots exactly as it
                            // stands.
                            if (networkSlots.Contains(slot.Name) || articleGroups.Contains("Interfacemodule"))
                            {
                                HwConfigImportHelper.ConnectNetwork(device, createModule, solutionGraph);
                            }

                            // Only modules outside these five groups get a front connector: the
                            // first member of the group for the chosen connection technology.
                            if (!articleGroups.Contains("Interfacemodule")
                                && !articleGroups.Contains("PowerSupply")
                                && !articleGroups.Contains("Powermodule")
                                && !articleGroups.Contains("CommunicationModule")
                                && !articleGroups.Contains("CommunicationProcessor"))
                            {
                                var frontConnectorMlfb = productService.GetArticleGroupMembers(
                                        "ET200_MP",
                                        EditionsFilterMode.Use,
                                        [GetConnectionTechnolgyTerminalModuleGroup(terminalConnectionTechnolgy)])
                                    .FirstOrDefault();

                                if (frontConnectorMlfb != null)
                                {
                                    solutionGraph.CreateAccessory(createModule, frontConnectorMlfb);
                                }
                            }

                            lastSlotNameWithContainsTestCounter = slot.Name;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error keys on mlfb, which is empty if the failure came before the MLFB was
                // read.
                HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, currentDevice, mlfb, HwConfigImportErrorType.Module);
                GLog.Info(nameof(HwConfigEt200MpImportHelper), e, "MLFB == " + mlfb);
            }

        }

        return currentDevice;
    }
}
