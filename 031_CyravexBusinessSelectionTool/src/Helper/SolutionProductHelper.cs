/*
 * Helpers that turn order numbers into graph articles, generate unique display names for new
 * cables, networks and wireless LANs, and query a device's articles by article group or network
 * compatibility. Each query reads the solution graph for structure (modules, racks, slots,
 * accessories, interfaces) and asks the product service for catalogue facts (article type, group
 * membership, localized texts, interfaces with ports). Nothing is cached between calls; every
 * method works only on its arguments and whatever the graph and service return. The second class
 * gives the network-compatibility search and fixed Profinet settings for devices whose type has no
 * dedicated provider.
 */
using Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static partial class SolutionProductHelper
    {
        #region article related handling

        /// <summary>
        /// Picks the article kind from the catalogue type code: "A" gives an accessory, "M" a
        /// module, "R" a rack, and any other code throws. Only when the service returns no type at
        /// all does the device type decide, and then an empty device type throws.
        /// </summary>
        public static Article CreateArticle(string mlfb, IProductService productService, string deviceType)
        {
            if (productService == null) { throw new SolutionProductHelperException("product service not set", new ArgumentNullException(nameof(productService))); }
            if (string.IsNullOrEmpty(mlfb)) { throw new SolutionProductHelperException("mlfb not set", new ArgumentNullException(nameof(mlfb))); }
            var articleType = productService.GetArticleType(mlfb);
            if (articleType != null)
            {
                switch (articleType)
                {
                    case "A":
                        return SolutionFactory.CreateAccessory(mlfb);

                    case "M":
                        return SolutionFactory.CreateModule(mlfb);

                    case "R":
                        return SolutionFactory.CreateRack(mlfb);

                    default:
                        // A code the switch does not know is an error rather than a fallback to
                        // the device-type rules below.
                        throw CreateUnknownArticleTypeException(mlfb, articleType);
                }
            }

            if (string.IsNullOrEmpty(deviceType))
            {
                // Without a catalogue type or a device type there is nothing left to choose by, so
                // the message uses the "<undefined>" default.
                throw CreateUnknownArticleTypeException(mlfb);
            }

            //special case: if we have an other device or an MCCB, we want to create an Accessory
            //otherwise if the device returns no type for the article, we want to create an module
            if (deviceType == "OtherDevice" || deviceType == "MoldedCaseCircuitBreakers3Va")
            {
                return SolutionFactory.CreateAccessory(mlfb);
            }

            var module = SolutionFactory.CreateModule(mlfb);
            
            // Modules created this way for a device that IpcHelper reports as IPC get
            // "MlfbChanged" set to the string "False"; other devices leave the property untouched.
            if (IpcHelper.IsIpc(productService, deviceType))
            {
                module.SetProperty("MlfbChanged", bool.FalseString);
            }
            
            return module;
        }

        /// <summary>
        /// The optional type defaults to a readable placeholder so both failure paths share one
        /// message format.
        /// </summary>
        private static SolutionProductHelperException CreateUnknownArticleTypeException(string mlfb, string articleType = "<undefined>")
        {
            return new SolutionProductHelperException($"Unknown type of article '{articleType}' for mlfb {mlfb}");
        }

        #endregion article related handling

        #region identifiable related handling

        /// <summary>
        /// Builds the name from the localized "Cable" text plus "_n", taking the lowest n that no
        /// cable in the graph uses; the comparison is exact, case-sensitive string equality.
        /// </summary>
        public static string CreateCableName(ISolutionGraph graph, IProductService productService, CultureInfo culture)
        {
            if (graph == null) { throw new ArgumentNullException(nameof(graph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }

            var cableBaseName = productService.GetText("Cable", culture);
            if (string.IsNullOrEmpty(cableBaseName)) { throw new SolutionProductHelperException("no cable base name from product service"); }

            var allCables = graph.GetIdentifiables<Model.Network.Cable>().ToList();

            var newCableName = cableBaseName + "_1";
            int runningCableNumber = 1;

            // With N cables, at most N of the candidates _1 to _N+1 can be taken, so trying N
            // candidates and falling through to _N+1 always yields a free name. Example: cables
            // named Cable_1 and Cable_2 make both checks fail, and the loop ends on Cable_3.
            for (int i = 0; i < allCables.Count; i++)
            {
                if (allCables.All(cable => cable.Name != newCableName))
                {
                    return newCableName;
                }
                runningCableNumber++;
                newCableName = cableBaseName + "_" + runningCableNumber;
            }

            return newCableName;
        }

        /// <summary>
        /// Same "_n" scheme as cable names, but the prefix is the product-service text for the
        /// given network type key and only networks are compared.
        /// </summary>
        public static string CreateNetworkName(ISolutionGraph graph, IProductService productService, string networkType, CultureInfo culture)
        {
            if (graph == null) { throw new ArgumentNullException(nameof(graph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }
            if (string.IsNullOrEmpty(networkType)) { throw new ArgumentNullException(nameof(networkType)); }

            var networkTypeName = productService.GetText(networkType, culture);
            if (string.IsNullOrEmpty(networkTypeName)) { throw new SolutionProductHelperException("no network type from product service"); }

            var allNetworks = graph.GetIdentifiables<Model.Network.Network>().OrderBy(network => network.Name).ToList();

            var newNetworkName = networkTypeName + "_1";
            int runningNetworkNumber = 1;

            // Runs once per existing network: a taken candidate moves the counter up, a free one
            // stays free for the remaining passes. Example: with X_1 and X_3 present, pass one
            // moves from X_1 to X_2, pass two finds X_2 free, and X_2 is returned.
            for (int i = 0; i < allNetworks.Count; i++)
            {
                if (allNetworks.Any(network => network.Name == newNetworkName))
                {
                    runningNetworkNumber++;
                    newNetworkName = networkTypeName + "_" + runningNetworkNumber;
                }
            }

            return newNetworkName;
        }

        /// <summary>
        /// Uses the localized "WirelessLan" text as prefix and the same counting loop as network
        /// names, compared only against existing wireless LANs.
        /// </summary>
        public static string CreateWirelessLanName(ISolutionGraph graph, IProductService productService, CultureInfo culture)
        {
            if (graph == null) { throw new ArgumentNullException(nameof(graph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }

            var cableBaseName = productService.GetText("WirelessLan", culture);
            if (string.IsNullOrEmpty(cableBaseName)) { throw new SolutionProductHelperException("no cable base name from product service"); }

            var allWirelessLans = graph.GetIdentifiables<Model.Network.WirelessLan>().OrderBy(wirelessLan => wirelessLan.Name).ToList();

            var newCableName = cableBaseName + "_1";
            int runningCableNumber = 1;

            for (int i = 0; i < allWirelessLans.Count; i++)
            {
                if (allWirelessLans.Any(wirelessLan => wirelessLan.Name == newCableName))
                {
                    runningCableNumber++;
                    newCableName = cableBaseName + "_" + runningCableNumber;
                }
            }

            return newCableName;
        }

        #endregion identifiable related handling

        #region resolving related handling

        /// <summary>
        /// Returns accessories from the device that belong to the given article groups. In
        /// intersection mode an accessory must belong to every group, so an empty group list admits
        /// all of them. Otherwise an accessory is added once for each group it belongs to, so one
        /// in two groups appears twice.
        /// </summary>
        public static IEnumerable<Accessory> GetAccessoriesInDeviceByArticleGroups(Device device, IEnumerable<string> articleGroups, ISolutionGraph graph, IProductService productService, IEnumerable<Accessory> accessoriesInDevice, bool intersection = false)
        {
            //needed if its used in a transformer which gets all accessories in device as parameter already
            if (accessoriesInDevice == null || !accessoriesInDevice.Any())
            {
                // Collects the accessories of every module the device holds and materializes them,
                // so the loop below does not re-run the graph query.
                accessoriesInDevice = device.GetArticlesAllWithOrderOnly<Module>(graph).SelectMany(module => module.GetAccessories(graph)).ToList();
            }

            var accessories = new List<Accessory>();

            foreach (var accessory in accessoriesInDevice)
            {
                if (intersection)
                {
                    if (articleGroups.All(articleGroup => productService.IsMemberOfArticleGroup(accessory.Mlfb, articleGroup)))
                    {
                        accessories.Add(accessory);
                    }
                }
                else
                {
                    accessories.AddRange(articleGroups.Where(articleGroup => productService.IsMemberOfArticleGroup(accessory.Mlfb, articleGroup)).Select(articleGroup => accessory));
                }
            }
            return accessories;
        }

        public static IEnumerable<Accessory> GetAccessoryInDeviceByArticleGroup(Device device, string articleGroup, ISolutionGraph graph, IProductService productService)
        {
            // Unlike the plural variant, this always reads the accessories from the graph and
            // tests a single group; the result is a materialized list.
            return device.GetArticlesAllWithOrderOnly<Module>(graph).SelectMany(module => module.GetAccessories(graph)).Where(accessory => productService.IsMemberOfArticleGroup(accessory.Mlfb, articleGroup)).ToList();
        }

        /// <summary>
        /// Returns the device type to use for an article: the original when the catalogue lists it
        /// for that order number, otherwise the first other listed type, or null when none is
        /// listed. An empty order number also yields null instead of throwing.
        /// </summary>
        public static string GetAlternativeArticleDeviceType(IProductService productService, string originalDeviceType, string articleMlfb)
        {
            if (productService == null) { throw new SolutionProductHelperException("product service not set", new ArgumentNullException(nameof(productService))); }
            if (string.IsNullOrEmpty(originalDeviceType)) { throw new SolutionProductHelperException("orginalDeviceType not set", new ArgumentNullException(nameof(originalDeviceType))); }
            if (string.IsNullOrEmpty(articleMlfb)) { return null; }

            // Materialized once because the list is searched twice below.
            var deviceTypes = productService.GetDeviceTypeIdsForArticle(articleMlfb, EditionsFilterMode.None).ToList();

            //check if this new mlfb can be created with the same createDevice as the mlfb device was created with
            if (deviceTypes.Any(deviceType => deviceType == originalDeviceType))
            {
                return originalDeviceType;
            }

            return deviceTypes.FirstOrDefault(deviceType => deviceType != originalDeviceType);
        }

        public static IEnumerable<Article> GetArticlesByArticleGroup(IProductService productService, IEnumerable<Article> articles, string articleGroup)
        {
            if (string.IsNullOrEmpty(articleGroup)) { throw new ArgumentNullException(nameof(articleGroup)); }

            // The filter is lazy, so the product service is asked only when the caller enumerates
            // the result, once per article each time.
            return articles.Where(article => productService.IsMemberOfArticleGroup(article.Mlfb, articleGroup));
        }

        /// <summary>
        /// Finds the first module plugged in a rack that belongs to the "Interfacemodule" article
        /// group. The out parameter receives that module, or null when none exists, and the return
        /// value is its incoming slot, or null.
        /// </summary>
        public static Slot GetInterfaceModuleSlot(ISolutionGraph deviceGraph, IProductService productService, Device device, out Module imModule)
        {
            if (deviceGraph == null) { throw new ArgumentNullException(nameof(deviceGraph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }
            if (null == device) { throw new ArgumentNullException(nameof(device)); }

            imModule = GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, productService).FirstOrDefault();

            if (null != imModule)
            {
                return imModule.GetSlotIncoming(deviceGraph);
            }
            return null;
        }

        /// <summary>
        /// Null inputs give an empty list instead of an exception. The real search is delegated to
        /// the compatibility provider that CompatibilityFactory picks for this device, and any null
        /// entries the provider returns are dropped lazily.
        /// </summary>
        public static IEnumerable<Article> GetNetworkCompatibleArticles(this ISolutionGraph graph, Device device, IProductService productService, IEnumerable<string> allowedNetworkTypes, bool includeModulesWithoutInterfaces = false)
        {
            if (graph == null || null == device || productService == null || allowedNetworkTypes == null)
            {
                return new List<Article>();
            }

            // Materialized so the provider gets a list and the caller's sequence is enumerated
            // only once.
            var networkTypes = allowedNetworkTypes.ToList();

            //get devices where the interfaces are in the networktype-list
            var deviceWithNetworkInterfaces = CompatibilityFactory.GetProvider(device, productService).GetNetworkCompatibleArticles(graph, networkTypes, includeModulesWithoutInterfaces);

            return deviceWithNetworkInterfaces.Where(item => null != item);
        }

        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleGroup(Device device, string articleGroup, ISolutionGraph graph, IProductService productService)
        {
            return device.GetArticlesPluggedInRacks<Module>(graph).Where(module => productService.IsMemberOfArticleGroup(module.Mlfb, articleGroup)).ToList();
        }

        /// <summary>
        /// Intersection mode keeps a module only if it is in every group, and an empty group list
        /// then keeps all of them. Otherwise one matching group is enough, and an empty list keeps
        /// none. Each module is added at most once.
        /// </summary>
        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleGroups(Device device, IEnumerable<string> articleGroups, ISolutionGraph graph, IProductService productService, bool intersection = false)
        {
            var result = new List<Module>();
            var modulesPluggedInRacks = device.GetArticlesPluggedInRacks<Module>(graph);

            // Listed once because each module tests every group again.
            var articleGroupList = articleGroups.ToList();

            foreach (var module in modulesPluggedInRacks)
            {
                if (intersection)
                {
                    if (articleGroupList.All(articleGroup => productService.IsMemberOfArticleGroup(module.Mlfb, articleGroup)))
                    {
                        result.Add(module);
                    }
                }
                else
                {
                    if (articleGroupList.Any(articleGroup => productService.IsMemberOfArticleGroup(module.Mlfb, articleGroup)))
                    {
                        result.Add(module);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// An article counts as compatible when one of its own network interfaces has a supported
        /// network type. With depth investigation the search recurses through its direct
        /// sub-articles, and through theirs, so a match anywhere below it also counts.
        /// </summary>
        public static bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes, bool depthInvestigation)
        {
            if (null == article || solutionGraph == null || supportedNetworkTypes == null)
            {
                return false;
            }

            // The materialized list is passed into the recursion so the caller's sequence is not
            // enumerated again at each level.
            var networkTypes = supportedNetworkTypes.ToList();

            if (article.GetNetworkInterfacesDirect(solutionGraph)
                .ToList()
                .Any(networkInterface => networkTypes.Contains(networkInterface.NetworkType)))
            {
                return true;
            }

            if (!depthInvestigation)
            {
                return false;
            }

            // Recursion always passes true, so once depth is requested the whole subtree below the
            // article is searched.
            return article.GetSubArticlesDirect<Article>(solutionGraph).Any(subArticles => IsNetworkCompatible(subArticles, solutionGraph, networkTypes, true));
        }

        /// <summary>
        /// Looks up the interfaces and their ports for the article's own order number. Each
        /// interface is attached to the article in the graph first, and then its ports are added
        /// under that interface.
        /// </summary>
        public static void SetNetworkInterfacesAndPortsToArticle(this Article article, ISolutionGraph solutionGraph, IProductService productService)
        {
            if (null == article) { throw new ArgumentNullException(nameof(article)); }
            if (solutionGraph == null) { throw new ArgumentNullException(nameof(solutionGraph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }

            var networkInterfacesWithPorts = productService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb);

            // An order number without interfaces leaves the article unchanged.
            if (!networkInterfacesWithPorts.Any()) { return; }

            foreach (var networkInterfaceWithPorts in networkInterfacesWithPorts)
            {
                article.Add(networkInterfaceWithPorts.Key, solutionGraph);
                NetworkHelper.AddPorts(solutionGraph, networkInterfaceWithPorts.Key, networkInterfaceWithPorts.Value);
            }
        }

        /// <summary>
        /// Gives the article the network interfaces and ports of the given order number (the HW Config import
        /// creates a module under its imported number and takes the interfaces of its substitute).
        /// </summary>
        public static void SetNetworkInterfacesAndPortsToArticle(this Article article, ISolutionGraph solutionGraph, IProductService productService, string mlfb)
        {
            if (null == article) { throw new ArgumentNullException(nameof(article)); }
            if (solutionGraph == null) { throw new ArgumentNullException(nameof(solutionGraph)); }
            if (productService == null) { throw new ArgumentNullException(nameof(productService)); }

            // Same steps as the overload above, but the catalogue lookup uses the passed order
            // number rather than the article's.
            foreach (var networkInterfaceWithPorts in productService.GetNetworkInterfacesWithNetworkPorts(mlfb))
            {
                article.Add(networkInterfaceWithPorts.Key, solutionGraph);
                NetworkHelper.AddPorts(solutionGraph, networkInterfaceWithPorts.Key, networkInterfaceWithPorts.Value);
            }
        }

        #endregion resolving related handling
    }

    /// <summary>
    /// Network defaults and the compatibility search used when a device type has no specific
    /// networking rules.
    /// </summary>
    public static class UnknownDeviceTypeNetworking
    {
        #region profinet related constants

        /// <summary>
        /// An iterator, so each enumeration yields a fresh sequence of both running modes.
        /// </summary>
        public static IEnumerable<string> ProfinetRunningModes { get { yield return "IoController"; yield return "IoDevice"; } }
        /// <summary>
        /// int.MaxValue sets no practical cap on the number of IO devices.
        /// </summary>
        public static int MaxIoDevices { get { return int.MaxValue; } }
        public static bool RunningModeMaster { get { return true; } }
        public static bool RunningModeSlave { get { return true; } }

        #endregion profinet related constants

        #region resolving related handling

        /// <summary>
        /// With racks present, a rack that itself has a supported interface is returned without
        /// looking inside it. Otherwise the articles plugged in its slots are tested, including
        /// their sub-articles. Without racks, every article of the device is tested with depth.
        /// Example: a rack with no matching interface but a plugged module whose sub-article has
        /// one yields that module.
        /// </summary>
        public static IEnumerable<Article> GetNetworkCompatibleArticles(this ISolutionGraph graph, Device device, IEnumerable<string> allowedNetworkTypes)
        {
            // deliver no network compatible articles for null / unset values
            if (graph == null || null == device)
            {
                return new List<Article>();
            }

            // Unlike the helper above, a null type list is not caught here; an empty list ends the
            // search at once.
            var networkTypes = allowedNetworkTypes.ToList();

            if (!networkTypes.Any())
            {
                return new List<Article>();
            }

            var result = new List<Article>();

            var allArticles = device.GetArticlesAllWithOrderOnly<Article>(graph).ToList();
            var rackArticlesInDevice = allArticles.OfType<Rack>().ToList();

            if (rackArticlesInDevice.Any())
            {
                foreach (var rack in rackArticlesInDevice)
                {
                    if (SolutionProductHelper.IsNetworkCompatible(rack, graph, networkTypes, false))
                    {
                        result.Add(rack);
                    }
                    else
                    {
                        var slots = rack.GetSlots(graph);
                        // Empty slots give a null plugged article and are skipped before the
                        // compatibility test.
                        var moduleArticlesInRacks = slots.Select(slot => slot.PluggedArticle(graph)).Where(pluggedArticle => null != pluggedArticle);
                        result.AddRange(moduleArticlesInRacks.Where(masterArticle => SolutionProductHelper.IsNetworkCompatible(masterArticle, graph, networkTypes, true)));
                    }
                }
            }
            else
            {
                result.AddRange(allArticles.Where(article => SolutionProductHelper.IsNetworkCompatible(article, graph, networkTypes, true)));
            }

            // Distinct with default equality keeps one entry for an article added more than once;
            // the result is lazy over the collected list.
            return result.Distinct();
        }

        #endregion resolving related handling
    }
}
