/*
 * Writes one S7-300 device as HwConfig text into the shared StringBuilder, taking one of three
 * paths depending on which network arguments are given. When the device is one of
 * hwConfigNetwork's masters, WriteS7Master writes the CPU with the interfaces that lie on the
 * passed networks, and then each rack's other plugged modules follow. Otherwise WriteDevice writes
 * the device with ioAdress. If both network arguments are null, a standalone master block built
 * from the first CPU on the first rack is then appended after that output. Racks after the first
 * are opened with WriteNewRack, and every module is written with its rack index.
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
    public static class ExportHelperS7300
    {
        public static void ExportDevice(StringBuilder stringBuilder, Device device, HwConfigNetwork hwConfigNetwork,
            IEnumerable<HwConfigNetwork> networks, int ioAdress, ISolutionGraph solutionGraph, IProductService productService)
        {
            // Stays null when networks is null, so WriteS7Master then receives no interface list.
            IList<NetworkInterface> networkInterfaces = null;

            if (networks != null)
            {
                // Matching uses the Network objects held by the HwConfigNetwork wrappers, compared
                // by List.Contains equality.
                List<Network> hwConfigNetworks = networks.Select(net => net.Network).ToList();

                // Drops any interface whose network is unknown (GetNetwork returns null) or is not
                // among the exported networks.
                networkInterfaces = device.GetNetworkInterfaces(solutionGraph)
                    .Select(networkInterface => new {networkInterface, findingNetwork = solutionGraph.GetNetwork(networkInterface)})
                    .Where(a => a.findingNetwork != null && hwConfigNetworks.Contains(a.findingNetwork))
                    .Select(a => a.networkInterface)
                    .ToList();
            }

            // A non-null network on which the device is not a master falls through to WriteDevice,
            // just as a null network does.
            if (hwConfigNetwork != null && hwConfigNetwork.Masters.Contains(device))
            {
                // The returned module is the CPU already written by WriteS7Master, so it is
                // filtered out of the rack listing below to keep it from appearing twice.
                Module networkCpu = HwConfigExportHelper.WriteS7Master(stringBuilder, device, networkInterfaces, networks, solutionGraph, productService);
                int i = 0;

                // i is the rack index: rack 0 is covered by the master output, so only later racks
                // get a WriteNewRack line; for example, the third rack is written with index 2.
                foreach (Rack rack in device.GetArticlesUnplugged<Rack>(solutionGraph))
                {
                    if (i > 0)
                    {
                        HwConfigWriter.WriteNewRack(stringBuilder, rack.Mlfb, device, i);
                    }

                    foreach (Module module in rack.GetPluggedModules(solutionGraph)
                        .Where(m => m.Id != networkCpu.Id))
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
            else
            {
                HwConfigExportHelper.WriteDevice(stringBuilder, device, ioAdress, solutionGraph, productService);
            }

            // Reached only after the else branch, because a null hwConfigNetwork always fails the
            // master test, so this block follows whatever WriteDevice wrote.
            if (hwConfigNetwork == null && networks == null)
            {
                // find CPU, must be the first on first rack
                List<Rack> racks = new(device.GetArticlesUnplugged<Rack>(solutionGraph));
                var cpu = racks.FirstOrDefault()?.GetPluggedModules(solutionGraph)
                    .FirstOrDefault(mod => productService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu"));
                // Also null when the device has no rack, so in that case only the WriteDevice
                // output remains.
                if (null == cpu)
                {
                    return;
                }

                // The master header comes first, followed by the master rack line naming the CPU's
                // slot and the first rack's Mlfb.
                HwConfigWriter.WriteMaster(stringBuilder, new DeviceType(device.DeviceTypeId, productService.GetDeviceFamily(device.DeviceTypeId)), device);
                stringBuilder.Append(Environment.NewLine);
                HwConfigWriter.WriteMasterRack(stringBuilder, device, cpu.Mlfb, cpu.GetSlotIncoming(solutionGraph).Name, racks.FirstOrDefault()?.Mlfb,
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

                    // Same loop as the master path, except that the excluded module is the CPU
                    // found above rather than one returned by WriteS7Master.
                    foreach (Module module in rack.GetPluggedModules(solutionGraph).Where(mod => mod.Id != cpu.Id))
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
