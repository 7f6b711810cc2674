/*
 * Applies the inherited unplugged-module check as a warning, narrowing When to Scalance XM400
 * devices once the base check passes.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
  using Cyravex.Business.SelectionTool.Model;
  using Cyravex.SelectionTool.Business.Rules.Base;

  public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
  {
    public UnpluggedModulesInDeviceRule()
    {
      this.RuleType = "Warning";
    }

    public override bool When()
    {
      if (!base.When())
      {
        return false;
      }

      return this.IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
    }
  }
}
