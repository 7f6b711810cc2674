namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.Rule;

  /// <summary>
  /// BusinessRule that limits the number of port extenders of the device.
  /// </summary>
  public class ReachedMaxPortExtenderRule : BaseDeviceRuleScalanceXm400
  {
    public ReachedMaxPortExtenderRule()
    {
      this.RuleType = "Error";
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
    /// Tests if the number of port extenders exceeds the maximum of the central rack.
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

      var central = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault(rack => rack.RackType == "Central");

      if (null == central)
      {
        return;
      }

      // The limit comes from the central rack's product data, so each central rack type carries
      // its own maximum.
      var maxRacks = this.ProductService.GetArticlePropertyValue(central.Mlfb, "MaxExtensionRacks").AsInt();

      // Function extenders and power supply modules are not counted, e.g. two port extenders plus
      // one power supply against a maximum of two passes.
      if (device.GetArticlesUnplugged<Rack>(deviceGraph)
              .Where(ra => ra.RackType == "Extension")
              .Where(rack => !this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "FunctionExtender"))
              .Where(this.IsRackPortExtender)
              .Count() <= maxRacks)
      {
        return;
      }

      var violation = new RuleConstraintViolation
                      {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { central, maxRacks }
                      };

      this.ConstraintViolations.Add(violation);
      // Retracting the device and its graph stops further rules from reporting on a configuration
      // already marked as invalid.
      this.FactLocator.Retract(device);
      this.FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// An extender module that is also in the power supply group is a power supply, not a port
    /// extender.
    /// </summary>
    private bool IsRackPortExtender(Rack rack)
    {
      return this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "ExtenderModule")
             && !this.ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PowerSupply");
    }
  }
}
