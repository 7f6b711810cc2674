/*
 * Writes the HW Config text records for an ET 200MP station into the shared StringBuilder.
 * ExportDevice first finds the first interface module in the station's racks and the device's
 * first Profinet and first Profibus interface; without an interface module nothing is written. It
 * then writes one slave header, for Profibus when that interface exists and for Profinet
 * otherwise. After that it writes records for the remaining rack modules, once for each interface
 * type the device has. The private writers only append text, so the order of the calls decides the
 * order of records in the output.
 */
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;
using System;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper;

public static class ExportHelperET200Mp
{
    /// <summary>
    /// Appends the station header and its module records. ioAddress is used only on the Profinet
    /// path, and the DP address is taken from the Address text of the Profibus interface.
    /// </summary>
    public static void ExportDevice(
      StringBuilder stringBuilder,
      Device device,
      int ioAddress,
      ISolutionGraph solutionGraph,
      IProductService productService)
    {
        // Only the first module in the Interfacemodule article group is used, and a station
        // without one produces no output at all.
        Module pluggedModuleInRack = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", solutionGraph, productService).FirstOrDefault();
        if (null == pluggedModuleInRack)
            return;
        NetworkInterface profinetInterface = device.GetNetworkInterfaces(solutionGraph, "Profinet").FirstOrDefault();
        NetworkInterface profibusInterface = device.GetNetworkInterfaces(solutionGraph, "Profibus").FirstOrDefault();
        // The DP address stays "0" without a Profibus interface. It is only converted to int where
        // that interface exists, and Convert.ToInt32 throws on non-numeric text.
        string dpAddress = null == profibusInterface ? "0" : profibusInterface.Address;
        // These defaults stand when the device has no Profinet interface.
        string subSlot = "1";
        string ipAddress = "0.0.0.0";
        if (null != profinetInterface)
        {
            ipAddress = profinetInterface.Address;
            // The subslot comes from HwConfigSubSlot of the interface properties, which are looked
            // up by the MLFB of the interface's article, the interface itself and the device type.
            subSlot = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profinetInterface).Mlfb, profinetInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
        }
        System.Net.IPAddress address = System.Net.IPAddress.Parse(ipAddress);
        if (null != profinetInterface)
        {
            subSlot = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profinetInterface).Mlfb, profinetInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
        }
        if (null != profibusInterface)
        {
            subSlot = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, profibusInterface).Mlfb, profibusInterface, device.DeviceTypeId).HwConfigSubSlot.ToString();
        }
        // Profibus wins when both interfaces exist: such a device gets only the Profibus header,
        // while the loop below still writes each module once per interface type.
        if (null != profibusInterface)
            ExportHelperET200Mp.WriteSlaveProfibus(stringBuilder, device, pluggedModuleInRack, 1, Convert.ToInt32(dpAddress), productService);
        else if (null != profinetInterface)
            ExportHelperET200Mp.WriteSlaveProfinet(stringBuilder, device, pluggedModuleInRack, 100, ioAddress, address.ToString("{0:x2}", null).ToUpper(), subSlot);
        foreach (Module module in device.GetArticlesPluggedInRacks<Module>(solutionGraph))
        {
            // Null entries, interface modules and power modules are skipped; the interface module
            // is already covered by the slave header.
            if (!(null == module) && !productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") && !productService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"))
            {
                // The slot name is taken from the slot the module is plugged into.
                string slotName = module.GetSlotIncoming(solutionGraph).Name;
                if (null != profinetInterface)
                {
                    // Example: with both interfaces, a module in slot "3" yields one Profinet
                    // record here and one Profibus record below.
                    HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder, module, ioAddress, slotName, device, (string) null, false);
                }
                if (null != profibusInterface)
                    ExportHelperET200Mp.WriteEt200MpArticleInRackProfibus(stringBuilder, module.Mlfb, Convert.ToInt32(dpAddress), slotName, device, productService);
            }
        }
    }

    /// <summary>
    /// Appends one Profibus module record and closes it with an empty begin/end block and a line
    /// break. Example: dpAddress 5 and slot "4" give the line `DPSUBSYSTEM 1, DPADDRESS 5, SLOT 4,
    /// "&lt;id&gt;", ""`. The subsystem is fixed at 1, which matches the header that ExportDevice
    /// writes with subSystemCount 1.
    /// </summary>
    private static void WriteEt200MpArticleInRackProfibus(
      StringBuilder stringBuilder,
      string module,
      int dpAddress,
      string slot,
      Device device,
      IProductService productService)
    {
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM 1, ");
        stringBuilder.Append("DPADDRESS " + dpAddress.ToString() + ", ");
        stringBuilder.Append("SLOT " + slot + ", ");
        // These two fixed names are written verbatim instead of being looked up as articles.
        if (module == "Leistungsstatus" || module == "IM-Kopfmodul")
        {
            HwConfigWriter.WriteInQuoteSign(stringBuilder, module);
        }
        else
        {
            // The article's GsdIdProfibus property is preferred; when it is empty, the MLFB from
            // GetMlfbToWrite is written instead.
            string stringOrEmpty = productService.GetArticlePropertyValue(module, "GsdIdProfibus").AsString((CultureInfo) null, false);
            if (string.IsNullOrEmpty(stringOrEmpty))
                stringOrEmpty = HwConfigWriter.GetMlfbToWrite(module, device.DeviceTypeId, true, false, false);
            HwConfigWriter.WriteInQuoteSign(stringBuilder, stringOrEmpty);
        }
        stringBuilder.Append(", ");
        stringBuilder.Append("\"\"");
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// Appends two records. The first is the DP master system, named after subSystemCount. The
    /// second is the slave itself, with its DP address, the GSD file name for the device type and
    /// the interface module's MLFB. Each record is closed by an empty begin/end block.
    /// </summary>
    private static void WriteSlaveProfibus(
      StringBuilder stringBuilder,
      Device device,
      Module interfaceModule,
      int subSystemCount,
      int dpAddress,
      IProductService productService)
    {
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount.ToString() + ", ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "PROFIBUS(1): DP-Mastersystem (" + subSystemCount.ToString() + ")");
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount.ToString() + ", ");
        stringBuilder.Append("DPADDRESS " + dpAddress.ToString() + ", ");
        string gsdFile = productService.GetGsdFile(device.DeviceTypeId, true).Trim();
        HwConfigWriter.WriteInQuoteSign(stringBuilder, gsdFile);
        stringBuilder.Append(", ");
        bool isSafety;
        // Called only for its isSafety output; the returned MLFB is not used.
        HwConfigExportHelper.GetHwConfigMlfb(interfaceModule.Mlfb, productService, out isSafety);
        // Safety interface modules keep their raw MLFB, and all others go through GetMlfbToWrite.
        string interfaceModuleMlfb = isSafety ? interfaceModule.Mlfb : HwConfigWriter.GetMlfbToWrite(interfaceModule.Mlfb, device.DeviceTypeId, true, false, false);
        HwConfigWriter.WriteInQuoteSign(stringBuilder, interfaceModuleMlfb);
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// Appends four records for the IO system numbered subSystemCount: the system itself, the
    /// device at ioAdress, the interface module at slot subSlot with its IP address (and
    /// configuration control when enabled), and the PN-IO interface with its MRP configuration.
    /// </summary>
    private static void WriteSlaveProfinet(
      StringBuilder stringBuilder,
      Device device,
      Module interfaceModule,
      int subSystemCount,
      int ioAdress,
      string hexIp,
      string subSlot)
    {
        // Configuration control is written only when this property is exactly the string "True"
        // (bool.TrueString). The comparison is case-sensitive, and a non-string value becomes null
        // through "as".
        string configurationControl = device["ConfigurationControl"] as string;
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount.ToString() + ", ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "Ethernet(1): PROFINET-IO-System (" + subSystemCount.ToString() + ")");
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount.ToString() + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress.ToString() + ", ");
        // The interface module is written twice: once as the device record here, and once below
        // under its subslot with the auto-created marker.
        HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, interfaceModule.Mlfb, device, false, false);
        HwConfigWriter.WriteBegin(stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount.ToString() + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress.ToString() + ", ");
        stringBuilder.Append("SLOT " + subSlot + ", ");
        HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, interfaceModule.Mlfb, device, false, false);
        HwConfigWriter.WriteAutoCreated(stringBuilder);
        HwConfigWriter.WriteBegin(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, hexIp);
        if (configurationControl == bool.TrueString)
            HwConfigWriter.WriteEnableConfigurationControl(device, stringBuilder);
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount.ToString() + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress.ToString() + ", ");
        // The PN-IO interface record always uses slot 1 and subslot 1, whatever subSlot holds.
        stringBuilder.Append("SLOT 1, ");
        stringBuilder.Append("SUBSLOT 1, ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "_S7H_IO_NORM_INTERFACE_CT");
        stringBuilder.Append(", ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "PN-IO");
        HwConfigWriter.WriteAutoCreated(stringBuilder);
        HwConfigWriter.WriteBegin(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "MRP_CONFIGURATION ");
        HwConfigWriter.WriteInQuoteSign(stringBuilder, "mrpdomain-1\t0");
        HwConfigWriter.WriteEnd(stringBuilder);
        HwConfigWriter.WriteLineBreak(stringBuilder);
    }
}
