/*
 * Fills AutomationML device, device item, communication interface and subnet objects with names,
 * type identifiers, position numbers and IEC designations taken from selection-tool articles,
 * racks, slots and devices. Display names come from GetEncodingModuleName, which looks up the
 * English id text for an order code through the product service and filters it. Most type
 * identifiers are "OrderNumber:" plus either the AML article type identifier or, when that is
 * empty, the order number derived from the code. Equipment designations read four article
 * properties and resolve unit and location GUIDs through the equipment identifier service. The
 * Add, Set and Copy methods write into objects the caller has already created.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using ISubnet = Cyravex.Aml.Apc.Common.Interface.ISubnet;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

internal static class AutomationMlAttributesHelper
{
    /// <summary>
    /// Language passed to GetIdText whenever a display name is resolved.
    /// </summary>
    private const string DefaultLanguage = "en";
    /// <summary>
    /// Greedy group from the first '[' to the last ']'; since the group is captured, Regex.Split
    /// keeps it, so "Station[Type]" splits into "Station", "Type" and "".
    /// </summary>
    private const string HeadModuleTypeNamePattern = @"\[(.*)\]";
    /// <summary>
    /// Removes '=', '+' and '-', the same characters this class puts in front of the unit, location
    /// and product designations.
    /// </summary>
    private static readonly Regex RestrictedEquipmentIdentifiersRegex = new("[=+-]");

    /// <summary>
    /// Gives an accessory its display name, order-number type identifier and item type "Accessory".
    /// </summary>
    public static void AddAccessoryPropertyValues(IProductService? productService, IDeviceItem? accessoryItem,
        Article? article, int? position = null)
    {
        accessoryItem.Name = GetEncodingModuleName(productService, article.Mlfb);

        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        // An empty AML article type identifier falls back to the order number derived from the
        // Mlfb; the same choice is made for bus adapters and in SetTypeIdentifier.
        var orderNumber = string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : amlArticleTypeIdentifier;
        accessoryItem.TypeIdentifier = "OrderNumber:" + orderNumber;

        // With no position given, whatever PositionNumber the item already has is kept.
        if (position.HasValue)
        {
            accessoryItem.PositionNumber = position.Value;
        }

        accessoryItem.DeviceItemType = "Accessory";
    }

    /// <summary>
    /// The name gets the position as suffix while TypeName does not: display name "X" at position 3
    /// gives Name "X_3" and TypeName "X".
    /// </summary>
    public static void AddBusAdapterPropertyValues(IProductService? productService, IDeviceItem? moduleItem,
        Article? article, IEquipmentIdentifierService? equipmentIdentifierService, int busAdapterPositionNumber)
    {
        moduleItem.PositionNumber = busAdapterPositionNumber;
        moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb) +
                          $"_{busAdapterPositionNumber}";
        moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        moduleItem.BuiltIn = false;

        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderNumber = string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : amlArticleTypeIdentifier;
        moduleItem.TypeIdentifier = "OrderNumber:" + orderNumber;

        // Bus adapters get equipment designations only when all four properties pass the check;
        // AddModulePropertyValues sets them unconditionally.
        if (HasValidEquipmentIdentifiers(article))
        {
            SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
        }
    }

    /// <summary>
    /// All four properties must be non-empty strings, and unit and location must not equal the
    /// literal "EquipmentUnit.None"; a property that is not a string counts as missing because of
    /// the "as" cast.
    /// </summary>
    private static bool HasValidEquipmentIdentifiers(Article busAdapter)
    {
        var equipmentUnit = busAdapter.GetProperty("EquipmentUnit") as string;
        var equipmentLocation = busAdapter.GetProperty("EquipmentLocation") as string;
        var equipmentLabel = busAdapter.GetProperty("EquipmentLabel") as string;
        var equipmentSubLabel = busAdapter.GetProperty("EquipmentSubLabel") as string;

        return !string.IsNullOrEmpty(equipmentUnit) &&
               !string.IsNullOrEmpty(equipmentLocation) &&
               !equipmentUnit.Equals("EquipmentUnit.None") &&
               !equipmentLocation.Equals("EquipmentUnit.None") &&
               !string.IsNullOrEmpty(equipmentLabel) &&
               !string.IsNullOrEmpty(equipmentSubLabel);
    }

    public static void AddCommunicationPropertyValues(this ICommunicationInterface communicationInterface,
        NetworkInterface? networkInterface, Article module)
    {
        communicationInterface.BuiltIn = true;
        // A null interface name becomes an empty label.
        communicationInterface.Label = networkInterface.Name ?? "";
    }

    public static void AddDevicePropertyValues(this IDevice? device, string? deviceType)
    {
        // IPC device types are recognised by their key in IpcImportTypes.
        var isIpc = AutomationMlMappings.IpcImportTypes.Select(p => p.Key).Any(p => p.Equals(deviceType));
        var deviceTypeIdentifierValue = GetDeviceTypeIdentifierValue(deviceType, isIpc);

        // Device types with no mapping in any table leave TypeIdentifier unchanged.
        if (string.IsNullOrEmpty(deviceTypeIdentifierValue))
        {
            return;
        }

        // Non-IPC values get the "System:Device." prefix; IPC values are written as they come from
        // the mapping.
        device.TypeIdentifier = !isIpc
            ? "System:Device." + deviceTypeIdentifierValue
            : deviceTypeIdentifierValue;
    }

    public static void AddHeadModulePropertyValues(IProductService? productService, Device? device,
        IDeviceItem? deviceItem, Article? article)
    {
        // If an article passes both the IM and the CPU check, the item ends up as "CPU" because
        // that assignment runs second.
        if (AutomationMlStructureHelper.IsImModule(productService, article))
        {
            deviceItem.DeviceItemType = "HeadModule";
        }

        if (AutomationMlStructureHelper.IsCpuModule(productService, article))
        {
            deviceItem.DeviceItemType = "CPU";
        }

        // A bracketed device name supplies both parts: "Press[Type]" gives Name "Press" and
        // TypeName "Type".
        if (Regex.IsMatch(device.Name, HeadModuleTypeNamePattern))
        {
            var names = Regex.Split(device.Name, HeadModuleTypeNamePattern).ToList();

            // Regex.Split returns at least one element, so the first part is always present once
            // the pattern matched.
            if (names.Any())
            {
                deviceItem.Name = names[0];
            }

            if (names.Count >= 2)
            {
                deviceItem.TypeName = names[1];
            }
        }
        else
        {
            // Without brackets the device name is used directly and TypeName comes from the
            // article's display text.
            deviceItem.Name = device.Name;
            deviceItem.TypeName = GetEncodingModuleName(productService, article.Mlfb);
        }
    }

    public static void AddModulePropertyValues(ISolutionGraph solutionGraph, IProductService? productService,
        IDeviceItem? moduleItem, IEquipmentIdentifierService? equipmentIdentifierService, Article? article)
    {
        // Articles placed in a slot get the slot position as number and name suffix; articles
        // without a slot get position 0 and the plain name.
        var slot = solutionGraph.GetSlot(article);
        if (null != slot)
        {

            // Slot "4" gives position 4 and name "X_4"; a slot resolving to 100 becomes 300.
            var slotPosition = TransformForTiaPortal(TryParseSlotNameAsPosition(slot));

            moduleItem.PositionNumber = slotPosition;
            moduleItem.Name =
                $"{GetEncodingModuleName(productService, article.Mlfb)}_{slotPosition}";
            moduleItem.TypeName =
                $"{GetEncodingModuleName(productService, article.Mlfb)}_{slotPosition}";
        }
        else
        {
            moduleItem.PositionNumber = 0;
            moduleItem.Name =
                GetEncodingModuleName(productService, article.Mlfb) ?? "";
            moduleItem.TypeName =
                GetEncodingModuleName(productService, article.Mlfb) ?? "";
        }

        moduleItem.BuiltIn = false;

        // Type identifier and equipment designations are set in both slot and no-slot cases.
        SetTypeIdentifier(moduleItem, article, productService);
        SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
    }

    private static int TransformForTiaPortal(int slotPosition)
    {
        // Only position 100 is remapped; every other value passes through unchanged.
        if (slotPosition == 100)
        {
            return 300;
        }

        return slotPosition;
    }

    public static void AddNetworkTransitionPropertyValues(IProductService? productService,
        ISolutionGraph solutionGraph,
        IDevice? device, Device? tstDevice)
    {
        // The identifier depends on the network types of the device's first module; with no module
        // found it is empty and the type identifier is just the prefix.
        var amlNetworkTransitionIdentifier = GetAmlNetworkTransitionIdentifier(solutionGraph, tstDevice);

        var typeIdentifier =
            "System:Device." + amlNetworkTransitionIdentifier;

        device.TypeIdentifier = string.IsNullOrEmpty(typeIdentifier) ? null : typeIdentifier;
    }

    public static void AddNetworkTransitionRackPropertyValues(IProductService? productService,
        ISolutionGraph solutionGraph, Device? device, Rack? rack, int rackNumber, IDeviceItem? rackItem)
    {
        // Rack name and identifier follow the same pattern as the device: display name plus rack
        // number, and "System:Rack." plus the network transition identifier.
        rackItem.Name =
            $"{GetEncodingModuleName(productService, rack.Mlfb)}_{rackNumber}";
        rackItem.TypeIdentifier =
            "System:Rack." + GetAmlNetworkTransitionIdentifier(solutionGraph, device);

        AddRackPropertyValues(rackNumber, rackItem);
    }

    /// <summary>
    /// Chains to the order-number overload, which chains to the defaults overload, then adds
    /// equipment designations from the rack.
    /// </summary>
    public static void AddRackPropertyValues(IProductService? productService,
        IEquipmentIdentifierService? equipmentIdentifierService, string mlfb, int rackNumber,
        IDeviceItem? rackItem, Rack? rack)
    {
        AddRackPropertyValues(productService, mlfb, rackNumber, rackItem);
        SetEquipmentIdentifierAttributes(rackItem, equipmentIdentifierService, rack);
    }

    public static void AddRackPropertyValues(IProductService? productService, string mlfb, int rackNumber,
        IDeviceItem? rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, mlfb)}_{rackNumber}";
        // Unlike modules, racks always use the order number derived from the Mlfb, never the AML
        // article type identifier.
        rackItem.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(mlfb);

        AddRackPropertyValues(rackNumber, rackItem);
    }

    public static void AddRackPropertyValues(int rackNumber, IDeviceItem? rackItem)
    {
        // Set up defaults
        rackItem.TypeName = "Rail";
        rackItem.BuiltIn = false;
        rackItem.PositionNumber = rackNumber;
    }

    public static void AddSubnetPropertyValues(IProductService? productService, ISubnet? subnet)
    {
        // The subnet's current name is treated as a lookup key and replaced by its filtered
        // display text; an empty name becomes "".
        subnet.Name = GetEncodingModuleName(productService, subnet.Name) ?? "";
    }

    public static void CopyTypeIdentifier(this IDeviceItem? targetItem, IDeviceItem? sourceItem, bool builtIn)
    {
        var typeIdentifier = sourceItem.TypeIdentifier;

        if (builtIn)
        {
            // The suffix is appended to whatever the source holds, so a built-in copy of
            // "OrderNumber:A" becomes "OrderNumber:A#BULTIN".
            typeIdentifier += "#BULTIN";
        }

        targetItem.TypeIdentifier = typeIdentifier;
    }

    private static string GetAmlNetworkTransitionIdentifier(ISolutionGraph solutionGraph, Device tstDevice)
    {
        // Only the first module found on the device decides the identifier.
        var firstModule =
            tstDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false)
                .FirstOrDefault();
        if (null == firstModule)
        {
            return string.Empty;
        }

        var financialAndTechnicalConnections = firstModule.GetNetworkInterfaces(solutionGraph).ToList();
        var isNetworkInterfaceEt = financialAndTechnicalConnections.Any(x =>
            x.NetworkType ==
            "AsInterface");
        var isNetworkInterfaceDp = financialAndTechnicalConnections.Any(x => x.NetworkType == "Profibus");
        var isNetworkInterfaceEth = financialAndTechnicalConnections.Any(x => x.NetworkType == "Ethernet");
        var isNetworkInterfacePn = financialAndTechnicalConnections.Any(x => x.NetworkType == "Profinet");

        // Checked in priority order: a module with Profibus, Ethernet and AsInterface matches the
        // first rule and gets "LINKS/IEASi"; Profinet only counts when no pair above matched, and
        // any other mix ends at the final return.
        if (isNetworkInterfaceEth && isNetworkInterfaceEt)
        {
            return "LINKS/IEASi";
        }

        if (isNetworkInterfaceDp && isNetworkInterfaceEt)
        {
            return "LINKS/DPASi";
        }

        if (isNetworkInterfaceDp && isNetworkInterfaceEth)
        {
            return "LINKS/IePb";
        }

        if (isNetworkInterfacePn)
        {
            return "LINKS/PnPnCoupler";
        }

        // Default array back plane assumption
        return "LINKS/IePb";
    }

    private static string? GetDeviceTypeIdentifierValue(string? deviceType, bool isIpc)
    {
        // Non-IPC types look in DeviceTypes, IPC types in IpcExportTypes; FirstOrDefault on a
        // missing key yields a default pair whose Value is null.
        var typeIdentifierValue = (!isIpc
            ? AutomationMlMappings.DeviceTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType)
            : AutomationMlMappings.IpcExportTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType)).Value;

        if (string.IsNullOrEmpty(typeIdentifierValue))
        {
            // Either lookup missing or yielding an empty value falls back to DeviceTypesV20Only.
            typeIdentifierValue = AutomationMlMappings.DeviceTypesV20Only
                .FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType).Value;
        }

        return typeIdentifierValue;
    }

    public static string? GetEncodingModuleName(IProductService? productService, string? input)
    {
        // Null or empty input returns null; otherwise the English id text is fetched, a null text
        // becomes "", and the result is filtered.
        return String.IsNullOrEmpty(input) ? null : AutomationMlEncoding.FilterModuleName(productService.GetIdText(input, new (DefaultLanguage)) ?? "");
    }

    private static string RemoveRestrictedEquipmentIdentifierCharacters(string input)
    {
        return RestrictedEquipmentIdentifiersRegex.Replace(input, "");
    }

    public static void SetEquipmentIdentifierAttributes(this IDeviceItem? moduleItem,
        IEquipmentIdentifierService? equipmentIdentifierService, Identifiable? article)
    {
        // Property values are GUID strings for unit and location and plain text for label and
        // sub-label.
        var location = article.GetProperty("EquipmentLocation") as string;
        var unit = article.GetProperty("EquipmentUnit") as string;
        var label = article.GetProperty("EquipmentLabel") as string;
        var subLabel = article.GetProperty("EquipmentSubLabel") as string;

        var unitIdentifier =
            equipmentIdentifierService.UnitTags()?.FirstOrDefault(x => x.Guid.Equals(unit))?.Identifier;

        // PlantDesignationIec is only written when a unit resolves; location and product
        // designation below are always written.
        if (!string.IsNullOrEmpty(unitIdentifier))
        {
            unitIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(unitIdentifier);
            moduleItem.PlantDesignationIec = "=" + unitIdentifier;
        }

        var locationIdentifier =
            equipmentIdentifierService.LocationTags()?.FirstOrDefault(x => x.Guid.Equals(location))?.Identifier;

        if (string.IsNullOrEmpty(locationIdentifier))
            locationIdentifier = string.Empty;

        if (string.IsNullOrEmpty(label))
            label = string.Empty;

        locationIdentifier = RemoveRestrictedEquipmentIdentifierCharacters(locationIdentifier);
        // With no location the designation is just "+".
        moduleItem.LocationIdentifierIec = "+" + locationIdentifier;

        // The label goes through the service's Sanitize instead of the local regex.
        label = equipmentIdentifierService.Sanitize(label);
        moduleItem.ProductDesignationIec = "-" + label;

        if (!string.IsNullOrEmpty(subLabel))
        {
            subLabel = RemoveRestrictedEquipmentIdentifierCharacters(subLabel);
            // Label "K1" with sub-label "A" gives "-K1-A".
            moduleItem.ProductDesignationIec = moduleItem.ProductDesignationIec + "-" + subLabel;
        }
    }

    public static void SetTypeIdentifier(this IDeviceItem? moduleItem, Article? article, IProductService? productService)
    {
        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderNumber = string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? AutomationMlStructureHelper.GetOrderNumber(article.Mlfb)
            : amlArticleTypeIdentifier;
        moduleItem.TypeIdentifier = "OrderNumber:" + orderNumber;
    }

    private static int TryParseSlotNameAsPosition(Slot slot)
    {
        // A numeric slot name takes precedence over SlotPositionInRack.
        if (!int.TryParse(slot.Name, out int slotPosition))
        {
            return slot.SlotPositionInRack;
        }

        return slotPosition;
    }
}
