/*
 * Fills the attribute set of AutomationML device, device-item, communication-interface and subnet
 * objects from selection-tool articles, racks and slots before export. Display names come from
 * GetEncodingModuleName, which looks up the article's id text in English and filters it. Type
 * identifiers are prefixed "OrderNumber:", "System:Device." or "System:Rack.". Equipment
 * identifiers are resolved from unit and location tags and written as '=', '+' and '-'
 * designations. The rack overloads chain into each other, so the shortest overload sets the fields
 * common to all racks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

internal static class AutomationMlAttributesHelper
{
    private const string DefaultLanguage = "en";
    private const string HeadModuleTypeNamePattern = @"\[(.*)\]";
    /// <summary>
    /// Removes '=', '+' and '-', the same characters used below as designation prefixes, so a tag
    /// value cannot inject an extra prefix.
    /// </summary>
    private static readonly Regex RestrictedEquipmentIdentifiersRegex = new("[=+-]");

    public static void AddAccessoryPropertyValues(IProductService productService, IDeviceItem accessoryItem, Article article, int? position = null)
    {
        accessoryItem.Name = GetEncodingModuleName(productService, article.Mlfb);
        // If the article has a non-empty AML type identifier, that value is used; otherwise the
        // order number derived from the Mlfb is used.
        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);

        var orderNumber = !string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? amlArticleTypeIdentifier
            : AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);

        accessoryItem.TypeIdentifier = $"OrderNumber:{orderNumber}";
        if (position != null)
        {
            accessoryItem.PositionNumber = position.Value;
        }

        accessoryItem.DeviceItemType = "Accessory";
    }

    public static void AddBusAdapterPropertyValues(IProductService productService, IDeviceItem moduleItem, Article article, IEquipmentIdentifierService equipmentIdentifierService, int busAdapterPositionNumber)
    {
        moduleItem.PositionNumber = busAdapterPositionNumber;
        // Only Name carries the "_position" suffix; TypeName stays the plain encoded name.
        moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb!) + $"_{busAdapterPositionNumber}";
        moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb!);
        moduleItem.BuiltIn = false;
        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderNumber = !string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? amlArticleTypeIdentifier
            : AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);

        moduleItem.TypeIdentifier = $"OrderNumber:{orderNumber}";

        // Unlike modules, bus adapters get equipment designations only when unit, location, label
        // and sub-label are all present.
        if (HasValidEquipmentIdentifiers(article))
        {
            SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
        }
    }

    private static bool HasValidEquipmentIdentifiers(Article busAdapter)
    {
        var unit = busAdapter.GetProperty("EquipmentUnit") as string;
        var location = busAdapter.GetProperty("EquipmentLocation") as string;
        var equipmentLabel = busAdapter.GetProperty("EquipmentLabel") as string;
        var equipmentSubLabel = busAdapter.GetProperty("EquipmentSubLabel") as string;

        return !string.IsNullOrEmpty(unit) &&
               !string.IsNullOrEmpty(location) &&
               !unit.Equals("EquipmentUnit.None") &&
               !location.Equals("EquipmentUnit.None") &&
               !string.IsNullOrEmpty(equipmentLabel) &&
               !string.IsNullOrEmpty(equipmentSubLabel);
    }

    public static void AddCommunicationPropertyValues(this ICommunicationInterface communicationInterface, NetworkInterface networkInterface, Article module)
    {
        communicationInterface.BuiltIn = true;
        communicationInterface.Label = networkInterface.Name ?? "";
    }

    public static void AddDevicePropertyValues(this IDevice device, string deviceType)
    {
        // Membership is tested against the import mapping keys, but the value is then read from
        // the export mapping.
        var isIpcType = AutomationMlMappings.IpcImportTypes.Select(p => p.Key).Any(p => p.Equals(deviceType));

        var deviceTypeAmlValue = GetDeviceTypeIdentifierValue(deviceType, isIpcType);
        // No mapped value for this device type leaves TypeIdentifier unchanged.
        if (string.IsNullOrEmpty(deviceTypeAmlValue))
        {
            return;
        }

        device.TypeIdentifier = isIpcType ? deviceTypeAmlValue : $"System:Device.{deviceTypeAmlValue}";
    }

    public static void AddHeadModulePropertyValues(IProductService productService, Device device, IDeviceItem deviceItem, Article article)
    {
        if (AutomationMlStructureHelper.IsImModule(productService, article))
        {
            deviceItem.DeviceItemType = "HeadModule";
        }

        // Checked after the IM test, so an article matching both ends up as "CPU".
        if (AutomationMlStructureHelper.IsCpuModule(productService, article))
        {
            deviceItem.DeviceItemType = "CPU";
        }

        // Split keeps the captured group, so "Station1[IM 155]" gives ["Station1", "IM 155", ""],
        // which become the name and the type name. The greedy group spans from the first '[' to
        // the last ']'.
        if (Regex.IsMatch(device.Name, HeadModuleTypeNamePattern))
        {
            var splitted = Regex.Split(device.Name, HeadModuleTypeNamePattern).ToList();
            if (splitted.Any())
            {
                deviceItem.Name = splitted[0];
            }

            if (splitted.Count >= 2)
            {
                deviceItem.TypeName = splitted[1];
            }
        }
        else
        {
            // A name without brackets is used whole, and the type name comes from the article's
            // encoded id text.
            deviceItem.Name = device.Name;
            deviceItem.TypeName = GetEncodingModuleName(productService, article.Mlfb!);
        }
    }

    public static void AddModulePropertyValues(ISolutionGraph solutionGraph, IProductService productService, IDeviceItem moduleItem, IEquipmentIdentifierService equipmentIdentifierService, Article article)
    {
        var slot = solutionGraph.GetSlot(article);
        if (null != slot)
        {
            // A slot named "4" gives position 4; a non-numeric name falls back to
            // SlotPositionInRack. Position 100 is then turned into 300.
            var position = TransformForTiaPortal(TryParseSlotNameAsPosition(slot));
            moduleItem.PositionNumber = position;
            moduleItem.Name = $"{GetEncodingModuleName(productService, article.Mlfb!)}_{position}";
            moduleItem.TypeName = $"{GetEncodingModuleName(productService, article.Mlfb!)}_{position}";
        }
        else
        {
            // An article without a slot gets position 0 and no "_position" suffix, and a null
            // encoded name becomes "".
            moduleItem.PositionNumber = 0;
            moduleItem.Name = GetEncodingModuleName(productService, article.Mlfb!) ?? "";
            moduleItem.TypeName = GetEncodingModuleName(productService, article.Mlfb!) ?? "";
        }

        moduleItem.BuiltIn = false;

        SetTypeIdentifier(moduleItem, article, productService);
        SetEquipmentIdentifierAttributes(moduleItem, equipmentIdentifierService, article);
    }

    private static int TransformForTiaPortal(int slotPosition) => slotPosition == 100 ? 300 : slotPosition;

    public static void AddNetworkTransitionPropertyValues(IProductService productService, ISolutionGraph solutionGraph,
        IDevice device, Device tstDevice)
    {
        var amlString = GetAmlNetworkTransitionIdentifier(solutionGraph, tstDevice);

        var deviceTypeAmlValue = $"System:Device.{amlString}";
        device.TypeIdentifier = string.IsNullOrEmpty(deviceTypeAmlValue) ? null : deviceTypeAmlValue;
    }

    private static string GetAmlNetworkTransitionIdentifier(ISolutionGraph solutionGraph, Device tstDevice)
    {
        // Only the first module of the device is inspected; without one, the identifier is empty.
        var head = tstDevice.GetArticlesAllWithOrderOnly<Module>(solutionGraph).FirstOrDefault();
        if (null == head)
        {
            return string.Empty;
        }

        var networkInterfaces = head.GetNetworkInterfaces(solutionGraph).ToList();
        var hasAsInterface = networkInterfaces.Any(x => x.NetworkType == "AsInterface");
        var hasProfibus = networkInterfaces.Any(x => x.NetworkType == "Profibus");
        var hasProfinet = networkInterfaces.Any(x => x.NetworkType == "Profinet");
        var hasEthernet = networkInterfaces.Any(x => x.NetworkType == "Ethernet");

        // The order of these checks decides ties: a head with Ethernet, Profibus and AS-Interface
        // returns "LINKS/IEASi" because that pair is tested first.
        if (hasEthernet && hasAsInterface)
        {
            return "LINKS/IEASi";
        }

        if (hasProfibus && hasAsInterface)
        {
            return "LINKS/DPASi";
        }

        if (hasProfibus && hasEthernet)
        {
            return "LINKS/IePb";
        }

        if (hasProfinet)
        {
            return "LINKS/PnPnCoupler";
        }

        // Returned both for Profibus plus Ethernet and for every combination not matched above.
        return "LINKS/IePb";
    }

    public static void AddNetworkTransitionRackPropertyValues(IProductService productService, ISolutionGraph solutionGraph, Device device, Rack rack, int rackNumber, IDeviceItem rackItem)
    {
        rackItem.Name = $"{GetEncodingModuleName(productService, rack.Mlfb!)}_{rackNumber}";
        // The rack identifier is derived from the same network-transition lookup as the device.
        rackItem.TypeIdentifier = $"System:Rack.{GetAmlNetworkTransitionIdentifier(solutionGraph, device)}";
        AddRackPropertyValues(rackNumber, rackItem);
    }

    /// <summary>
    /// Sets name, order-number identifier, rail type name and position through the chained
    /// overloads, then adds the rack's equipment designations.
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
        // Signal boards always get the fixed position 3.
        deviceItem.PositionNumber = 3;
    }

    public static void AddSubnetPropertyValues(IProductService productService, ISubnet subnet)
    {
        // Replaces the subnet name with the encoded id text looked up from the current name; an
        // empty name becomes "".
        subnet.Name = GetEncodingModuleName(productService, subnet.Name) ?? "";
    }

    public static void CopyTypeIdentifier(this IDeviceItem targetItem, IDeviceItem sourceItem, bool builtIn)
    {
        var typeIdentifier = sourceItem.TypeIdentifier;
        // Built-in items get the source identifier plus a marker suffix.
        if (builtIn)
        {
            typeIdentifier += "#BULTIN";
        }

        targetItem.TypeIdentifier = typeIdentifier;
    }

    private static string GetDeviceTypeIdentifierValue(string deviceType, bool isIpc)
    {
        return isIpc ?
            AutomationMlMappings.IpcExportTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType).Value :
            AutomationMlMappings.DeviceTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == deviceType).Value;
    }

    /// <summary>
    /// Returns null for null or empty input. A failed id-text lookup is passed on as "" before
    /// filtering.
    /// </summary>
    public static string? GetEncodingModuleName(IProductService productService, string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return null;
        }

        return AutomationMlEncoding.FilterModuleName(productService.GetIdText(input, new CultureInfo(DefaultLanguage), false) ?? "");
    }

    private static string RemoveRestrictedEquipmentIdentifierCharacters(string input)
    {
        return RestrictedEquipmentIdentifiersRegex.Replace(input, "");
    }

    public static void SetEquipmentIdentifierAttributes(this IDeviceItem moduleItem, IEquipmentIdentifierService equipmentIdentifierService, Identifiable article)
    {
        var location = article.GetProperty("EquipmentLocation") as string;
        var unit = article.GetProperty("EquipmentUnit") as string;
        var equipmentLabel = article.GetProperty("EquipmentLabel") as string;
        var equipmentSubLabel = article.GetProperty("EquipmentSubLabel") as string;

        // PlantDesignationIec is set only when a unit tag matches; otherwise it keeps its previous
        // value.
        var plantDesignationIecPrefix = equipmentIdentifierService.UnitTags()?.FirstOrDefault(x => x.Guid.Equals(unit))?.Identifier;

        // A unit tag "A=1" is written as "=A1".
        if (!string.IsNullOrEmpty(plantDesignationIecPrefix))
        {
            plantDesignationIecPrefix = RemoveRestrictedEquipmentIdentifierCharacters(plantDesignationIecPrefix);
            moduleItem.PlantDesignationIec = $"={plantDesignationIecPrefix}";
        }

        var locationIdentifierIecPrefix = equipmentIdentifierService.LocationTags()?.FirstOrDefault(x => x.Guid.Equals(location))?.Identifier;

        // LocationIdentifierIec is always written, so a missing location tag yields just "+".
        if (string.IsNullOrEmpty(locationIdentifierIecPrefix))
        {
            locationIdentifierIecPrefix = string.Empty;
        }

        if (string.IsNullOrEmpty(equipmentLabel))
        {
            equipmentLabel = string.Empty;
        }

        locationIdentifierIecPrefix = RemoveRestrictedEquipmentIdentifierCharacters(locationIdentifierIecPrefix);
        moduleItem.LocationIdentifierIec = $"+{locationIdentifierIecPrefix}";

        // The label goes through the service's Sanitize rather than the local character filter.
        // The sub-label is appended as a second '-' segment, for example "-K1-2".
        equipmentLabel = equipmentIdentifierService.Sanitize(equipmentLabel);
        moduleItem.ProductDesignationIec = $"-{equipmentLabel}";
        if (!string.IsNullOrEmpty(equipmentSubLabel))
        {
            equipmentSubLabel = RemoveRestrictedEquipmentIdentifierCharacters(equipmentSubLabel);
            moduleItem.ProductDesignationIec += $"-{equipmentSubLabel}";
        }
    }

    public static void SetTypeIdentifier(this IDeviceItem moduleItem, Article article, IProductService productService)
    {
        var amlArticleTypeIdentifier = AutomationMlStructureHelper.GetAmlArticleTypeIdentifier(article, productService);
        var orderNumber = !string.IsNullOrEmpty(amlArticleTypeIdentifier)
            ? amlArticleTypeIdentifier
            : AutomationMlStructureHelper.GetOrderNumber(article.Mlfb);

        moduleItem.TypeIdentifier = $"OrderNumber:{orderNumber}";
    }

    private static int TryParseSlotNameAsPosition(Slot slot)
    {
        return int.TryParse(slot.Name, out var position) ? position : slot.SlotPositionInRack;
    }
}
