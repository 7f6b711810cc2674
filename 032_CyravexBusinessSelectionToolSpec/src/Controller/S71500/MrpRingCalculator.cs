/*
 * Works out whether a device's MRP ports close a ring in the solution graph, which articles lie
 * inside that ring or behind its switches, and how to wire a device's MRP articles to one another.
 * Product-service properties and article-group or device-type membership decide what counts as a
 * CPU, switch, network transition, MRP-capable article or MRP ring interface. Every graph walk
 * uses one shared NetworkExplorer whose ArticleFilter and NetworkInterfaceFilter are overwritten
 * by each entry point before it walks, so calls must not interleave. Size and hop limits come from
 * the first CPU's product properties, and AllowedAmountOfHops returns the hop limit in the same
 * -1-means-unlimited form that IsConnectedToItself accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Collections;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500;

public class MrpRingCalculator
{
    private readonly IProductService _productService;
    /// <summary>
    /// One explorer reused by every method; its filters are not reset between calls, so a walk runs
    /// under whatever filters were assigned last.
    /// </summary>
    private readonly NetworkExplorer _networkExplorer;

    private const string MrpRingNetworkInterfaceName = "X1";

    public MrpRingCalculator(IProductService productService)
    {
        _productService = productService;
        _networkExplorer = new NetworkExplorer();
    }

    /// <summary>
    /// Takes the ring, then walks outward from each switch in it and adds what it finds, so devices
    /// hanging off ring switches count as part of the ring network.
    /// </summary>
    public IEnumerable<Article> ArticlesWithinRingNetwork(Device device, ISolutionGraph solutionGraph, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> interfaceFilter)
    {
        var ring = ArticlesWithinRing(device, solutionGraph, articleFilter, interfaceFilter);
        var switches = ring.Where(IsSwitch);
        var networkTransitionsBehindSwitches = new List<Article>();
        // Replaces only the article filter; the interface filter set inside ArticlesWithinRing
        // stays in force. Network transitions are recorded but not passed through, and ring
        // articles are rejected so each walk from a switch only goes outward.
        _networkExplorer.ArticleFilter = article =>
        {
            if (IsNetworkTransition(article))
            {
                networkTransitionsBehindSwitches.Add(article);
                return false;
            }
            return !ring.Contains(article);
        };
        // ToList runs every switch walk now, under the filter just assigned, which also fills
        // networkTransitionsBehindSwitches before it is concatenated.
        var articlesBehindSwitches = switches.SelectMany(s => _networkExplorer.AllSubsequentConnectedArticles(solutionGraph, s)).ToList();
        // Distinct removes articles reached from more than one switch and transitions recorded
        // more than once.
        return ring.Concat(articlesBehindSwitches).Concat(networkTransitionsBehindSwitches).Distinct();
    }

    public IList<Article> ArticlesWithinMrpRing(Device device, ISolutionGraph solutionGraph)
    {
        // Articles must support MRP, and the device's own interfaces are limited to its MRP ring
        // interfaces; interfaces of other devices pass.
        return ArticlesWithinRing(device, solutionGraph, article => SupportsMrpRing(article, solutionGraph), FilterNotMrpRingInterfacesOfCpu(device, solutionGraph));
    }

    public IEnumerable<Article> ArticlesWithinMrpRingNetwork(Device device, ISolutionGraph solutionGraph)
    {
        return ArticlesWithinRingNetwork(device, solutionGraph, article => SupportsMrpRing(article, solutionGraph), FilterNotMrpRingInterfacesOfCpu(device, solutionGraph));
    }

    public IList<Article> ArticlesWithinRing(Device device, ISolutionGraph solutionGraph, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> interfaceFilter)
    {
        // Only the first CPU found in the device's racks anchors the ring; a device without a CPU
        // yields an empty list.
        var cpu = device.GetArticlesAllPluggedInRacks<Article>(solutionGraph).FirstOrDefault(IsCpu);

        if (cpu == null)
        {
            return new List<Article>();
        }

        _networkExplorer.ArticleFilter = articleFilter;
        _networkExplorer.NetworkInterfaceFilter = interfaceFilter;
        // Only the first way returned by the explorer is used; when it returns none, the result is
        // an empty list rather than null.
        var allowedArticles = _networkExplorer.AllWaysFromTo(solutionGraph, cpu, null).FirstOrDefault()?.ToList();

        allowedArticles ??= new List<Article>();
        return allowedArticles;
    }

    public bool IsRingConfiguration(ISolutionGraph solutionGraph, Device device)
    {
        return IsRingConfiguration(solutionGraph, device
                                  , article => true
                                  , nI => true);
    }

    /// <summary>
    /// Determines if a device is fully in a valid ring configuration. 
    /// This differs from `IsRingConfiguration` as the filter will not allow MRP network interfaces that are not enabled via QUADATO properties. 
    /// </summary>
    public bool IsFullyValidMrpRingConfiguration(ISolutionGraph solutionGraph, Device device)
    {
        // Unlike IsRingConfigurationWithOnlyCpusMrpNetworkInterfaces, the interface filter here
        // applies to every device on the path, not only this one.
        return IsRingConfiguration(solutionGraph, device
                                  , article => SupportsMrpRing(article, solutionGraph)
                                  , FilterNotMrpRingInterfaces(solutionGraph));
    }

    public bool IsRingConfigurationWithOnlyCpusMrpNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
        var filter = FilterNotMrpRingInterfacesOfCpu(device, solutionGraph);
        // Articles are unrestricted; only this device's non-MRP interfaces are blocked, so the
        // ring must leave and re-enter through its MRP interfaces.
        return IsRingConfiguration(solutionGraph, device
                                  , article => true
                                  , filter);
    }

    private bool IsRingConfiguration(ISolutionGraph solutionGraph, Device device, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter)
    {
        // A device with no network interfaces is treated as a valid ring configuration.
        var interfaces = device.GetNetworkInterfaces(solutionGraph).ToList();
        var mrpNI = interfaces.FirstOrDefault(ni => IsMrpRingInterface(ni, solutionGraph));
        if (!interfaces.Any())
        {
            return true;
        }

        // Falls back to the first interface when none qualifies as an MRP ring interface.
        mrpNI ??= interfaces.First();
        var portsOfInterface = NetworkHelper.GetPorts(solutionGraph, mrpNI);
        // Cheap pre-check before the graph walk, so devices with fewer than two connected ports
        // are rejected early.
        if (!RingIsLogicallyPossible(solutionGraph, portsOfInterface, device))
        {
            return false;
        }
        var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, mrpNI);
        var allReachableArticles = AllSubsequentConnectedArticles(solutionGraph, article, articleFilter, networkInterfaceFilter).ToList();
        // The ring is closed when the walk started at the interface's article comes back to that
        // same article.
        return allReachableArticles.Contains(article);
    }

    private bool RingIsLogicallyPossible(ISolutionGraph solutionGraph, IEnumerable<Port> portsOfInterface, Device device)
    {
        // Counts ports with at least one connected port; two are needed to form both ends of a
        // ring, e.g. one connected port gives false unless the device is a SCALANCE type.
        var hasEnoughConnections = portsOfInterface.Count(port => IsConnectedToSomething(solutionGraph, port)) >= 2;
        var isScalance = IsScalance(device);
        return hasEnoughConnections || isScalance;
    }

    private bool IsScalance(Device device)
    {
        // Compares the device type id against every SCALANCE type id listed under industrial
        // communication.
        return DeviceTypes.IndustrialCommunication.GetAllScalance().Any(x => x.Equals(device.DeviceTypeId));
    }

    private bool IsConnectedToSomething(ISolutionGraph solutionGraph, Port port)
    {
        return _networkExplorer.ConnectedPorts(solutionGraph, port).Any();
    }

    public bool AreAllMrpPortsUsed(ISolutionGraph solutionGraph, Device forDevice)
    {
        var mrpInterfaces = forDevice.GetNetworkInterfaces(solutionGraph).Where(ni => IsMrpRingInterface(ni, solutionGraph)).ToList();
        if (mrpInterfaces.Count == 0)
        {
            // No MRP interfaces means there is nothing to leave unused, so this returns true.
            return true;
        }

        var allMrpPortsOfCpu = mrpInterfaces.SelectMany(nI => NetworkHelper.GetPorts(solutionGraph, nI));
        // Every port of every MRP interface must have at least one connected port.
        return allMrpPortsOfCpu.All(port => IsConnectedToSomething(solutionGraph, port));
    }

    public Article StartArticleOfMrpDevice(ISolutionGraph solutionGraph, Device device)
    {
        // Uses the first MRP ring interface only.
        var ni = device.GetNetworkInterfaces(solutionGraph).FirstOrDefault(ni => IsMrpRingInterface(ni, solutionGraph));
        return NetworkHelper.GetArticleForNetworkInterface(solutionGraph, ni);
    }

    public bool SupportsMrpRing(Article article, ISolutionGraph solutionGraph)
    {
        // The article itself and its distinct parents are checked, so a module inherits MRP
        // support from the article it sits in.
        var parents = solutionGraph.GetParents<Article>(article).Distinct().Concat(article.Yield()).ToList();
        if (parents.Any(SupportsProfinetSystemRedundancyS2))
        {
            return true;
        }

        return parents.Any(SupportsMrp);
    }

    private bool SupportsProfinetSystemRedundancyS2(IArticle article)
    {
        return _productService.GetArticlePropertyValue(article.Mlfb, "ProfinetSystemRedundancyS2").IsTruthy();
    }

    private bool SupportsMrp(IArticle article)
    {
        // Any one of the six properties being truthy is enough.
        return _productService.GetArticlePropertyValue(article.Mlfb, "Mrp").IsTruthy()
               || _productService.GetArticlePropertyValue(article.Mlfb, "RedundancyMrp").IsTruthy()
               ||  _productService.GetArticlePropertyValue(article.Mlfb, "IsMrpCapableInterface1").IsTruthy()
               ||  _productService.GetArticlePropertyValue(article.Mlfb, "IsMrpCapableInterface2").IsTruthy()
               ||  _productService.GetArticlePropertyValue(article.Mlfb, "IsMrpCapableInterface3").IsTruthy()
               ||  _productService.GetArticlePropertyValue(article.Mlfb, "IsMrpCapableInterface4").IsTruthy();
    }

    /// <summary>
    /// Checks for the product functionality if the mlfb of the given article supports the mrp ring network interface
    /// </summary>
    private bool IsMrpCapabilityInterfaceSpecific(IArticle article)
    {
        var isMemberOfDeviceTypeMrpRingDevice = _productService.IsMemberOfDeviceType(article.Mlfb, "S7_1500") || _productService.IsMemberOfDeviceType(article.Mlfb, "ET200_MP")
                                               || _productService.IsMemberOfDeviceType(article.Mlfb, "ET200_SP") || _productService.IsMemberOfDeviceType(article.Mlfb, "S7_1500_Drive_Controller");
        // The conditional binds looser than ||, so an article must match one of the four device
        // types and also belong to Controller, Interfacemodule or Cpu.
        var isMrpCapableArticle = !isMemberOfDeviceTypeMrpRingDevice ? false : _productService.IsMemberOfArticleGroup(article.Mlfb, "Controller") || _productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule")
                                      || _productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
        return isMrpCapableArticle;
    }

    public bool IsMrpRingInterface(NetworkInterface networkInterface, ISolutionGraph solutionGraph)
    {
        var articlesOfNetworkInterface = _networkExplorer.RelevantArticlesOfNetworkInterface(solutionGraph, networkInterface).ToList();
        var isMrpCapable = articlesOfNetworkInterface.Any(IsMrpCapabilityInterfaceSpecific);
        // Articles outside those device types and groups have no per-interface MRP data, so every
        // interface of theirs counts as an MRP ring interface.
        if (!isMrpCapable)
        {
            return true;
        }
        // The first run of digits in the name picks the property, e.g. "X2" gives "2" and
        // IsMrpCapableInterface2; "X10" gives "10" and a name without digits gives "", both
        // mapping to null.
        var niValue = Regex.Match(networkInterface.Name, @"\d+").Value;
        var relevantProperty = niValue switch
        {
            "1" => "IsMrpCapableInterface1",
            "2" => "IsMrpCapableInterface2",
            "3" => "IsMrpCapableInterface3",
            "4" => "IsMrpCapableInterface4",
            _ => null
        };

        if (relevantProperty is null)
        {
            // An MRP-capable article whose interface number is not 1 to 4 is not treated as a ring
            // interface.
            return false;
        }

        return articlesOfNetworkInterface.Any(a => _productService.GetArticlePropertyValue(a.Mlfb, relevantProperty).IsTruthy());
    }

    public Func<NetworkInterface, bool> FilterNotMrpRingInterfacesOfCpu(Device redundantCpusDevice, ISolutionGraph solutionGraph)
    {
        // Both sets are built once here, so the returned filter reflects the graph as it was at
        // this call.
        var allInterfacesOfCpus = redundantCpusDevice.GetNetworkInterfaces(solutionGraph).ToHashSet();
        var allowedInterfaces = allInterfacesOfCpus.Where(ni => IsMrpRingInterface(ni, solutionGraph)).ToHashSet();
        return networkInterface =>
        {
            // Interfaces of this device pass only if they are MRP ring interfaces; interfaces of
            // every other device always pass.
            if (allInterfacesOfCpus.Contains(networkInterface))
            {
                return allowedInterfaces.Contains(networkInterface);
            }
            return true;
        };
    }

    public Func<NetworkInterface, bool> FilterNotMrpRingInterfaces(ISolutionGraph solutionGraph)
    {
        // Unlike the CPU variant, this test is applied to every interface met during a walk.
        return networkInterface => IsMrpRingInterface(networkInterface, solutionGraph);
    }

    public IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph, Article startArticle,
                                                               Func<Article, bool> articleFilter = null, Func<NetworkInterface, bool> networkInterfaceFilter = null)
    {
        _networkExplorer.ArticleFilter = articleFilter;
        _networkExplorer.NetworkInterfaceFilter = networkInterfaceFilter;

        // Both filters are overwritten, to null when not passed; materialising the list produces
        // the results before a later call replaces the filters.
        return _networkExplorer.AllSubsequentConnectedArticles(solutionGraph, startArticle).ToList();
    }

    public IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph, Port startPort,
                                                               Func<Article, bool> articleFilter = null, Func<NetworkInterface, bool> networkInterfaceFilter = null)
    {
        _networkExplorer.ArticleFilter = articleFilter;
        _networkExplorer.NetworkInterfaceFilter = networkInterfaceFilter;

        return _networkExplorer.AllSubsequentConnectedArticles(solutionGraph, startPort).ToList();
    }

    public bool IsConnectedToItself(ISolutionGraph solutionGraph, Device device,int maxAllowedAmountOfHops = -1)
    {
        // Collects the article behind each MRP ring interface; an article with several MRP
        // interfaces appears once per interface.
        var mrpArticlesOfDevice = device.GetNetworkInterfaces(solutionGraph).Where((networkInterface, _) => IsMrpRingInterface(networkInterface, solutionGraph))
                                        .Select(networkInterface => NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface)).ToList();
        foreach (var article in mrpArticlesOfDevice)
        {
            // Walks start from each distinct port of the article's MRP ring interfaces.
            var usedPorts = article.GetNetworkInterfaces(solutionGraph).Where((networkInterface, _) => IsMrpRingInterface(networkInterface, solutionGraph))
                                   .SelectMany(networkInterface => NetworkHelper.GetPorts(solutionGraph, networkInterface)).Distinct();
            foreach (var port in usedPorts)
            {
                // The start article is on the path from the outset, so coming back to it ends the
                // walk without counting as a self-connection.
                var path = new List<Article>{article};
                // The default-parameter overload resets both explorer filters to null, so this
                // walk is unfiltered.
                foreach (var articleOnPath in AllSubsequentConnectedArticles(solutionGraph, port))
                {
                    if (path.Contains(articleOnPath))
                    {
                        break;
                    }
                    // True once a walk reaches a different MRP article of the same device.
                    if (mrpArticlesOfDevice.Contains(articleOnPath))
                    {
                        return true;
                    }

                    path.Add(articleOnPath);
                    // Path counts the start article, so with a limit of 3 the walk checks three
                    // further articles: counts reach 2, 3, then 4, which exceeds 3 and stops.
                    if (maxAllowedAmountOfHops != -1 && path.Count > maxAllowedAmountOfHops)
                    {
                        break;
                    }
                }
            }
        }

        return false;
    }
    
    public bool ConnectDeviceToItself(ISolutionGraph solutionGraph, Device device)
    {
        var mrpArticlesOfDevice = device.GetNetworkInterfaces(solutionGraph).Where((networkInterface, _) => IsMrpRingInterface(networkInterface, solutionGraph))
                                        .Select(networkInterface => NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface)).ToList();
        var connected = false;
        // Chains neighbours pairwise, e.g. three articles give A0–A1 and A1–A2; fewer than two
        // give no connections.
        for (var i = 0; i < mrpArticlesOfDevice.Count - 1; i++)
        {
            var articleA = mrpArticlesOfDevice[i];
            var articleB = mrpArticlesOfDevice[i + 1];
            // Set for every pair attempted, even when the pair is skipped below for lacking an MRP
            // interface.
            connected = true;
            ConnectArticlesOverMrpInterface(articleA, articleB, solutionGraph);
        }

        return connected;
    }

    private void ConnectArticlesOverMrpInterface(Article articleA, Article articleB, ISolutionGraph solutionGraph)
    {
        var interfaceA = articleA.GetNetworkInterfaces(solutionGraph).FirstOrDefault(ni => IsMrpRingInterface(ni, solutionGraph));
        var interfaceB = articleB.GetNetworkInterfaces(solutionGraph).FirstOrDefault(ni => IsMrpRingInterface(ni, solutionGraph));
        // Pairs where either article has no MRP ring interface are skipped.
        if (interfaceA is null || interfaceB is null)
        {
            return;
        }
        NetworkHelper.ConnectInterfacesWithNewOrExistingNetwork(solutionGraph, _productService, interfaceA, interfaceB);
    }

    private bool IsCpu(IArticle article) => _productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
    
    private bool IsSwitch(IArticle article) => _productService.IsMemberOfArticleGroup(article.Mlfb, "Switch");
    
    private bool IsNetworkTransition(IArticle article) => _productService.IsMemberOfArticleGroup(article.Mlfb, "NetworkTransition");

    public int MaxAmountOfAllowedArticlesInsideMrpRing(Device forDevice, ISolutionGraph solutionGraph)
    {
        var redundantCpusModule = forDevice.GetArticlesAllPluggedInRacks<Article>(solutionGraph).FirstOrDefault(IsCpu);

        if (redundantCpusModule is null)
        {
            // int.MaxValue stands for no limit, both when there is no CPU and when the property is
            // empty.
            return int.MaxValue;
        }

        var valueWithUnit = _productService.GetArticlePropertyValue(redundantCpusModule.Mlfb, "MaxAmountOfMrpArticles");
        if (valueWithUnit is not null && !valueWithUnit.IsNull)
        {
            // Returns the property as an int.
            return valueWithUnit.AsInt();
        }
        return int.MaxValue;
    }

    /// <summary>
    /// The allowed amount of hops inside the mrp ring of the device's cpu, or -1 if there is no limit.
    /// </summary>
    public int AllowedAmountOfHops(Device device, ISolutionGraph solutionGraph)
    {
        // First try get the cpu
        var cpuModule = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph).FirstOrDefault(IsCpu);

        if (cpuModule is null)
        {
            // No CPU means no hop limit, matching the -1 convention of IsConnectedToItself.
            return -1;
        }
        // Request the property
        var valueWithUnit = _productService.GetArticlePropertyValue(cpuModule.Mlfb, "MrpAllowedAmountOfHops");
        if (valueWithUnit is null || valueWithUnit.IsNull)
        {
            return -1;
        }
        // Convert the property
        return valueWithUnit.AsInt();
    }
}
