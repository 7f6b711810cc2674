/*
 * Automatic step that runs the inherited network interface handling for Scalance XM400 devices
 * once the rack-creation and rack-info rules are done.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
  using Cyravex.SelectionTool.Business.Rules.Base;
  using Cyravex.Business.SelectionTool.Model;

  public class CreateDc24VoltNetworkInterfaceAutoRule : BaseSwitchDc24VoltNetworkInterfaceAutoRule
  {
    public override void Then()
    {
      base.Then();
      this.MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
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

      if (!base.When())
      {
        return false;
      }

      // The result of IterateDevices is discarded, so When returns true after the prerequisites
      // and base check pass, even if no XM400 device matches.
      this.IterateDevices(device => device.DeviceTypeId == "ScalanceXM400");

      return true;
    }
  }
}
