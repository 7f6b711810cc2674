using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

/// <summary>
///     The helper class for AutomationMl attribute changes.
/// </summary>
internal static class AutomationMlAttributesHelper
{
    /// <summary>
    ///     The default language for encoding module name.
    /// </summary>
    private const string DefaultLanguage = "en";

    /// <summary>
    ///     The head module type name pattern.
    /// </summary>
    private const string HeadModuleTypeNamePattern = @"\[(.*)\]";

    /// <summary>
    ///     The restricted equipment identifiers.
    /// </summary>
    private static readonly Regex RestrictedEquipmentIdentifiersRegex = new Regex(@"[=+-]");

    /// <summary>
    ///     Adds the accessory property values.
    /// </summary>
    /// <param name="solutionGraph">The solution graph</param>
    /// <param name="productService">The product Service.</param>
    /// <param name="accessoryItem">The exchange document device item instance.</param>
    /// <param name="article">The module.</param>
    /// <param name="position">The position</param>
    public static void AddAccessoryPropertyValues(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IDeviceItem accessoryItem,
        Article article,
        int position)
    {
        accessoryItem.Name = GetEncodingModuleName(productService, article.Mlfb);

        // When the article has no AutomationML type identifier, the order number derived from the
        // Mlfb is used instead. The result always carries the "OrderNumber:" prefix.
        var amlArticleIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        // if type_Identifer is empty fallback to orderNumber
        var typeIdentifierValue =
            string.IsNullOrEmpty(amlArticleIdentifier)
                ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
                : amlArticleIdentifier;
        accessoryItem.TypeIdentifier = $"OrderNumber:{typeIdentifierValue}";
        accessoryItem.PositionNumber = position;
        accessoryItem.DeviceItemType = "Accessory";
    }

    /// <summary>
    ///     Adds the bus adapter property values.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="moduleItem">The exchange document module item instance.</param>
    /// <param name="article">The module.</param>
    /// <param name="busAdapterPositionNumber">The bus adapter position number.</param>
    public static void AddBusAdapterPropertyValues(
        IProductService productService,
        IDeviceItem moduleItem,
        Article article,
        int busAdapterPositionNumber)
    {
        moduleItem.PositionNumber = busAdapterPositionNumber;

        // We need the number as part of the name, otherwise TIA will set the information incorrectly.
        moduleItem.Name = $"{GetEncodingModuleName(productService, article.Mlfb)}_{busAdapterPositionNumber}";
        moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        moduleItem.BuiltIn = false;
        var amlArticleIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        // if type_Identifer is empty fallback to orderNumber
        var typeIdentifierValue =
            string.IsNullOrEmpty(amlArticleIdentifier)
                ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
                : amlArticleIdentifier;
        moduleItem.TypeIdentifier = $"OrderNumber:{typeIdentifierValue}";
    }

    /// <summary>
    ///     Adds the communication property values.
    /// </summary>
    /// <param name="communicationInterface">The exchange document communication interface instance.</param>
    /// <param name="networkInterface">The network interface.</param>
    /// <param name="module">The module.</param>
    public static void AddCommunicationPropertyValues(
        ICommunicationInterface communicationInterface,
        Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface, Article module)
    {
        communicationInterface.BuiltIn = true;
        // A null interface name becomes an empty label.
        communicationInterface.Label = networkInterface.Name ?? "";
    }

    /// <summary>
    ///     Adds the device property values.
    /// </summary>
    /// <param name="device">The exchange document device instance.</param>
    /// <param name="deviceType">The device type name.</param>
    public static void AddDevicePropertyValues(IDevice device, string deviceType)
    {
        // Membership is tested against the IPC import keys, but the value is then looked up in IPC
        // export types. A device type therefore needs an entry in both tables.
        var isIpc = AutomationMlMappings.IpcImportTypes.Select(p => p.Key).Any(p => p.Equals(deviceType));
        string logicalIdentifier = GetDeviceTypeIdentifierValue(deviceType, isIpc);
        // Unknown device types leave the existing TypeIdentifier untouched.
        if (string.IsNullOrEmpty(logicalIdentifier))
        {
            return;
        }

        // IPC identifiers are written as they are, while all other devices get the
        // "System:Device." prefix.
        device.TypeIdentifier = !isIpc ? $"System:Device.{logicalIdentifier}" : logicalIdentifier;
    }

