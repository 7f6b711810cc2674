/*
 * Appends the text records that describe one station to a StringBuilder for export. ExportDevice
 * is the entry point: it finds the device's interface module and its first PROFINET and PROFIBUS
 * interfaces, and writes a station header through WriteSlaveProfibus or WriteSlaveProfinet. It
 * then writes one record per ordinary plugged module, a server module record, and finally records
 * for modules whose device types include ET200_AL. Each writer builds a record from subsystem,
 * address and slot fields, a quoted identifier and HwConfigWriter begin/end markers, so the order
 * of calls fixes the order of records in the output. The product service supplies identifiers, GSD
 * file names and subslots along the way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Net;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export.ET200Helper
{
    public static class ExportHelperEt200Sp
    {
        /// <summary>
        /// Written in place of one specific interface module article when a PROFIBUS station is
        /// exported in HSP mode.
        /// </summary>
        public const string ProfibusHighFeature = "6ES7155-6BU00-0CN0";

        /// <summary>
        /// Writes nothing unless an interface module is plugged. Records come out in a fixed order:
        /// station header, ordinary modules, server module, then ET200_AL modules. With both
        /// interfaces present the header is PROFIBUS only, but each module still gets both a
        /// PROFINET and a PROFIBUS record. The same ioAddress goes into every PROFINET record.
        /// </summary>
        public static void ExportDevice(StringBuilder stringBuilder, Device device, int ioAddress, ISolutionGraph solutionGraph, IProductService productService, string hwConfigIntegrationEngineeringSystemResult)
        {
            Module interfaceModule = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", solutionGraph, productService).FirstOrDefault();
            if (null == interfaceModule)
            {
                return;
            }

            // HSP mode is on if either the result string passed in or the device's own
            // IntegrationToEngineeringSystem property equals the
            // IntegrationOverStep7V5xNativeOrHsp value; the flag is passed to every writer and
            // changes which identifiers are chosen.
            bool isHsp = hwConfigIntegrationEngineeringSystemResult == "IntegrationToEngineeringSystem.IntegrationOverStep7V5xNativeOrHsp" || device["IntegrationToEngineeringSystem"] as string == "IntegrationOverStep7V5xNativeOrHsp";
            var networkInterface = DeviceExtensions.GetNetworkInterfaces(device, solutionGraph, "Profinet").FirstOrDefault();
            var ip = null == networkInterface ? "0.0.0.0" : networkInterface.Address;
            var networkInterfaceProfibus = DeviceExtensions.GetNetworkInterfaces(device, solutionGraph, "Profibus").FirstOrDefault();
            if (ip == null)
            {
                ip = "0";
            }
            var ipAddress = IPAddress.Parse(ip);

            // With no PROFIBUS interface the DP address is "0"; Convert.ToInt32 below throws
            // FormatException if a PROFIBUS address is not numeric.
            var address = null == networkInterfaceProfibus ? "0" : networkInterfaceProfibus.Address;
            var portSubSlot = "1";
            if (null != networkInterface)
            {
                // The PROFINET subslot is the catalog value plus one, e.g. HwConfigSubSlot 0 gives
                // "1". This shifted value is what reaches WriteSlaveProfinet, because that call
                // happens only when there is no PROFIBUS interface.
                portSubSlot = (productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface).Mlfb, networkInterface, device.DeviceTypeId).HwConfigSubSlot + 1).ToString();
            }

            if (null != networkInterfaceProfibus)
            {
                portSubSlot = productService.GetNetworkInterfaceProperties(NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterfaceProfibus).Mlfb, networkInterfaceProfibus, device.DeviceTypeId).HwConfigSubSlot.ToString();
            }

            // PROFIBUS takes precedence: the station is written as a DP slave on subsystem 1,
            // otherwise as an IO device on subsystem 100. With neither interface no header is
            // written, and the only record produced is the server module without a slot header.
            if (null != networkInterfaceProfibus)
            {
                WriteSlaveProfibus(stringBuilder, device, interfaceModule, 1, Convert.ToInt32(address), productService, isHsp);
            }
            else if (null != networkInterface)
            {
                WriteSlaveProfinet(stringBuilder, device, interfaceModule, 100, ioAddress, ipAddress.ToString("{0:x2}").ToUpper(), Convert.ToInt32(portSubSlot), isHsp);
            }

            // All() is true for an article with no device type IDs, so such modules count as
            // ordinary here; ET200_AL modules are held back for the final loop.
            var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).Where(mod => productService.GetDeviceTypeIdsForArticle(mod.Mlfb).All(dt => dt != "ET200_AL"));

            foreach (var module in modules)
            {
                var groupNames = productService.GetArticleGroupNames(module.Mlfb).ToList();
                // Interface modules and power supplies get no slot record; the interface module is
                // already covered by the station header.
                if (groupNames.Contains("Interfacemodule") || groupNames.Contains("PowerSupply"))
                {
                    continue;
                }

                var slot = module.GetSlotIncoming(solutionGraph).Name;
                // Ordinary modules use the shared HwConfigWriter for PROFINET but this class's own
                // writer for PROFIBUS, and a module gets one record for each interface present.
                if (null != networkInterface)
                {
                    HwConfigWriter.WriteEt200ArticleInRackProfinet(stringBuilder, module, ioAddress, slot, device, isHsp: isHsp);
                }

                if (null != networkInterfaceProfibus)
                {
                    WriteEt200SpArticleInRackProfibus(stringBuilder, module, Convert.ToInt32(address), slot, device, productService, isHsp);
                }
            }

            // The server module is built here rather than read from the device. It goes into the
            // lowest-positioned free slot of the first rack whose type is not Extension. A slot is
            // free when nothing is plugged in it, and a slot named "100" is excluded only when it
            // also sits at position 0.
            var serverModule = new Module("6ES7193-6PA00-0AA0");
            var emptySlotInServerRack = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault(ra => ra.RackType != "Extension")
                .GetSlots(solutionGraph)
                .Where(s => null == s.PluggedModule(solutionGraph) && (!IsPowerSupplySlot(s) || s.SlotPositionInRack != 0))
                .OrderBy(s => s.SlotPositionInRack)
                .FirstOrDefault();
            var serverSlot = string.Empty;
            // With no free slot, the server goes one past the last slot's name, e.g. a last slot
            // "8" gives "9". A non-numeric last name leaves serverSlot empty, and then no server
            // record is written.
            if (null == emptySlotInServerRack)
            {
                var lastSlot = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault(ra => ra.RackType != "Extension").GetSlots(solutionGraph).LastOrDefault();
                if (lastSlot != null && int.TryParse(lastSlot.Name, out int lastSlotValue))
                {
                    serverSlot = (lastSlotValue + 1).ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                serverSlot = emptySlotInServerRack.Name;
            }
            if (!string.IsNullOrEmpty(serverSlot))
            {
                WriteServermodul(stringBuilder, serverModule, ioAddress, Convert.ToInt32(address), serverSlot, device, networkInterface, networkInterfaceProfibus, isHsp);
            }
            

            // ET200_AL modules are collected after the server record is written, so they follow it
            // in the output. A module is added once for each ET200_AL entry in its device type
            // list.
            var modulesPluggedInRack = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
            var etsAl = new List<Module>();
            foreach (var m in modulesPluggedInRack)
            {
                foreach (var item in productService.GetDeviceTypeIdsForArticle(m.Mlfb).ToList())
                {
                    if (item == "ET200_AL")
                    {
                        etsAl.Add(m);
                    }
                }
            }

            foreach (var module in etsAl)
            {
                if (null == module)
                {
                    continue;
                }

                var groupNames = productService.GetArticleGroupNames(module.Mlfb).ToList();
                if (groupNames.Contains("Interfacemodule") || groupNames.Contains("PowerSupply"))
                {
                    continue;
                }

                var slot = module.GetSlotIncoming(solutionGraph).Name;
                if (null != networkInterface)
                {
                    // Unlike the first loop, PROFINET records here use this class's writer, which
                    // prefers the ET200SP GSD identifier and may prefix the GSD file name.
                    WriteEt200SpArticleInRackProfinet(stringBuilder, module, ioAddress, slot, device, productService, isHsp: isHsp);
                }

                if (null != networkInterfaceProfibus)
                {
                    WriteEt200SpArticleInRackProfibus(stringBuilder, module, Convert.ToInt32(address), slot, device, productService, isHsp);
                }
            }
        }

        /// <summary>
        /// True when the slot's name is the text "100"; its only use is to keep such a slot at
        /// position 0 out of the server-slot search.
        /// </summary>
        private static bool IsPowerSupplySlot(Slot s)
        {
            return s.Name.Equals(100.ToString());
        }

        /// <summary>
        /// Writes one DP slot record. For example, dpAddress 3 and slot "2" give DPSUBSYSTEM 1,
        /// DPADDRESS 3, SLOT 2, followed by the quoted identifier and an empty quoted string.
        /// </summary>
        private static void WriteEt200SpArticleInRackProfibus(StringBuilder stringBuilder, Module module, int dpAddress, string slot,
            Device device, IProductService productService, bool isHsp)
        {
            stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM 1, ");
            stringBuilder.Append("DPADDRESS " + dpAddress + ", ");
            stringBuilder.Append("SLOT " + slot + ", ");
            // The identifier is taken from GsdIdEt200SpProfiBus, then GsdIdProfibus, then
            // HwConfigWriter.GetMlfbToWrite; each is tried only when the previous one is null or
            // empty.
            var mlfbToWrite = productService.GetArticlePropertyValue(module.Mlfb, "GsdIdEt200SpProfiBus").AsString();
            if (string.IsNullOrEmpty(mlfbToWrite))
            {
                mlfbToWrite = productService.GetArticlePropertyValue(module.Mlfb, "GsdIdProfibus").AsString();
            }

            if (string.IsNullOrEmpty(mlfbToWrite))
            {
                mlfbToWrite = HwConfigWriter.GetMlfbToWrite(module.Mlfb, device.DeviceTypeId, true, isHsp);
            }

            HwConfigWriter.WriteInQuoteSign(stringBuilder, mlfbToWrite);
            stringBuilder.Append(", ");
            stringBuilder.Append("\"\"");

            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);
        }

        /// <summary>
        /// PROFINET counterpart on subsystem 100, with the identifier chain GsdIdEt200Sp,
        /// GsdIdCurrent, then GetMlfbToWrite. A null parameter appends nothing, so callers can
        /// insert extra text between SLOT and the identifier.
        /// </summary>
        public static void WriteEt200SpArticleInRackProfinet(StringBuilder stringBuilder, Module module, int ioAddress, string slot,
            Device device, IProductService productService, string parameter = null, bool isHsp = false)
        {
            stringBuilder.Append(
                Environment.NewLine + "IOSUBSYSTEM 100, ");
            stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
            stringBuilder.Append("SLOT " + slot + ", ");
            var mlfbToWrite = productService.GetArticlePropertyValue(module.Mlfb, "GsdIdEt200Sp").AsString();
            if (string.IsNullOrEmpty(mlfbToWrite))
            {
                mlfbToWrite = productService.GetArticlePropertyValue(module.Mlfb, "GsdIdCurrent").AsString();
            }

            if (string.IsNullOrEmpty(mlfbToWrite))
            {
                mlfbToWrite = HwConfigWriter.GetMlfbToWrite(module.Mlfb, device.DeviceTypeId, true, isHsp);
            }

            // A non-empty GSD file name wraps the trimmed identifier; for example, file name F and
            // identifier X give F<X>.
            var gsdFileName = productService.GetGsdFile(device.DeviceTypeId).Trim();
            if (!string.IsNullOrEmpty(gsdFileName))
            {
                mlfbToWrite = $"{gsdFileName}<{mlfbToWrite.Trim()}>";
            }

            stringBuilder.Append(parameter);
            HwConfigWriter.WriteInQuoteSign(stringBuilder, mlfbToWrite);
            stringBuilder.Append(", ");
            stringBuilder.Append("\"\"");

            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);
        }

        private static void WriteServermodul(StringBuilder stringBuilder, Module serverModule, int ioAddress, int dpAddress, string slot,
            Device device, NetworkInterface profinetNetworkport, NetworkInterface profibusNetworkInterface, bool isHsp = false)
        {
            // PROFIBUS takes precedence for both the slot header and the identifier, matching the
            // station header. With neither interface an empty identifier is
            // written without a slot header.
            if (null != profinetNetworkport && null == profibusNetworkInterface)
            {
                stringBuilder.Append(
                    Environment.NewLine + "IOSUBSYSTEM 100, ");
                stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
                stringBuilder.Append("SLOT " + slot + ", ");
            }
            else if (null != profibusNetworkInterface)
            {
                stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM 1, ");
                stringBuilder.Append("DPADDRESS " + dpAddress + ", ");
                stringBuilder.Append("SLOT " + slot + ", ");
            }

            // PROFIBUS asks for the identifier with the extra trailing flag set, while PROFINET
            // passes false as the third argument. With neither interface the identifier stays
            // empty.
            var mlfbToWrite = string.Empty;
            if (null != profibusNetworkInterface)
            {
                mlfbToWrite = HwConfigWriter.GetMlfbToWrite(serverModule.Mlfb, device.DeviceTypeId, true, isHsp, true);
            }
            else if (null != profinetNetworkport)
            {
                mlfbToWrite = HwConfigWriter.GetMlfbToWrite(serverModule.Mlfb, device.DeviceTypeId, false, isHsp);
            }

            HwConfigWriter.WriteInQuoteSign(stringBuilder, mlfbToWrite);
            stringBuilder.Append(", ");
            stringBuilder.Append("\"\"");

            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);
        }

        /// <summary>
        /// Writes two records. The first is the DP master system, named from subSystemCount, e.g. 1
        /// gives PROFIBUS(1): DP-Mastersystem (1). The second is the slave record with its DP
        /// address and identifier. The configuration control block is added inside the slave's
        /// begin/end only when the device's ConfigurationControl property is exactly "True".
        /// </summary>
        private static void WriteSlaveProfibus(StringBuilder stringBuilder, Device device, Module interfaceModule,
            int subSystemCount, int dpAddress, IProductService productService, bool isHsp)
        {
            var configurationControl = device["ConfigurationControl"] as string;

            stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
            HwConfigWriter.WriteInQuoteSign(stringBuilder, "PROFIBUS(1): DP-Mastersystem (" + subSystemCount + ")");
            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);

            stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
            stringBuilder.Append("DPADDRESS " + dpAddress + ", ");

            var mlfbToWrite = interfaceModule.Mlfb;
            // In HSP mode one specific interface module article is written as ProfibusHighFeature
            // instead.
            if (isHsp && interfaceModule.Mlfb == "6ES7155-6BA01-0CN0")
            {
                mlfbToWrite = ProfibusHighFeature;
            }
            
            // A quoted GSD file name comes before the identifier only outside HSP mode.
            if (!isHsp)
            {
                var gsdFile = productService.GetGsdFile(device.DeviceTypeId, true).Trim();
                HwConfigWriter.WriteInQuoteSign(stringBuilder, gsdFile);
                stringBuilder.Append(", ");
            }

            // Only the success flag of the lookup is used. If the lookup fails, the identifier
            // comes from GetMlfbToWrite using the interface module's own article, not the HSP
            // substitute.
            HwConfigExportHelper.GetHwConfigMlfb(mlfbToWrite, productService, out var isSuccessful);
            var mlfbResultToWrite = !isSuccessful ? HwConfigWriter.GetMlfbToWrite(interfaceModule.Mlfb, device.DeviceTypeId, true, isHsp) : mlfbToWrite;
            HwConfigWriter.WriteInQuoteSign(stringBuilder, mlfbResultToWrite);
            
            HwConfigWriter.WriteBegin(stringBuilder);
            if (configurationControl == bool.TrueString)
            {
                HwConfigWriter.WriteEnableConfigurationControl(device, stringBuilder);
            }

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);
        }

        /// <summary>
        /// Writes four records on the IO subsystem. They are the IO system, the station with its
        /// interface module, slot 0 with the IP address passed in as text, and slot 0's interface
        /// subslot with an MRP domain entry. The configuration control block goes into the slot 0
        /// record when ConfigurationControl is "True".
        /// </summary>
        private static void WriteSlaveProfinet(StringBuilder stringBuilder, Device device, Module interfaceModule,
            int subSystemCount,
            int ioAddress, string hexIp, int subSlot, bool isHsp = false)
        {
            var configurationControl = device["ConfigurationControl"] as string;

            stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
            HwConfigWriter.WriteInQuoteSign(stringBuilder, "Ethernet(1): PROFINET-IO-System (" + subSystemCount + ")");
            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);

            stringBuilder.Append(
                Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
            stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
            var interfaceModuleMlfb = interfaceModule.Mlfb;
            // One interface module article is written under a different article number, and both
            // the station record and the slot 0 record use the substituted one.
            if (interfaceModule.Mlfb == "6ES7155-6AA00-0BN0")
            {
                interfaceModuleMlfb = "6ES7155-6AU00-0BN0";
            }

            
            HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, interfaceModuleMlfb, device, isHsp: isHsp);

            HwConfigWriter.WriteBegin(stringBuilder);

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);

            stringBuilder.Append(
                Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
            stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
            stringBuilder.Append("SLOT 0, ");
            HwConfigWriter.WriteEt200ArticleInterfaceModule(stringBuilder, interfaceModuleMlfb, device, isHsp: isHsp);
            HwConfigWriter.WriteAutoCreated(stringBuilder);

            HwConfigWriter.WriteBegin(stringBuilder);

            stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
            HwConfigWriter.WriteInQuoteSign(stringBuilder, hexIp);

            if (configurationControl == bool.TrueString)
            {
                HwConfigWriter.WriteEnableConfigurationControl(device, stringBuilder);
            }

            HwConfigWriter.WriteEnd(stringBuilder);
            HwConfigWriter.WriteLineBreak(stringBuilder);

            stringBuilder.Append(
                Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
            stringBuilder.Append("IOADDRESS " + ioAddress + ", ");
            stringBuilder.Append("SLOT 0, ");
            // subSlot is the catalog subslot plus one, as computed in ExportDevice.
            stringBuilder.Append("SUBSLOT " + subSlot + ", ");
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
}
