/*
 * Rebuilds an S7-300 controller from a parsed HW Config device. ImportDevice adds the device to
 * the project, creates a central rack, and reads the modules in input order. An entry matching
 * 6ES7 390-1???0-0AA0 with a RACK value other than "0" starts a new extension rack, and every
 * other module is placed by slot name on the current rack. Placed modules are then equipped by
 * article group: CPUs get a memory card, a Failsafe device property and, for compact CPUs, a front
 * connector. Modules in Mlfbs.S7300.Bit64Modules or the ElectronicModule group get front
 * connectors, and the former can also get a cable. Finally the device is flagged for the Siplus
 * catalog if such modules were placed.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using RackTypes = Cyravex.Business.SelectionTool.Model.GraphProperties.Rack.RackType;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.S7ImportHelper
{
    /// <summary>
    /// Class HwConfigS7300ImportHelper for importing S7-300 devices
    /// </summary>
    public static class HwConfigS7300ImportHelper
    {
        /// <summary>
        /// The rack article is the first entry of HwConfigConstants.S7300Racks. One slot is added
        /// per slot type the product service returns for that rack MLFB, device type and rack type,
        /// so RackType must be set before the query. isCentralRack defaults to false, giving an
        /// extension rack.
        /// </summary>
        public static Rack CreateRack(Device device, ISolutionGraph solutionGraph, IProductService productService,
            bool isCentralRack = false)
        {
            var slRack = solutionGraph.CreateRack(device, HwConfigConstants.S7300Racks.FirstOrDefault());
            slRack.AddProperty("RackLength", "Auto");
            slRack.RackType = isCentralRack ? RackTypes.Central : RackTypes.Extension;
            var slotTypes = productService.GetSlotTypes(slRack.Mlfb, device.DeviceTypeId, slRack.RackType).ToList();
            foreach (var slotType in slotTypes)
            {
                var slot = SolutionFactory.CreateSlot(slotType);
                slRack.Add(slot, solutionGraph);
            }

            return slRack;
        }

        /// <summary>
        /// Only the exact value ScrewContacts selects the screw group. Every other value, including
        /// null, falls back to spring contacts.
        /// </summary>
        private static string GetConnectionTechnologyFrontConnectorGroup(string connectionTechnology)
        {
            return connectionTechnology == "ScrewContacts"
                ? "FrontConnectorScrewContacts"
                : "FrontConnectorSpringContacts";
        }

        /// <summary>
        /// Returns the GSD files registered under the ET200_SP key as a list.
        /// </summary>
        public static IEnumerable<string> GsdFileNames(IProductService productService)
        {
            return productService.GetGsdFilesForImport("ET200_SP").ToList();
        }

        /// <summary>
        /// Imports the device
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="project">The project.</param>
        /// <param name="importPropertyDataList">The import property data list.</param>
        /// <param name="currentCulture">The current culture the user is logged with.</param>
        /// <param name="wrongConfiguredDevice">The wrong configured device.</param>
        /// <param name="unknownGsdFiles">The unknown GSDML files.</param>
        /// <returns>The imported device</returns>
        public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
            IProductService productService, Project project,
            IReadOnlyDictionary<string, object> importPropertyDataList, CultureInfo currentCulture,
            out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
        {
            var currentDevice = new Device(string.Empty, DeviceTypes.Controller.S300);
            // unknownGsdFiles is returned empty. wrongConfiguredDevice only gets entries from the
            // catch block.
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            currentDevice.Name = device.DeviceName.Trim();
            currentDevice.IsOrder = true;
            var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);

            ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

            // The central rack exists before any module is read, so modules listed before the
            // first rack entry are placed on it.
            var currentRack = CreateRack(currentDevice, solutionGraph, productService, true);
            var prevSlotPosition = -1;
            foreach (var module in device.Modules)
            {
                var mlfb = string.Empty;

                try
                {
                    // SLOT defaults to "0". Commas and spaces are removed before parsing, so " 4,"
                    // becomes 4, and a non-numeric value throws into the catch block.
                    var slotPosition = (module.Properties.GetKeyValue("SLOT") as string) ?? "0";
                    var slotPos = int.Parse(slotPosition.Replace(",", "").Replace(" ", ""));
                    mlfb = module.Properties["MLFB"] as string;

                    if (mlfb == null)
                    {
                        continue;
                    }

                    var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(
                        new DeviceType(currentDevice.DeviceTypeId, productService.GetDeviceFamily(currentDevice.DeviceTypeId)),
                        mlfb, productService);
                    var mlfbOrSubst = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);

                    if (mlfbToRead == null)
                    {
                        GLog.Info("HwConfigS7300ImportHelper", "MLFB == null!" + mlfb + ", Controller-300",
                            Array.Empty<object?>());
                        continue;
                    }

                    // The comparison is against the pattern with its spaces removed,
                    // 6ES7390-1???0-0AA0, where the question marks are literal characters. With
                    // RACK "0" the central rack stays current, and any other value creates an
                    // extension rack for the modules that follow. These entries are never placed
                    // as modules.
                    if (mlfbToRead.Replace(",", "") == "6ES7 390-1???0-0AA0".Replace(" ", ""))
                    {
                        var mode = module.Properties["RACK"] as string;
                        if (mode != "0")
                        {
                            currentRack = CreateRack(currentDevice, solutionGraph, productService);
                        }

                        continue;
                    }

                    // A later entry on the same slot number is dropped. prevSlotPosition only
                    // changes after a module is fully handled.
                    if (prevSlotPosition == slotPos)
                    {
                        continue;
                    }

                    var artGrpNames_FromProductService = productService.GetArticleGroupNames(mlfbOrSubst.Replace(",", "")).ToList();

                    // The slot is matched with the cleaned SLOT text, not slotPos, so "04" looks
                    // for a slot named "04" even though slotPos is 4.
                    var moduleslot =
                        currentRack.GetSlot(solutionGraph, sl => sl.Name == slotPosition.Replace(",", "").Replace(" ", ""));

                    if (moduleslot == null)
                    {
                        continue;
                    }

                    var currentModule = solutionGraph.CreateModule(moduleslot, mlfbToRead.Replace(",", ""));
                    currentModule.SetNetworkInterfacesAndPortsToArticle(solutionGraph, productService, mlfbOrSubst);
                    // The same ConnectionTechnology value from the import data applies to every
                    // module of the device. Commas are removed and it is trimmed before a front
                    // connector group is chosen.
                    var connectionTechnology = importPropertyDataList["ConnectionTechnology"] as string;
                    if (connectionTechnology != null)
                    {
                        connectionTechnology = connectionTechnology.Replace(",", "").Trim();
                    }

                    if (networkSlots.Contains(moduleslot.Name))
                    {
                        HwConfigImportHelper.ConnectNetwork(device, currentModule, solutionGraph);
                    }

                    if (artGrpNames_FromProductService.Contains("Cpu"))
                    {
                        HwConfigImportHelper.AddMemoryCardToDevice(solutionGraph, importPropertyDataList, currentModule);
                        if (artGrpNames_FromProductService.Contains("CpuCompact"))
                        {
                            // Compact CPUs only get a front connector when the import data holds
                            // at least one non-null value.
                            if (importPropertyDataList.Values.Any(p => p != null))
                            {
                                SetFrontConnector(productService, currentModule, solutionGraph, currentDevice, moduleslot,
                                    connectionTechnology, currentCulture);
                            }
                        }
                        
                        // Failsafe is written for every CPU found, so with several CPUs the last
                        // one decides the device value.
                        if (productService.GetArticlePropertyValue(mlfbOrSubst.Replace(",", ""), "IsFailsafe").AsBool())
                        {
                            currentDevice.SetProperty("Failsafe", bool.TrueString, true);
                        }
                        else
                        {
                            currentDevice.SetProperty("Failsafe", bool.FalseString, true);
                        }
                    }
                    else
                    {
                        // Modules in Bit64Modules are handled here instead of by the
                        // ElectronicModule branch. A cable is added only when ConnectionCable
                        // parses as true, and a missing or unparsable value leaves val false.
                        if (Mlfbs.S7300.Bit64Modules.Contains(mlfbToRead) &&
                            importPropertyDataList.Values.Any(p => p != null))
                        {
                            SetFrontConnector(productService, currentModule, solutionGraph, currentDevice, moduleslot,
                                connectionTechnology, currentCulture);

                            var val = false;
                            if (importPropertyDataList.ContainsKey("ConnectionCable"))
                            {
                                bool.TryParse(importPropertyDataList["ConnectionCable"] as string, out val);
                            }

                            if (val)
                            {
                                var cableMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService, "", DeviceTypes.Controller.S300,
                                    currentModule, solutionGraph, currentDevice, moduleslot);
                                solutionGraph.CreateAccessory(currentModule,
                                    cableMlfb.ToString(CultureInfo.InvariantCulture));
                            }
                        }
                        else if (artGrpNames_FromProductService.Contains("ElectronicModule"))
                        {
                            // Electronic modules get a front connector without the non-null check
                            // on the import data.
                            SetFrontConnector(productService, currentModule, solutionGraph, currentDevice, moduleslot,
                                connectionTechnology, currentCulture);
                        }
                    }

                    prevSlotPosition = slotPos;
                }
                catch (Exception e)
                {
                    // Records the MLFB under this device, which is empty if it was not yet read,
                    // and logs the exception. The loop then continues with the next module.
                    HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, currentDevice, mlfb,
                        HwConfigImportErrorType.Module);
                    GLog.Info("HwConfigS7300ImportHelper", e, "MLFB == " + mlfb, Array.Empty<object>());
                }
            }

            // Runs once after the loop, because it inspects every module plugged into the device's
            // racks.
            SetSiplusDeviceProperty(solutionGraph, productService, currentDevice);

            return currentDevice;
        }

        /// <summary>
        /// Set the front connector for a module
        /// </summary>
        /// <param name="productService">The product service</param>
        /// <param name="currentModule">The module</param>
        /// <param name="solutionGraph">The solution graph</param>
        /// <param name="currentDevice">The device</param>
        /// <param name="slot">The slot</param>
        /// <param name="connectionTechnology">The connection technology</param>
        /// <param name="currentCulture">The current culture the user is logged with.</param>
        /// <returns>The created front connector</returns>
        private static Article SetFrontConnector(IProductService productService, Module currentModule,
            ISolutionGraph solutionGraph, Device currentDevice, Slot slot, string connectionTechnology,
            CultureInfo currentCulture)
        {
            // The catalog group comes from the connection technology. If no MLFB is found, nothing
            // is attached and null is returned; otherwise the accessory is created on the module.
            var frontConnectorMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService,
                GetConnectionTechnologyFrontConnectorGroup(connectionTechnology),
                DeviceTypes.Controller.S300,
                currentModule, solutionGraph, currentDevice, slot);
            return string.IsNullOrEmpty(frontConnectorMlfb)
                ? null
                : solutionGraph.CreateAccessory(currentModule,
                    frontConnectorMlfb.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Set the SiplusDeviceProperty
        /// </summary>
        /// <param name="solutionGraph">The solution graph</param>
        /// <param name="productService">The product service</param>
        /// <param name="currentDevice">The device</param>
        private static void SetSiplusDeviceProperty(ISolutionGraph solutionGraph, IProductService productService, Device currentDevice)
        {
            // Only ever sets SiplusCatalog to true. A device without Siplus modules keeps whatever
            // value it already had.
            if (currentDevice.GetPluggedModulesInRacksByArticleGroup("Siplus", solutionGraph, productService).Any())
            {
                currentDevice["SiplusCatalog"] = bool.TrueString;
            }
        }
    }
}
