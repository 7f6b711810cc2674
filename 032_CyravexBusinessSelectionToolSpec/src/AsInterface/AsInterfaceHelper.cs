/*
 * Sets up AS-Interface structure in a solution graph and works out which slave addresses are still
 * free on a network. CreateRackAndSlots makes a rack holding one slot named "1" when a device has
 * no rack. Otherwise it adds that slot only to racks that have no slots yet, and reports whether
 * anything was created. GetAddressSpace collects the addresses used by interfaces connected to the
 * network and offers the free ones among 1A–31A, plus 1B–31B when the product data for the
 * interface's article allows it.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.AsInterface;

public static class AsInterfaceHelper
{
  private static void CreateNewRack(ISolutionGraph solutionGraph, Device device)
  {
    var rack = solutionGraph.CreateRack(device,
                                        "6ES5710-8MA11");
    rack.ProposedOrderQuantity = 0;
    CreateSlots(solutionGraph, rack);
  }

  public static bool CreateRackAndSlots(ISolutionGraph solutionGraph, Device device)
  {
    var racks = solutionGraph.GetRacks(device).ToList();

    if (!racks.Any())
    {
      CreateNewRack(solutionGraph, device);
      // A new rack always reports true, whatever the slot creation inside CreateNewRack returned.
      return true;
    }

    var hasCreatedSlots = false;
    foreach (var rack in racks)
    {
      // The non-short-circuiting |= visits every rack, even after an earlier rack already returned
      // true.
      hasCreatedSlots |= CreateSlots(solutionGraph, rack);
    }

    return hasCreatedSlots;
  }

  public static NetworkInterface CreateSlaveNetworkInterface(ISolutionGraph solutionGraph, Module module)
  {
    // The interface is attached to the module before it is returned, so the caller gets an
    // instance already in the graph.
    var slaveAdrInterface = new NetworkInterface("ADDR", "AsInterface", 0, false) { RunningMode = "Slave" };
    module.Add(slaveAdrInterface, solutionGraph);
    return slaveAdrInterface;
  }

  private static IEnumerable<string> CreateSlotNames()
  {
    // The format gives "1", so each rack gets exactly one slot with that name.
    yield return $"{1:d}";
  }

  private static bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    => !rack.GetSlots(solutionGraph).Any() && solutionGraph.CreateSlots(rack, CreateSlotNames()).Any();

  public static List<string> GetAddressSpace(
    ISolutionGraph solutionGraph,
    IProductService productService,
    NetworkInterface networkInterface,
    Model.Network.Network network,
    bool ignorOwnAddress = false)
  {
    var descriptionsInUse = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network)
                                         .ToList()
                                         .Select(port => port.Address).ToList();
    // Removes one occurrence of the interface's own address so it stays selectable. For example,
    // an interface at "5A" still sees "5A" in the list.
    if (ignorOwnAddress && !string.IsNullOrEmpty(networkInterface.Address))
    {
      descriptionsInUse.Remove(networkInterface.Address);
    }

    var firstRange = new List<string>();

    // Runs 1 through 31 inclusive. The invariant culture keeps the digits unlocalized, giving "1A"
    // to "31A".
    for (var i = 1; i < 32; i++)
    {
      var description = i.ToString(CultureInfo.InvariantCulture) + "A";
      if (!descriptionsInUse.Contains(description))
        firstRange.Add(description);
    }

    var masterArticle = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
    // Without an article there is no product data to consult, so only the A range is offered.
    if (null == masterArticle)
      return firstRange;

    // The article must list an interface with this name, and only then are its AsInterface
    // properties fetched and their Slaves value compared with 62.
    var canEnableSlaveSection =
      productService.GetNetworkInterfacesWithNetworkPorts(masterArticle.Mlfb)
                    .Any(art => art.Key.Name == networkInterface.Name)
      && productService.GetNetworkInterfaceProperties(masterArticle.Mlfb,
                                                      networkInterface,
                                                      "AsInterface").Slaves == 62;

    // productService must also implement IBaseProductService, or this explicit cast throws. Either
    // this property or the check above enables the B range.
    bool canEnableSlaveSectionFromPropertyId = ((IBaseProductService)productService)
                                              .GetPropertyValueById(masterArticle.Mlfb, "CanAsInterfaceBAdress", false)
                                              .AsBool();

    if (!canEnableSlaveSection && !canEnableSlaveSectionFromPropertyId)
      return firstRange;

    // B addresses are appended after all A addresses, so the list reads 1A…31A then 1B…31B, with
    // used entries left out.
    for (var i = 1; i < 32; i++)
    {
      var description = i.ToString(CultureInfo.InvariantCulture) + "B";
      if (!descriptionsInUse.Contains(description))
        firstRange.Add(description);
    }

    return firstRange;
  }
}