    /// <summary>
    ///     Adds the head module property values.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="device">The Device.</param>
    /// <param name="deviceItem">IDeviceItem</param>
    /// <param name="article">The article.</param>
    public static void AddHeadModulePropertyValues(
        IProductService productService,
        Device device,
        IDeviceItem deviceItem,
        Article article)
    {
        // Both checks run in order, so an article that counts as both an IM module and a CPU
        // module ends up typed "CPU".
        if (AutomationMlStructureHelper.IsImModule(productService, article))
        {
            deviceItem.DeviceItemType = "HeadModule";
        }

        if (AutomationMlStructureHelper.IsCpuModule(productService, article))
        {
            deviceItem.DeviceItemType = "CPU";
        }

        // The pattern's capture group makes Regex.Split return the bracket content as well.
        // Example: "PLC_1[CPU 1516]" splits into "PLC_1", "CPU 1516" and a trailing empty string,
        // so index 0 is the item name and index 1 the type name.
        if (Regex.IsMatch(device.Name, HeadModuleTypeNamePattern))
        {
            var deviceNames = Regex.Split(device.Name, HeadModuleTypeNamePattern).ToList();

            if (deviceNames.Any())
            {
                deviceItem.Name = deviceNames[0];
            }

            // Without a second element the type name is left unset. The bracketed branch never
            // falls back to the encoded module name.
            if (deviceNames.Count >= 2)
            {
                deviceItem.TypeName = deviceNames[1];
                return;
            }
        }
        else
        {
            deviceItem.Name = device.Name;
            deviceItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        }
    }

