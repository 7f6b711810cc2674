/*
 * Builds a line-based configuration export by appending keyword entries such as STATION, SUBNET,
 * RACK, IOSUBSYSTEM and DPSUBSYSTEM to a StringBuilder the caller supplies. All methods are static
 * and share no state except the product service, which is fetched from the service locator on each
 * access. Callers pass one builder through a series of calls, so the output order is exactly the
 * call order. Most entries are a header line followed by BEGIN, optional parameter text and END,
 * each on a new line. Article numbers pass through GetMlfbToWrite, FormatMlfb or WriteMlfb before
 * they are quoted.
 */
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Net;
using Cyravex.Reflection;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Platform.HwConfig.Export;

public static class HwConfigWriter
{
    /// <summary>
    /// Resolved from the service locator on every use, so the locator must be set up before any
    /// method that reads article properties runs.
    /// </summary>
    private static IProductService ProductService => ServiceLocator.Current.GetInstance<IProductService>();

    /// <summary>
    /// Spaces, underscores and "(" each become a hyphen, and ")" is dropped. For example, "ET 200
    /// (A)" becomes "ET-200--A", because the space and the "(" both turn into hyphens.
    /// </summary>
    public static string FilterDeviceName(string deviceName)
    {
        return deviceName.Replace(" ", "-").Replace("_", "-").Replace("(", "-").Replace(")", "");
    }

    /// <summary>
    /// Throws on null before any other check.
    /// </summary>
    private static string FormatMlfb(string mlfb)
    {
        ArgumentNullException.ThrowIfNull(mlfb);

        // The rack set is checked first, so a listed rack number is replaced by the fixed pattern
        // whatever its length.
        if (HwConfigConstants.S7300Racks.Contains(mlfb))
            return "6ES7 390-1???0-0AA0";

        // Numbers of 13 characters or fewer, and anything containing ".xml", are returned
        // unchanged. Longer numbers get a space after the fourth character, so "ABCD1234567890"
        // becomes "ABCD 1234567890".
        if (mlfb.Length <= 13)
            return mlfb;

        if (mlfb.Contains(".xml"))
            return mlfb;

        return mlfb.Substring(0, 4) + " " + mlfb.Substring(4);
    }

    /// <summary>
    /// Returns null only when the service reports the property value as null. Otherwise it returns
    /// the string form, which may be empty, and the caller tests for that.
    /// </summary>
    private static string? GetEt200InterfaceModuleHspVersion(string mlfb)
    {
        var hspVersionPropertyValue = ProductService.GetArticlePropertyValue(mlfb, "HspVersion");

        if (hspVersionPropertyValue.IsNull)
            return null;

        return hspVersionPropertyValue.AsString();
    }

    public static string GetMlfbToWrite(string mlfb, string deviceTypeId, bool alternativeGsdFile = false,
        bool isHsp = false,
        bool profibus = false)
    {
        // HSP articles never query the product service and are only formatted.
        if (isHsp)
            return FormatMlfb(mlfb);

        // The PROFIBUS flag selects which property list holds the GSD identifiers. Other lookups
        // below do not depend on the bus.
        var articlePropertyValues = profibus
            ? ProductService.GetArticlePropertyValues(mlfb, "GsdIdProfibus").ToList()
            : ProductService.GetArticlePropertyValues(mlfb, "GsdId").ToList();
        // With two or more identifiers, the single GsdIdCurrent property decides. With exactly
        // one, that one is used. With none, FirstOrDefault gives null, which counts as invalid
        // below.
        var gsdIdCurrent = articlePropertyValues.Count > 1
            ? ProductService.GetArticlePropertyValue(mlfb, "GsdIdCurrent")
            : articlePropertyValues.FirstOrDefault();
        var isGsDInvalid = gsdIdCurrent == null || gsdIdCurrent.IsNull;

        // The alternative form writes the trimmed identifier alone, without the GSD file name.
        if (alternativeGsdFile && !isGsDInvalid)
            return gsdIdCurrent!.AsString().Trim();

        // Without a usable identifier, the stored HwConfigMlfb value is preferred. If that is also
        // null, the formatted article number is the last fallback.
        var mlfbHwConfigValue = ProductService.GetArticlePropertyValue(mlfb, "HwConfigMlfb");
        if (isGsDInvalid && mlfbHwConfigValue.IsNull)
            return FormatMlfb(mlfb).Trim();

        if (isGsDInvalid)
            return mlfbHwConfigValue.AsString().Trim();

        // The full form puts the identifier in angle brackets after the device type's GSD file
        // name. For example, file "abc.xml" and identifier " 7 " give "abc.xml<7>".
        return ProductService.GetGsdFile(deviceTypeId, false).Trim() + "<" + gsdIdCurrent!.AsString().Trim() + ">";
    }

