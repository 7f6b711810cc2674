/*
 * Rebuilds an S7-400 controller from a parsed HW Config device. No graph rack exists at first:
 * entries in the Rack article group create the racks, with RACK "0" giving the central rack, and
 * each later module is placed by slot number on the most recently created rack. Placed modules
 * then get accessories by article group. CPUs get a memory card and, if HighlyAvailable, two
 * accessories from the catalog. Interface modules get one catalog accessory, and signal modules
 * get a front connector based on the device's connection technology. After the loop the device is
 * flagged if any HighlyAvailable module was placed.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using RackTypes = Cyravex.Business.SelectionTool.Model.GraphProperties.Rack.RackType;
using ArticleGroup = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.S7ImportHelper
{
    /// <summary>
    /// Class HwConfigS7400ImportHelper for importing S7-400 devices
    /// </summary>
    public static class HwConfigS7400ImportHelper
    {
        /// <summary>
        /// mlfb, or 6ES7400-1TA01-0AA0 when empty, is the article used to create the rack and query
        /// its slot types. The rack's Mlfb is then replaced by rackMlfb. ImportDevice passes the
        /// substitute MLFB as mlfb and the imported MLFB as rackMlfb, so the slot layout comes from
        /// the substitute while the rack keeps the imported number.
        /// </summary>
        public static Rack CreateRack(Device device, ISolutionGraph solutionGraph, IProductService productService,
            string mlfb, string rackMlfb, bool isCentralRack = false)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                mlfb = "6ES7400-1TA01-0AA0";
            }

            var slRack = solutionGraph.CreateRack(device, mlfb);
            slRack.RackType = isCentralRack ? RackTypes.Central : RackTypes.Extension;
            var slotTypes = productService.GetSlotTypes(slRack.Mlfb, device.DeviceTypeId, slRack.RackType).ToList();
            foreach (var slotType in slotTypes)
            {
                var slot = SolutionFactory.CreateSlot(slotType);
                slRack.Add(slot, solutionGraph);
            }

            // Must stay after GetSlotTypes, which reads slRack.Mlfb.
            slRack.Mlfb = rackMlfb;
            return slRack;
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
            var currentDevice = new Device(string.Empty, DeviceTypes.Controller.S400);
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            currentDevice.Name = device.DeviceName.Trim();
            currentDevice.IsOrder = true;
            var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);

            ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

            // Used until the first Rack entry is read. It is not created through the solution
            // graph and gets no slots here.
            var currentRack = new Rack("6ES5710-8MA11");

            var prevSlotPosition = -1;

            foreach (var module in device.Modules)
            {
                var mlfb = string.Empty;

                try
                {
                    // A module without SLOT counts as slot 0. Commas and spaces are removed before
                    // parsing, and a non-numeric value throws into the catch block.
                    var slotPosition = 0;

                    if (module.Properties.TryGetValue("SLOT", out var obj))
                    {
                        slotPosition = int.Parse(obj.ToString().Replace(",", "").Replace(" ", ""));
                    }

                    mlfb = module.Properties["MLFB"] as string;
                    if (mlfb == null)
                    {
                        continue;
                    }

                    var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(
                        new DeviceType(currentDevice.DeviceTypeId,
                            productService.GetDeviceFamily(currentDevice.DeviceTypeId)), mlfb, productService);
                    var mlfbOrSubst = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);
                    if (mlfbToRead == null)
                    {
                        GLog.Info("HwConfigS7400ImportHelper", "MLFB == null!" + mlfb + ", Controller-400",
                            Array.Empty<object?>());
                        continue;
                    }

                    // A later entry on the same slot number is dropped. Rack entries and the
                    // continue paths below leave prevSlotPosition unchanged, so the entry after
                    // them is not treated as a duplicate.
                    if (prevSlotPosition == slotPosition)
                    {
                        continue;
                    }

                    var artGrpNames_FromProductService = productService.GetArticleGroupNames(mlfbOrSubst.Replace(",", "")).ToList();
                    // A Rack entry without a RACK property is ignored and leaves currentRack as it
                    // was. RACK "0" makes the new rack central, and any other value makes it an
                    // extension.
                    if (artGrpNames_FromProductService.Contains("Rack"))
                    {
                        if (module.Properties.ContainsKey("RACK"))
                        {
                            var mode = module.Properties["RACK"] as string;
                            currentRack = CreateRack(currentDevice, solutionGraph, productService, mlfbOrSubst, mlfbToRead,
                                mode == "0");
                        }
                    }
                    else
                    {
                        var moduleslot =
                            currentRack.GetSlot(solutionGraph, sl => sl.Name == slotPosition.ToString());
                        if (moduleslot == null)
                        {
                            continue;
                        }

                        var currentModule = solutionGraph.CreateModule(moduleslot, mlfbToRead.Replace(",", ""));
                        currentModule.SetNetworkInterfacesAndPortsToArticle(solutionGraph, productService, mlfbOrSubst);

                        if (networkSlots.Contains(moduleslot.Name))
                        {
                            HwConfigImportHelper.ConnectNetwork(device, currentModule, solutionGraph);
                        }

                        if (artGrpNames_FromProductService.Contains("Cpu"))
                        {
                            HwConfigImportHelper.AddMemoryCardToDevice(solutionGraph, importPropertyDataList, currentModule);
                            // Both accessories are looked up with an empty catalog group and the
                            // same arguments. If either lookup returns null, continue ends this
                            // module's handling before prevSlotPosition is updated.
                            if (artGrpNames_FromProductService.Contains("HighlyAvailable"))
                            {
                                var powerSupplyMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService,
                                    string.Empty,
                                    DeviceTypes.Controller.S400,
                                    currentModule, solutionGraph, currentDevice, moduleslot);
                                if (powerSupplyMlfb == null)
                                {
                                    continue;
                                }

                                solutionGraph.CreateAccessory(currentModule,
                                    powerSupplyMlfb.ToString(CultureInfo.InvariantCulture));
                                var syncModuleMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService, string.Empty,
                                    DeviceTypes.Controller.S400, currentModule, solutionGraph, currentDevice, moduleslot);
                                if (syncModuleMlfb == null)
                                {
                                    continue;
                                }

                                solutionGraph.CreateAccessory(currentModule,
                                    syncModuleMlfb.ToString(CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {
                            // Interface modules get one accessory looked up with an empty catalog
                            // group. Its result is used without a null check.
                            if (artGrpNames_FromProductService.Contains("Interfacemodule"))
                            {
                                var busConnectionModuleMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService,
                                    string.Empty,
                                    DeviceTypes.Controller.S400,
                                    currentModule, solutionGraph, currentDevice, moduleslot);
                                solutionGraph.CreateAccessory(currentModule,
                                    busConnectionModuleMlfb.ToString(CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                // Signal modules are those sharing a group with
                                // ArticleGroup.SignalModules. A front connector is only added when
                                // the import data has a non-null value and ConnectionTechnology is
                                // not empty.
                                if (artGrpNames_FromProductService.Intersect(ArticleGroup.SignalModules).Any())
                                {
                                    if (importPropertyDataList.Values.Any(p => p != null))
                                    {
                                        var connectionTechnology = importPropertyDataList["ConnectionTechnology"] as string;
                                        if (string.IsNullOrEmpty(connectionTechnology))
                                        {
                                            continue;
                                        }

                                        // Commas are removed and the value is trimmed so it can
                                        // match ScrewContacts or SpringContacts exactly.
                                        connectionTechnology = connectionTechnology.Replace(",", "").Trim();
                                        SetFrontConnector(productService, currentModule, solutionGraph, currentDevice, moduleslot,
                                            connectionTechnology);
                                    }
                                }
                            }
                        }

                        prevSlotPosition = slotPosition;
                    }
                }
                catch (Exception e)
                {
                    // Records the MLFB under this device, which is empty if it was not yet read,
                    // and logs the exception. The loop then continues with the next module.
                    HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, currentDevice, mlfb,
                        HwConfigImportErrorType.Module);
                    GLog.Info("HwConfigS7400ImportHelper", e, "MLFB == " + mlfb, Array.Empty<object?>());
                }
            }

            // Checked once after all modules are placed. The property is only set to true, never
            // cleared.
            if (currentDevice.GetPluggedModulesInRacksByArticleGroup("HighlyAvailable", solutionGraph, productService).Any())
            {
                currentDevice["HighlyAvailable.Cpu.S7_400H"] = bool.TrueString;
            }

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
        /// <returns>The created front connector</returns>
        private static Article SetFrontConnector(IProductService productService, Module currentModule,
            ISolutionGraph solutionGraph, Device currentDevice, Slot slot,
            string connectionTechnology)
        {
            // The catalog group comes from GetConnectionTechnologyFrontConnectorGroup, and the
            // resulting accessory is attached to the module and returned.
            var frontConnectorMlfb = HwConfigImportHelper.GetMlfbByCatalogItem(productService,
                GetConnectionTechnologyFrontConnectorGroup(connectionTechnology),
                DeviceTypes.Controller.S400,
                currentModule, solutionGraph, currentDevice, slot);
            return solutionGraph.CreateAccessory(currentModule, frontConnectorMlfb.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// ScrewContacts and SpringContacts map to their own groups. Any other value, including
        /// null or empty, selects the crimp contact group.
        /// </summary>
        private static string GetConnectionTechnologyFrontConnectorGroup(string connectionTechnology)
        {
            if (connectionTechnology == "ScrewContacts")
            {
                return "FrontConnectorScrewContacts";
            }

            return connectionTechnology == "SpringContacts"
                ? "FrontConnectorSpringContacts"
                : "FrontConnectorCrimpContacts";
        }

        /// <summary>
        /// Returns the GSD files registered under the ET200_SP key as a list.
        /// </summary>
        public static IEnumerable<string> GsdFileNames(IProductService productService)
        {
            return productService.GetGsdFilesForImport("ET200_SP").ToList();
        }
    }
}
