/*
 * Appends the hardware-configuration text for a device that can be on Profinet, Profibus or both.
 * The method finds the first interface module and returns without output if there is none. It
 * writes at most one slave header, using the Profibus form when a Profibus interface exists and
 * the Profinet form otherwise. It then writes fixed connection-module entries, and finally one
 * entry per plugged module for each network the device has.
 */
using System.Net;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;
using Cyravex.Shared.Units;
using Cyravex.TstCloud.Business;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperEt200Al
{
    /// <summary>
    /// These names are appended to the Profinet GSD file name in angle brackets, e.g. GSD file G
    /// gives "G&lt;ET_Connect_A_Start&gt;" for slot 1 and "G&lt;ET_Connect_B_Start&gt;" for slot
    /// 18.
    /// </summary>
    private const string PnEtcon1 = "ET_Connect_A_Start";
    private const string PnEtcon2 = "ET_Connect_B_Start";
    /// <summary>
    /// Used directly as the article number of the Profibus module written at slot 18.
    /// </summary>
    private const string PbEtcon2 = "ET-Con2";

    public static void ExportDevice(StringBuilder stringBuilder, Device device, int ioAdress,
        ISolutionGraph solutionGraph,
        IProductService productService)
    {
        var module = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule",
                solutionGraph, productService)
            .FirstOrDefault();

        if (null == module)
        {
            return;
        }

        var networkInterface =
            device.GetNetworkInterfaces(solutionGraph, "Profinet").FirstOrDefault();

        var ipAddress = null == networkInterface ? IPAddress.Any.ToString() : networkInterface.Address;

        var networkInterfaceProfibus =
            device.GetNetworkInterfaces(solutionGraph, "Profibus").FirstOrDefault();

        ipAddress ??= "0";

        var ipAddressLong = IPAddress.Parse(ipAddress);
        // Stays the string "0" without a Profibus interface; each use converts it with
        // Convert.ToInt32, which throws on a non-numeric address.
        var dpAddress = null == networkInterfaceProfibus ? "0" : networkInterfaceProfibus.Address;

        if (null != networkInterface)
        {
            var articleProfinet = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            var properties = productService.GetNetworkInterfaceProperties(articleProfinet.Mlfb, networkInterface,
                device.DeviceTypeId);
            var subslotProfinet = properties.HwConfigSubSlot.ToString();
        }

        if (null != networkInterfaceProfibus)
        {
            var articleProfibus =
                NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterfaceProfibus);
            var properties = productService.GetNetworkInterfaceProperties(articleProfibus.Mlfb,
                networkInterfaceProfibus, device.DeviceTypeId);
            var subslotProfibus = properties.HwConfigSubSlot.ToString();
        }

        // A device with both interfaces gets only the Profibus header, a Profinet-only device gets
        // the Profinet header with subsystem 100, and a device with neither gets no header.
        if (null != networkInterfaceProfibus)
        {
            WriteSlaveProfibus(stringBuilder, device, module, 1, Convert.ToInt32(dpAddress),
                productService, false);
        }
        else if (null != networkInterface)
        {
            WriteSlaveProfinet(stringBuilder, device, module, 100, ioAdress,
                ipAddressLong.ToString("{0:x2}", null).ToUpper(),
                false);
        }

        if (null != networkInterface)
        {
            var gsdFile = productService.GetGsdFile(device.DeviceTypeId, false).Trim();
            HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder,
                new Module(gsdFile + "<" + PnEtcon1 + ">"),
                ioAdress, "1", device, null, false);
            HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder,
                new Module(gsdFile + "<" + PnEtcon2 + ">"),
                ioAdress, "18", device, null, false);
        }

        // Profibus gets a single connection entry, at slot 18 and the device's DP address.
        if (null != networkInterfaceProfibus)
        {
            WriteEt200SpArticleInRackProfibus(stringBuilder,
                new Module(PbEtcon2),
                Convert.ToInt32(dpAddress), "18", device, productService, false);
        }

        // Null entries, interface modules and power supplies get no per-module record.
        foreach (var article in device.GetArticlesPluggedInRacks<Module>(solutionGraph))
        {
            if (null == article || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule") ||
                productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))
            {
                continue;
            }

            var slot = article.GetSlotIncoming(solutionGraph).Name;

            // Articles whose incoming slot is named "?" get no record on either network.
            if (slot == "?")
            {
                continue;
            }

            // The two checks are independent, so with both interfaces an article is written twice:
            // once as a Profinet entry and once as a Profibus entry.
            if (null != networkInterface)
            {
                HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder, article, ioAdress, slot, device, null,
                    false);
            }

            if (null != networkInterfaceProfibus)
            {
                WriteEt200SpArticleInRackProfibus(stringBuilder, article, Convert.ToInt32(dpAddress), slot,
                    device,
                    productService, false);
            }
        }
    }

    /// <summary>
    /// Writes one Profibus module record under DP subsystem 1. For example, dpAdress 5 and slot
    /// "18" give "DPSUBSYSTEM 1, DPADDRESS 5, SLOT 18, " after a new line, followed by the quoted
    /// id, ", \"\"" and the WriteBegin/WriteEnd pair.
    /// </summary>
    private static void WriteEt200SpArticleInRackProfibus(
        StringBuilder stringBuilder, Module module, int dpAdress,
        string slot, Device device, IProductService productService, bool isHsp)
    {
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM 1, ");
        stringBuilder.Append("DPADDRESS " + dpAdress + ", ");
        stringBuilder.Append("SLOT " + slot + ", ");

        // The article's "GsdIdProfibus" property is preferred; when it has no value, the result of
        // HwConfigWriter.GetMlfbToWrite is wrapped as a string value instead.
        var gsdId = productService.GetArticlePropertyValue(module.Mlfb, "GsdIdProfibus");
        if (gsdId.IsNull)
        {
            gsdId = ValueWithUnit.Create(
                HwConfigWriter.GetMlfbToWrite(module.Mlfb, device.DeviceTypeId, true, isHsp), Unit.String);
        }

        HwConfigWriter.WriteInQuoteSign(stringBuilder,
            gsdId.AsString(null, false));

        stringBuilder.Append(", ");

        stringBuilder.Append("\"\"");

        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// Writes two records. The first is a DP master-system header, e.g. subSystemCount 1 gives
    /// "DPSUBSYSTEM 1, " with the quoted name "PROFIBUS(1): DP-Mastersystem (1)". The second is the
    /// slave record, with the same subsystem number and the DP address.
    /// </summary>
    private static void WriteSlaveProfibus(
        StringBuilder stringBuilder, Device device,
        Module interfaceModule, int subSystemCount, int dpAdress,
        IProductService productService, bool isHsp)
    {
        var configurationControl =
            device["ConfigurationControl"] as string;
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "PROFIBUS(1): DP-Mastersystem (" + subSystemCount + ")");
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("DPADDRESS " + dpAdress + ", ");

        var mlfb = interfaceModule.Mlfb;

        // When isHsp is false, the trimmed, quoted GSD file name comes before the article number.
        if (!isHsp)
        {
            var gsdFile = productService.GetGsdFile(device.DeviceTypeId, true).Trim();
            HwConfigWriter.WriteInQuoteSign(stringBuilder, gsdFile);
            stringBuilder.Append(", ");
        }

        // If the product service reports the article as a hardware station, its own article number
        // is written; otherwise the value from GetMlfbToWrite is written.
        HwConfigExportHelper.GetHwConfigMlfb(mlfb, productService, out var isHwStation);

        var mlfbToWrite = isHwStation
            ? mlfb
            : HwConfigWriter.GetMlfbToWrite(interfaceModule.Mlfb, device.DeviceTypeId, true, isHsp);

        HwConfigWriter.WriteInQuoteSign(stringBuilder, mlfbToWrite);
        HwConfigWriter.WriteBegin(stringBuilder);
        // Configuration control goes inside the slave record only when the device's
        // "ConfigurationControl" property is the exact string "True".
        if (configurationControl == bool.TrueString)
        {
            HwConfigWriter.WriteEnableConfigurationControl(device, stringBuilder);
        }

        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// Writes three records under IO subsystem subSystemCount: the IO-system header, the device
    /// record at ioAddress with the interface module, and a slot 0 record for that same module. The
    /// slot 0 record carries the IP string and, if enabled, configuration control. With subsystem
    /// 100, the header name is "Ethernet(1): PROFINET-IO-System (100)".
    /// </summary>
    private static void WriteSlaveProfinet(
        StringBuilder stringBuilder, Device device,
        Module interfaceModule, int subSystemCount, int ioAddress, string hexIp, bool isHsp = false)
    {
        var configurationControl =
            device["ConfigurationControl"] as string;
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "Ethernet(1): PROFINET-IO-System (" + subSystemCount + ")");
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("IOADDRESS " + ioAddress + ", ");

        var mlfb = interfaceModule.Mlfb;
        HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, mlfb, device, false, isHsp);

        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);

        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
        stringBuilder.Append("SLOT 0, ");
        HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, mlfb, device, false, isHsp);
        HwConfigWriter.WriteAutoCreated(stringBuilder);
        HwConfigWriter.WriteBegin(stringBuilder);

        // The IP string is the caller's formatted, upper-cased address, written in quotes after
        // IPADDRESS.
        stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, hexIp);

        if (configurationControl == bool.TrueString)
        {
            HwConfigWriter.WriteEnableConfigurationControl(device, stringBuilder);
        }

        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }
}
