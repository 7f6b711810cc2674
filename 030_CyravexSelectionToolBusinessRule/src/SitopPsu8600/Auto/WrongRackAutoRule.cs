/*
 * Finds unplugged racks with one specific order number on each SitopPsu8600 device. In Then, each
 * such rack gets a different order number, its rack type is cleared and its proposed order
 * quantity is reset to zero, and the device subgraph is rebuilt. A passed fact for this rule is
 * then inserted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;

/// <summary>
/// Regel, wenn das falsches Rack gewählt wurde
/// </summary>
public class WrongRackAutoRule : BaseDeviceAutoRule
{
  /// <inheritdoc />
  public WrongRackAutoRule()
  {
    RuleType = "Auto";
  }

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

    // Only an exact match of the order number counts. Once Then has rewritten it, the rack no
    // longer matches on a later evaluation.
    var racks = device.GetArticlesUnplugged<Rack>(deviceGraph)
      .Where(rack => rack.Mlfb == "TST_0000029-PSU-8600");

    foreach (var rack in racks)
    {
      var wrongRackObject = new WrongRackObject(rack, device, deviceGraph);
      // There is one constraint per matching rack, so a device with two such racks has its
      // subgraph rebuilt twice in Then.
      WhenResults.Add(new RuleConstraint(wrongRackObject, this));
    }
  }

  /// <inheritdoc />
  public override void Then()
  {
    base.Then();

    foreach (var wrongRackObject in GetWhenResultObjects<WrongRackObject>())
    {
      // Nummer ersetzen, Typ löschen und Anzahl zurücksetzen
      wrongRackObject.Rack.Mlfb = "6ES5710-8MA11";
      wrongRackObject.Rack.RackType = null;
      wrongRackObject.Rack.ProposedOrderQuantity = 0;

      // Gerät neu erstellen
      RuleHelper.ReplaceDeviceSubGraph(wrongRackObject.DeviceGraph, wrongRackObject.Device, this, SolutionGraph, FactLocator);
    }

    // Fakt einfügen
    FactLocator.Insert(new RulePassedFact<WrongRackAutoRule>(), this);
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
  }
}
