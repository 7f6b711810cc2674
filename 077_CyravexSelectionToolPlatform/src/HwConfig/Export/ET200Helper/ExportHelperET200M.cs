/*
 * Appends the hardware-configuration text for a device with plugged rack modules. It first writes
 * a slave header built from the device's first interface module, then one entry for each remaining
 * plugged module. The device's network interfaces supply the header's network flags, IP address,
 * sub-slot and DP address, with defaults where an interface is missing. Module entries use the
 * Profinet writer when any Profinet interface exists and the Profibus writer otherwise.
 */
using System.Net;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperET200M
{
    public static void ExportDevice(StringBuilder stringBuilder, Device device,
        HwConfigNetwork hwConfigNetwork, IEnumerable<HwConfigNetwork> networks, int ioAdress,
        ISolutionGraph solutionGraph,
        IProductService productService)
    {
        // Only the first interface module found becomes the slave header; with none, the method
        // returns before anything is written.
        var module = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule",
                solutionGraph, productService)
            .FirstOrDefault();

        if (null == module)
        {
            return;
        }

        // This interface module article number is exported as a different article number, and the
        // change is made on the module object only while the slave header is written.
        var originalMlfb = module.Mlfb;

        // The interfaces are materialised once because they are searched several times below; a
        // device with both network types sets both flags.
        var interfaces = device.GetNetworkInterfaces(solutionGraph).ToList();
        var isProfinet = interfaces.Any(p => p.NetworkType == "Profinet");
        var isProfibus = interfaces.Any(p => p.NetworkType == "Profibus");

        var networkInterface = interfaces.FirstOrDefault(p => p.NetworkType == "Profinet");

        // Defaults for a device without a Profinet interface, e.g. a Profibus-only device gets
        // sub-slot 1 and IP 0.0.0.0.
        var subSlot = "1";
        var ipAddress = "0.0.0.0";

        if (null != networkInterface)
        {
            ipAddress = networkInterface.Address;
            var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            var properties = productService.GetNetworkInterfaceProperties(article.Mlfb, networkInterface,
                device.DeviceTypeId);
            subSlot = properties.HwConfigSubSlot.ToString();
        }

        // IPAddress.Parse throws if the interface's Address is null or not a valid address.
        var ipAddressLong = IPAddress.Parse(ipAddress);
        // Example: with no Profibus interface and ioAdress 256 the DP address is 256; a
        // non-numeric Profibus address makes int.Parse throw.
        var dpAdressInt = int.Parse(interfaces.Where(p => p.NetworkType == "Profibus")
                                        .Select(p => p.Address).FirstOrDefault()
                                    ?? ioAdress.ToString());
        // The finally block restores the module's article number even if writing the slave throws,
        // so the substitution does not last beyond this call.
        try
        {
            if (originalMlfb == "6ES7153-2AR04-0XA0")
            {
                module.Mlfb = "6ES7153-2BA10-0XB0";
            }

            HwConfigWriter.WriteSlave(stringBuilder, device, module, "\"\"", 100, 1,
                dpAdressInt,
                Convert.ToInt32(subSlot),
                isProfinet, isProfibus,
                ipAddressLong.ToString("{0:x2}", null).ToUpper(), Convert.ToInt32(subSlot), productService);
        }
        finally
        {
            module.Mlfb = originalMlfb;
        }

        var mods = new List<Module>();

        // Only the exact string "True" enables this. The last interface module is listed first,
        // and with a single interface module that is the same module used for the header.
        if ((device["RedundantInterfacemodule"] as string) == bool.TrueString)
        {
            mods.Add(SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule",
                    solutionGraph, productService)
                .Last());
        }

        // Interface modules and power supplies get no per-module entry.
        mods.AddRange(device.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .Where(mod => !productService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")
                          && !productService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")));

        foreach (var article in mods)
        {
            var slot = (article.GetSlotIncoming(solutionGraph)).Name;

            if (interfaces.Any(p => p.NetworkType == "Profinet"))
            {
                HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder, article, ioAdress, slot, device, null,
                    false);
            }
            else
            {
                var interfaceProfibus = device.GetNetworkInterfaces(solutionGraph, "Profibus")
                    .FirstOrDefault();
                // This stays 0 when there is no Profibus interface or its address does not parse,
                // whereas the header falls back to ioAdress.
                var slaveDpAdress = 0;

                if (interfaceProfibus != null)
                {
                    int.TryParse(interfaceProfibus.Address, out slaveDpAdress);
                }

                HwConfigWriter.WriteEt200ArticleInRackProfibus(stringBuilder, article, ioAdress, slaveDpAdress, slot,
                    device, productService, null);
            }
        }
    }
}
