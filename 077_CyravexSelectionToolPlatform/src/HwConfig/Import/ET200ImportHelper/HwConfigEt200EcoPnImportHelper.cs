/*
 * Builds an ET 200eco PN device in the solution graph from one imported hardware-configuration
 * device. CreateRackEt200EcoPn gives the device a one-slot rack. ImportDevice then takes at most
 * one imported module and either plugs it into that rack or attaches it to the device as an
 * accessory. A plugged module is connected to the network and may get a 10 A infeed terminal
 * module. Any failure is logged and recorded against the device, and the device is returned either
 * way.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper
{
    /// <summary>
    /// Helper to import hwConfig file structures for an ET200 ECO PN device.
    /// </summary>
    public static class HwConfigEt200EcoPnImportHelper
    {

        /// <summary>
        /// Import option that, when it parses as true, adds the fixed terminal-module article below
        /// to the plugged module.
        /// </summary>
        private const string Prop10AInfeed = "10AInfeed";
        private const string TerminalModuleWith10AInFeedMlfb= "6ES7194-6CA00-0AA0";




        /// <summary>
        /// Creates ET 200 Eco PN Rack
        /// </summary>
        /// <param name="device"></param>
        /// <param name="solutionGraph"></param>
        /// <param name="productService"></param>
        /// <returns></returns>
        public static Rack CreateRackEt200EcoPn(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            // Uses the first rack article returned for ET200_ECOPN and sets its proposed order
            // quantity to zero.
            var racksForDevice = Mlfbs.GetRacksForDeviceType("ET200_ECOPN", productService);
            var rackMlfb = racksForDevice.FirstOrDefault();
            var rack = solutionGraph.CreateRack(device, rackMlfb);
            rack.ProposedOrderQuantity = 0;

            // The loop runs once, so the rack gets a single slot named "0".
            var slotNames = new List<string>();
            for (int i = 0; i < 1; i++)
            {
                slotNames.Add($"{i:d}");
            }
            solutionGraph.CreateSlots(rack, slotNames);
            return rack;
        }





        /// <summary>
        /// Imports the hw config device into the selection tool solution
        /// </summary>
        /// <param name="device"></param>
        /// <param name="solutionGraph"></param>
        /// <param name="productService"></param>
        /// <param name="project"></param>
        /// <param name="importPropertyDataList"></param>
        /// <param name="wrongConfiguredDevice"></param>
        /// <param name="unknownGsdFiles"></param>
        /// <returns></returns>
        public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
            IProductService productService, Project project, IReadOnlyDictionary<string, object> importPropertyDataList,
            out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
        {
            // Articles in the "Accessory" group go on the device instead of into a slot.
            var accessoryGroup = new List<string> { "Accessory" };
            var selectionToolDevice = new Device("", "ET200_ECOPN");
            // unknownGsdFiles is always returned empty here.
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            selectionToolDevice.Name = device.DeviceName.Trim();
            selectionToolDevice.IsOrder = true;
            HwConfigImportHelper.GetNetworkSlots(device);
            ProjectHelper.AddDevice(solutionGraph, project, selectionToolDevice);

            var rack = CreateRackEt200EcoPn(selectionToolDevice, solutionGraph, productService);
            // Declared outside the try so the catch can log the MLFB; it stays empty when the
            // failure comes before the MLFB is read.
            string mlfbProperty = string.Empty;
            try
            {
                // A device with no modules is returned with just its empty rack.
                if (!device.Modules.Any())
                {
                    return selectionToolDevice;
                }
                // Only one module is imported: the first one carrying an IPADDRESS property, or
                // else the first module. All other modules are ignored.
                HwConfigImportModule module = device.Modules.FirstOrDefault(mod => mod.Properties.ContainsKey("IPADDRESS")) ?? device.Modules.First();
                var slotPositionString = HwConfigImportHelper.GetSlotPosition(module, "0");//value is 0 at the moment. When more devices are supported extend Constants.cs GetSlotPosition
                // Non-numeric slot text makes int.Parse throw, and the module is recorded as
                // wrongly configured.
                var slotPosition = int.Parse(slotPositionString);
                mlfbProperty = module.Properties["MLFB"] as string;
                if (mlfbProperty == null)
                    return selectionToolDevice;
                // Commas are removed once here, so the later lookups use the MLFB unchanged.
                mlfbProperty = mlfbProperty.Replace(",", "");
                var mlfbToRead = HwConfigImportHelper.GetMlfbToRead(new DeviceType(selectionToolDevice.DeviceTypeId, productService.GetDeviceFamily(selectionToolDevice.DeviceTypeId)), mlfbProperty, productService);
                var mlfb = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);
                // An unresolved MLFB is logged, and the device is returned with no module and no
                // error entry.
                if (mlfbToRead == null)
                {
                    GLog.Info((object)$"{nameof(HwConfigEt200EcoPnImportHelper)}",
                        $"MLFB == null! HwConfigMlfb={mlfbProperty}, ET200EcoPn");
                    return selectionToolDevice;
                }
                var groups = productService.GetArticleGroupNames(mlfb);
                // When the catalog returns no groups, the device is returned without a module.
                if (groups != null)
                {
                    if (groups.Any(accessoryGroup.Contains))
                    {
                        solutionGraph.CreateAccessory(selectionToolDevice, mlfbToRead);
                    }
                    else
                    {
                        // The slot is looked up by its parsed position, not by name.
                        var slot = solutionGraph.GetSlot(rack, slotPosition);
                        var importedModule = solutionGraph.CreateModule(slot, mlfbToRead);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(importedModule, solutionGraph, productService, mlfb);
                        // The 10A infeed option must be present in the import options; its text,
                        // with commas removed and whitespace trimmed from both ends, is parsed as
                        // a boolean below.
                        var connectionTechnology = importPropertyDataList[Prop10AInfeed] as string;
                        if (connectionTechnology != null)
                            connectionTechnology = connectionTechnology.Replace(",", "").Trim();
                        // Unlike the ET 200M import, the plugged module is always connected to the
                        // network.
                        HwConfigImportHelper.ConnectNetwork(device, importedModule, solutionGraph);
                        // Boolean.Parse accepts "true" or "false" in any case. For null or other
                        // text it throws, so the module stays plugged, but an error is recorded
                        // and no terminal module is added.
                        if (Boolean.Parse(connectionTechnology))
                        {
                            solutionGraph.CreateAccessory(importedModule, TerminalModuleWith10AInFeedMlfb);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, selectionToolDevice,
                    mlfbProperty, HwConfigImportErrorType.Module);
                GLog.Info(nameof(HwConfigEt200EcoPnImportHelper), ex, "MLFB == " + mlfbProperty);
            }
            return selectionToolDevice;
        }


    }
}
