/*
 * Shows the AssociateWithIpc option only while the selected Type and DeliveryType have at least
 * one compatible IPC article number, as returned by GetCompatibleIpcMlfbs from the
 * SoftwareControllerConfiguratorTriggeredAction base.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  internal sealed class IpcConnectionVisibility : SoftwareControllerConfiguratorTriggeredAction
  {
    public IpcConnectionVisibility( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        return new[] { "Type", "DeliveryType" };
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var compatibleIpcOptions = GetCompatibleIpcMlfbs( model );
      var associateWithIpcOption = SoftwareControllerConfiguratorStructureHelper.GetAssociateWithIpc( model );
      if (compatibleIpcOptions.Any())
      {
        associateWithIpcOption.Visible = true;
      }
      else
      {
        // The value is reset to false before hiding, so a hidden option can't keep an earlier true
        // that GetMlfb in the other actions would still read.
        associateWithIpcOption.Value = false;
        associateWithIpcOption.Visible = false;
      }
    }
  }
}
