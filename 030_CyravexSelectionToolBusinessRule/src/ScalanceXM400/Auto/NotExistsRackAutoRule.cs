/*
 * Gives each Scalance XM400 device that lacks a central rack a new rack copied from a Rack fact.
 * OnDeviceSelected queues devices with no rack of type Central and records a passed fact for the
 * others. Then copies the resolved Rack into every queued device and replaces its subgraph.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.SelectionTool.Business.Rules.Base;
  using Cyravex.Rule.Fact;
  using Cyravex.Rule;

  public class NotExistsRackAutoRule : BaseDeviceAutoRule
  {
    public NotExistsRackAutoRule()
    {
      this.RuleType = "Auto";
    }

    public override bool When()
    {
      if (!base.When())
      {
        return false;
      }

      return this.IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
    }

    public override void Then()
    {
      base.Then();
      var solution = FactLocator.ResolveGlobal<ISolutionGraph>();
      var deviceGraphs = this.GetWhenResultObjects<ISolutionGraph>();

      // Only the first Rack resolved for this rule is used. If none exists, queued devices stay
      // unchanged, but the passed fact is still inserted.
      Rack rack = this.FactLocator.Resolve<Rack>(this).FirstOrDefault();

      if (null != rack)
      {
        foreach (var deviceGraph in deviceGraphs)
        {
          var device = this.GetDevice(deviceGraph);
          var newRack = SolutionFactory.CreateRack(rack.Mlfb);

          // Every property except Id is copied, so the new rack keeps the Id from CreateRack while
          // taking the template's other properties.
          foreach (var item in rack.GetPropertyDictionary().Where(n => n.Key != nameof(Identifiable.Id)))
          {
            newRack.AddProperty(item.Key, item.Value);
          }

          // Each device gets one rack, which is ordered only if the device itself is ordered.
          newRack.ProposedOrderQuantity = 1;
          newRack.RackType = rack.RackType;
          newRack.IsOrder = device.IsOrder;
          newRack.Name = rack.Name;
          device.Add(newRack, solution);
          RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solution, FactLocator);
        }
      }

      FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = this.GetDevice(deviceGraph);
      var racks = deviceGraph.GetRacks(device).ToList();

      // All is true on an empty list, so a device without racks is queued either way. Any device
      // with at least one Central rack passes.
      if (!racks.Any() || racks.All(rack => rack.RackType != "Central"))
      {
        this.WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        return;
      }

      FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }
  }
}
