/*
 * Rebuilds an AL-type I/O system (DeviceTypes.IoSystems.Al) from a parsed HW Config device.
 * ImportDevice registers the device in the project, builds a central rack through
 * CreateRackEt200Al, and then reads the modules in input order, placing each one in the slot whose
 * name matches its slot number. A slot-18 entry moves all later modules onto a new extension rack,
 * so input order decides which rack a module lands on. Coupler modules are wired to the network
 * and become the source of the connections created at slots 2 and 19.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using RackTypes = Cyravex.Business.SelectionTool.Model.GraphProperties.Rack.RackType;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper
{
    public static class HwConfigEt200AlImportHelper
    {
        /// <summary>
        /// Adds a rack to the device with 16 slots named after their slot numbers. The base rack
        /// gets 0 and 2 to 16, leaving out slot 1, and an extension gets 19 to 34. Slot indices
        /// restart at 0 on each rack, so imported modules are matched to slots by name, not by
        /// index.
        /// </summary>
        private static Rack CreateRackEt200Al(Device currentDevice, ISolutionGraph solutionGraph,
            bool isExtension = false)
        {
            var start = isExtension ? 19 : 0;

            var currentRack = SolutionFactory.CreateRack("TST_0000014-ET-200-AL");
            currentRack.ProposedOrderQuantity = 0;
            currentRack.IsOrder = currentDevice.IsOrder;
            currentDevice.Add(currentRack, solutionGraph, rackPositionInDevice: isExtension ? 1 : 0);

            var currentSlots = new List<Slot>();
            var i = 0;

            for (var j = isExtension ? 35 : 17; start < j; start++)
            {
                // Only the base rack reaches slot 1. Because i advances only for added slots, slot
                // "2" gets index 1.
                if (start != 1) //Parameters always on Slot 01 with feature 021
                {
                    currentSlots.Add(SolutionFactory.CreateSlot(Convert.ToString(start), i));
                    i++;
                }
            }

            currentRack.Add(currentSlots.ToArray(), solutionGraph);

            return currentRack;
        }

        /// <summary>
        /// Imports the device.
        /// </summary>
        /// <param name="device">The basic device information</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="project">The project.</param>
        /// <param name="wrongConfiguredDevice">The wrong configured devices</param>
        /// <param name="unknownGsdFiles">The unknown gsd files.</param>
        /// <returns>The imported device</returns>
        public static Device ImportDevice(HwConfigImportDevice device, ISolutionGraph solutionGraph,
            IProductService productService, Project project, out Dictionary<Device, HashSet<string>> wrongConfiguredDevice, out List<string> unknownGsdFiles)
        {
            // unknownGsdFiles is returned empty here. wrongConfiguredDevice only gets entries from
            // the catch block.
            var currentDevice = new Device(string.Empty, DeviceTypes.IoSystems.Al);
            unknownGsdFiles = new List<string>();
            wrongConfiguredDevice = new Dictionary<Device, HashSet<string>>();
            // Set once a coupler in both the Profibus and Interfacemodule article groups is
            // placed. After that, MLFBs that fail the format check use the blanked GSD lookup.
            bool pnActive = false;

            currentDevice.Name = device.DeviceName.Trim();
            currentDevice.IsOrder = true;
            var networkSlots = HwConfigImportHelper.GetNetworkSlots(device);

            ProjectHelper.AddDevice(solutionGraph, project, currentDevice);

            var currentRack = CreateRackEt200Al(currentDevice, solutionGraph);
            currentRack.RackType = RackTypes.Central;
            currentRack.SetRackPosition(0, solutionGraph);

            var prevSlotPosition = -1;
            Module couplerModule = null;
            foreach (var module in device.Modules)
            {
                var gsdId = string.Empty;
                var mlfb = string.Empty;
                try
                {
                    // GetSlotPosition is given "0" as its fallback. A non-numeric value throws,
                    // and the catch block records it as a module error.
                    var slotPos = int.Parse(HwConfigImportHelper.GetSlotPosition(module, "0"));

                    if (slotPos == 1) //Parameters always in Slot 01 with feature 21
                    {
                        continue;
                    }

                    // Slot 18 starts the extension: a new rack with slots 19 to 34 replaces
                    // currentRack, and the entry itself is not placed as a module.
                    if (slotPos == 18)
                    {
                        currentRack = CreateRackEt200Al(currentDevice, solutionGraph, true);
                        currentRack.RackType = RackTypes.Extension;
                        continue;
                    }

                    mlfb = module.Properties["MLFB"] as string;
                    if (mlfb == null)
                    {
                        continue;
                    }

                    string mlfbToRead;

                    if (Mlfbs.Check(mlfb.Trim(), true) || Mlfbs.Check(mlfb.Trim(), false))
                    {
                        mlfbToRead = HwConfigImportHelper.FormatMlfbForTst(mlfb.Trim());
                    }
                    else if (pnActive)
                    {
                        mlfbToRead = productService.GetMlfbByGsdIdBlanked(currentDevice.DeviceTypeId, mlfb);
                    }
                    else
                    {
                        // gsdId stays empty in this loop, so the raw MLFB is the lookup key. If
                        // nothing is found, the MLFB with spaces removed is used.
                        mlfbToRead = productService.GetMlfbByGsdId(currentDevice.DeviceTypeId,
                                  string.IsNullOrEmpty(gsdId) ? mlfb : gsdId) ??
                              mlfb.Replace(" ", "");
                    }

                    var mlfbOrSubst = HwConfigImportHelper.GetMlfbOrSubstitute(mlfbToRead, productService);

                    if (mlfbToRead == null)
                    {
                        GLog.Info("HwConfigEt200AlImportHelper",
                            "MLFB == null! GSID=" + gsdId + ", ET200Al", Array.Empty<object?>());
                        continue;
                    }

                    // A later entry on the same slot is dropped. prevSlotPosition only changes
                    // after a module is fully placed.
                    if (prevSlotPosition == slotPos)
                    {
                        continue;
                    }

                    var artGrpNames_FromProductService = productService.GetArticleGroupNames(mlfbOrSubst).ToList();
                    if (!artGrpNames_FromProductService.Any())
                    {
                        continue;
                    }

                    // Lookup is by name on the current rack, so a number outside its range, such
                    // as 20 on the base rack, is skipped.
                    var moduleslot =
                        solutionGraph.GetSlots(currentRack).FirstOrDefault(sl => sl.Name == Convert.ToString(slotPos));
                    if (moduleslot == null)
                    {
                        continue;
                    }

                    var currentModule = solutionGraph.CreateModule(moduleslot, mlfbToRead);
                    currentModule.SetNetworkInterfacesAndPortsToArticle(solutionGraph, productService, mlfbOrSubst);

                    // The last module that sits on a network slot or is an interface module is the
                    // coupler that later connections start from.
                    if (networkSlots.Contains(moduleslot.Name) ||
                        artGrpNames_FromProductService.Contains("Interfacemodule"))
                    {
                        couplerModule = currentModule;
                        HwConfigImportHelper.ConnectNetwork(device, currentModule, solutionGraph);

                        if (artGrpNames_FromProductService.Contains("Profibus") &&
                            artGrpNames_FromProductService.Contains("Interfacemodule"))
                        {
                            pnActive = true;
                        }
                    }

                    // Slot 2 gets a connection numbered "0" and slot 19 one numbered "1", each
                    // starting from the current coupler module.
                    if (slotPos is 2 or 19)
                    {
                        var connection = SolutionFactory.CreateEt200AlConnection(
                            slotPos == 2 ? "0" : "1",
                            "0");
                        GraphPropertiesHelper.SetBooleanProperty(connection, "AutoGenerate", true);

                        ConnectionHelper.Add(solutionGraph, connection, couplerModule!, currentModule);
                    }

                    prevSlotPosition = slotPos;
                }
                catch (Exception e)
                {
                    // Records the MLFB under this device, which is empty if it was not yet read,
                    // and logs it. The remaining modules are still imported.
                    HwConfigImportHelper.AddErrorToDictionaryWithErrors(wrongConfiguredDevice, currentDevice, mlfb,
                        HwConfigImportErrorType.Module);
                    GLog.Info("HwConfigEt200AlImportHelper", e, "MLFB == " + mlfb, Array.Empty<object?>());
                }
            }

            return currentDevice;
        }
    }
}