    /// <summary>
    ///     Adds the module property values.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="productService">The Product Service.</param>
    /// <param name="moduleItem">The exchange document module item instance.</param>
    /// <param name="equipmentIdentifierService">The equipment identifier service.</param>
    /// <param name="article">The module.</param>
    public static void AddModulePropertyValues(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IDeviceItem moduleItem,
        IEquipmentIdentifierService equipmentIdentifierService,
        Article article)
    {
        var slot = solutionGraph.GetSlot(article);
        if (null != slot)
        {
            // The slot name is parsed before the slot 100 remap, so a slot named "100" is exported
            // as position 300.
            var position = TransformForTiaPortal(TryParseSlotNameAsPostion(slot));
            moduleItem.PositionNumber = position;
            // The position suffix keeps names unique when several modules share an order number.
            // Example: two modules of one type in slots 4 and 5 become "Name_4" and "Name_5".
            moduleItem.Name = $"{GetEncodingModuleName(productService, article.Mlfb)}_{position}";
            moduleItem.TypeName = $"{GetEncodingModuleName(productService, article.Mlfb)}_{position}";
        }
        else
        {
            // Articles that are not in any slot get position zero and a name with no position
            // suffix.
            moduleItem.PositionNumber = 0;
            moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb) ?? "";
            moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb) ?? "";
        }

        moduleItem.BuiltIn = false;
        SetTypeIdentifier(moduleItem, article, productService);
        SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
    }

    /// <summary>
    ///     Transforms the slot position number into a number that is interpreted by tia correctly.
    /// </summary>
    /// <param name="slotPosition"></param>
    /// <returns></returns>
    private static int TransformForTiaPortal(int slotPosition)
    {
        // Only slot 100 is remapped. Every other position, including zero and negative values,
        // passes through unchanged.
        if (slotPosition != 100)
        {
            return slotPosition;
        }

        // Slot 100 becomes 300, which leaves the positions in between free for two communication
        // modules.
        return 300; //make space for two comms modules
    }

    /// <summary>
    ///     Adds the network transition permit property values.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="solutionGraph">Graph.</param>
    /// <param name="device">The device.</param>
    /// <param name="tstDevice">.</param>
    public static void AddNetworkTransitionPropertyValues(IProductService productService,
        ISolutionGraph solutionGraph,
        IDevice device,
        Device tstDevice)
    {
        string amlNetworkTransitionIdentifier = GetAmlNetworkTransitionIdentifier(solutionGraph, tstDevice);
        var typeIdentifierValue = $"System:Device.{amlNetworkTransitionIdentifier}";
        // An empty identifier clears the type identifier to null rather than writing a bare
        // "System:Device." prefix.
        device.TypeIdentifier = string.IsNullOrEmpty(amlNetworkTransitionIdentifier) ? null : typeIdentifierValue;
    }

    /// <summary>
    ///     Adds the network transition permit property values.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="solutionGraph">Graph.</param>
    /// <param name="device">The device.</param>
    /// <param name="rack">The rack.</param>
    /// <param name="rackNumber">Rack number.</param>
    /// <param name="rackItem">Rack item.</param>
    public static void AddNetworkTransitionRackPropertyValues(IProductService productService, ISolutionGraph solutionGraph,
        Device device,
        Rack rack, int rackNumber,
        IDeviceItem rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, rack.Mlfb)}_{rackNumber}";
        // Unlike AddNetworkTransitionPropertyValues, this writes the prefix even when the
        // identifier is empty, giving "System:Rack.".
        rackItem.TypeIdentifier = $"System:Rack.{GetAmlNetworkTransitionIdentifier(solutionGraph, device)}";
        AddRackPropertyValues(rackNumber, rackItem);
    }

    /// <summary>
    ///     Adds the rack property values.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="equipmentIdentifierService">The equipment identifier service.</param>
    /// <param name="rackNumber">The rack number.</param>
    /// <param name="rackItem">The rack item.</param>
    /// <param name="rack">The article.</param>
    public static void AddRackPropertyValues(IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        int rackNumber,
        IDeviceItem rackItem,
        Rack rack)
    {
        AddRackPropertyValues(productService, rack, rackNumber, rackItem);
        // Equipment identifiers are applied after the base rack values, and only attributes with
        // resolvable values are written.
        SetEquipmentIdentifierAttributes(rackItem, equipmentIdentifierService, rack);
    }

    /// <summary>
    ///     Adds the rack property values.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="rack">The rack article.</param>
    /// <param name="rackNumber">The rack number.</param>
    /// <param name="rackItem">The rack item.</param>
    public static void AddRackPropertyValues(
        IProductService productService,
        Article rack,
        int rackNumber,
        IDeviceItem rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, rack.Mlfb)}_{rackNumber}";
        // Racks always use the order number and never consult the AutomationML article type
        // identifier.
        rackItem.TypeIdentifier = $"OrderNumber:{AutomationMlStructureHelper.GetOrderNumber(rack.Mlfb)}";
        AddRackPropertyValues(rackNumber, rackItem);
    }

    /// <summary>
    ///     Adds the rack property values.
    /// </summary>
    /// <param name="rackNumber">The rack number.</param>
    /// <param name="rackItem">The rack item.</param>
    public static void AddRackPropertyValues(int rackNumber, IDeviceItem rackItem)
    {
        rackItem.TypeName = "Rail";
        rackItem.BuiltIn = false;
        rackItem.PositionNumber = rackNumber;
    }

    /// <summary>
    ///     Adds the signal board property values.
    /// </summary>
    /// <param name="deviceItem">The device item.</param>
    public static void AddSignalBoardPropertyValues(IDeviceItem deviceItem)
    {
        // Signal boards are always placed at position 3.
        deviceItem.PositionNumber = 3;
    }

    /// <summary>
    ///     Adds the subnet property values.
    /// </summary>
    /// <param name="productService">The product service.</param>
    /// <param name="subnet">The exchange document subnet instance.</param>
    public static void AddSubnetPropertyValues(IProductService productService, ISubnet subnet)
    {
        // The subnet name is passed through the product service's ID-text lookup, so an empty or
        // null name becomes an empty string.
        subnet.Name = GetEncodingModuleName(productService, subnet.Name) ?? "";
    }

    public static void CopyTypeIdentifier(IDeviceItem targetItem, IDeviceItem sourceItem, bool builtIn)
    {
        var typeIdentifier = sourceItem.TypeIdentifier;
        if (builtIn)
        {
            // The suffix is appended to whatever the source holds. For a null source identifier
            // the result is just "#BULTIN".
            typeIdentifier += "#BULTIN";
        }

        targetItem.TypeIdentifier = typeIdentifier;
    }

    /// <summary>
    ///     Gets the network transition permit identifier.
    /// </summary>
    /// <param name="solutionGraph">The solutionGraph.</param>
    /// <param name="tstDevice">The device.</param>
    /// <returns>The network transition permit identifier.</returns>
    private static string GetAmlNetworkTransitionIdentifier(ISolutionGraph solutionGraph, Device tstDevice)
    {
        // Only the first module returned is checked. If there is none, the identifier is empty.
        var cpu = tstDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault();

        if (null == cpu)
        {
            return string.Empty;
        }

        var networkInterfaces = cpu.GetNetworkInterfaces(solutionGraph).ToList();

        var asi = networkInterfaces.Any(x => x.NetworkType == "AsInterface");
        var dp = networkInterfaces.Any(x => x.NetworkType == "Profibus");
        var pn = networkInterfaces.Any(x => x.NetworkType == "Profinet");
        var ethernet = networkInterfaces.Any(x => x.NetworkType == "Ethernet");

        // The checks run in priority order. A module with Ethernet, PROFIBUS and AS-Interface
        // matches the first rule and gets "LINKS/IEASi".
        if (ethernet && asi)
        {
            return "LINKS/IEASi";
        }

        if (dp && asi)
        {
            return "LINKS/DPASi";
        }

        if (dp && ethernet)
        {
            return "LINKS/IePb";
        }

        // Any combination not matched above falls back to "LINKS/IePb", and so does a module with
        // no network interfaces at all.
        return pn
            ? "LINKS/PnPnCoupler"
            : "LINKS/IePb";
    }

    /// <summary>
    ///     Gets the device type identifier value.
    /// </summary>
    /// <param name="deviceType">The device type name.</param>
    /// <param name="isIpc">See if it is the device type of ipc</param>
    /// <returns>The device type identifier value.</returns>
    private static string GetDeviceTypeIdentifierValue(string deviceType, bool isIpc)
    {
        if (isIpc)
        {
            return AutomationMlMappings.IpcExportTypes.FirstOrDefault(tiaPortalDeviceType =>
                tiaPortalDeviceType.Key == deviceType).Value;
        }

        return AutomationMlMappings.DeviceTypes.FirstOrDefault(tiaPortalDeviceType =>
            tiaPortalDeviceType.Key == deviceType).Value;
    }

    /// <summary>
    ///     Gets the encoding module name.
    /// </summary>
    /// <param name="productService">The Product Service.</param>
    /// <param name="input">inputString text</param>
    /// <returns>The module name.</returns>
    public static string? GetEncodingModuleName(IProductService productService, string? input) =>
        string.IsNullOrEmpty(input)
            ? null
            : AutomationMlEncoding.FilterModuleName(
                productService.GetIdText(input, new CultureInfo(DefaultLanguage)) ?? "");

    private static string RemoveRestrictedEquipmentIdentifierCharacters(string input)
    {
        // The prefix characters "=", "+" and "-" are removed so they cannot clash with the
        // designation prefixes added below.
        return RestrictedEquipmentIdentifiersRegex.Replace(input, "");
    }

    /// <summary>
    ///     Sets the equipment identifier attributes from the tst-article properties.
    /// </summary>
    /// <param name="moduleItem">The AutomationMl device item</param>
    /// <param name="equipmentIdentifierService">The equipment identifier service.</param>
    /// <param name="article">The tst-article.</param>
    public static void SetEquipmentIdentifierAttributes(
        IDeviceItem moduleItem,
        IEquipmentIdentifierService equipmentIdentifierService,
        Article article)
    {
        var location = article.GetProperty("EquipmentLocation") as string;
        var unit = article.GetProperty("EquipmentUnit") as string;
        var label = article.GetProperty("EquipmentLabel") as string;

        // Both the tag list and the match may be absent. The null-conditional chain yields null in
        // either case.
        var unitIdentifier = equipmentIdentifierService.UnitTags()?
            .FirstOrDefault(x => x.Guid.Equals(unit))?.Identifier;
        // The plant designation is only set when a unit tag with a matching Guid exists. Otherwise
        // any existing value is kept.
        if (!string.IsNullOrEmpty(unitIdentifier))
        {
            unitIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(unitIdentifier);
            moduleItem.PlantDesignationIec = "=" + unitIdentifier;
        }

        var locationIdentifier = equipmentIdentifierService.LocationTags()?
            .FirstOrDefault(x => x.Guid.Equals(location))?.Identifier;
        // Both values are normalised to an empty string so the regex replace and Sanitize never
        // receive null.
        if (string.IsNullOrEmpty(locationIdentifier))
        {
            locationIdentifier = string.Empty;
        }

        if (string.IsNullOrEmpty(label))
        {
            label = string.Empty;
        }

        // Whitespace-only results after stripping are skipped, so "+" is never written alone.
        locationIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(locationIdentifier);
        if (!string.IsNullOrWhiteSpace(locationIdentifier))
        {
            moduleItem.LocationIdentifierIec = "+" + locationIdentifier;
        }

        // The label goes through the service's Sanitize instead of the local regex, so its
        // character rules come from that service.
        label = equipmentIdentifierService.Sanitize(label);
        if (!string.IsNullOrWhiteSpace(label))
        {
            moduleItem.ProductDesignationIec = "-" + label;
        }
    }

    /// <summary>
    ///     Sets the type identifier of device item.
    /// </summary>
    /// <param name="moduleItem">The AutomationMl device item.</param>
    /// <param name="article">The modul.</param>
    /// <param name="productService">The productService.</param>
    public static void SetTypeIdentifier(IDeviceItem moduleItem, Article article, IProductService productService)
    {
        var amlArticleIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        // if amlTypeIdentifer is empty fallback to orderNumber
        var typeIdentifierValue =
            string.IsNullOrEmpty(amlArticleIdentifier)
                ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
                : amlArticleIdentifier;
        moduleItem.TypeIdentifier = $"OrderNumber:{typeIdentifierValue}";
    }

    private static int TryParseSlotNameAsPostion(Cyravex.Business.SelectionTool.Model.Slot slot)
    {
        /*
             * Slot names can be a letter X on certain devices, this is invalid in TIA portal.
             * We fall back to the deprecated position number if we encounter such a thing. This might not always work, because if a position number is not present
             * the same "X" symbol is taken and mixed in with the actual "X" slots. This can lead to all slots starting at some designated number and counting upwwards from there.
             * But this is was we do when slots are not using letters.
             */
        if (!int.TryParse(slot.Name, out var translatedSlotPosition))
        {
            // Slot names that are not integers fall back to the slot's position in the rack. Slots
            // sharing one non-numeric name can then be numbered from the rack position upwards
            // instead of by their names.
            return slot.SlotPositionInRack;
        }

        return translatedSlotPosition;
    }
}