    /// <summary>
    /// Writes only the quoted number, a comma and an empty quoted name, e.g. "X", "". The caller
    /// adds BEGIN/END and the line breaks.
    /// </summary>
    public static void WriteArticle(StringBuilder stringBuilder, string mlfb, Device device, bool isHsp = false)
    {
        var mlfbToWrite = GetMlfbToWrite(mlfb, device.DeviceTypeId, isHsp: isHsp);
        WriteInQuoteSign(stringBuilder, mlfbToWrite);
        stringBuilder.Append(", ");
        stringBuilder.Append("\"\"");
    }

    /// <summary>
    /// Produces a RACK/SLOT entry with an empty BEGIN/END block and a trailing line break. The slot
    /// text is inserted exactly as given.
    /// </summary>
    public static void WriteArticleInRack(StringBuilder stringBuilder, Article article, string slot, Device device,
        IProductService productService, int rack)
    {
        stringBuilder.Append(Environment.NewLine + $"RACK {rack}, ");
        stringBuilder.Append($"SLOT {slot}, ");
        WriteArticle(stringBuilder, article.Mlfb, device);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// The article number is quoted raw, without GetMlfbToWrite or FormatMlfb. Unlike the rack
    /// variant, no line break follows END.
    /// </summary>
    public static void WriteArticleInSubsystem(StringBuilder stringBuilder, Article article)
    {
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM 100, ");
        WriteInQuoteSign(stringBuilder, article.Mlfb);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    public static void WriteAutoCreated(StringBuilder stringBuilder)
    {
        stringBuilder.Append(Environment.NewLine + "AUTOCREATED");
    }

    public static void WriteBegin(StringBuilder stringBuilder)
    {
        stringBuilder.Append(Environment.NewLine + "BEGIN");
    }

    /// <summary>
    /// The PROFIBUS subnet is written before the PROFINET one, with an extra line break only when
    /// both are present. Nothing is written when neither flag is set.
    /// </summary>
    public static void WriteBus(StringBuilder stringBuilder, bool hasProfinet, bool hasProfibus)
    {
        if (hasProfibus)
            WriteProfibusBus(stringBuilder);

        if (hasProfibus & hasProfinet)
            WriteLineBreak(stringBuilder);

        if (hasProfinet)
            WriteProfinetBus(stringBuilder);
    }

    /// <summary>
    /// "ET200_S" gets the unquoted keyword Option_Handling. Every other device type, "ET200_SP"
    /// included, gets the quoted "configuration control". The value is always a quoted "1". Callers
    /// invoke this between BEGIN and END only when the device's ConfigurationControl value equals
    /// bool.TrueString.
    /// </summary>
    public static void WriteEnableConfigurationControl(Device device, StringBuilder stringBuilder)
    {
        stringBuilder.Append(Environment.NewLine + "PARAMETER");
        stringBuilder.Append(Environment.NewLine);
        switch (device.DeviceTypeId)
        {
            case "ET200_SP":
                WriteInQuoteSign(stringBuilder, "configuration control");
                break;
            case "ET200_S":
                stringBuilder.Append("Option_Handling");
                break;
            default:
                WriteInQuoteSign(stringBuilder, "configuration control");
                break;
        }

        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, "1");
    }

    public static void WriteEnd(StringBuilder stringBuilder)
    {
        stringBuilder.Append(Environment.NewLine + "END");
    }

    public static void WriteEt200ArticleInRackProfibus(StringBuilder stringBuilder, Article article,
        int ioAdress, int dpAdress,
        string slot, Device device, IProductService productService,
        string? parameter = null)
    {
        // Parameter text, when given, is appended verbatim straight after BEGIN. Any line break it
        // needs must therefore be part of the text itself.
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM 1, ");
        stringBuilder.Append($"DPADDRESS {dpAdress}, ");
        stringBuilder.Append($"SLOT {slot}, ");
        WriteArticle(stringBuilder, article.Mlfb, device);
        WriteBegin(stringBuilder);
        if (parameter is not null)
            stringBuilder.Append(parameter);

        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
    }

    public static void WriteEt200ArticleInRackProfinet(StringBuilder stringBuilder, Article article,
        int ioAdress, string slot, Device device, string? parameter = null, bool isHsp = false)
    {
        // Same layout as the PROFIBUS variant, but under IO subsystem 100. The HSP flag is
        // forwarded so HSP articles skip the GSD lookup in GetMlfbToWrite.
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM 100, ");
        stringBuilder.Append($"IOADDRESS {ioAdress}, ");
        stringBuilder.Append($"SLOT {slot}, ");
        WriteArticle(stringBuilder, article.Mlfb, device, isHsp);
        WriteBegin(stringBuilder);
        if (parameter is not null)
            stringBuilder.Append(parameter);

        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
    }

    public static void WriteEt200ArticleInterfaceModule(StringBuilder stringBuilder, string mlfb, Device device,
        bool isHwConfigMlfb = false, bool isHsp = false)
    {
        // When isHwConfigMlfb is set, the number is taken as already resolved and written
        // unchanged.
        var mlfbToWrite = isHwConfigMlfb ? mlfb : GetMlfbToWrite(mlfb, device.DeviceTypeId, isHsp: isHsp);
        // The HSP flag wins over both choices above, because this reassignment replaces the
        // earlier result with FormatMlfb of the original number.
        mlfbToWrite = isHsp ? FormatMlfb(mlfb) : mlfbToWrite;

        WriteInQuoteSign(stringBuilder, mlfbToWrite);
        // Non-HSP modules always get "LATEST". HSP modules get their HspVersion only when it is
        // non-empty, and otherwise get no version at all. An example non-HSP result is "file<id>"
        // "LATEST", "My-Device".
        if (!isHsp)
        {
            stringBuilder.Append(" ");
            WriteInQuoteSign(stringBuilder, "LATEST");
        }
        else
        {
            var hspVersion = GetEt200InterfaceModuleHspVersion(mlfb);

            if (!string.IsNullOrEmpty(hspVersion))
            {
                stringBuilder.Append(" ");
                WriteInQuoteSign(stringBuilder, hspVersion);
            }
        }

        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, FilterDeviceName(device.Name));
    }

