/*
 * Fills the attributes of AutomationML export objects (devices, device items, communication
 * interfaces and subnets) from selection-tool articles, devices, racks and slots. Names mostly
 * come from the product service's English ID text for an Mlfb, passed through the module-name
 * filter. Type identifiers carry an "OrderNumber:" or "System:" prefix, and article identifiers
 * fall back to the order number taken from the Mlfb. Module, bus adapter and rack items also get
 * IEC plant, location and product designations from the equipment identifier service, with '=',
 * '+' and '-' stripped from the looked-up parts. Network transition devices and racks share one
 * variant string chosen from the network types of the device's first ordered module.
 */
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Details;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

internal static class AutomationMlAttributesHelper
{
    /// <summary>
    /// Fixed culture for the ID-text lookup in GetEncodingModuleName, so generated names do not
    /// follow the current thread culture.
    /// </summary>
    private const string DefaultLanguage = "en";

    /// <summary>
    /// Greedy capture of everything between the first '[' and the last ']'. Because Regex.Split
    /// keeps captured groups, "Station[IM 155]" splits into "Station", "IM 155" and "".
    /// </summary>
    private const string HeadModuleTypeNamePattern = "\\[(.*)\\]";

    /// <summary>
    /// The three characters used as IEC designation prefixes; removing them from looked-up
    /// identifiers keeps the prefix added in SetEquipmentIdentifierAttributes as the only one.
    /// </summary>
    private static readonly Regex RestrictedEquipmentIdentifiersRegex = new("[=+-]");

    /// <summary>
    /// The position is written only when supplied; otherwise the item keeps whatever position it
    /// already had.
    /// </summary>
    public static void AddAccessoryPropertyValues(IProductService productService, IDeviceItem accessoryItem, Cyravex.Business.SelectionTool.Model.Article article, int? position)
    {
        accessoryItem.Name = GetEncodingModuleName(productService, article.Mlfb);

        var typeIdentifierValue = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        // When the article has no AML type identifier, the order number derived from the Mlfb is
        // used instead; SetTypeIdentifier applies the same rule.
        var orderedTypeIdentifier = string.IsNullOrEmpty(typeIdentifierValue)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : typeIdentifierValue;

        accessoryItem.TypeIdentifier = $"OrderNumber:{orderedTypeIdentifier}";

        if (position.HasValue)
        {
            accessoryItem.PositionNumber = position.Value;
        }

        accessoryItem.DeviceItemType = "Accessory";
    }

    /// <summary>
    /// The caller supplies the position, which is appended to the name but not to the type name:
    /// position 2 gives Name "&lt;text&gt;_2" and TypeName "&lt;text&gt;".
    /// </summary>
    public static void AddBusAdapterPropertyValues(IProductService productService, IDeviceItem moduleItem, Cyravex.Business.SelectionTool.Model.Article article, IEquipmentIdentifierService equipmentIdentifierService, int busAdapterPositionNumber)
    {
        moduleItem.PositionNumber = busAdapterPositionNumber;
        moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb) + $"_{busAdapterPositionNumber}";
        moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        moduleItem.BuiltIn = false;

        var typeIdentifierValue = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderedTypeIdentifier = string.IsNullOrEmpty(typeIdentifierValue)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : typeIdentifierValue;

        moduleItem.TypeIdentifier = $"OrderNumber:{orderedTypeIdentifier}";

