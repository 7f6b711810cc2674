/*
 * Builds the display name of a port or slot by collecting the slots that lie between it and its
 * device and joining the naming data the product service gives for each slot. The two public
 * overloads differ only in where the slot search starts and whether a port is passed on. The
 * shared private overload walks the slots in order. It stops at the first slot that has a fixed
 * port name, or a name list long enough to index by the port's Sort. If none ends the walk, it
 * appends the port name stored in the product data for the interface's article.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.ComboSlotPort
{
  public static class ComboSlotPortHelper
  {
    public static string GetPortName(IProductService productService, ISolutionGraph solutionGraph, Device device,
      Port port)
    {
      var slots = GetSlots(solutionGraph, device, port);
      return GetPortName(productService, device, slots, port, solutionGraph);
    }

    public static string GetPortName(
      IProductService productService,
      ISolutionGraph solutionGraph,
      Device device,
      Slot slot)
    {
      var slots = GetSlots(solutionGraph, device, slot);
      // No port is passed, so the indexed-name branch and the product-data lookup are skipped. The
      // result is only the joined prefixes and names.
      return GetPortName(productService, device, slots, null, solutionGraph);
    }

    private static string GetPortName(
      IProductService productService,
      Device device,
      IEnumerable<Slot> slots,
      Port port,
      ISolutionGraph solutionGraph)
    {
      var name = string.Empty;
      foreach (var upperSlot in slots)
      {
        var slotInfo = productService.GetSlotInfo(device.DeviceTypeId, upperSlot);

        // Slots without info, or with no prefix, name or name list, contribute nothing and are
        // skipped.
        if (slotInfo == null
            || (string.IsNullOrEmpty(slotInfo.PortPrefix)
                && string.IsNullOrEmpty(slotInfo.PortName)
                && !slotInfo.PortNames.Any()))
          continue;

        // Text accumulates across slots. For example, an outer slot with prefix "X1" and an inner
        // slot with prefix "P" and name "2" give "X1P2".
        name += slotInfo.PortPrefix + slotInfo.PortName;

        // A fixed port name ends the search, so later slots and the product-data lookup are not
        // used.
        if (!string.IsNullOrEmpty(slotInfo.PortName))
          return name;

        // Sort is a zero-based index into PortNames, and the count check keeps it in range. For
        // example, Sort 2 needs at least three names.
        if (port is not null
            && port.Sort.HasValue
            && slotInfo.PortNames.Count() >= port.Sort + 1)
        {
          name += slotInfo.PortNames.ToArray()[port.Sort.Value];
          return name;
        }
      }

      // Reached only when no slot ended the walk. The lookup returns an empty string when nothing
      // matches.
      return name + GetPortNameFromDb(port, productService, solutionGraph);
    }

    private static string GetPortNameFromDb(
      Port port,
      IProductService productService,
      ISolutionGraph solutionGraph)
    {
      if (port is null)
        return string.Empty;

      var articleForNetworkInterface = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, port.NetworkInterface);
      if (articleForNetworkInterface is null)
        return string.Empty;

      var networkInterfacesWithPorts =
        productService.GetNetworkInterfacesWithNetworkPorts(articleForNetworkInterface.Mlfb);

      // Matching on both name and position in the article tells apart two interfaces with the same
      // name on one article.
      var interfaceFromKeys = networkInterfacesWithPorts.Keys.FirstOrDefault(item =>
        item.Name == port.NetworkInterface.Name
        && item.PositionInArticle == port.NetworkInterface.PositionInArticle);

      if (interfaceFromKeys == null)
        return string.Empty;

      // Takes the first port of that interface whose Sort equals the port's Sort.
      var portFromDb = networkInterfacesWithPorts[interfaceFromKeys].FirstOrDefault(p => p.Sort == port.Sort);
      return portFromDb is null ? string.Empty : portFromDb.Name;
    }

    private static IEnumerable<Slot> GetSlots(ISolutionGraph solutionGraph, Device device, Port port)
    {
      // Searches incoming edges from the port's network interface towards the device, ignoring
      // self-loop edges. It keeps only Slot nodes and reverses the order in which the search
      // yields them.
      var slots = Graph.Algorithms.Search<IGraph, INode, IEdge>.BreathFirst
                       .IncomingEdges(solutionGraph,
                                      port.NetworkInterface,
                                      device,
                                      default(AggregationType),
                                      edge => !ReferenceEquals(edge.Source, edge.Target))
                       .OfType<Slot>()
                       .Reverse();

      return slots;
    }

    private static IEnumerable<Slot> GetSlots(ISolutionGraph solutionGraph, Device device, Slot slot)
    {
      var slots = Graph.Algorithms.Search<IGraph, INode, IEdge>.BreathFirst
                       .IncomingEdges(solutionGraph,
                                      slot.Source,
                                      device,
                                      default(AggregationType),
                                      edge => !ReferenceEquals(edge.Source, edge.Target))
                       .OfType<Slot>()
                       .Reverse()
                       .ToList();

      // The given slot is appended last, after the slots found above it. ToList is needed so the
      // Add is possible.
      slots.Add(slot);
      return slots;
    }
  }
}