    /// <summary>
    /// Writes the station as S7_300 regardless of the device's own type. It then writes the
    /// subnets, a RACK 0 entry labelled with the interface module number and the device name, and
    /// the PN and DP master interface entries in the given CPU slot.
    /// </summary>
    public static void WriteEt200MasterAsS7300WithRack(StringBuilder stringBuilder, Device device,
        bool hasProfinet, bool hasProfibus,
        string hexIp, int subSystemCount, int ioAdress, Module interfaceModule, int pbSubslot, int pnSubSlot,
        int cpuSlot)
    {
        var deviceType = new DeviceType("S7_300", new DeviceFamily("Controller"));
        // A value that is not a string becomes null here and so fails the case-sensitive
        // comparison with "True".
        var enableConfigurationControlstring = device["ConfigurationControl"] as string;
        WriteMaster(stringBuilder, deviceType, device);
        stringBuilder.Append(Environment.NewLine);
        WriteBus(stringBuilder, hasProfinet, hasProfibus);
        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "RACK 0, ");
        WriteInQuoteSign(stringBuilder, FormatMlfb(interfaceModule.Mlfb));
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, FilterDeviceName(device.Name));
        WriteBegin(stringBuilder);
        if (enableConfigurationControlstring == bool.TrueString)
            WriteEnableConfigurationControl(device, stringBuilder);

        WriteEnd(stringBuilder);
        if (hasProfinet)
            WriteMasterSubsystemProfinetEt200(stringBuilder, hexIp, cpuSlot, pnSubSlot);

        if (hasProfibus)
            WriteMasterSubsystemProfibusEt200(stringBuilder, ioAdress.ToString(CultureInfo.InvariantCulture), cpuSlot,
                pbSubslot);

        WriteLineBreak(stringBuilder);
    }

    /// <summary>
    /// The tool version comes from the entry assembly. The creation stamp uses current-culture
    /// short date and short time separated by three spaces, and DateTime.Now is read separately for
    /// each part.
    /// </summary>
    public static void WriteHeader(StringBuilder stringBuilder)
    {
        stringBuilder.Append("FILEVERSION ");
        WriteInQuoteSign(stringBuilder, "3.2");
        stringBuilder.Append(Environment.NewLine + "#TIA_SELECTION_TOOL_VERSION " +
                             AssemblyHelper.GetEntryAssembly().GetName().Version);
        stringBuilder.Append(Environment.NewLine + "#CREATED ");
        WriteInQuoteSign(stringBuilder,
            $"{DateTime.Now.ToShortDateString()}   {DateTime.Now.ToShortTimeString()}");
    }

    /// <summary>
    /// Wraps the text in double quotes exactly as given, so an empty string yields "".
    /// </summary>
    public static void WriteInQuoteSign(StringBuilder stringBuilder, string quotedString)
    {
        stringBuilder.Append($"\"{quotedString}\"");
    }

    public static void WriteLineBreak(StringBuilder stringBuilder)
    {
        stringBuilder.Append(Environment.NewLine);
    }

    public static void WriteMaster(StringBuilder stringBuilder, DeviceType deviceType, Device masterDevice)
    {
        // The type name loses its underscores, so "S7_400" becomes "S7400". It becomes "S7400H"
        // only when the device's "HighlyAvailable.Cpu.S7_400H" value is the string "True".
        var deviceTypeId = deviceType.Name.Replace("_", "");
        if (deviceType.Name == "S7_400" &&
            masterDevice["HighlyAvailable.Cpu.S7_400H"] is string s && s == bool.TrueString)
            deviceTypeId = deviceType.Name.Replace("_", "") + "H";

        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "STATION " + deviceTypeId + " , ");
        WriteInQuoteSign(stringBuilder, FilterDeviceName(masterDevice.Name));
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    /// <summary>
    /// Writes two entries: the rack itself in RACK 0, then the CPU in the given slot with "LATEST",
    /// an empty name and an optional configuration-control block.
    /// </summary>
    public static void WriteMasterRack(StringBuilder stringBuilder, Device device, string cpuMlfb, string slot,
        string rackMlfb, DeviceType deviceType, IProductService productService)
    {
        var enableConfigurationControlstring = device["ConfigurationControl"] as string;

        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "RACK 0, ");
        WriteInQuoteSign(stringBuilder, FormatMlfb(rackMlfb));
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, FilterDeviceName(device.Name));
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);

        stringBuilder.Append(Environment.NewLine + "RACK 0, SLOT " + slot + ",");
        // WriteMlfb always inserts a space at index 4, unlike FormatMlfb, which leaves numbers of
        // 13 characters or fewer unchanged.
        WriteInQuoteSign(stringBuilder, WriteMlfb(cpuMlfb));
        stringBuilder.Append(" ");
        WriteInQuoteSign(stringBuilder, "LATEST");
        stringBuilder.Append(", ");
        stringBuilder.Append("\"\"");
        WriteBegin(stringBuilder);
        if (enableConfigurationControlstring == bool.TrueString)
            WriteEnableConfigurationControl(device, stringBuilder);

        WriteEnd(stringBuilder);
    }

    /// <summary>
    /// Strings are passed through unchanged, so callers must supply the IP address, mask and DP
    /// address already formatted for output.
    /// </summary>
    public static void WriteMasterSubSystem(StringBuilder stringBuilder, bool hasProfinet, bool hasProfibus,
        string hexIp, string subnetMask, string ioAdress, int pnSubSlot,
        int pbSubSlot, int cpuSlot)
    {
        if (hasProfinet)
            WriteMasterSubsystemProfinet(stringBuilder, hexIp, subnetMask, pnSubSlot, cpuSlot);

        if (hasProfibus)
            WriteMasterSubsystemProfibus(stringBuilder, ioAdress, cpuSlot, pbSubSlot);
    }

    private static void WriteMasterSubsystemProfibus(StringBuilder stringBuilder, string ioAdress, int cpuSlot,
        int subSlot)
    {
        WriteLineBreak(stringBuilder);
        // The DP master interface sits in the CPU slot and the given subslot, with an empty quoted
        // number and is marked AUTOCREATED. It then opens master DP subsystem 1 on the
        // "PROFIBUS(1)" subnet that WriteProfibusBus declares, using ioAdress as the DP address.
        stringBuilder.Append(Environment.NewLine + "RACK 0, SLOT " + cpuSlot + ", SUBSLOT " + subSlot + ", ");
        WriteInQuoteSign(stringBuilder, "");
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, "DP-Master");
        WriteAutoCreated(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "MASTER DPSUBSYSTEM 1, ");
        WriteInQuoteSign(stringBuilder, "PROFIBUS(1)");
        stringBuilder.Append(", ");
        stringBuilder.Append("DPADDRESS " + ioAdress);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    private static void WriteMasterSubsystemProfibusEt200(StringBuilder stringBuilder, string ioAdress, int cpuSlot,
        int pbSubSlot)
    {
        // Delegates unchanged, so both DP master entries have the same layout.
        WriteMasterSubsystemProfibus(stringBuilder, ioAdress, cpuSlot, pbSubSlot);
    }

    private static void WriteMasterSubsystemProfinet(StringBuilder stringBuilder, string hexIp, string subnetMask,
        int subSlot, int cpuSlot)
    {
        WriteLineBreak(stringBuilder);
        // The controller entry uses the same "Ethernet(1)" subnet name that WriteProfinetBus
        // declares. IP address and subnet mask are written quoted inside its block.
        stringBuilder.Append(Environment.NewLine + "RACK 0, SLOT " + cpuSlot + ", SUBSLOT " + subSlot + ", ");
        WriteInQuoteSign(stringBuilder, "_S7H_HSP_IO_CONTROLLER_315_2EH14_FW32_CT");
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, "PN-IO");
        WriteAutoCreated(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "CONTROLLER IOSUBSYSTEM 100, ");
        WriteInQuoteSign(stringBuilder, "Ethernet(1)");
        stringBuilder.Append(", ");
        stringBuilder.Append("IOADDRESS 0");
        WriteBegin(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
        WriteInQuoteSign(stringBuilder, hexIp);
        stringBuilder.Append(Environment.NewLine + "SUBNETMASK ");
        WriteInQuoteSign(stringBuilder, subnetMask);
        WriteEnd(stringBuilder);
    }

    private static void WriteMasterSubsystemProfinetEt200(StringBuilder stringBuilder, string hexIp, int cpuSlot,
        int pnSubSlot)
    {
        WriteLineBreak(stringBuilder);
        // Same as WriteMasterSubsystemProfinet apart from the empty module number and the absence
        // of a SUBNETMASK line.
        stringBuilder.Append(Environment.NewLine + "RACK 0, SLOT " + cpuSlot + ", SUBSLOT " + pnSubSlot + ", ");
        // In quote sign means here, that no Mlfb is selected
        WriteInQuoteSign(stringBuilder, "");
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, "PN-IO");
        WriteAutoCreated(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "CONTROLLER IOSUBSYSTEM 100, ");
        WriteInQuoteSign(stringBuilder, "Ethernet(1)");
        stringBuilder.Append(", ");
        stringBuilder.Append("IOADDRESS 0");
        WriteBegin(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
        WriteInQuoteSign(stringBuilder, hexIp);
        WriteEnd(stringBuilder);
    }

    public static string WriteMlfb(string mlfb)
    {
        // Inserts a space at index 4 whatever the length, so "ABCD123" becomes "ABCD 123". Strings
        // shorter than four characters make Insert throw ArgumentOutOfRangeException.
        return mlfb.Insert(4, " ");
    }

    public static void WriteNewRack(StringBuilder stringBuilder, string rackMlfb, Device device, int rackCounter)
    {
        WriteLineBreak(stringBuilder);
        // The rack number comes from the caller's counter. The label is the device type
        // identifier, not the device name.
        stringBuilder.Append(Environment.NewLine + "RACK " + rackCounter + ", ");
        WriteInQuoteSign(stringBuilder, FormatMlfb(rackMlfb));
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, device.DeviceTypeId);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    private static void WriteProfibusBus(StringBuilder stringBuilder)
    {
        WriteLineBreak(stringBuilder);
        // Only a bare line break comes before the keyword, so SUBNET starts on the line the break
        // opens.
        stringBuilder.Append("SUBNET PROFIBUS, ");
        WriteInQuoteSign(stringBuilder, "PROFIBUS(1)");
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    private static void WriteProfinetBus(StringBuilder stringBuilder)
    {
        WriteLineBreak(stringBuilder);
        stringBuilder.Append("SUBNET INDUSTRIAL_ETHERNET , ");
        WriteInQuoteSign(stringBuilder, "Ethernet(1)");
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
    }

    public static void WriteS7Master(StringBuilder stringBuilder, Device device, bool hasProfinet, bool hasProfibus,
        IPAddress hexIp,
        IPAddress subnetMask, string rackMlfb, int i, string ioAdress, Module cpu, ISolutionGraph graph,
        int pbSubSlot,
        int pnSubSlot, int cpuSlot)
    {
        // The device family is looked up separately for the station and for the rack entry.
        WriteMaster(stringBuilder, new DeviceType(device.DeviceTypeId, ProductService.GetDeviceFamily(device.DeviceTypeId)),
            device);
        stringBuilder.Append(Environment.NewLine);
        WriteBus(stringBuilder, hasProfinet, hasProfibus);
        // The CPU's incoming slot name from the graph labels the rack entry, while the integer
        // cpuSlot places the subsystem entries.
        WriteMasterRack(stringBuilder, device, cpu.Mlfb, cpu.GetSlotIncoming(graph).Name, rackMlfb,
            new DeviceType(device.DeviceTypeId, ProductService.GetDeviceFamily(device.DeviceTypeId)),
            ProductService);
        WriteLineBreak(stringBuilder);
        if (hasProfinet)
            WriteMasterSubsystemProfinet(stringBuilder, IpAddressExtension.ToString(hexIp, "{0:x2}", null).ToUpper(),
                IpAddressExtension.ToString(subnetMask, "{0:x2}", null).ToUpper(), pnSubSlot, cpuSlot);

        if (hasProfibus)
            WriteMasterSubsystemProfibus(stringBuilder, ioAdress, cpuSlot, pbSubSlot);

        WriteLineBreak(stringBuilder);
    }

    public static void WriteSlave(StringBuilder stringBuilder, Device slave, Article interfaceModule,
        string iMName, int pnSubSystemCount, int dpSubSystemCount,
        int ioAdress, int pbSubSlot, bool hasProfinet, bool hasProfibus, string hexIp, int subSlot,
        IProductService productService)
    {
        // A missing or non-string value is null and is passed on with the null-forgiving operator.
        // Comparisons with "True" then simply fail.
        var enableConfigurationControl = slave["ConfigurationControl"] as string;
        WriteLineBreak(stringBuilder);

        // When both buses are present, the PROFIBUS entries are always written before the PROFINET
        // ones.
        if (hasProfibus)
            WriteSlaveProfibusSubsystem(stringBuilder, dpSubSystemCount, slave, interfaceModule, ioAdress,
                enableConfigurationControl!, pbSubSlot, productService);

        if (hasProfinet)
            WriteSlaveProfinetSubsystem(stringBuilder, pnSubSystemCount, slave, interfaceModule, ioAdress,
                enableConfigurationControl!, hexIp, subSlot, productService);
    }

    public static void WriteSlaveProfibusSubsystem(StringBuilder stringBuilder, int subSystemCount, Device slave,
        Article interfaceModule, int ioAdress, string enableConfigurationControlstring, int pbSubSlot,
        IProductService productService)
    {
        // Writes the numbered DP subsystem header, then the interface module entry at the DP
        // address.
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
        WriteInQuoteSign(stringBuilder,
            "PROFIBUS(1): DP-Mastersystem (" + subSystemCount + ")");
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "DPSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("DPADDRESS " + ioAdress + ", ");
        // The helper resolves the number and reports through isHwConfigMlfb whether it is final.
        // In that case WriteEt200ArticleInterfaceModule writes it without a GSD lookup.
        var mlfb = HwConfigExportHelper.GetHwConfigMlfb(interfaceModule.Mlfb, productService, out var isHwConfigMlfb);
        WriteEt200ArticleInterfaceModule(stringBuilder, mlfb, slave, isHwConfigMlfb);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
    }

    public static void WriteSlaveProfinetSubsystem(StringBuilder stringBuilder, int subSystemCount, Device slave,
        Article interfaceModule, int ioAdress, string enableConfigurationControl, string hexIp, int subSlot,
        IProductService productService)
    {
        // Writes four entries in order: the IO system header, the interface module entry, the slot
        // 0 entry with its IP address and optional configuration control, and the PN interface in
        // the given subslot.
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        WriteInQuoteSign(stringBuilder,
            "Ethernet(1): PROFINET-IO-System (" + subSystemCount + ")");
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);

        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress + ", ");
        var mlfb = HwConfigExportHelper.GetHwConfigMlfb(interfaceModule.Mlfb, productService, out var isHwConfigMlfb);
        WriteEt200ArticleInterfaceModule(stringBuilder, mlfb, slave, isHwConfigMlfb);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);

        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress + ", ");
        stringBuilder.Append("SLOT 0, ");
        // The slot 0 entry uses the raw interface module number, so it goes through GetMlfbToWrite
        // rather than the helper's resolved number.
        WriteEt200ArticleInterfaceModule(stringBuilder, interfaceModule.Mlfb, slave);
        WriteAutoCreated(stringBuilder);
        WriteBegin(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IPADDRESS ");
        WriteInQuoteSign(stringBuilder, hexIp);

        // The configuration-control block goes inside the slot 0 entry, after the IP address and
        // before END.
        if (enableConfigurationControl == bool.TrueString)
            WriteEnableConfigurationControl(slave, stringBuilder);

        WriteEnd(stringBuilder);

        WriteLineBreak(stringBuilder);
        stringBuilder.Append(Environment.NewLine + "IOSUBSYSTEM " + subSystemCount + ", ");
        stringBuilder.Append("IOADDRESS " + ioAdress + ", ");
        stringBuilder.Append("SLOT 0, ");
        stringBuilder.Append("SUBSLOT " + subSlot + ", ");
        WriteInQuoteSign(stringBuilder, "_S7H_IO_NORM_INTERFACE_CT");
        stringBuilder.Append(", ");
        WriteInQuoteSign(stringBuilder, "PN-IO");
        WriteAutoCreated(stringBuilder);
        WriteBegin(stringBuilder);
        WriteEnd(stringBuilder);
        WriteLineBreak(stringBuilder);
    }
}
