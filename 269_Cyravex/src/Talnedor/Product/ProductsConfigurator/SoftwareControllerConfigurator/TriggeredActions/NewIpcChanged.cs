/*
 * Keeps the two IPC choices exclusive when the NewIpc flag changes. Choosing a new IPC clears the
 * existing IPC selection, and turning it off clears the compatible IPC selection.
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
  internal class NewIpcChanged : ProductsConfiguratorTriggeredAction
  {
    public NewIpcChanged( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "NewIpc";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      // Only the first changed option is read, and it must be an optional bool; anything else, or
      // a flag without a value, leaves both selections untouched.
      var newIpcOption = changedOptions.FirstOrDefault() as UserSelectionConfiguratorOptionalBool;
      if (null == newIpcOption)
      {
        return;
      }

      if (!newIpcOption.HasValue)
      {
        return;
      }

      var ipcOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption( model );
      var compatibleIpcsOption = SoftwareControllerConfiguratorStructureHelper.GetCompatibleIpcOption( model );
      // True and false each clear exactly one option; neither branch sets a value.
      if (newIpcOption.Value)
      {
        ipcOption.ClearValue();
      }
      else
      {
        compatibleIpcsOption.ClearValue();
      }
    }
  }
}
