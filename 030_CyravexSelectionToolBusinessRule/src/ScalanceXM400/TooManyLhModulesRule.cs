namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
  using System.Linq;
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.Business.SelectionTool.Model.Extensions;
  using Cyravex.Rule;

  /// <summary>
  /// BusinessRule that limits the number of LH modules in the central rack.
  /// </summary>
  public class TooManyLhModulesRule : BaseDeviceRuleScalanceXm400
  {
    private const int MaxLhModulesXm408_8C = 4;

    public TooManyLhModulesRule()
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
    /// Tests if the central rack holds too many LH modules.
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

      // Only this one central rack part number has an LH module limit. Devices with other central
      // racks are not checked.
      var centralRack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault(rack => rack.Mlfb == "6GK5408-8GS00-2AM2");

      if (null == centralRack)
      {
        return;
      }

      // Only modules plugged into the central rack are counted, not modules in extension racks.
      var hmModulesCount = centralRack.GetPluggedModules(deviceGraph).Where(IsLhModule).Count();

      // Up to four LH modules are allowed, e.g. four passes and five raises an error.
      if (hmModulesCount <= MaxLhModulesXm408_8C)
      {
        return;
      }

      var violation = new RuleConstraintViolation
                      {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { centralRack, MaxLhModulesXm408_8C }
                      };

      this.ConstraintViolations.Add(violation);
      // Retracting the device stops other rules from processing a configuration already flagged as
      // an error.
      this.FactLocator.Retract(device);
      this.FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// LH modules are identified by an explicit part-number list. A new LH variant must be added
    /// here or it will not be counted.
    /// </summary>
    private static bool IsLhModule(Module module)
    {
      return module.Mlfb == "6GK5991-1AE30-8AA0" || module.Mlfb == "6GK5991-1AE00-8AA0" || module.Mlfb == "6GK5992-1AQ00-8AA0" || module.Mlfb == "6GK5992-1AN00-8AA0"
             || module.Mlfb == "6GK5992-1AP00-8AA0";
    }
  }
}
