/*
 * Writes one S7-400 device as HwConfig text, following the same three paths as the S7-300 export
 * with two differences. On the master path, WriteS7Master writes the CPU with the interfaces on
 * the passed networks, then each rack lists its other modules, skipping a module whose Id matches
 * the module written just before it. On the non-master path WriteDevice writes the device with
 * ioAdress, and when both network arguments are null a standalone master block is added after it.
 * That block returns early when the device has no rack or its first rack holds no CPU.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.S7Helper
{
    public static class ExportHelperS7400
    {
        public static void ExportDevice(StringBuilder stringBuilder, Device device, HwConfigNetwork hwConfigNetwork,
            IEnumerable<HwConfigNetwork> networks, int ioAdress, ISolutionGraph solutionGraph, IProductService productService)
        {
            // Stays null when networks is null, and is passed to WriteS7Master in that state.
            IList<NetworkInterface> networkInterfaces = null;

            if (networks != null)
            {
                List<Network> hwConfigNetworks = networks.Select(net => net.Network).ToList();

                // Keeps only interfaces whose network is non-null and is one of the networks being
                // exported.
                networkInterfaces = device.GetNetworkInterfaces(solutionGraph)
                    .Select(networkInterface => new { networkInterface, findingNetwork = solutionGraph.GetNetwork(networkInterface) })
                    .Where(a => a.findingNetwork != null && hwConfigNetworks.Contains(a.findingNetwork))
                    .Select(a => a.networkInterface)
                    .ToList();
            }

            // Only a device listed in Masters takes this path; every other case goes to
            // WriteDevice.
            if (hwConfigNetwork != null && hwConfigNetwork.Masters.Contains(device))
            {
                // This CPU has already been written, so the rack loop excludes it by Id.
                Module networkCpu = HwConfigExportHelper.WriteS7Master(stringBuilder, device, networkInterfaces, networks, solutionGraph, productService);
                int i = 0;

                // i is the rack index: only racks after the first get a WriteNewRack line, and
                // each module carries its rack's index.
                foreach (Rack rack in device.GetArticlesUnplugged<Rack>(solutionGraph))
                {
                    // Reset for every rack, so the duplicate check compares only within one rack
                    // and only against the immediately preceding written module.
                    Module previousModule = new Module("");

                    if (i > 0)
                    {
                        HwConfigWriter.WriteNewRack(stringBuilder, rack.Mlfb, device, i);
                    }

                    foreach (Module module in rack.GetPluggedModules(solutionGraph)
                        .Where(m => m.Id != networkCpu.Id))
                    {
                        if (null != module)
                        {
                            // A module repeated back-to-back, such as A, A, B, is written once as
                            // A, B; a non-adjacent repeat like A, B, A is still written three
                            // times.
                            if (previousModule.Id != module.Id)
                            {
                                var slot = module.GetSlotIncoming(solutionGraph).Name;
                                HwConfigWriter.WriteArticleInRack(stringBuilder, module, slot, device, productService, i);
                                previousModule = module;
                            }
                        }
                    }

                    i++;
                }
            }
            else
            {
                HwConfigExportHelper.WriteDevice(stringBuilder, device, ioAdress, solutionGraph, productService);
            }

            // Runs only after WriteDevice, because a null hwConfigNetwork can never satisfy the
            // master test.
            if (hwConfigNetwork == null && networks == null)
            {
                // find CPU, must be the first on first rack
                List<Rack> racks = new(device.GetArticlesUnplugged<Rack>(solutionGraph));
                // With no rack nothing is added beyond the WriteDevice output, and the later
                // racks.FirstOrDefault() calls always see a rack.
                if (!racks.Any())
                {
                    return;
                }

                var cpu = racks.FirstOrDefault()?.GetPluggedModules(solutionGraph)
                    .FirstOrDefault(mod => productService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu"));
                // A first rack without a module in the Cpu article group ends the export here.
                if (null == cpu)
                {
                    return;
                }

                // The header and master rack line must precede the rack loop, because that loop
                // leaves out the CPU they already name.
                HwConfigWriter.WriteMaster(stringBuilder, new DeviceType(device.DeviceTypeId, productService.GetDeviceFamily(device.DeviceTypeId)), device);
                stringBuilder.Append(Environment.NewLine);
                HwConfigWriter.WriteMasterRack(stringBuilder, device, cpu.Mlfb, cpu.GetSlotIncoming(solutionGraph).Name, racks.FirstOrDefault().Mlfb,
                    new DeviceType(device.DeviceTypeId, productService.GetDeviceFamily(device.DeviceTypeId)), productService);
                HwConfigWriter.WriteLineBreak(stringBuilder);
                HwConfigWriter.WriteLineBreak(stringBuilder);

                int i = 0;
                foreach (var rack in racks)
                {
                    if (i > 0)
                    {
                        HwConfigWriter.WriteNewRack(stringBuilder, rack.Mlfb, device, i);
                    }

                    // As in the master branch, the CPU already written in the master rack line is
                    // excluded here.
                    foreach (Module module in rack.GetPluggedModules(solutionGraph)
                        .Where(m => m?.Id != cpu.Id))
                    {
                        if (null != module)
                        {
                            var slot = module.GetSlotIncoming(solutionGraph).Name;
                            HwConfigWriter.WriteArticleInRack(stringBuilder, module, slot, device, productService, i);
                        }
                    }

                    i++;
                }
            }
        }
    }
}
