/*
 * Converts an AutomationML project (CAEX instance hierarchies, devices, nested device items,
 * subnets) into solution-model objects (articles, networks, a solution) and reads or writes the
 * AutomationML identifiers kept as string properties on graph nodes. Device items are walked
 * depth-first. Each item's "OrderNumber:" type identifier is normalized into an Mlfb and becomes
 * an article tagged with the item's ID and its equipment identifiers. Product-service lookups on
 * those Mlfbs then classify articles by article group, which drives device-type choices and
 * head-module checks. The class holds no state; the setters and getters share property key
 * strings, so a value written during import is found again by the matching getter.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

/// <summary>
/// Several members are extension methods, so callers may invoke them directly on IGraphElement,
/// IDevice, INode, Port, NetworkInterface, IAutomationProject or IProductService instances.
/// </summary>
internal static class AutomationMlStructureHelper
{
    #region Fields

    // Must start and end with space.
    public const string BlankString = " ";

    // Six digit Mlfb structure
    // 0123456789AB
    // 6ES7XXX-XXXX
    private const int MlfbBlankInsertPosition = 4;
    private const string GsdDeviceTypeIdentifier = "GSD:";
    /// <summary>
    /// GetAsiSlaveNetworkAddress keeps the full address only for slave Mlfbs that begin with this
    /// prefix.
    /// </summary>
    private const string StartMlfbForExtendedAsiAddressRange = "3RK2";

    #endregion

    #region Methods

    /// <summary>
    /// Pre-order recursion over nested items. Unlike the top level in GetDeviceItemArticles, a
    /// nested article is kept only if the product service knows its Mlfb. Children are still
    /// visited when their parent yields no article or is rejected.
    /// </summary>
    private static void AddDeviceItemArticlesRecursive(
        ICollection<Article> articles,
        IEnumerable<IDeviceItem> deviceItems,
        IProductService productService)
    {
        foreach (var deviceItem in deviceItems)
        {
            var article = CreateArticleFromDeviceItem(deviceItem);
            if (article is not null && productService.CheckMlfbExists(article.Mlfb))
            {
                articles.Add(article);
            }

            var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
            AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
        }
    }

    /// <summary>
    /// Returns null when the item has no type identifier or the identifier lacks the "OrderNumber:"
    /// prefix. Otherwise it returns a new article tagged with the item's ID and any location or
    /// unit designation.
    /// </summary>
    private static Article? CreateArticleFromDeviceItem(IDeviceItem deviceItem)
    {
        var mlfb = deviceItem.TypeIdentifier;
        // The emptiness check must come first, because GetTstFormattedMlfb throws on empty input
        // instead of returning null.
        if (string.IsNullOrEmpty(mlfb))
        {
            return null;
        }

        var mlfbFormatted = GetTstFormattedMlfb(mlfb);
        // Catches both a missing prefix (null) and an identifier that is exactly "OrderNumber:"
        // (empty after stripping).
        if (string.IsNullOrEmpty(mlfbFormatted))
        {
            return null;
        }

        var article = SolutionFactory.CreateArticle(mlfbFormatted);

        // Throws ArgumentNullException when the device item's ID is null or empty, so such an item
        // aborts the whole article collection.
        SetAutomationMlIdProperty(article, deviceItem.ID);

        // Blank location or plant designations are skipped by the setter, so these keys only
        // appear on the article when the item carries a value.
        SetEquipmentIdentifierProperty(article, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
        SetEquipmentIdentifierProperty(article, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);

        return article;
    }

    /// <summary>
    /// Looks up the AML type identifier in the product catalog by the article's Mlfb; a null
    /// article raises ArgumentException.
    /// </summary>
    public static string? GetAmlArticleTypeIdentifier(Article article, IProductService productService)
    {
        if(article is null)
        {
            throw new ArgumentException(nameof(article));
        }

        return productService.GetArticlePropertyValue(article.Mlfb, ProductPropertyIds.AmlTypeIdentifier)
            .AsString(null, false);
    }

    /// <summary>
    /// The id is used as the catalog lookup key; an empty or null id raises ArgumentException
    /// before any lookup.
    /// </summary>
    public static string? GetAmlDeviceTypeIdentifier(string id, IProductService productService)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentException(nameof(id));
        }

        return productService.GetArticlePropertyValue(id, ProductPropertyIds.AmlDeviceTypeIdentifier)
            .AsString(null, false);
    }

    public static string? GetAmlRackTypeIdentifier(string id, IProductService productService)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentException(nameof(id));
        }

        return productService.GetArticlePropertyValue(id, ProductPropertyIds.AmlRackTypeIdentifier)
            .AsString(null, false);
    }

    /// <summary>
    /// Channel counts come from catalog properties via GetPropertyValueInt, which yields 0 when the
    /// property is absent.
    /// </summary>
    public static int GetAnalogInputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, ProductPropertyIds.AnalogInputCount);
    }

    public static int GetAnalogOutputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, ProductPropertyIds.AnalogOutputCount);
    }

    /// <summary>
    /// Returns null despite the non-nullable signature when either argument is empty. For Mlfbs not
    /// starting with the extended-range prefix, the last character is dropped, e.g. "5A" becomes
    /// "5" and a one-character address becomes "".
    /// </summary>
    public static string GetAsiSlaveNetworkAddress(string slaveMlfb, string networkAddress)
    {
        if (string.IsNullOrEmpty(networkAddress))
        {
            return null!;
        }

        if (string.IsNullOrEmpty(slaveMlfb))
        {
            return null!;
        }

        if (slaveMlfb.StartsWith(StartMlfbForExtendedAsiAddressRange))
        {
            return networkAddress;
        }

        return networkAddress.Remove(networkAddress.Length - 1);
    }

    /// <summary>
    /// Throws for a null device and returns null for an empty type identifier. The starter type
    /// gets special handling; every other identifier goes straight through the general type
    /// mapping.
    /// </summary>
    public static string? GetAutomationDeviceType(IDevice automationDevice, IProductService productService)
    {
        if (automationDevice == null)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier;
        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return null;
        }

        if (typeIdentifier == "System:Device.DSStarter3RW5")
        {
            // The first article is the top-level device item's article when that item has one, as
            // collected by GetDeviceItemArticles.
            var firstArticle = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();

            if (firstArticle is not null)
            {
                // Slicing requires an Mlfb of at least five characters; a shorter one throws
                // ArgumentOutOfRangeException.
                return firstArticle.Mlfb[..5];
            }

            // Without an article, the device name itself is used when it appears in the known
            // soft-starter list. Otherwise control falls through to the general mapping below.
            if (DeviceTypes.Dalrilin.SoftStarters3RW5.Contains(automationDevice.Name))
            {
                return automationDevice.Name;
            }
        }

        return GetTstFormattedDeviceType(typeIdentifier);
    }

    public static string? GetAutomationMlCommunicationInterfaceProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        // Reads the value stored by SetAutomationMlCommunicationInterfaceIdProperty; a missing or
        // non-string value gives null.
        return element["AutomationMlCommunicationInterfaceId"] as string;
    }

    public static string? GetAutomationMlGsdDeviceTypeIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        // Falls back to the element's AutomationMlId when no GSD device type identifier string is
        // stored.
        return (element.GetProperty("AutomationMlGsdDeviceTypeIdentifier") as string)
               ?? (element.GetProperty("AutomationMlId") as string);
    }

    public static string? GetAutomationMlGsdHeadModuleIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlGsdHeadModuleIdentifier") as string;
    }

    public static string? GetAutomationMlGsdRackTypeIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlGsdRackTypeIdentifier") as string;
    }

    public static string? GetAutomationMlIdProperty(this IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlId") as string;
    }

    public static string? GetAutomationMlIoSystemIdProperty(this IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlIoSystemId") as string;
    }

    public static string? GetAutomationMlNodeIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlNodeId") as string;
    }

    public static string? GetAutomationMlPortIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return element.GetProperty("AutomationMlPortId") as string;
    }

    /// <summary>
    /// Strips every "/HR" from the type identifier and maps the rest. For example,
    /// "System:Device.X/HR" is mapped as "System:Device.X". The result is null when no mapping
    /// matches.
    /// </summary>
    public static string? GetBaseDeviceTypeOfHrDevice(IDevice automationDevice)
    {
        if (automationDevice == null)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier.Replace("/HR", String.Empty);
        if (string.IsNullOrEmpty(typeIdentifier))
        {
            throw new AutomationMlException("Device has no valid identifier.");
        }

        return GetTstFormattedDeviceType(typeIdentifier);
    }

    public static string? GetCorrectS71500DeviceTypeByArticles(
        IProductService productService,
        IDevice automationDevice)
    {
        // Scans the whole device item tree; a single interface-module article anywhere switches
        // the result to the ET200 variant.
        var isIm = GetDeviceItemArticles(productService, automationDevice)
            .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, ProductArticleGroupIds.Interfacemodule));

        return isIm ? "ET200_MP" : "S7_1500";
    }

    public static string? GetCorrectS7300DeviceTypeByArticles(
        IProductService productService,
        IDevice automationDevice)
    {
        // Same rule as the S7-1500 variant: any interface-module article in the tree yields
        // "ET200_M".
        var isIm = GetDeviceItemArticles(productService, automationDevice)
            .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, ProductArticleGroupIds.Interfacemodule));

        return isIm ? "ET200_M" : "S7_300";
    }

    public static string? GetCorrectScalanceX200DeviceTypeByArticles(
        IProductService productService,
        IDevice automationDevice)
    {
        var article = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();

        // In an extreme case it can happen that no direct device item was created during auml export, due to an old TST version.
        // In this case we do not have an article in the solution, because the article is missing. The raw article is used then. For
        // the next import newer TST version will work as expected again.
        if (article is null)
        {
            return null;
        }

        // GetFirstDeviceTypeForArticle prefers either of these IDs and otherwise takes the
        // article's first device type ID.
        string[] expectedKeywords = { "ScalanceX200", "ScalanceXF200" };
        var deviceType = GetFirstDeviceTypeForArticle(productService, article, expectedKeywords);

        return deviceType;
    }

    public static IEnumerable<Article> GetDeviceItemArticles(
        IProductService productService,
        IDevice automationDevice)
    {
        // Only direct children of the device are passed in; deeper items are reached by recursion
        // in the overload below.
        var deviceItems = automationDevice.Elements.OfType<IDeviceItem>();

        return GetDeviceItemArticles(productService, deviceItems);
    }

    public static IEnumerable<Article> GetDeviceItemArticles(
        IProductService productService,
        IEnumerable<IDeviceItem> deviceItems)
    {
        // The list is filled eagerly, so callers get a finished list rather than a lazily
        // evaluated sequence.
        var articles = new List<Article>();

        foreach (var deviceItem in deviceItems)
        {
            // The item itself is collected before its children, so FirstOrDefault on the list
            // returns the top-level article when the item has one.
            var itemArticle = CreateArticleFromDeviceItem(deviceItem);
            // Top-level articles are added without the CheckMlfbExists filter that nested items
            // pass through.
            if (itemArticle is not null)
            {
                articles.Add(itemArticle);
            }

            if (deviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
                AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
            }
        }

        return articles;
    }

    /// <summary>
    /// Flattens the whole item tree in pre-order: each item is followed by all its descendants. No
    /// article or catalog filtering is applied.
    /// </summary>
    public static IEnumerable<IDeviceItem> GetDeviceItems(this IDevice automationDevice)
    {
        var deviceItems = new List<IDeviceItem>();

        var directDeviceItems = automationDevice.Elements.OfType<IDeviceItem>().ToList();
        foreach (var deviceItem in directDeviceItems)
        {
            deviceItems.Add(deviceItem);
            if (deviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                deviceItems.AddRange(GetDeviceItemsRecursive(deviceItem));
            }
        }

        return deviceItems;
    }

    /// <summary>
    /// Same pre-order walk as GetDeviceItems, starting below the given item and excluding the item
    /// itself.
    /// </summary>
    private static IEnumerable<IDeviceItem> GetDeviceItemsRecursive(IDeviceItem deviceItem)
    {
        var deviceItems = new List<IDeviceItem>();

        var directDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
        foreach (var childDeviceItem in directDeviceItems)
        {
            deviceItems.Add(childDeviceItem);
            if (childDeviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                deviceItems.AddRange(GetDeviceItemsRecursive(childDeviceItem));
            }
        }

        return deviceItems;
    }

    /// <summary>
    /// Collects devices from every instance hierarchy. Elements that are devices are returned and
    /// not searched further, so a device nested inside another device is not found.
    /// </summary>
    public static IEnumerable<IDevice> GetDevices(
        CAEXFile caexFile)
    {
        var deviceList = new List<IDevice>();

        foreach (var instanceHierarchy in caexFile.InstanceHierarchy)
        {
            GetDevicesRecursive(instanceHierarchy.InternalElement.OfType<IModelBase>(), deviceList);
        }

        return deviceList;
    }

    public static IEnumerable<IDevice> GetDevices(IAutomationProject automationProject)
    {
        // Direct children only; devices inside user folders are reached through
        // GetDeviceUserFolders and the folder overload.
        return automationProject.Elements.OfType<IDevice>();
    }

    public static IEnumerable<IDevice> GetDevices(IDeviceUserFolder deviceUserFolder)
    {
        return deviceUserFolder.Elements.OfType<IDevice>();
    }

    private static void GetDevicesRecursive(IEnumerable<IModelBase> internalElementList, List<IDevice> deviceList)
    {
        // The input is materialized once because it is enumerated twice: for the device filter and
        // for the Except below.
        var internalElementList2 = internalElementList.ToList();
        var devices = internalElementList2.OfType<IDevice>().ToList();

        deviceList.AddRange(devices);

        // Except has set semantics, so duplicate non-device elements are descended into only once.
        foreach (var element in internalElementList2.Except(devices))
        {
            if (element.Elements.Any())
            {
                GetDevicesRecursive(element.Elements, deviceList);
            }
        }
    }

    public static string? GetDeviceTypeOfCpuOrInterfacemodule(
        IProductService productService,
        IEnumerable<Article> articles)
    {
        // Picks the first article in sequence order that belongs to the CPU or interface-module
        // group. First() below throws InvalidOperationException if the catalog lists no device
        // type for it.
        var foundArticle = articles.FirstOrDefault(
            article => productService.IsMemberOfArticleGroup(article.Mlfb, ProductArticleGroupIds.Cpu)
                       || productService.IsMemberOfArticleGroup(article.Mlfb, ProductArticleGroupIds.Interfacemodule));

        return foundArticle == null ? null : productService.GetDeviceTypeIdsForArticle(foundArticle.Mlfb).First();
    }

    public static IEnumerable<IDeviceUserFolder> GetDeviceUserFolders(IAutomationProject automationProject)
    {
        return automationProject.Elements.OfType<IDeviceUserFolder>();
    }

    public static int GetDigitalInputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, ProductPropertyIds.DigitalInputCount);
    }

    public static int GetDigitalOutputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, ProductPropertyIds.DigitalOutputCount);
    }

    private static string? GetFirstDeviceTypeForArticle(
        IProductService productService,
        Article article,
        IEnumerable<string> expectedDeviceTypes)
    {
        // Intersect keeps the order of the catalog's list. For
        // ["A","ScalanceXF200","ScalanceX200"] the result is "ScalanceXF200", and for ["A","B"]
        // the fallback gives "A".
        var deviceTypeIdsForArticle = productService.GetDeviceTypeIdsForArticle(article.Mlfb).ToList();
        var commonDeviceType = deviceTypeIdsForArticle
            .Intersect(expectedDeviceTypes)
            .FirstOrDefault();

        if (commonDeviceType is not null)
        {
            return commonDeviceType;
        }

        // Throws InvalidOperationException when the catalog returns no device type IDs for the
        // article.
        return deviceTypeIdsForArticle.First();
    }

    /// <summary>
    /// A lazy iterator: networks are created only while the result is enumerated, and each
    /// enumeration creates new Network objects. A subnet with an empty ID throws at that point.
    /// </summary>
    public static IEnumerable<Network> GetNetworks(
        IEnumerable<ISubnet> subnets)
    {
        foreach (var subnet in subnets)
        {
            // Only "Asi" and "Mpi" are renamed; any other subnet type string is passed through
            // unchanged as the network type.
            var subnetType = subnet.Type switch
            {
                "Asi" => "AsInterface",
                "Mpi" => "Profibus",
                _ => subnet.Type,
            };

            var network = SolutionFactory.CreateNetwork(subnetType);
            network.Name = subnet.Name;
            network.NetworkingVisibility = true;

            SetAutomationMlIdProperty(network, subnet.ID);

            yield return network;
        }
    }

    /// <summary>
    /// Re-inserts the blank that GetTstFormattedMlfb removed, without restoring the "OrderNumber:"
    /// prefix. An Mlfb shorter than four characters makes Insert throw ArgumentOutOfRangeException.
    /// </summary>
    public static string GetOrderNumber(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new AutomationMlException("Ordernumber is empty or is not set.");
        }

        return GetOrderNumberFormattedMlfb(mlfb);
    }

    private static string GetOrderNumberFormattedMlfb(string mlfb)
    {
        return mlfb.Insert(MlfbBlankInsertPosition, BlankString);
    }

    private static int GetPropertyValueInt(IProductService productService, Module article, string propertyKey)
    {
        // A null catalog value maps to 0, so a missing count property is indistinguishable from an
        // explicit zero.
        var value = productService.GetPropertyValueById(article.Mlfb, propertyKey);

        if (value.IsNull is false)
        {
            return value.AsInt();
        }

        return 0;
    }

    public static Solution GetSolution(IAutomationProject automationProject)
    {
        var solution = SolutionFactory.CreateSolution(automationProject.Name);
        // Throws ArgumentNullException when the project ID is empty, since the ID is required as
        // the solution's AutomationMlId.
        SetAutomationMlIdProperty(solution, automationProject.ID);

        return solution;
    }

    public static IEnumerable<IDeviceUserFolder> GetSubDeviceUserFolders(IDeviceUserFolder deviceUserFolder)
    {
        return deviceUserFolder.Elements.OfType<IDeviceUserFolder>();
    }

    public static IEnumerable<ISubnet> GetSubnets(this IAutomationProject automationProject)
    {
        return automationProject.Elements.OfType<ISubnet>();
    }

    public static string? GetSubnetTypeFromNodeAttributes(this Cyravex.Aml.Apc.Common.Interface.INode node)
    {
        // Uses the first attribute named "Type"; a missing attribute or a non-string value returns
        // null.
        return node.Attributes.FirstOrDefault(attr => attr.Name == "Type")?.Value as string;
    }

    /// <summary>
    /// Accepts "System:Device." identifiers, matched exactly after the prefix is stripped, or
    /// identifiers containing "//Device", matched by substring against IPC import types. Any other
    /// form returns null, and empty input throws.
    /// </summary>
    private static string? GetTstFormattedDeviceType(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        var isCommonType = value.StartsWith("System:Device.");
        var isGeneratedIpcType = value.Contains("//Device");

        if (!isCommonType && !isGeneratedIpcType)
        {
            return null;
        }

        // A value that has both forms is treated as a common type, because isCommonType wins here.
        var shortDeviceType = isCommonType ? value.Replace("System:Device.", string.Empty) : value;

        var mapping = isCommonType
            ? AutomationMlMappings.DeviceTypes.FirstOrDefault(dev => dev.Value == shortDeviceType)
            : AutomationMlMappings.IpcImportTypes.FirstOrDefault(ipc => shortDeviceType.Contains(ipc.Value));

        if (mapping.IsEmpty())
        {
            // The fallback compares the V20-only table exactly against shortDeviceType, which for
            // IPC-generated identifiers is the full unstripped value.
            mapping = AutomationMlMappings.DeviceTypesV20Only.FirstOrDefault(dev => dev.Value == shortDeviceType);
        }

        return mapping.Key;
    }

    /// <summary>
    /// Empty input throws and a missing "OrderNumber:" prefix returns null. Otherwise the prefix
    /// and every blank are removed, e.g. "OrderNumber:6ES7 XXX-XXXX" gives "6ES7XXX-XXXX".
    /// </summary>
    public static string? GetTstFormattedMlfb(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        if (!orderNumber.StartsWith("OrderNumber:"))
        {
            return null;
        }

        return orderNumber.Replace("OrderNumber:", "").Replace(BlankString, String.Empty);
    }

    public static bool HasModuleAnalogAddresses(IProductService productService, Article article)
    {
        return new[]
            {
                ProductArticleGroupIds.AnalogInput, ProductArticleGroupIds.AnalogOutput,
                ProductArticleGroupIds.AnalogInputOutput,
            }
            .Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
    }

    public static bool HasModuleDigitalAddresses(IProductService productService, Article article)
    {
        // Function modules are counted as having digital addresses alongside the digital input and
        // output groups.
        return new[]
            {
                ProductArticleGroupIds.DigitalInput, ProductArticleGroupIds.DigitalOutput,
                ProductArticleGroupIds.DigitalInputOutput, ProductArticleGroupIds.FunctionModule,
            }
            .Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
    }

    public static bool IsCpuModule(IProductService productService, Article article)
    {
        // Wraps the single article in a sequence so the group filter helper can be reused; any
        // surviving article means it is a CPU.
        return SolutionProductHelper.GetArticlesByArticleGroup(productService, article.Yield(), ProductArticleGroupIds.Cpu).Any();
    }

    public static bool IsGsdDevice(IDevice automationDevice)
    {
        var typeIdentifier = automationDevice.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return false;
        }

        // Only a leading "GSD:" counts; the prefix appearing elsewhere in the identifier does not.
        return typeIdentifier.StartsWith(GsdDeviceTypeIdentifier);
    }

    public static bool IsHeadModule(this IProductService productService, Article article)
    {
        return IsImModule(productService, article) || IsCpuModule(productService, article);
    }

    public static bool IsHrDevice(this IDevice automationDevice)
    {
        if (automationDevice == null)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier;
        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return false;
        }

        // Any occurrence of "/HR" in the identifier counts, matching what
        // GetBaseDeviceTypeOfHrDevice strips out.
        return typeIdentifier.Contains("/HR");
    }

    public static bool IsImModule(IProductService productService, Article article)
    {
        return SolutionProductHelper
            .GetArticlesByArticleGroup(productService, article.Yield(), ProductArticleGroupIds.Interfacemodule).Any();
    }

    public static bool IsInputModule(IProductService productService, Module article)
    {
        // Combined input/output groups count as input modules; output-only groups do not.
        var value = new[]
        {
            ProductArticleGroupIds.DigitalInput, ProductArticleGroupIds.AnalogInput,
            ProductArticleGroupIds.DigitalInputOutput,
            ProductArticleGroupIds.AnalogInputOutput,
        }.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));

        return value;
    }

    public static void SetAutomationMlCommunicationInterfaceIdProperty(this NetworkInterface networkInterface, string guid)
    {
        networkInterface.SetProperty("AutomationMlCommunicationInterfaceId", guid);
    }

    public static void SetAutomationMlGsdDeviceTypeIdentifierProperty(Device device, string guid)
    {
        device.SetProperty("AutomationMlGsdDeviceTypeIdentifier", guid);
    }

    public static void SetAutomationMlGsdHeadModuleIdentifierProperty(Identifiable identifiable, string guid)
    {
        identifiable.SetProperty("AutomationMlGsdHeadModuleIdentifier", guid);
    }

    public static void SetAutomationMlGsdRackTypeIdentifierProperty(Identifiable identifiable, string guid)
    {
        identifiable.SetProperty("AutomationMlGsdRackTypeIdentifier", guid);
    }

    /// <summary>
    /// Writes through the node indexer under the same key that GetAutomationMlIdProperty reads.
    /// Null nodes and empty IDs are rejected before anything is written.
    /// </summary>
    public static void SetAutomationMlIdProperty(this Cyravex.Graph.INode node, string guid)
    {
        ArgumentNullException.ThrowIfNull(node);

        if (string.IsNullOrEmpty(guid))
        {
            throw new ArgumentNullException(nameof(guid));
        }

        node["AutomationMlId"] = guid;
    }

    public static void SetAutomationMlPortIdProperty(this Port port, string guid)
    {
        port.SetProperty("AutomationMlPortId", guid);
    }

    /// <summary>
    /// A null node or a blank value makes this a no-op. An enum value other than the three handled
    /// cases throws ArgumentOutOfRangeException.
    /// </summary>
    public static void SetEquipmentIdentifierProperty(this Cyravex.Graph.INode? node, string? value, EquipmentTypeEnum type)
    {
        if (node == null || string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        switch (type)
        {
            case EquipmentTypeEnum.Location:
                node[IdKeys.EquipmentLocation] = value;
                break;
            case EquipmentTypeEnum.Unit:
                node[IdKeys.EquipmentUnit] = value;
                break;
            case EquipmentTypeEnum.Label:
                node[IdKeys.EquipmentLabel] = value;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    /// <summary>
    /// Returns true only for an interface module that is neither the single Profibus
    /// interface-module Mlfb nor a member of the open-controller group.
    /// </summary>
    public static bool ShouldHaveBusAdapters(IProductService productService, Module module)
    {
        if (!IsHeadModule(productService, module))
        {
            return false;
        }

        if (!IsImModule(productService, module))
        {
            return false;
        }

        if (IsProfibusInterfaceModule(module))
        {
            return false;
        }

        // The collection expression wraps the single module so the sequence-based check can be
        // reused.
        if (IsOpenController([module], productService))
        {
            return false;
        }

        return true;
    }

    public static bool IsOpenController(
        IEnumerable<Article> articles,
        IProductService productService)
    {
        return articles.Any(article =>
            productService.IsMemberOfArticleGroup(article.Mlfb, ProductArticleGroupIds.OpenController));
    }

    private static bool IsProfibusInterfaceModule(IArticle article)
    {
        // Exact, case-sensitive comparison against one formatted Mlfb, so the article's Mlfb must
        // include dashes and no blanks.
        return article.Mlfb == "6ES7155-6BA01-0CN0";
    }

    #endregion
}
