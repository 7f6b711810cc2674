using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.DALRILIN_3RB2.Auto;

/// <summary>
/// Dies ist eine automatische Regel, die ein fehlendes Rack beim Dalrilin 3RB2 Device nachträglich erzeugt, 
/// sobald das Dalrilin 3RB2 Device im <see cref="ISolutionGraph"/> enthalten ist.
/// </summary>
public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
  /// <summary>Definiert, welche Anzahl der Trägersysteme in beim Gerät einsetzbar sind.</summary>
  public const int MustRackCount = 1;

  /// <summary>
  /// Adds a constraint only when the device has no unplugged rack at all. The graph and the device
  /// are passed as a two-element array that Then unpacks.
  /// </summary>
  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    if (deviceGraph is null)
    {
      return;
    }

    // Suche Gerät
    var device = GetDevice(deviceGraph);
    if (null == device)
    {
      return;
    }

    // Hole alle Trägersysteme am Gerät
    var devicesPluggedIn = device.GetArticlesUnplugged<Rack>(deviceGraph);

    // Gibt es gar keine?
    if (0 == devicesPluggedIn.Count())
    {
      WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }
  }

  /// <inheritdoc />
  public override void Then()
  {
    base.Then();

    var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

    foreach (var result in GetWhenResultObjects<object[]>())
    {
      // Skips any result that is not exactly the pair of device graph and device added in
      // OnDeviceSelected.
      if (result.Length != 2)
      {
        continue;
      }

      ISolutionGraph? deviceGraph = result[0] as ISolutionGraph;
      Device? device = result[1] as Device;

      if ((null == deviceGraph) || (null == device))
      {
        continue;
      }

      // Racks and slots are created in the global solution graph before the device subgraph is
      // rebuilt from it.
      Dalrilin3RB2Helper.CreateRacksAndSlots(solutionGraph, device);
      RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
    }

    // Fakt einfügen
    FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "DALRILIN_3RB2" == d.DeviceTypeId);
  }
}
