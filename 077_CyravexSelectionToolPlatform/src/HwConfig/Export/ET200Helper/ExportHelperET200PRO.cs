/*
 * Decides how an ET 200pro device is written to HW Config text. It is written as an S7 master when
 * it has no network or is one of that network's masters, and otherwise as an ordinary IO device at
 * ioAdress. The Profinet address text and the presence of each interface type are worked out once
 * and passed to the master writer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperET200PRO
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
        // The list is built once so the three queries below don't each enumerate the interfaces
        // again.
        var networkInterfaces = device.GetNetworkInterfaces(solutionGraph).ToList();
        var empty = IPAddress.Parse(networkInterfaces.Where(ni => ni.NetworkType == "Profinet").Select(i => i.Address).FirstOrDefault() ?? "0.0.0.0").ToString("{0:x2}", null).ToUpper();
        var isProfinetDevice = networkInterfaces.Any(p => p.NetworkType == "Profinet");
        var isProfibusDevice = networkInterfaces.Any(p => p.NetworkType == "Profibus");
        if (null == hwConfigNetwork || hwConfigNetwork.Masters.Contains(device))
            HwConfigExportHelper.WriteDeviceAsS7Master(stringBuilder, device, 0, isProfinetDevice, isProfibusDevice, solutionGraph, productService, empty, device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault()?.Mlfb);
        else
            HwConfigExportHelper.WriteDevice(stringBuilder, device, ioAdress, solutionGraph, productService);
    }
}