        // Designations are written only when all four equipment properties pass the check below,
        // unlike the module path, which always writes them.
        if (HasValidEquipmentIdentifiers(article))
        {
            SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
        }
    }

    /// <summary>
    /// A property that is missing or not a string becomes null through the 'as string' cast and so
    /// fails the check, as does the literal "EquipmentUnit.None" for unit or location.
    /// </summary>
    private static bool HasValidEquipmentIdentifiers(Cyravex.Business.SelectionTool.Model.Article busAdapter)
    {
        var unit = busAdapter.GetProperty("EquipmentUnit") as string;
        var location = busAdapter.GetProperty("EquipmentLocation") as string;
        var label = busAdapter.GetProperty("EquipmentLabel") as string;
        var subLabel = busAdapter.GetProperty("EquipmentSubLabel") as string;

        // Ensure EquipmentUnit, EquipmentLocation, EquipmentLabel and EquipmentSubLabel exist and are valid
        return !string.IsNullOrEmpty(unit) &&
               !string.IsNullOrEmpty(location) &&
               !unit.Equals("EquipmentUnit.None") &&
               !location.Equals("EquipmentUnit.None") &&
               !string.IsNullOrEmpty(label) &&
               !string.IsNullOrEmpty(subLabel);
    }

    public static void AddCommunicationPropertyValues(ICommunicationInterface communicationInterface, NetworkInterface networkInterface, Cyravex.Business.SelectionTool.Model.Article module)
    {
        communicationInterface.BuiltIn = true;
        // A null interface name becomes an empty label.
        communicationInterface.Label = networkInterface.Name ?? "";
    }

    public static void AddDevicePropertyValues(IDevice device, string deviceType)
    {
        // A device type counts as IPC when it is a key in the IPC import mapping; its export value
        // is then used as is, while other types get the "System:Device." prefix.
        var isIpc = AutomationMlMappings.IpcImportTypes.Select(p => p.Key).Any(p => p.Equals(deviceType));
        var deviceTypeIdentifierValue = GetDeviceTypeIdentifierValue(deviceType, isIpc);

        // A device type with no mapped value leaves the device's type identifier untouched.
        if (string.IsNullOrEmpty(deviceTypeIdentifierValue))
        {
            return;
        }

        device.TypeIdentifier = isIpc ? deviceTypeIdentifierValue : $"System:Device.{deviceTypeIdentifierValue}";
    }

    public static void AddHeadModulePropertyValues(IProductService productService, Cyravex.Business.SelectionTool.Model.Device device, IDeviceItem deviceItem, Cyravex.Business.SelectionTool.Model.Article article)
    {
        if (AutomationMlStructureHelper.IsImModule(productService, article))
        {
            deviceItem.DeviceItemType = "HeadModule";
        }

        // This check runs after the IM check, so an article matching both ends up as "CPU".
        if (AutomationMlStructureHelper.IsCpuModule(productService, article))
        {
            deviceItem.DeviceItemType = "CPU";
        }

        // A bracketed device name supplies both the item name and the type name. Otherwise the
        // device name is kept and the type name comes from the Mlfb text.
        if (Regex.IsMatch(device.Name, HeadModuleTypeNamePattern))
        {
            var parts = Regex.Split(device.Name, HeadModuleTypeNamePattern).ToList();

            if (parts.Any())
            {
                deviceItem.Name = parts[0];
            }

            if (parts.Count >= 2)
            {
                deviceItem.TypeName = parts[1];
            }
        }
        else
        {
            deviceItem.Name = device.Name;
            deviceItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        }
    }

    public static void AddModulePropertyValues(ISolutionGraph solutionGraph, IProductService productService, IDeviceItem moduleItem, IEquipmentIdentifierService equipmentIdentifierService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        // Items placed in a slot get the slot position appended to both name and type name. Items
        // without a slot get position 0 and the bare Mlfb text, or "" when there is none.
        var slot = solutionGraph.GetSlot(article);

        if (null != slot)
        {
            // A slot name that parses as an integer takes precedence over SlotPositionInRack, and
            // 100 is then mapped to 300. For example, slot "100" gives PositionNumber 300 and Name
            // "<text>_300".
            var positionNumber = TransformForTiaPortal(TryParseSlotNameAsPosition(slot));

            moduleItem.PositionNumber = positionNumber;
            moduleItem.Name = $"{GetEncodingModuleName(productService, article.Mlfb)}_{positionNumber}";
            moduleItem.TypeName = $"{GetEncodingModuleName(productService, article.Mlfb)}_{positionNumber}";
        }
        else
        {
            moduleItem.PositionNumber = 0;
            moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb) ?? "";
            moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb) ?? "";
        }

        moduleItem.BuiltIn = false;

        SetTypeIdentifier(moduleItem, article, productService);

        // Called unconditionally, so an article without equipment properties still gets a bare "+"
        // location designation.
        SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
    }

    /// <summary>
    /// Only position 100 is remapped (to 300); every other position passes through unchanged.
    /// </summary>
    private static int TransformForTiaPortal(int slotPosition)
    {
        return slotPosition == 100 ? 300 : slotPosition;
    }

    public static void AddNetworkTransitionPropertyValues(IProductService productService, ISolutionGraph solutionGraph, IDevice device, Cyravex.Business.SelectionTool.Model.Device tstDevice)
    {
        var variant = GetAmlNetworkTransitionIdentifier(solutionGraph, tstDevice);

        // For example, a module with Profibus and Ethernet interfaces gives
        // "System:Device.LINKS/IePb".
        var typeIdentifier = $"System:Device.{variant}";

        device.TypeIdentifier = string.IsNullOrEmpty(typeIdentifier) ? null : typeIdentifier;
    }

    public static void AddNetworkTransitionRackPropertyValues(IProductService productService, ISolutionGraph solutionGraph, Cyravex.Business.SelectionTool.Model.Device device, Rack rack, int rackNumber, IDeviceItem rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, rack.Mlfb)}_{rackNumber}";
        // Uses the same variant as the device itself, prefixed with "System:Rack.".
        rackItem.TypeIdentifier = $"System:Rack.{GetAmlNetworkTransitionIdentifier(solutionGraph, device)}";

        AddRackPropertyValues(rackNumber, rackItem);
    }

    /// <summary>
    /// The overloads build on each other. This one adds designations from the rack, the next adds
    /// the name and order-number identifier from the Mlfb, and the last sets the rail type name,
    /// the built-in flag and the rack number as position.
    /// </summary>
    public static void AddRackPropertyValues(IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, string mlfb, int rackNumber, IDeviceItem rackItem, Rack rack)
    {
        AddRackPropertyValues(productService, mlfb, rackNumber, rackItem);

        SetEquipmentIdentifierAttributes(rackItem, equipmentIdentifierService, rack);
    }

    public static void AddRackPropertyValues(IProductService productService, string mlfb, int rackNumber, IDeviceItem rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, mlfb)}_{rackNumber}";
        rackItem.TypeIdentifier = $"OrderNumber:{AutomationMlStructureHelper.GetOrderNumber(mlfb)}";

        AddRackPropertyValues(rackNumber, rackItem);
    }

    public static void AddRackPropertyValues(int rackNumber, IDeviceItem rackItem)
    {
        rackItem.TypeName = "Rail";
        rackItem.BuiltIn = false;
        rackItem.PositionNumber = rackNumber;
    }

    public static void AddSignalBoardPropertyValues(IDeviceItem deviceItem)
    {
        deviceItem.PositionNumber = 3;
    }

    public static void AddSubnetPropertyValues(IProductService productService, Cyravex.Aml.Apc.Common.Interface.ISubnet subnet)
    {
        // The subnet's current name is used as the lookup key; an empty name becomes "".
        subnet.Name = GetEncodingModuleName(productService, subnet.Name) ?? "";
    }

    public static void CopyTypeIdentifier(IDeviceItem targetItem, IDeviceItem sourceItem, bool builtIn)
    {
        var typeIdentifier = sourceItem.TypeIdentifier;

        if (builtIn)
        {
            // Appends the "#BULTIN" suffix to the copied identifier when the target is built in.
            typeIdentifier += "#BULTIN";
        }

        targetItem.TypeIdentifier = typeIdentifier;
    }

    /// <summary>
    /// Returns an empty string when the device has no ordered module. The checks run in order, so a
    /// module with Ethernet, Profibus and AsInterface yields "LINKS/IEASi". With no matching pair
    /// and no Profinet, the result falls back to "LINKS/IePb".
    /// </summary>
    private static string GetAmlNetworkTransitionIdentifier(ISolutionGraph solutionGraph, Cyravex.Business.SelectionTool.Model.Device tstDevice)
    {
        var module = tstDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault();

        if (null == module)
        {
            return string.Empty;
        }

        var networkInterfaces = module.GetNetworkInterfaces(solutionGraph).ToList();

        var hasAs = networkInterfaces.Any(x => x.NetworkType == "AsInterface");
        var hasProfibus = networkInterfaces.Any(x => x.NetworkType == "Profibus");
        var hasProfinet = networkInterfaces.Any(x => x.NetworkType == "Profinet");
        var hasEthernet = networkInterfaces.Any(x => x.NetworkType == "Ethernet");

        if (hasEthernet & hasAs)
        {
            return "LINKS/IEASi";
        }

        if (hasProfibus & hasAs)
        {
            return "LINKS/DPASi";
        }

        if (hasProfibus & hasEthernet)
        {
            return "LINKS/IePb";
        }

        if (hasProfinet)
        {
            return "LINKS/PnPnCoupler";
        }

        return "LINKS/IePb";
    }

    private static string? GetDeviceTypeIdentifierValue(string deviceType, bool isIpc)
    {
        // Returns the Value of the first mapping entry whose Key equals deviceType; with no match
        // it returns the Value of the default element.
        return isIpc
            ? AutomationMlMappings
                .IpcExportTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType)
                .Value
            : AutomationMlMappings
                .DeviceTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType)
                .Value;
    }

    public static string? GetEncodingModuleName(IProductService productService, string? input)
    {
        // Null or empty input yields null. A missing ID text is filtered as an empty string rather
        // than returning null.
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        return AutomationMlEncoding.FilterModuleName(productService.GetIdText(input, new CultureInfo(DefaultLanguage)) ?? "");
    }

    private static string RemoveRestrictedEquipmentIdentifierCharacters(string input)
    {
        return RestrictedEquipmentIdentifiersRegex.Replace(input, "");
    }

    /// <summary>
    /// Builds up to three designations. For unit tag "A=1", location tag "L1", label "K1" and
    /// sub-label "X+2", the item gets "=A1", "+L1" and "-&lt;sanitized K1&gt;-X2".
    /// </summary>
    public static void SetEquipmentIdentifierAttributes(IDeviceItem moduleItem, IEquipmentIdentifierService equipmentIdentifierService, Identifiable article)
    {
        var location = article.GetProperty("EquipmentLocation") as string;
        var unit = article.GetProperty("EquipmentUnit") as string;
        var label = article.GetProperty("EquipmentLabel") as string;
        var subLabel = article.GetProperty("EquipmentSubLabel") as string;

        // Matches each tag's Guid against the stored property string. A null tag list or no match
        // leaves the plant designation as it was.
        var unitIdentifier = equipmentIdentifierService.UnitTags()?.FirstOrDefault(x => x.Guid.Equals(unit))?.Identifier;

        if (!string.IsNullOrEmpty(unitIdentifier))
        {
            unitIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(unitIdentifier);
            moduleItem.PlantDesignationIec = "=" + unitIdentifier;
        }

        var locationIdentifier = equipmentIdentifierService.LocationTags()?.FirstOrDefault(x => x.Guid.Equals(location))?.Identifier;

        if (string.IsNullOrEmpty(locationIdentifier))
        {
            locationIdentifier = string.Empty;
        }

        if (string.IsNullOrEmpty(label))
        {
            label = string.Empty;
        }

        locationIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(locationIdentifier);

        moduleItem.LocationIdentifierIec = "+" + locationIdentifier;

        // The label goes through the service's Sanitize, while unit, location and sub-label use
        // the local character filter.
        label = equipmentIdentifierService.Sanitize(label);

        moduleItem.ProductDesignationIec = "-" + label;

        if (!string.IsNullOrEmpty(subLabel))
        {
            subLabel = RemoveRestrictedEquipmentIdentifierCharacters(subLabel);

            moduleItem.ProductDesignationIec += "-" + subLabel;
        }
    }

    public static void SetTypeIdentifier(IDeviceItem moduleItem, Cyravex.Business.SelectionTool.Model.Article article, IProductService productService)
    {
        var typeIdentifierValue = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderedTypeIdentifier = string.IsNullOrEmpty(typeIdentifierValue)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : typeIdentifierValue;

        moduleItem.TypeIdentifier = $"OrderNumber:{orderedTypeIdentifier}";
    }

    private static int TryParseSlotNameAsPosition(Slot slot)
    {
        // Uses int.TryParse with the current culture. For example, a slot named "4" gives 4, while
        // "X1" falls back to SlotPositionInRack.
        return !int.TryParse(slot.Name, out var parsedName) ? slot.SlotPositionInRack : parsedName;
    }
}
