/*
 * Takes cables added in the current change-tracking transaction under the NetworkArticle container
 * and joins the network interfaces behind each cable's ports into one network. A virtual interface
 * is replaced by a real interface of the same network type on its parent article. A cable is
 * skipped when its ports lead to one distinct interface or to more than one already-connected
 * interface. Otherwise Connect either builds a new network for two interfaces on different devices
 * or attaches the free interface to the other's network, then applies networking defaults. When
 * marks the rule done each time it passes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
  public class CreateNetworkForCableAutoRule : BaseRule
  {
    public CreateNetworkForCableAutoRule()
    {
      RuleType = "Auto";
    }
    private void Connect(List<NetworkInterface> networkInterfaces, ITransmissionMedium cable)
    {
      // The first interface is the first one not yet on a network and the second is any other;
      // example: [A on a network, B free] gives first B and second A, so B joins A's network. If
      // all are connected, first is null and nothing happens.
      var firstNetworkInterface = networkInterfaces.FirstOrDefault(n => !NetworkHelper.IsConnected(SolutionGraph, n));
      var secondNetworkInterface = networkInterfaces.FirstOrDefault(n => n != firstNetworkInterface);

      if (firstNetworkInterface == null || secondNetworkInterface == null) return;

      // The network comes from the second interface; if it has none, both interfaces are free and
      // a new network is needed.
      var network = NetworkHelper.GetNetwork(SolutionGraph, secondNetworkInterface);

      if (null == network)
      {
        var firstDevice = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, firstNetworkInterface);
        var secondDevice = NetworkHelper.GetDeviceForNetworkInterface(SolutionGraph, secondNetworkInterface);

        // Two interfaces on the same device don't get a network of their own.
        if (firstDevice == secondDevice)
        {
          return;
        }

        var networkType = firstNetworkInterface.NetworkType;
        // Profinet interfaces get an Ethernet network; every other type is used as it stands.
        if (networkType == "Profinet") networkType = "Ethernet";

        network = SolutionFactory.CreateNetwork(networkType);
        network.Name = cable.MediumName;
        SolutionGraph.GetSolution().Add(network, SolutionGraph);
        NetworkHelper.Connect(SolutionGraph, firstNetworkInterface, network);
        NetworkHelper.Connect(SolutionGraph, secondNetworkInterface, network);
      }
      else
      {
        var device = SolutionGraph.GetDevice(firstNetworkInterface);

        // Joining is skipped when the first interface's device is already on that network through
        // another interface.
        if (NetworkHelper.GetConnectedDevices(SolutionGraph, network).Contains(device))
        {
          return;
        }

        NetworkHelper.Connect(SolutionGraph, firstNetworkInterface, network);
      }

      // Reached only after a network was created or joined; each early return above skips the
      // defaults.
      RuleHelper.SetNetworkingDefaults(ProductService, SolutionGraph, network);
    }

    private IEnumerable<Cable> GetCables(ArticleContainer container)
    {
      // Each recorded entry is read as a list holding the changed object at index 0 and the change
      // kind at index 1; only Cables recorded as added whose parent is the given container pass.
      return FactLocator.ResolveGlobal<IChangeTrackingService>().Manager.Transaction.RecordingStrategy.RecordedObjects.
        Select(o => o.ToList()).
        Where(IsAdd).
        Select(a => a[0]).
        OfType<Cable>().
        Where(c => SolutionGraph.GetParent<ArticleContainer>(c) == container);
    }

    /// <summary>
    /// Lazily yields one interface per port at most: a virtual interface whose article has no
    /// parent, or whose parent has no real interface of the same type, yields nothing, so the
    /// result can be shorter than the port list. Two virtual ports on one parent can map to the
    /// same real interface.
    /// </summary>
    private IEnumerable<NetworkInterface> GetNetworkInterfaces(IEnumerable<Port> ports)
    {
      foreach (var port in ports)
      {
        var networkInterface = NetworkHelper.GetNetworkInterface(SolutionGraph, port);

        if (networkInterface.IsVirtual)
        {
          var article = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
          var parentArticle = SolutionGraph.GetParent<Article>(article);

          if (null == parentArticle)
          {
            continue;
          }

          var realNetworkInterface = parentArticle.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(n => !n.IsVirtual && n.NetworkType == networkInterface.NetworkType);

          if (null != realNetworkInterface)
          {
            yield return realNetworkInterface;
          }

          continue;
        }

        yield return networkInterface;
      }
    }

    private static bool IsAdd(List<object> list)
    {
      // The type check comes first so the cast can't fail on a non-action value.
      return list[1] is NotifyCollectionChangedAction && (NotifyCollectionChangedAction)list[1] == NotifyCollectionChangedAction.Add;
    }

    public override void Then()
    {
      base.Then();

      var container = SolutionGraph.GetArticleContainer("NetworkArticle");
      if (null == container) return;

      // ToList fixes the cable set before Connect starts adding networks to the solution.
      foreach (var cable in GetCables(container).ToList())
      {
        var ports = NetworkHelper.GetPorts(SolutionGraph, cable);
        var networkInterfaces = GetNetworkInterfaces(ports).ToList();

        // Example: two virtual ports that resolve to the same real interface leave one distinct
        // interface, and the cable is skipped. With no interfaces at all the count is 0, so
        // Connect is called and returns because it finds no first interface.
        if (networkInterfaces.Distinct().Count() == 1) continue;
        // Two or more connected interfaces mean the cable's ends are already networked.
        if (networkInterfaces.Count(n => NetworkHelper.IsConnected(SolutionGraph, n)) > 1) continue;

        Connect(networkInterfaces, cable);
      }
    }

    public override bool When()
    {
      if (!base.When()) return false;

      // Marked in When, so the rule counts as done before Then runs.
      MarkAsDone<CreateNetworkForCableAutoRule>();

      return true;
    }
  }
}
