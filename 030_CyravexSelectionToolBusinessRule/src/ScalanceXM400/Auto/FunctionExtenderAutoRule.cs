/*
 * Moves adaptation frames of Scalance XM400 devices so that none sits at or behind an ordinary
 * rack. When waits for the rack-creation and rack-info rules and then selects devices.
 * OnDeviceSelected queues each device that holds an adaptation frame and records a passed fact for
 * the others. Then compares positions for each queued device and rewrites its subgraph only when a
 * frame is out of place.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.SelectionTool.Business.Rules.Base;
  using Cyravex.Rule.Fact;
  using Cyravex.Rule;

  public class FunctionExtenderAutoRule : BaseExtenderAutoRule
  {
    public FunctionExtenderAutoRule()
    {
      RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = this.GetDevice(deviceGraph);
      var racks = deviceGraph.GetRacks(device).ToList();

      if (racks.Any(rack => rack.Mlfb == "9AE4140-2AA00"))
      {
        this.WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        return;
      }

      this.FactLocator.Insert(new RulePassedFact<FunctionExtenderAutoRule>(), this);
    }

    public override void Then()
    {
      base.Then();
      var solution = FactLocator.ResolveGlobal<ISolutionGraph>();

      foreach (var deviceGraph in this.GetWhenResultObjects<ISolutionGraph>())
      {
        var device = this.GetDevice(deviceGraph);
        var racks = deviceGraph.GetRacks(device).ToList();

        var adaptorsFrame = racks.Where(rack => rack.Mlfb == "9AE4140-2AA00").ToList();
        var otherRacks = racks.Except(adaptorsFrame).ToList();

        // Max throws on an empty list, but a queued device always has an adaptation frame. A device
        // holding only adaptation frames has no other rack, which then counts as lying behind them.
        var highestAdapter = adaptorsFrame.Max(rack => rack.GetPosition(deviceGraph));
        var lowestRack = otherRacks.Select(rack => rack.GetPosition(deviceGraph)).DefaultIfEmpty(int.MaxValue).Min();

        // For example, frames at positions 1 and 3 with other racks at 2 and 4 give 3 >= 2, so the
        // racks are repositioned. Frames at 1 with others at 2 and 3 give 1 < 2, so nothing
        // changes.
        if (highestAdapter >= lowestRack)
        {
          this.SetExtendersRackPostion(deviceGraph, adaptorsFrame, otherRacks);
          RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solution, FactLocator);
        }
      }

      // This is inserted after the loop whether or not any device was changed.
      FactLocator.Insert(new RulePassedFact<FunctionExtenderAutoRule>(), this);
    }

    public override bool When()
    {
      if (!this.IsDone<NotExistsRackAutoRule>())
      {
        return false;
      }

      if (!this.IsDone<SetRackInfoAutoRule>())
      {
        return false;
      }

      // When still returns true if base.When fails, as long as both prerequisites are done.
      if (base.When())
      {
        IterateDevices(device => device.DeviceTypeId == "ScalanceXM400");
      }

      return true;
    }
  }
}
