using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;

/// <summary>
/// Regel, die sicherstellt, dass ein Hauptmodul an den ersten Steckplatz eines Racks des Sitop Controllers gesteckt wird.
/// </summary>
public class SetMainArticleAutoRule : BaseDeviceAutoRule
{
  /// <inheritdoc />
  public SetMainArticleAutoRule()
  {
    RuleType = "Auto";
  }

  /// <summary>
  /// A main module is a member of either the 20A or the 40A main module group.
  /// </summary>
  private bool IsMainModule(string mlfb)
  {
    return (ProductService.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule20A")
            || ProductService.IsMemberOfArticleGroup(mlfb, "SitopPsu8600MainModule40A"));
  }

  /// <summary>
  /// For every rack whose slot at position 0 does not already hold a 20A or 40A main module, moves
  /// the first matching unplugged main module there. Racks without a slot at position 0 are
  /// skipped.
  /// </summary>
  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    Device device = GetDevice(deviceGraph);

    List<Rack> racks = deviceGraph.GetRacks(device).ToList();
    bool ruleApplied = false;

    foreach (Rack rack in racks)
    {
      Slot? slot = rack.GetSlots(deviceGraph)
        .FirstOrDefault(slot => slot.SlotPositionInRack == 0);

      if (slot is null)
      {
        continue;
      }

      // checke, ob sich schon ein aktiver Artikel im Steckplatz 0 befindet
      var article = slot.GetArticlesAll(deviceGraph,
        article => true).FirstOrDefault();

      // checke, ob sich im Steckplatz 0 das gewünschte Modul befindet
      if (article != null && IsMainModule(article.Mlfb))
      {
        continue;
      }

      // Hole das erste unplugged Modul, das das gewünschte Modul ist
      var module = device
        .GetArticlesUnplugged<Module>(deviceGraph)
        .FirstOrDefault(module =>
        {
          return IsMainModule(module.Mlfb);
        });

      if (module is null)
      {
        continue;
      }

      // Entferne vorhandenes Modul am Steckplatz 0
      ReplugModule(deviceGraph, module, slot);
      ruleApplied = true;
    }

    // rebuild device only if rule was applied
    if (ruleApplied)
    {
      // The device subgraph is only rebuilt when at least one rack changed. The constraint below
      // is added either way, so Then always runs and inserts the passed fact.
      RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
    }

    WhenResults.Add(
      new RuleConstraint()
      {
        Object = deviceGraph, Rule = this
      });
  }

  /// <summary>
  /// Unplugs the chosen module before deleting the slot's current articles, so the later removal
  /// cannot also remove it; only then is it plugged into the freed slot.
  /// </summary>
  private void ReplugModule(ISolutionGraph deviceGraph, Module module, Slot slot)
  {
    SolutionGraph.UnPlug(module);

    // alte Baugruppe am Steckplatz auch loeschen
    var oldModules = slot.GetArticlesAll(deviceGraph, false);
    SolutionGraph.Remove(oldModules);

    SolutionGraph.Plug(slot, module);
  }

  public override void Then()
  {
    base.Then();
    FactLocator.Insert(new RulePassedFact<SetMainArticleAutoRule>(), this);
  }

  /// <inheritdoc />
  public override bool When()
  {
    // only proceed once NotExistsRackAutoRule has been passed
    var rulePassed = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault();
    if (rulePassed == null)
    {
      return false;
    }


    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
  }
}
