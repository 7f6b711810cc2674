namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.Rule;

  /// <summary>
  /// BusinessRule that warns when PoE port extenders have too few power supplies.
  /// </summary>
  public class PortExtenderNeedsPowerSupplyRule : BaseDeviceRuleScalanceXm400
  {
    public PortExtenderNeedsPowerSupplyRule()
    {
      this.RuleType = "Warning";
    }

    /// <summary>
    /// Result will decide, if the BusinessRule applies to a fact of our fact database.
    /// This rule will be evaluated and if there are results it will apply.
    /// </summary>
    /// <returns>
    /// True, if we have facts in our fact database for this business rule.
    /// </returns>
    public override bool When()
    {
      if (!base.When())
      {
        return false;
      }

      return this.IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
    }

    /// <summary>
    /// Tests if the extension racks hold at least two power supplies per PoE port extender.
    /// </summary>
    /// <param name="deviceGraph">
    /// Contains a device.
    /// </param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      if (null == deviceGraph)
      {
        return;
      }

      var device = this.GetDevice(deviceGraph);

      if (null == device)
      {
        return;
      }

      // Without a central rack the configuration is incomplete, so the check is skipped.
      var central = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault(rack => rack.RackType == "Central");

      if (null == central)
      {
        return;
      }

      var extensionRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => ra.RackType == "Extension").ToList();
      var extensionRacksWithPortExtender = extensionRacks.Where(rack => this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PoePortExtender")).ToList();

      // Without PoE port extenders there is no requirement, so the check ends here.
      if (!extensionRacksWithPortExtender.Any())
      {
        return;
      }

      // Each PoE port extender needs two power supplies, e.g. three extender racks require at
      // least six power supply racks.
      var minPowerSupplies = extensionRacksWithPortExtender.Count * 2;

      // Power supplies are counted among the extension racks only, so a supply in the central rack
      // does not count toward the minimum.
      if (extensionRacks.Where(rack => this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PowerSupply")).ToList().Count >= minPowerSupplies)
      {
        return;
      }

      // InvolvedObjects is empty because the message needs no values. The facts are not retracted,
      // since this is only a warning.
      var violation = new RuleConstraintViolation
                      {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { }
                      };

      this.ConstraintViolations.Add(violation);
    }
  }
}
