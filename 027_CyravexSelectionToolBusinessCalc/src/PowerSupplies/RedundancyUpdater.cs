/*
 * Keeps a 24 V power supply device's redundant setup consistent inside a solution graph. It pairs
 * power supplies with one or two redundancy modules, adds a missing second supply and the module
 * interfaces, and rewires the "Dc24VoltRedundancy" networks between them. UpdatePowerSupply is the
 * entry point: it stores the graph in a field that every private helper reads, and picks the first
 * two supplies and the first two redundancy modules from the device's articles. It then either
 * builds the redundant setup around a single supply or updates an existing pair. Rewiring uses
 * ReplaceInterfaceInNetwork, which moves a network connection from one interface to another, and
 * UpdateRedundancyNetwork, which creates a new, uniquely named redundancy network when a supply
 * and a module are not already joined. The device property "LastRedundanyModuleCountFromAutoRule"
 * records the module count this class last set, so that a quantity the user changed is not
 * overwritten.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using SolutionExtensions = Cyravex.Business.SelectionTool.Model.Extensions.SolutionExtensions;
using NetworkHelper = Cyravex.Business.SelectionTool.Model.Network.NetworkHelper;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies;

/// <summary>
/// Holds the graph of the latest UpdatePowerSupply call in a field, so two concurrent updates on
/// one instance would share it.
/// </summary>
public class RedundancyUpdater
{
    #region Fields

    /// <summary>
    /// Text key passed to the text provider; the returned text plus "_" and a number forms each new
    /// redundancy network's name.
    /// </summary>
    private const string NetworkName = "NetworkViewer.Dc24Volt.Redundance.RedundancyNetwork";
    /// <summary>
    /// Set by each UpdatePowerSupply call after its null check; the private helpers all read it, so
    /// they work on a stale or null graph if they run before that.
    /// </summary>
    private ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;
    private readonly ITextProvider<string> _textProvider;

    #endregion

    #region Constructors

    public RedundancyUpdater(IProductService productService, ITextProvider<string> textProvider)
    {
        _productService = productService;
        _textProvider = textProvider;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Creates the accessory for the given order number, copies the device's order flag, sets the
    /// proposed quantity, then attaches the accessory to the device and gives it interfaces and
    /// ports.
    /// </summary>
    private Accessory AddAccessoryAndNetworkInterfaces(string accessoryMlfb, Device powerSupply, int orderQuantity)
    {
        var newModule = SolutionFactory.CreateAccessory(accessoryMlfb);
        newModule.IsOrder = powerSupply.IsOrder;
        newModule.ProposedOrderQuantity = orderQuantity;

        AddArticleAndNetworkInterfaces(powerSupply, newModule);

        return newModule;
    }

    /// <summary>
    /// Same steps as the accessory version, but it creates a module;
    /// UpdatePowerSupplyWithRedundancy uses it to add the second power supply.
    /// </summary>
    private Module AddModuleAndNetworkInterfaces(string moduleMlfb, Device powerSupply, int orderQuantity)
    {
        var newModule = SolutionFactory.CreateModule(moduleMlfb);
        newModule.IsOrder = powerSupply.IsOrder;
        newModule.ProposedOrderQuantity = orderQuantity;

        AddArticleAndNetworkInterfaces(powerSupply, newModule);

        return newModule;
    }

    /// <summary>
    /// The article is added to the device in the graph before its interfaces and ports are set, and
    /// both steps use the current graph.
    /// </summary>
    private void AddArticleAndNetworkInterfaces(Device powerSupply, Article newModule)
    {
        powerSupply.Add(newModule, _solutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newModule, _solutionGraph, _productService);
    }

    /// <summary>
    /// Always orders a quantity of 1, then tags the module with its index and creates its
    /// interfaces.
    /// </summary>
    private Article AddRedundancyModule(Device powerSupplyDevice, string mlfb, int index)
    {
        var redundancyModule = AddAccessoryAndNetworkInterfaces(mlfb, powerSupplyDevice, 1);

        UpdateRedundancyModule(powerSupplyDevice, redundancyModule, index);
        return redundancyModule;
    }

    /// <summary>
    /// Index 0 marks the first module and 1 the second;
    /// TryBlockLastRedundancyModulesInterfaceForRedundancy later looks for index "1". The
    /// interfaces come from the 24 V calculation service looked up for the product service, and the
    /// device's auto-rule count is set to "1".
    /// </summary>
    private void UpdateRedundancyModule(Device powerSupplyDevice, Article redundancyModule, int index)
    {
        redundancyModule.SetProperty("SitopRedundanceModuleIndex", index);
        var calcService = ServiceLocator.Current.GetInstance<CalculationServiceLocator>().GetDc24VoltCalculationService(_productService);
        calcService.CreateAndGetNetworkInterface(_solutionGraph, redundancyModule, "Dc24VoltRedundancy");
        calcService.CreateAndGetNetworkInterface(_solutionGraph, redundancyModule, "Dc24VoltPowerSupply");
        calcService.CreateAndGetNetworkInterface(_solutionGraph, redundancyModule, "Dc24VoltRedundancy");
        powerSupplyDevice.SetProperty("LastRedundanyModuleCountFromAutoRule", IntToString(1));
    }

    /// <summary>
    /// Moves toReplace's network connection onto toConnect, disconnecting the old interface first.
    /// Nothing happens if toReplace is null or not in any network; toConnect then stays
    /// unconnected.
    /// </summary>
    private void ReplaceInterfaceInNetwork(NetworkInterface toReplace, NetworkInterface toConnect)
    {
        if (null == toReplace)
        {
            return;
        }

        var network = NetworkHelper.GetNetwork(_solutionGraph, toReplace);
        if (null == network)
        {
            return;
        }

        NetworkHelper.Disconnect(_solutionGraph, toReplace);
        NetworkHelper.Connect(_solutionGraph, toConnect, network);
    }

    /// <summary>
    /// Both First calls throw InvalidOperationException when an article has no "Dc24VoltRedundancy"
    /// interface. The module takes over the supply's redundancy network. The supply's powering
    /// interface is then joined to the module's first redundancy interface through a new network,
    /// unless the two already share one.
    /// </summary>
    private void ConnectPowerSupplyWithRedundancyModule(Article powerSupply, Article redundancyModule)
    {
        var networkInterfacePowerSupply = powerSupply.GetNetworkInterfaces(_solutionGraph)
            .First(ni => ni.NetworkType == "Dc24VoltRedundancy");
        var networkInterfaceRedundancyModule = redundancyModule.GetNetworkInterfaces(_solutionGraph)
            .First(ni => ni.NetworkType == "Dc24VoltRedundancy");

        ReplaceInterfaceInNetwork(networkInterfacePowerSupply, networkInterfaceRedundancyModule);
        UpdateRedundancyNetworksBigger20A(_solutionGraph, powerSupply, redundancyModule);
    }

    /// <summary>
    /// The new network is added to the solution before the two interfaces are connected to it, and
    /// it starts with an empty error list.
    /// </summary>
    private void CreateRedundancyNetworkAndConnectNetworkInterfaces(NetworkInterface networkInterface1, NetworkInterface networkInterface2)
    {
        var redundancyNetwork = SolutionFactory.CreateNetwork("Dc24VoltRedundancy");
        redundancyNetwork.Name = CreateNewNetworkName();
        _solutionGraph.GetSolution().Add(redundancyNetwork, _solutionGraph);

        NetworkHelper.Connect(_solutionGraph, networkInterface1, redundancyNetwork);
        NetworkHelper.Connect(_solutionGraph, networkInterface2, redundancyNetwork);

        Dc24VoltNetworkHelper.SetErrorProperties(redundancyNetwork, new List<Tuple<string, string>>());
    }

    /// <summary>
    /// Tries the suffixes 1, 2, 3 and so on against the names of existing redundancy networks and
    /// returns the first free one. Example: with "_1" and "_2" taken it returns "_3"; with only
    /// "_2" taken it returns "_1", filling the gap. The text is fetched again for each try.
    /// </summary>
    private string CreateNewNetworkName()
    {
        string newName;
        var number = 0;
        var redundancyNetworks = NetworkHelper.GetNetworks(_solutionGraph, "Dc24VoltRedundancy").ToList();
        do
        {
            number++;
            newName = _textProvider.GetText(NetworkName) + "_" + number.ToString(CultureInfo.InvariantCulture);
        } while (redundancyNetworks.Any(network => network.Name == newName));
        return newName;
    }

    /// <summary>
    /// Uses the invariant culture, so stored counts do not depend on the current culture.
    /// </summary>
    private static string IntToString(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// True only when both interfaces are connected to the very same network and that network has
    /// type "Dc24VoltRedundancy"; a shared network of any other type gives false.
    /// </summary>
    private bool IsConnectedToSameRedundancyNetwork(NetworkInterface networkInterface1, NetworkInterface networkInterface2)
    {
        var network1 = NetworkHelper.GetNetwork(_solutionGraph, networkInterface1);
        var network2 = NetworkHelper.GetNetwork(_solutionGraph, networkInterface2);

        return null != network1
               && null != network2
               && network1 == network2
               && network1.NetworkType == "Dc24VoltRedundancy";
    }

    /// <summary>
    /// Detaches a redundancy module and lets the supply take its place. interfaceIndex picks a
    /// module interface by position, and the list indexer throws ArgumentOutOfRangeException if the
    /// module has fewer interfaces. The method always returns true.
    /// </summary>
    private bool RemoveRedundancyModule(Device powerSupplyDevice, Article powerSupply, Article redundancyModule, int interfaceIndex, bool removeNetworkInterfaceFromPsu)
    {
        var networkInterfaceOnRedundancyModule = redundancyModule.GetNetworkInterfaces(_solutionGraph)
            .OrderBy(ni => ni.PositionInArticle)
            .ToList()[interfaceIndex];
        var networkToKeep = NetworkHelper.GetNetwork(_solutionGraph, networkInterfaceOnRedundancyModule);
        var networks = redundancyModule.GetNetworks(_solutionGraph).Where(n => !Equals(n, networkToKeep));
        // The module's other networks are removed before its interfaces are rewired, so that no
        // network still refers to a module that is about to be removed. The network of the
        // interface at interfaceIndex stays, so that the supply can take the module's place in it.
        _solutionGraph.Remove(networks);

        // The 24 V interface helper creates or removes the supply's interfaces before one is
        // picked below, so the pick sees the updated set.
        if (removeNetworkInterfaceFromPsu)
        {
            Dc24VoltNetworkInterfaceHelper.CreateOrRemoveNetworkInterfacesForPowerSupply(_productService, _solutionGraph, powerSupply);
        }

        // Index 1 takes the supply's first interface and any other index takes its last, in the
        // order the graph lists them.
        var networkInterfaceOnPowerSupply = interfaceIndex == 1
            ? powerSupply.GetNetworkInterfaces(_solutionGraph).FirstOrDefault()
            : powerSupply.GetNetworkInterfaces(_solutionGraph).LastOrDefault();

        ReplaceInterfaceInNetwork(networkInterfaceOnRedundancyModule, networkInterfaceOnPowerSupply);

        // The module is removed only after its kept network has been handed to the supply's
        // interface.
        _solutionGraph.Remove(redundancyModule);
        powerSupplyDevice.RemoveProperty("LastRedundanyModuleCountFromAutoRule");
        return true;
    }

    /// <summary>
    /// Null, empty or non-numeric text gives 0, so a missing auto-rule count reads as 0.
    /// </summary>
    private static int StringToInt(string value)
    {
        if (!int.TryParse(value, out _))
        {
            return 0;
        }

        return Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Handles a device that already has two supplies. The second supply takes the first supply's
    /// order number and the module data may be refreshed. Then, depending on the requested count
    /// and the modules present, a second module is removed or added, or the existing networks are
    /// repaired. The returned flag comes only from the first two steps; the rewiring does not set
    /// it.
    /// </summary>
    private bool TryUpdateExistingPowerSupplyWithRedundancy(Dc24VoltRedundancyInfo redundancyInfo, Device powerSupplyDevice, Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule, Article secondRedundancyModule)
    {
        var hasChanges = TryAdoptFirstPsuMlfb(firstPowerSupply, secondPowerSupply);
        hasChanges |= TryUpdateRedundancyModuleInfo(powerSupplyDevice, firstRedundancyModule);

        if (redundancyInfo.Count == 1 && null != secondRedundancyModule)
        {
            RemoveSecondRedundancyModule(powerSupplyDevice, firstPowerSupply, secondPowerSupply, firstRedundancyModule, secondRedundancyModule);
            return hasChanges;
        }

        if (redundancyInfo.Count > 1 && null == secondRedundancyModule)
        {
            AddSecondRedundancyModule(powerSupplyDevice, firstPowerSupply, secondPowerSupply, firstRedundancyModule);
            return hasChanges;
        }

        // The count matches the modules present, so only missing redundancy networks are rebuilt.
        RepairRedundancyNetworks(firstPowerSupply, secondPowerSupply, firstRedundancyModule, secondRedundancyModule);
        return hasChanges;
    }

    /// <summary>
    /// Adds a module with index 1 and the first module's order number, clears the first module's
    /// redundancy networks, then joins each supply to its own module. The last redundancy interface
    /// of each module is marked hidden; the ContainsKey check leaves any existing value untouched.
    /// </summary>
    private void AddSecondRedundancyModule(Device powerSupplyDevice, Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule)
    {
        var secondRedundancyModuleCreated = AddRedundancyModule(powerSupplyDevice, firstRedundancyModule.Mlfb, 1);

        var networks = firstRedundancyModule.GetNetworks(_solutionGraph).Where(a => a.NetworkType == "Dc24VoltRedundancy");
        _solutionGraph.Remove(networks);

        ConnectPowerSupplyWithRedundancyModule(firstPowerSupply, firstRedundancyModule);
        ConnectPowerSupplyWithRedundancyModule(secondPowerSupply, secondRedundancyModuleCreated);

        var networkInterfaceOnRedundancyModule1 = firstRedundancyModule.GetNetworkInterfaces(_solutionGraph)
            .Last(ni => ni.NetworkType == "Dc24VoltRedundancy");

        if (!networkInterfaceOnRedundancyModule1.ContainsKey("IsHiddenByRedundancyBlocking"))
        {
            networkInterfaceOnRedundancyModule1["IsHiddenByRedundancyBlocking"] = true;
        }

        var networkInterfaceOnRedundancyModule2 = secondRedundancyModuleCreated.GetNetworkInterfaces(_solutionGraph)
            .Last(ni => ni.NetworkType == "Dc24VoltRedundancy");
        if (!networkInterfaceOnRedundancyModule2.ContainsKey("IsHiddenByRedundancyBlocking"))
        {
            networkInterfaceOnRedundancyModule2["IsHiddenByRedundancyBlocking"] = true;
        }
    }

    /// <summary>
    /// Reverses the two-module setup. The first module's redundancy networks are dropped, and the
    /// second module is removed in favour of the second supply with its interfaces refreshed. The
    /// single remaining module is then wired to both supplies through its first two redundancy
    /// interfaces, and its last redundancy interface is unhidden.
    /// </summary>
    private void RemoveSecondRedundancyModule(Device powerSupplyDevice, Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule, Article secondRedundancyModule)
    {
        var networks = firstRedundancyModule.GetNetworks(_solutionGraph).Where(a => a.NetworkType == "Dc24VoltRedundancy");
        _solutionGraph.Remove(networks);

        RemoveRedundancyModule(powerSupplyDevice, secondPowerSupply, secondRedundancyModule, 1, true);
        powerSupplyDevice.RemoveProperty("LastRedundanyModuleCountFromAutoRule");
        UpdateRedundancyNetworksSmaller20A(_solutionGraph, firstPowerSupply, secondPowerSupply, firstRedundancyModule);

        var networkInterface1OnRedundancyModule = firstRedundancyModule.GetNetworkInterfaces(_solutionGraph)
            .Last(ni => ni.NetworkType == "Dc24VoltRedundancy");
        networkInterface1OnRedundancyModule.RemoveProperty("IsHiddenByRedundancyBlocking");
    }

    /// <summary>
    /// Returns true only when it overwrote the module's order number and quantity with the device's
    /// redundancy info and stored that count as the new auto-rule count.
    /// </summary>
    private bool TryUpdateRedundancyModuleInfo(Device powerSupplyDevice, Article firstRedundancyModule)
    {
        var redundancyInfo = powerSupplyDevice.GetRedundancyModuleInfo(_solutionGraph);
        if (IsUpToDateOrUserEdited(powerSupplyDevice, firstRedundancyModule, redundancyInfo))
        {
            return false;
        }

        firstRedundancyModule.Mlfb = redundancyInfo.Mlfb;
        firstRedundancyModule.ProposedOrderQuantity = redundancyInfo.Count;
        powerSupplyDevice.SetProperty("LastRedundanyModuleCountFromAutoRule", IntToString(redundancyInfo.Count));
        return true;
    }

    /// <summary>
    /// Example: a stored count of "1" with a module quantity of 2 means the user changed the
    /// quantity, so no update happens. A stored "2" with quantity 2, when the new info asks for 1,
    /// is neither edited nor up to date, so the update goes ahead. A missing stored count reads as
    /// 0, so any nonzero quantity then counts as user edited.
    /// </summary>
    private static bool IsUpToDateOrUserEdited(Device powerSupplyDevice, Article firstRedundancyModule, Dc24VoltRedundancyInfo newRedundancyInfo)
    {
        var isUserEdited = StringToInt((string)powerSupplyDevice.GetProperty("LastRedundanyModuleCountFromAutoRule")) != firstRedundancyModule.ProposedOrderQuantity;
        return (firstRedundancyModule.ProposedOrderQuantity == newRedundancyInfo.Count && firstRedundancyModule.Mlfb == newRedundancyInfo.Mlfb)
               || isUserEdited;
    }

    /// <summary>
    /// Keeps both supplies of a redundant pair on the same order number; only the second supply is
    /// ever changed.
    /// </summary>
    private static bool TryAdoptFirstPsuMlfb(Article firstPowerSupply, Article secondPowerSupply)
    {
        var hasChanges = secondPowerSupply.Mlfb != firstPowerSupply.Mlfb;
        if (hasChanges)
        {
            secondPowerSupply.Mlfb = firstPowerSupply.Mlfb;
        }

        return hasChanges;
    }

    /// <summary>
    /// With one module, both supplies go to that module's first two redundancy interfaces; with two
    /// modules, each module is handled on its own.
    /// </summary>
    private void RepairRedundancyNetworks(Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule, Article secondRedundancyModule)
    {
        if (null == secondRedundancyModule)
        {
            UpdateRedundancyNetworksSmaller20A(_solutionGraph, firstPowerSupply, secondPowerSupply, firstRedundancyModule);
            return;
        }

        RepairRedundancyNetworksForTwoRedundancyModules(firstPowerSupply, secondPowerSupply, firstRedundancyModule, secondRedundancyModule);
    }

    /// <summary>
    /// A module that already has a redundancy network is left as it is; only a module without one
    /// is connected to its supply. The connect step throws if either article lacks a redundancy
    /// interface.
    /// </summary>
    private void RepairRedundancyNetworksForTwoRedundancyModules(Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule, Article secondRedundancyModule)
    {
        var redundancyNetwork = firstRedundancyModule.GetNetworks(_solutionGraph).FirstOrDefault(a => a.NetworkType == "Dc24VoltRedundancy");
        if (null == redundancyNetwork)
        {
            ConnectPowerSupplyWithRedundancyModule(firstPowerSupply, firstRedundancyModule);
        }
        var redundancyNetwork2 = secondRedundancyModule.GetNetworks(_solutionGraph).FirstOrDefault(a => a.NetworkType == "Dc24VoltRedundancy");
        if (null == redundancyNetwork2)
        {
            ConnectPowerSupplyWithRedundancyModule(secondPowerSupply, secondRedundancyModule);
        }
    }

    /// <summary>
    /// Returns false for a null device or one without a power supply article, and throws
    /// ArgumentException for a device that is not a power supply. The graph is stored before the
    /// type check, so it is replaced even when the call throws.
    /// </summary>
    public bool UpdatePowerSupply(Device powerSupplyDevice, ISolutionGraph solutionGraph)
    {
        if (null == powerSupplyDevice)
        {
            return false;
        }

        _solutionGraph = solutionGraph;

        if (!powerSupplyDevice.IsPowerSupply())
        {
            throw new ArgumentException("powerSupplyDevice is not PowerSupply");
        }

        // Articles are taken in the order GetArticlesAllWithOrderOnly yields them: the first match
        // becomes "first" and the next distinct match "second". Because of the Accessory casts, a
        // redundancy module that is not an Accessory counts as absent.
        var redundancy = powerSupplyDevice.GetArticlesAllWithOrderOnly<Article>(_solutionGraph).ToList();

        var firstPowerSupply = redundancy.FirstOrDefault(Dc24VoltNetworkHelper.IsPowerSupply);
        var secondPowerSupply = redundancy.FirstOrDefault(a => Dc24VoltNetworkHelper.IsPowerSupply(a) && a != firstPowerSupply);

        var firstRedundancyModule = redundancy.FirstOrDefault(Dc24VoltNetworkHelper.IsRedundancyModule) as Accessory;
        var secondRedundancyModule = redundancy.FirstOrDefault(a => Dc24VoltNetworkHelper.IsRedundancyModule(a) && a != firstRedundancyModule) as Accessory;

        if (null == firstPowerSupply)
        {
            return false;
        }

        var hasChanges = UpdatePowerSupplyWithRedundancy(powerSupplyDevice, firstPowerSupply, secondPowerSupply, firstRedundancyModule, secondRedundancyModule);
        if (firstRedundancyModule == null || secondRedundancyModule == null)
        {
            // A single redundancy module must not use pluggable interface
            return hasChanges;
        }

        // Only reached with two modules; the return value is not used here.
        TryBlockLastRedundancyModulesInterfaceForRedundancy(powerSupplyDevice);
        return hasChanges;
    }

    /// <summary>
    /// Marks the first "Dc24Volt" interface of the last redundancy module with index "1" as
    /// blocked. Returns true when there is nothing to block and false once it has set the flag.
    /// </summary>
    private bool TryBlockLastRedundancyModulesInterfaceForRedundancy(Device powerSupplyDevice)
    {
        var secondRedundancyModule = powerSupplyDevice.GetArticlesAllWithOrderOnly<Article>(_solutionGraph)
            .Where(art =>
            {
                var isRedundancyModule = Dc24VoltNetworkHelper.IsRedundancyModule(art);
                return art.GetProperty("SitopRedundanceModuleIndex")?.ToString() == "1" && isRedundancyModule;
            }).LastOrDefault();
        if (null == secondRedundancyModule)
        {
            return true;
        }

        var networkInterface = secondRedundancyModule.GetNetworkInterfaces(_solutionGraph)
            .FirstOrDefault(iFace => iFace.NetworkType == "Dc24Volt");
        if (null == networkInterface)
        {
            return true;
        }

        networkInterface.SetProperty("IsBlockedByRedundancy", true);
        return false;
    }

    /// <summary>
    /// Builds the redundant setup when only one supply exists, or hands over to
    /// TryUpdateExistingPowerSupplyWithRedundancy when a second supply is present. The requested
    /// count is 2 exactly when a second module was found, otherwise 1. Returns false when there is
    /// no first module.
    /// </summary>
    private bool UpdatePowerSupplyWithRedundancy(Device powerSupplyDevice, Article firstPowerSupply, Article secondPowerSupply, Article firstRedundancyModule, Article secondRedundancyModule)
    {
        if (firstRedundancyModule == null)
        {
            return false;
        }

        var redundancyInfo = new Dc24VoltRedundancyInfo(firstRedundancyModule.Mlfb, null != secondRedundancyModule ? 2 : 1);

        if (null != secondPowerSupply)
        {
            return TryUpdateExistingPowerSupplyWithRedundancy(redundancyInfo, powerSupplyDevice, firstPowerSupply, secondPowerSupply, firstRedundancyModule, secondRedundancyModule);
        }

        // Within this class the property is cleared at the end of this path and by
        // RemoveRedundancyModule, so a nonzero value means an earlier automatic setup left it in
        // place.
        if (StringToInt((string) powerSupplyDevice.GetProperty("LastRedundanyModuleCountFromAutoRule")) != 0)
        {
            // PSU removed, nothing to do
            return false;
        }

        // A module without interfaces has not been set up yet, so it gets index 0 and its
        // interfaces.
        if (!firstRedundancyModule.GetNetworkInterfaces(_solutionGraph).Any())
        {
            UpdateRedundancyModule(powerSupplyDevice, firstRedundancyModule, 0);
        }

        // The new second supply copies the first supply's order number and the device's order
        // flag, with a quantity of 1.
        secondPowerSupply = AddModuleAndNetworkInterfaces(firstPowerSupply.Mlfb, powerSupplyDevice, 1);
        // A count above 1 means a second module exists, so GetNetworkInterfaces is called on a
        // real article.
        if (redundancyInfo.Count > 1 && !secondRedundancyModule.GetNetworkInterfaces(_solutionGraph).Any())
        {
            UpdateRedundancyModule(powerSupplyDevice, secondRedundancyModule, 1);
        }
        else if (redundancyInfo.Count == 1 && null != secondRedundancyModule)
        {
            RemoveRedundancyModule(powerSupplyDevice, secondPowerSupply, secondRedundancyModule, 1, true);
        }

        // Cleared after the setup, including any value UpdateRedundancyModule has just written.
        powerSupplyDevice.RemoveProperty("LastRedundanyModuleCountFromAutoRule");

        // Sort order is supply 1, module 1, supply 2, module 2; a null second module is skipped.
        SortArticles(powerSupplyDevice, firstPowerSupply, firstRedundancyModule, secondPowerSupply, secondRedundancyModule);

        // Two modules: each supply hands its network to its own module's first redundancy
        // interface (supply 1 gives its last interface by position, supply 2 its first). Each
        // supply is then joined to that module through a new redundancy network, and the module's
        // last redundancy interface is marked hidden.
        if (redundancyInfo.Count > 1)
        {
            var networkInterfacePowerSupply1 = firstPowerSupply.GetNetworkInterfaces(_solutionGraph).OrderBy(ni => ni.PositionInArticle).LastOrDefault();
            var networkInterfaceRedundancyModule1 = firstRedundancyModule.GetNetworkInterfaces(_solutionGraph).First(ni => ni.NetworkType == "Dc24VoltRedundancy");

            ReplaceInterfaceInNetwork(networkInterfacePowerSupply1, networkInterfaceRedundancyModule1);
            UpdateRedundancyNetworksBigger20A(_solutionGraph, firstPowerSupply, firstRedundancyModule);
            var networkInterfaceOnRedundancyModule1 = firstRedundancyModule.GetNetworkInterfaces(_solutionGraph)
                .Last(ni => ni.NetworkType == "Dc24VoltRedundancy");
            if (!networkInterfaceOnRedundancyModule1.ContainsKey("IsHiddenByRedundancyBlocking"))
            {
                networkInterfaceOnRedundancyModule1["IsHiddenByRedundancyBlocking"] = true;
            }

            var networkInterfacePowerSupply2 = secondPowerSupply.GetNetworkInterfaces(_solutionGraph).OrderBy(ni => ni.PositionInArticle).FirstOrDefault();
            var networkInterfaceRedundancyModule2 = secondRedundancyModule.GetNetworkInterfaces(_solutionGraph).First(ni => ni.NetworkType == "Dc24VoltRedundancy");

            ReplaceInterfaceInNetwork(networkInterfacePowerSupply2, networkInterfaceRedundancyModule2);
            UpdateRedundancyNetworksBigger20A(_solutionGraph, secondPowerSupply, secondRedundancyModule);
            var networkInterfaceOnRedundancyModule2 = secondRedundancyModule.GetNetworkInterfaces(_solutionGraph)
                .Last(ni => ni.NetworkType == "Dc24VoltRedundancy");
            if (!networkInterfaceOnRedundancyModule2.ContainsKey("IsHiddenByRedundancyBlocking"))
            {
                networkInterfaceOnRedundancyModule2["IsHiddenByRedundancyBlocking"] = true;
            }
        }
        else
        {
            // One module: its redundancy networks are dropped and supply 1's first interface gives
            // its network to the module's "Dc24Volt" interface. Both supplies are then joined to
            // the module's first two redundancy interfaces.
            var networks = firstRedundancyModule.GetNetworks(_solutionGraph).Where(a => a.NetworkType == "Dc24VoltRedundancy");
            _solutionGraph.Remove(networks);

            var networkInterfacePowerSupply = firstPowerSupply.GetNetworkInterfaces(_solutionGraph).OrderBy(ni => ni.PositionInArticle).FirstOrDefault();
            var networkInterfaceRedundancyModule = firstRedundancyModule.GetNetworkInterfaces(_solutionGraph).First(ni => ni.NetworkType == "Dc24Volt");

            ReplaceInterfaceInNetwork(networkInterfacePowerSupply, networkInterfaceRedundancyModule);
            UpdateRedundancyNetworksSmaller20A(_solutionGraph, firstPowerSupply, secondPowerSupply, firstRedundancyModule);
        }

        return true;
    }

    /// <summary>
    /// Gives the listed non-null articles the sort numbers 0, 1, 2 and so on, then numbers the
    /// device's other unplugged articles after them in their old relative order. Example: three
    /// listed articles get 0 to 2, and two others with old values 5 and 3 become 4 and 3. A missing
    /// old value converts to 0, so such articles sort first among the others.
    /// </summary>
    private void SortArticles(Device device, params Article[] articlesInOrder)
    {
        var additionalArticles = device.GetArticlesUnpluggedWithOrderOnly<Article>(_solutionGraph, true).ToList();

        var sortNr = 0;
        foreach (var article in articlesInOrder.Where(a => a != null))
        {
            article.SetProperty("Sorting", sortNr);
            sortNr++;
        }


        foreach (var article in additionalArticles.Where(a => !articlesInOrder.Contains(a)).OrderBy(a => Convert.ToInt32(a.GetProperty("Sorting"))))
        {
            article.SetProperty("Sorting", sortNr);
            sortNr++;
        }
    }

    /// <summary>
    /// Refreshes the supply's interfaces, then picks the first one the helper reports as supplying
    /// power. Nothing happens if there is none, or if it already shares a redundancy network with
    /// the module interface. Otherwise the interface is retyped to "Dc24VoltRedundancy" and a new
    /// network joins the two.
    /// </summary>
    private void UpdateRedundancyNetwork(ISolutionGraph solutionGraph, Article powerSupply, NetworkInterface networkInterfaceRedundancyModule)
    {
        Dc24VoltNetworkInterfaceHelper.CreateOrRemoveNetworkInterfacesForPowerSupply(_productService, _solutionGraph, powerSupply);

        var networkInterfacePowerSupply =
            powerSupply.GetNetworkInterfaces(solutionGraph).FirstOrDefault(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(_productService, _solutionGraph, ni));
        if (networkInterfacePowerSupply == null)
        {
            return;
        }

        if (IsConnectedToSameRedundancyNetwork(networkInterfacePowerSupply, networkInterfaceRedundancyModule))
        {
            return;
        }

        networkInterfacePowerSupply.NetworkType = "Dc24VoltRedundancy";

        CreateRedundancyNetworkAndConnectNetworkInterfaces(networkInterfaceRedundancyModule, networkInterfacePowerSupply);
    }

    /// <summary>
    /// Uses only the module's first redundancy interface by position, for a module that serves a
    /// single supply.
    /// </summary>
    private void UpdateRedundancyNetworksBigger20A(ISolutionGraph solutionGraph, Article firstPowerSupply, Article redundancyModule)
    {
        var networkInterfaces = redundancyModule.GetNetworkInterfaces(_solutionGraph).OrderBy(ni => ni.PositionInArticle).Where(ni => ni.NetworkType == "Dc24VoltRedundancy").ToList();

        UpdateRedundancyNetwork(solutionGraph, firstPowerSupply, networkInterfaces.FirstOrDefault());
    }

    /// <summary>
    /// The module needs at least two redundancy interfaces, or the list indexer throws
    /// ArgumentOutOfRangeException. The first interface by position goes to the first supply and
    /// the second to the second supply.
    /// </summary>
    private void UpdateRedundancyNetworksSmaller20A(ISolutionGraph solutionGraph, Article firstPowerSupply, Article secondPowerSupply, Article redundancyModule)
    {
        var networkInterfaces = redundancyModule.GetNetworkInterfaces(_solutionGraph).OrderBy(ni => ni.PositionInArticle).Where(ni => ni.NetworkType == "Dc24VoltRedundancy").ToList();
        UpdateRedundancyNetwork(solutionGraph, firstPowerSupply, networkInterfaces[0]);
        UpdateRedundancyNetwork(solutionGraph, secondPowerSupply, networkInterfaces[1]);
    }

    /// <summary>
    /// True when any device type that the supply's order number maps to is also a device type of
    /// some article in the "RedundancyModule" group. An order number with no device types, or a
    /// catalogue without redundancy modules, gives false. The whole catalogue is scanned on each
    /// call.
    /// </summary>
    public static bool SupportsRedundancy(string psuMlfb, IProductService productService)
    {
        var possibleDevices = productService.GetDeviceTypeIdsForArticle(psuMlfb);
        var allRedundancyModuleMlfbs = productService.GetAllMlfb().Where(m => productService.IsMemberOfArticleGroup(m, "RedundancyModule"));
        var allSupportedDeviceTypesOfRedundancyModules = allRedundancyModuleMlfbs.SelectMany(m => productService.GetDeviceTypeIdsForArticle(m)).ToList();
        return possibleDevices.Any(d => allSupportedDeviceTypesOfRedundancyModules.Any(r => r.Equals(d)));
    }

    #endregion
}
