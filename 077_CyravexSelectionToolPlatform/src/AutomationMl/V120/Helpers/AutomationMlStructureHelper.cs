/*
 * Converts an AutomationML (CAEX) project model into the selection tool's business objects and
 * answers product-catalogue questions about them. Device trees are walked so that device items
 * whose type identifier starts with "OrderNumber:" become articles, "System:Device." or IPC type
 * identifiers become internal device type keys through the mapping tables, and subnets become
 * networks. Each created article, network or solution gets the source element's ID stored under
 * the AutomationMlId key. The getters and setters pair up on the same string keys, so renaming a
 * key on one side breaks the other. Every product-group check goes through IProductService with
 * the article's Mlfb as the lookup key.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

using Aml.Apc.Common.Interface;
using Aml.Apc.V120.Interface;
using Aml.Common.Schema;
using AutomationMl.Model;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Graph;

/// <summary>
/// Stateless static helpers, many written as extension methods on the AML interfaces, on
/// IProductService or on graph nodes.
/// </summary>
internal static class AutomationMlStructureHelper
{
    /// <summary>
    /// Shared by the insert in GetOrderNumberFormattedMlfb and the strip in GetTstFormattedMlfb, so
    /// the two formats convert back and forth, e.g. "ABCD123" to "ABCD 123" and back.
    /// </summary>
    public const string BlankString = " ";

    /// <summary>
    /// Zero-based index, so the blank goes after the fourth character.
    /// </summary>
    private const int MlfbBlankInsertPosition = 4;
    private const string GsdDeviceTypeIdentifier = "GSD:";
    private const string StartMlfbForExtendedAsiAddressRange = "3RK2";

    #region Private methods

    /// <summary>
    /// Depth-first, parent before children: each item's article is added only if the product
    /// service knows its Mlfb, and then the item's own child device items are visited whether or
    /// not it produced an article.
    /// </summary>
    private static void AddDeviceItemArticlesRecursive(ICollection<Article> articles, IEnumerable<IDeviceItem> deviceItems, IProductService productService)
    {
        foreach (var deviceItem in deviceItems)
        {
            var article = CreateArticleFromDeviceItem(deviceItem);

            if (article != null && productService.CheckMlfbExists(article.Mlfb))
            {
                articles.Add(article);
            }

            // Recursion continues below items that produced no article, so known articles under
            // unknown or non-order-number items are still found.
            var innerDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
            AddDeviceItemArticlesRecursive(articles, innerDeviceItems, productService);
        }
    }

    /// <summary>
    /// Returns null when the item has no type identifier or the identifier does not start with
    /// "OrderNumber:"; otherwise the article carries the item's ID and any location and plant
    /// designation values.
    /// </summary>
    private static Article CreateArticleFromDeviceItem(IDeviceItem deviceItem)
    {
        var typeIdentifier = deviceItem.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return null;
        }

        var tstMlfb = GetTstFormattedMlfb(typeIdentifier);

        if (string.IsNullOrEmpty(tstMlfb))
        {
            return null;
        }

        var article = SolutionFactory.CreateArticle(tstMlfb);

        SetAutomationMlIdProperty(article, deviceItem.ID);
        // Blank location or plant designation values are skipped inside
        // SetEquipmentIdentifierProperty, so no check is needed here.
        SetEquipmentIdentifierProperty(article, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
        SetEquipmentIdentifierProperty(article, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);

        return article;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Reads the AmlTypeIdentifier catalogue property for the article's Mlfb; a null article throws
    /// ArgumentException, but no check is made on the Mlfb itself.
    /// </summary>
    public static string GetAmlArticleTypeIdentifier(Article article, IProductService productService)
    {
        if (null == article)
        {
            throw new ArgumentException(nameof(article));
        }

        var property = productService.GetArticlePropertyValue(article.Mlfb, "AmlTypeIdentifier");
        var articleTypeIdentifer = property.AsString(null, false);

        return articleTypeIdentifer;
    }

    /// <summary>
    /// Here the id is passed straight to the product service as the lookup key, and a null or empty
    /// id throws before any lookup.
    /// </summary>
    public static string GetAmlDeviceTypeIdentifier(string id, IProductService productService)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentException(nameof(id));
        }

        var property = productService.GetArticlePropertyValue(id, "AmlDeviceTypeIdentifier");
        var deviceTypeIdentifier = property.AsString(null, false);

        return deviceTypeIdentifier;
    }

    public static string GetAmlRackTypeIdentifier(string id, IProductService productService)
    {
        if (string.IsNullOrEmpty(id))
        {
            throw new ArgumentException(nameof(id));
        }

        var property = productService.GetArticlePropertyValue(id, "AmlRackTypeIdentifier");
        var rackTypeIdentifier = property.AsString(null, false);

        return rackTypeIdentifier;
    }

    /// <summary>
    /// Each channel-count getter returns 0 when the catalogue has no such property for the module,
    /// never an exception.
    /// </summary>
    public static int GetAnalogInputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, "AnalogInputCount");
    }

    public static int GetAnalogOutputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, "AnalogOutputCount");
    }

    /// <summary>
    /// gets the asi slave network address depending on the mlfb in case of 3RK2
    /// </summary>
    public static string GetAsiSlaveNetworkAddress(string slaveMlfb, string networkAddress)
    {
        // A null or empty address or Mlfb gives null, which is checked before Remove so that
        // Length - 1 never becomes -1.
        if (string.IsNullOrEmpty(networkAddress))
        {
            return null;
        }

        if (string.IsNullOrEmpty(slaveMlfb))
        {
            return null;
        }

        // For Mlfbs starting with "3RK2" the address is kept whole, e.g. "12A" stays "12A"; for
        // any other Mlfb the last character is dropped, so "12A" becomes "12" and a one-character
        // address becomes an empty string.
        if (slaveMlfb.StartsWith(StartMlfbForExtendedAsiAddressRange))
        {
            return networkAddress;
        }

        // drop the last character for all other mlfbs
        return networkAddress.Remove(networkAddress.Length - 1);
    }

    /// <summary>
    /// Null device throws, empty type identifier yields null, and otherwise the identifier is
    /// mapped by GetTstFormattedDeviceType, with one type identifier handled first.
    /// </summary>
    public static string GetAutomationDeviceType(IDevice automationDevice, IProductService productService)
    {
        if (null == automationDevice)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return null;
        }

        // the device 3RW5 is the only weird device (but very special)
        // in Dalrilin so we handle the specialty here
        if (typeIdentifier == "System:Device.DSStarter3RW5")
        {
            // Takes the first article of GetDeviceItemArticles, which is the first known nested
            // article when the first top-level item has children, because nested articles are
            // listed before their parent's.
            var articles = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();

            if (null != articles)
            {
                // The first five characters of that article's Mlfb are the device type; the Mlfb
                // must therefore have at least five characters or Substring throws.
                return articles.Mlfb.Substring(0, 5);
            }

            // no direct value indicator, maybe a halffinished aml
            // then we do a real fall back to the 'Starter3RW55/3RW5513' value
            if (DeviceTypes.Dalrilin.SoftStarters3RW5.Contains(automationDevice.Name))
            {
                // When neither path returns, control falls through to the generic mapping below.
                return automationDevice.Name;
            }
        }

        var tstType = GetTstFormattedDeviceType(typeIdentifier);

        return tstType;
    }

    public static string GetAutomationMlCommunicationInterfaceProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element["AutomationMlCommunicationInterfaceId"] as string;
    }

    public static string GetAutomationMlGsdDeviceTypeIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        // When no GSD device type identifier is stored, the element's AutomationMlId is returned
        // instead, so the result is only null when both are missing.
        return element.GetProperty("AutomationMlGsdDeviceTypeIdentifier") as string ??
            element.GetProperty("AutomationMlId") as string;
    }

    public static string GetAutomationMlGsdHeadModuleIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlGsdHeadModuleIdentifier") as string;
    }

    public static string GetAutomationMlGsdRackTypeIdentifierProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlGsdRackTypeIdentifier") as string;
    }

    public static string GetAutomationMlIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlId") as string;
    }

    public static string GetAutomationMlIoSystemIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlIoSystemId") as string;
    }

    public static string GetAutomationMlNodeIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlNodeId") as string;
    }

    public static string GetAutomationMlPortIdProperty(IGraphElement element)
    {
        ArgumentNullException.ThrowIfNull(element, nameof(element));
        return element.GetProperty("AutomationMlPortId") as string;
    }

    /// <summary>
    /// Removes every "/HR" occurrence from the type identifier before mapping, so an HR variant
    /// resolves to the same key as its base device type.
    /// </summary>
    public static string GetBaseDeviceTypeOfHrDevice(IDevice automationDevice)
    {
        if (null == automationDevice)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier.Replace("/HR", "");

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            // Reached when the identifier consisted of nothing but "/HR" occurrences or was
            // already empty.
            throw new AutomationMlException("Device has no valid identifier.");
        }

        var tstType = GetTstFormattedDeviceType(typeIdentifier);
        return tstType;
    }

    /// <summary>
    /// One article in the interface-module group anywhere in the device tree is enough to select
    /// the second string; with no articles at all the first is returned.
    /// </summary>
    public static string GetCorrectS71500DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
    {
        var hasInterfaceModules = GetDeviceItemArticles(productService, automationDevice)
            .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule"));

        if (!hasInterfaceModules)
        {
            return "S7_1500";
        }

        return "ET200_MP";
    }

    public static string GetCorrectS7300DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
    {
        var hasInterfaceModules = GetDeviceItemArticles(productService, automationDevice)
            .Any(a => productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule"));

        if (!hasInterfaceModules)
        {
            return "S7_300";
        }

        return "ET200_M";
    }

    public static string GetCorrectScalanceX200DeviceTypeByArticles(IProductService productService, IDevice automationDevice)
    {
        // Only the first collected article is looked at, following the ordering described at
        // GetDeviceItemArticles.
        var article = GetDeviceItemArticles(productService, automationDevice).FirstOrDefault();

        if (null == article)
        {
            return null;
        }

        var expectedDeviceTypes = new[]
        {
            "ScalanceX200",
            "ScalanceXF200"
        };

        // The list holds two device type ids, and the first of the article's own type ids that is
        // in that list wins.
        return GetFirstDeviceTypeForArticle(productService, article, expectedDeviceTypes);
    }

    public static IEnumerable<Article> GetDeviceItemArticles(this IProductService productService, IDevice automationDevice)
    {
        var deviceItems = automationDevice.Elements.OfType<IDeviceItem>();
        return GetDeviceItemArticles(productService, deviceItems);
    }

    /// <summary>
    /// Unlike the nested items, each top-level item's article is added without checking that its
    /// Mlfb exists in the catalogue. Each top-level item's known nested articles are appended
    /// before the item's own article, e.g. a rack with two known modules yields module, module,
    /// rack.
    /// </summary>
    public static IEnumerable<Article> GetDeviceItemArticles(this IProductService productService, IEnumerable<IDeviceItem> deviceItems)
    {
        var articles = new List<Article>();

        foreach (var deviceItem in deviceItems)
        {
            // The Any check only guards the recursion; an item with no child device items still
            // gets its own article added below.
            if (deviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>();
                AddDeviceItemArticlesRecursive(articles, subDeviceItems, productService);
            }

            var article = CreateArticleFromDeviceItem(deviceItem);

            if (null == article)
            {
                continue;
            }
            articles.Add(article);
        }

        return articles;
    }

    /// <summary>
    /// Flattens the device item tree in pre-order, each item followed by all its descendants, with
    /// no catalogue filtering and no articles created.
    /// </summary>
    public static IEnumerable<IDeviceItem> GetDeviceItems(this IDevice automationDevice)
    {
        var returnList = new List<IDeviceItem>();

        // ToList takes a snapshot of the children before the loop runs, so the enumeration does
        // not depend on the Elements sequence staying unchanged.
        foreach (var deviceItem in automationDevice.Elements.OfType<IDeviceItem>().ToList())
        {
            returnList.Add(deviceItem);

            if (deviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                returnList.AddRange(GetDeviceItemsRecursive(deviceItem));
            }
        }

        return returnList;
    }

    private static IEnumerable<IDeviceItem> GetDeviceItemsRecursive(IDeviceItem deviceItem)
    {
        var returnList = new List<IDeviceItem>();

        foreach (var innerDeviceItem in deviceItem.Elements.OfType<IDeviceItem>().ToList())
        {
            returnList.Add(innerDeviceItem);

            if (innerDeviceItem.Elements.OfType<IDeviceItem>().Any())
            {
                returnList.AddRange(GetDeviceItemsRecursive(innerDeviceItem));
            }
        }

        return returnList;
    }

    /// <summary>
    /// Devices can sit at any depth under the instance hierarchies' internal elements, so each
    /// hierarchy is searched recursively rather than only at its top level.
    /// </summary>
    public static IEnumerable<IDevice> GetDevices(CAEXFile caexFile)
    {
        var deviceList = new List<IDevice>();

        foreach (var item in caexFile.InstanceHierarchy)
        {
            GetDevicesRecursive(item.InternalElement.OfType<IModelBase>(), deviceList);
        }

        return deviceList;
    }

    /// <summary>
    /// Returns all devices that are directly placed at automation project root.
    /// </summary>
    public static IEnumerable<IDevice> GetDevices(IAutomationProject automationProject)
    {
        return automationProject.Elements.OfType<IDevice>();
    }

    /// <summary>
    /// Returns all devices that are placed in the node user folder.
    /// </summary>
    public static IEnumerable<IDevice> GetDevices(IDeviceUserFolder deviceUserFolder)
    {
        return deviceUserFolder.Elements.OfType<IDevice>();
    }

    /// <summary>
    /// Devices are collected but not descended into, so a device nested inside another device is
    /// not returned; every non-device element with children is searched further.
    /// </summary>
    private static void GetDevicesRecursive(IEnumerable<IModelBase> internalElementList, List<IDevice> deviceList)
    {
        var themodelBaseList = internalElementList.ToList();

        var devices = themodelBaseList.OfType<IDevice>().ToList();
        deviceList.AddRange(devices);

        // Except has set semantics, so an element listed twice is searched only once.
        var containers = themodelBaseList.Except(devices).ToList();

        foreach (var container in containers)
        {
            if (container.Elements.Any())
            {
                GetDevicesRecursive(container.Elements, deviceList);
            }
        }
    }

    /// <summary>
    /// Picks the first article that is in the CPU or the interface-module group and returns its
    /// first device type id; null when no article qualifies. The chosen article must map to at
    /// least one device type id, otherwise First throws InvalidOperationException.
    /// </summary>
    public static string GetDeviceTypeOfCpuOrInterfacemodule(IProductService productService, IEnumerable<Article> articles)
    {
        var article = articles.FirstOrDefault(article =>
            productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")
            || productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));

        if (article != null)
        {
            return productService.GetDeviceTypeIdsForArticle(article.Mlfb).First();
        }

        return null;
    }

    public static IEnumerable<IDeviceUserFolder> GetDeviceUserFolders(IAutomationProject automationProject)
    {
        return automationProject.Elements.OfType<IDeviceUserFolder>();
    }

    public static int GetDigitalInputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, "DigitalInputCount");
    }

    public static int GetDigitalOutputChannelCount(IProductService productService, Module article)
    {
        return GetPropertyValueInt(productService, article, "DigitalOutputCount");
    }

    /// <summary>
    /// Intersect keeps the order of the product service's list, so among several expected matches
    /// the one the service lists first is chosen; with no match the service's first id is used, and
    /// an article with no ids makes First throw.
    /// </summary>
    private static string GetFirstDeviceTypeForArticle(IProductService productService, Article article, IEnumerable<string> expectedDeviceTypes)
    {
        var deviceTypes = productService.GetDeviceTypeIdsForArticle(article.Mlfb).ToList();
        var usedDeviceType = deviceTypes.Intersect(expectedDeviceTypes).FirstOrDefault();

        return usedDeviceType ?? deviceTypes.First();
    }

    /// <summary>
    /// A lazy iterator: every enumeration creates new Network objects, so callers that enumerate
    /// twice get two distinct sets.
    /// </summary>
    public static IEnumerable<Network> GetNetworks(IEnumerable<ISubnet> subnets)
    {
        foreach (var subnet in subnets)
        {
            // Asi and Mpi subnet types are renamed to the network type names the factory expects;
            // any other type string, including null, is passed through unchanged.
            var type = subnet.Type switch
            {
                "Asi" => "AsInterface",
                "Mpi" => "Profibus",
                var other => other,
            };
            var network = SolutionFactory.CreateNetwork(type);
            network.Name = subnet.Name;
            network.NetworkingVisibility = true;

            SetAutomationMlIdProperty(network, subnet.ID);

            yield return network;
        }
    }

    /// <summary>
    /// Inverse of GetTstFormattedMlfb for the blank: the Mlfb must have at least four characters or
    /// Insert throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetOrderNumber(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new AutomationMlException("Ordernumber is empty or is not set.");
        }

        return GetOrderNumberFormattedMlfb(mlfb);
    }

    /// <summary>
    /// Insert the blank string at position 4 to get an 'orderNumber' format string.
    /// </summary>
    private static string GetOrderNumberFormattedMlfb(string mlfb)
    {
        return mlfb.Insert(MlfbBlankInsertPosition, BlankString);
    }

    /// <summary>
    /// The false argument asks the service not to throw for a missing property, and a null value
    /// then maps to 0.
    /// </summary>
    private static int GetPropertyValueInt(IProductService productService, Module article, string propertyKey)
    {
        // non-existing properties should not throw an error
        var property = productService.GetPropertyValueById(article.Mlfb, propertyKey, false);

        if (!property.IsNull)
        {
            return property.AsInt();
        }

        return 0;
    }

    /// <summary>
    /// Only the solution shell is created here; networks and devices have to be added by the
    /// caller.
    /// </summary>
    public static Solution GetSolution(IAutomationProject automationProject)
    {
        var solution = SolutionFactory.CreateSolution(automationProject.Name);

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

    /// <summary>
    /// Returns the value of the first attribute named "Type" if it is a string, and null when the
    /// attribute is missing or holds another type.
    /// </summary>
    public static string GetSubnetTypeFromNodeAttributes(this Cyravex.Aml.Apc.Common.Interface.INode node)
    {
        var attributes = node.Attributes;

        var o = attributes.FirstOrDefault(attr => attr.Name == "Type")?.Value;
        var type = o as string;

        return type;
    }

    /// <summary>
    /// Returns null for identifiers that are neither "System:Device." types nor contain "//Device".
    /// Device types are matched by exact equality on the shortened name, IPC types by whether the
    /// full identifier contains a mapping value, and in both cases the mapping's key is returned.
    /// </summary>
    private static string GetTstFormattedDeviceType(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        var isDeviceType = value.StartsWith(@"System:Device.");
        var isIpcType = value.Contains(@"//Device");

        if (!isDeviceType && !isIpcType)
        {
            return null;
        }

        var shortDeviceType = isDeviceType ? value.Replace(@"System:Device.", string.Empty) : value;

        var formattedDeviceType = isDeviceType ?
            AutomationMlMappings.DeviceTypes.FirstOrDefault(dev => dev.Value == shortDeviceType) :
            AutomationMlMappings.IpcImportTypes.FirstOrDefault(ipc => shortDeviceType.Contains(ipc.Value));

        return formattedDeviceType.Key;
    }

    /// <summary>
    /// Removes the order number prefix and all blanks from the string.
    /// This function does not use the <see cref="SolutionProductHelper.GetMlfbByOrderNumberFormat"/> method because it sometimes gives us invalid data in this area.
    /// </summary>
    public static string GetTstFormattedMlfb(this string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            throw new AutomationMlException("Mlfb is empty or is not set.");
        }

        // Only identifiers with the "OrderNumber:" prefix are order numbers; anything else yields
        // null, which callers treat as "no article".
        if (!orderNumber.StartsWith(@"OrderNumber:"))
        {
            return null;
        }

        // Replace removes the prefix wherever it appears and strips every single blank, e.g.
        // "OrderNumber:ABCD 123" becomes "ABCD123".
        return orderNumber.Replace(@"OrderNumber:", "").Replace(BlankString, "");
    }

    public static bool HasModuleAnalogAddresses(IProductService productService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        // True when the article belongs to any of the three analog groups; Any stops at the first
        // match, so later groups are not queried.
        return new[] { "AnalogInput", "AnalogOutput", "AnalogInputOutput" }.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
    }

    public static bool HasModuleDigitalAddresses(IProductService productService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        // The function-module group also counts as having digital addresses.
        return new[] { "DigitalInput", "DigitalOutput", "DigitalInputOutput", "FunctionModule" }.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
    }

    public static bool IsCpuModule(IProductService productService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        // Yield wraps the single article in a sequence so the group filter written for collections
        // can be reused.
        return SolutionProductHelper.GetArticlesByArticleGroup(productService, article.Yield(), "Cpu").Any();
    }

    public static bool IsGsdDevice(this IDevice automationDevice)
    {
        var typeIdentifier = automationDevice.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return false;
        }

        // Prefix check is case-sensitive and needs the type identifier to start with "GSD:"
        // exactly.
        return typeIdentifier.StartsWith(GsdDeviceTypeIdentifier);
    }

    public static bool IsHeadModule(IProductService productService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        // Head module means interface module or CPU; the interface-module check runs first and
        // short-circuits.
        return IsImModule(productService, article) || IsCpuModule(productService, article);
    }

    public static bool IsHrDevice(this IDevice automationDevice)
    {
        if (null == automationDevice)
        {
            throw new AutomationMlException("Device is not set for getting device type.");
        }

        var typeIdentifier = automationDevice.TypeIdentifier;

        if (string.IsNullOrEmpty(typeIdentifier))
        {
            return false;
        }

        // Matches "/HR" anywhere in the identifier, the same marker GetBaseDeviceTypeOfHrDevice
        // removes.
        return typeIdentifier.Contains("/HR");
    }

    public static bool IsImModule(IProductService productService, Cyravex.Business.SelectionTool.Model.Article article)
    {
        return SolutionProductHelper.GetArticlesByArticleGroup(productService, article.Yield(), "Interfacemodule").Any();
    }

    public static bool IsInputModule(IProductService productService, Module article)
    {
        return new[] { "DigitalInput", "AnalogInput", "DigitalInputOutput", "AnalogInputOutput" }.Any(group => productService.IsMemberOfArticleGroup(article.Mlfb, group));
    }

    /// <summary>
    /// None of these four setters validate the guid, unlike SetAutomationMlIdProperty, so null or
    /// empty values are stored as given.
    /// </summary>
    public static void SetAutomationMlCommunicationInterfaceIdProperty(this NetworkInterface networkInterface, string guid)
    {
        networkInterface.SetProperty("AutomationMlCommunicationInterfaceId", guid);
    }

    public static void SetAutomationMlGsdDeviceTypeIdentifierProperty(this Device device, string guid)
    {
        device.SetProperty("AutomationMlGsdDeviceTypeIdentifier", guid);
    }

    public static void SetAutomationMlGsdHeadModuleIdentifierProperty(this Identifiable identifiable, string guid)
    {
        identifiable.SetProperty("AutomationMlGsdHeadModuleIdentifier", guid);
    }

    public static void SetAutomationMlGsdRackTypeIdentifierProperty(this Identifiable identifiable, string guid)
    {
        identifiable.SetProperty("AutomationMlGsdRackTypeIdentifier", guid);
    }

    /// <summary>
    /// Set the AutomationMlId property of given INode.
    /// </summary>
    public static void SetAutomationMlIdProperty(this Cyravex.Graph.INode node, string guid)
    {
        // A null node throws ArgumentNullException, and so does a null or empty guid, which means
        // every caller must pass a source element with a non-empty ID.
        ArgumentNullException.ThrowIfNull(node, nameof(node));

        if (string.IsNullOrEmpty(guid))
        {
            throw new ArgumentNullException(nameof(guid));
        }

        node["AutomationMlId"] = guid;
    }

    public static void SetAutomationMlPortIdProperty(Port port, string guid)
    {
        port.SetProperty("AutomationMlPortId", guid);
    }

    /// <summary>
    /// Sets a property with a given name for an INode.
    /// </summary>
    public static void SetEquipmentIdentifierProperty(this Cyravex.Graph.INode node, string value, EquipmentTypeEnum type)
    {
        // A null node or a blank value is ignored silently rather than clearing an existing
        // property.
        if (node == null || string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        switch (type)
        {
            case EquipmentTypeEnum.Location:
                node["EquipmentLocation"] = value;
                break;
            case EquipmentTypeEnum.Unit:
                node["EquipmentUnit"] = value;
                break;
            case EquipmentTypeEnum.Label:
                node["EquipmentLabel"] = value;
                break;
            default:
                // Reached only for enum values other than Location, Unit and Label.
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    /// <summary>
    /// Because the second check requires the interface-module group, a module that is only a CPU
    /// passes the first check but still returns false; the result is true only for interface
    /// modules other than the one Mlfb excluded below.
    /// </summary>
    public static bool ShouldHaveBusAdapters(IProductService productService, Module module)
    {
        if (!IsHeadModule(productService, module))
        {
            return false;
        }

        // exclude FM modules
        if (!IsImModule(productService, module))
        {
            return false;
        }

        if (IsProfibusInterfaceModule(module))
        {
            return false;
        }

        return true;
    }

    private static bool IsProfibusInterfaceModule(IArticle article)
    {
        // Exact, case-sensitive comparison against a single Mlfb; the same module in another
        // order-number format, with a blank inserted, would not match.
        return article.Mlfb == "6ES7155-6BA01-0CN0";
    }

    #endregion
}
