/*
 * Appends a device's hardware-configuration entry to the StringBuilder by delegating the work to
 * HwConfigExportHelper.WriteDevice with the device, I/O address, graph and product service.
 */
using System.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperET200ISP
{
    public static void ExportDevice(StringBuilder stringBuilder, Device device,
        HwConfigNetwork hwConfigNetwork, IEnumerable<HwConfigNetwork> networks, int ioAdress,
        ISolutionGraph solutionGraph,
        IProductService productService)
    {
        HwConfigExportHelper.WriteDevice(stringBuilder, device, ioAdress, solutionGraph, productService);
    }
}
