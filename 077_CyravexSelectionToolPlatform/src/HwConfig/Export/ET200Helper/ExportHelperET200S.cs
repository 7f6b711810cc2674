/*
 * Writes an ET 200S device to HW Config text after dropping its distance modules from a cloned
 * solution graph. It works out the Profinet address text and which interface types exist. It then
 * writes the device either as an S7 master, which needs an interface module in its racks, or as an
 * IO device at ioAdress. Every lookup after cloning uses the clone instead of the graph that was
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;
using System.Net;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperET200S
{
    public static void ExportDevice(
      StringBuilder stringBuilder,
      Device device,
      HwConfigNetwork hwConfigNetwork,
      IEnumerable<HwConfigNetwork> networks,
      int ioAdress,
      ISolutionGraph solutionGraph,
      IProductService productService)
    {
        string hexIp = IPAddress.Parse(device.GetNetworkInterfaces(solutionGraph).ToList().Where<NetworkInterface>(p => p.NetworkType == "Profinet").Select<NetworkInterface, string>(i => i.Address).FirstOrDefault<string>() ?? "0.0.0.0").ToString("{0:x2}", null).ToUpper();
        bool hasProfinet = device.GetNetworkInterfaces(solutionGraph).ToList().Any<NetworkInterface>(p => p.NetworkType == "Profinet");
        bool hasProfibus = device.GetNetworkInterfaces(solutionGraph).ToList().Any<NetworkInterface>(p => p.NetworkType == "Profibus");
        IEnumerable<Module> rackModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
        // Without a graph, nothing is cloned or written.
        if (solutionGraph == null)
            return;
        SolutionGraph clonedGraph = (SolutionGraph) solutionGraph.Clone();
        // Rack modules whose article groups include DistanceModule are removed from the clone
        // before any module lookup below. Example: a rack with an interface module, one distance
        // module and two IO modules leaves three modules for the export.
        if (rackModules != null)
            clonedGraph.Remove((IEnumerable<Identifiable>) rackModules.Where<Module>(module => productService.GetArticleGroupNames(module.Mlfb).Contains<string>("DistanceModule")));
        if (null == hwConfigNetwork || hwConfigNetwork.Masters.Contains<Device>(device))
        {
            // A master without an interface module writes nothing; otherwise that module's MLFB
            // goes to WriteDeviceAsS7Master.
            Module pluggedModuleInRack = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", clonedGraph, productService).FirstOrDefault<Module>();
            if (null == pluggedModuleInRack)
                return;
            HwConfigExportHelper.WriteDeviceAsS7Master(stringBuilder, device, 0, hasProfinet, hasProfibus, clonedGraph, productService, hexIp, pluggedModuleInRack.Mlfb);
        }
        else
            HwConfigExportHelper.WriteDevice(stringBuilder, device, ioAdress, clonedGraph, productService);
    }
}
