/*
 * On each configurator device, finds the ordered interface-group articles that have no network
 * interfaces yet and records them, with the device and its graph, as one constraint. Then assigns
 * interfaces and ports to each recorded article in the global solution graph and rebuilds that
 * device's subgraph. It also inserts a passed fact for this rule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.DalrilinAct.ValueObject;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto;

/// <summary>
/// Regel, welche Netzwerkschnittstellen am Gerät setzt
/// </summary>
public class NetworkInterfacesAndPortsAutoRule : BaseDeviceAutoRule
{
  /// <inheritdoc />
  public NetworkInterfacesAndPortsAutoRule()
  {
    RuleType = "Auto";
  }

  /// <summary>
  /// Resolved from the fact locator on every access rather than kept in a field.
  /// </summary>
  protected IGroupService GroupService => FactLocator.ResolveGlobal<IGroupService>();

  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    if (deviceGraph is null)
    {
      return;
    }

    var device = GetDevice(deviceGraph);
    if (null == device)
    {
      return;
    }

    var articles = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph)
      .Where(module =>
        GroupService.IsMemberOfGroup(module.Mlfb, "Interfacemodule"))
      .ToList();

    // A device without interface modules adds no constraint, so Then never touches it.
    if (!articles.Any())
    {
      return;
    }

    var noNetworkInterfaceModules = new List<Article>();
    foreach (var module in articles)
    {
      if (!module.GetNetworkInterfaces(deviceGraph).Any())
      {
        noNetworkInterfaceModules.Add(module);
      }
    }

    // If every interface module already has interfaces, nothing is recorded and Then leaves this
    // device alone.
    if (!noNetworkInterfaceModules.Any())
    {
      return;
    }

    var networkInterfacesAndPorts = new NetworkInterfacesAndPorts(noNetworkInterfaceModules, device, deviceGraph);

    WhenResults.Add(new RuleConstraint(networkInterfacesAndPorts, this));
  }

  public override void Then()
  {
    base.Then();

    foreach (var networkInterfacesAndPortsObject in GetWhenResultObjects<NetworkInterfacesAndPorts>())
    {
      var applesRule = false;
      foreach (var article in networkInterfacesAndPortsObject.Articles)
      {
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
        applesRule = true;
      }

      // The subgraph is rebuilt only if at least one article was updated. OnDeviceSelected records
      // only non-empty lists, so this holds for every recorded device.
      if (applesRule)
      {
        RuleHelper.ReplaceDeviceSubGraph(networkInterfacesAndPortsObject.DeviceGraph, networkInterfacesAndPortsObject.Device, this, SolutionGraph, FactLocator);
      }
    }

    // Fakt einfügen
    FactLocator.Insert(new RulePassedFact<NetworkInterfacesAndPortsAutoRule>(), this);
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "DalrilinActConfigurator" == d.DeviceTypeId);
  }
}
