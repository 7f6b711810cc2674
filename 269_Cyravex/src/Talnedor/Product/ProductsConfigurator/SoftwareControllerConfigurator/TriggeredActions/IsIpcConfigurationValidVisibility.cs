/*
 * Shows a validation warning when the chosen existing IPC doesn't fit the selected software
 * controller, checking again whenever Type, DeliveryType, AssociateWithIpc or ExistingIpc changes.
 * IsConfiguredIpcValid looks up the IPC device in the solution graph and takes its first ordered
 * module article. It builds the controller article number and asks
 * InvalidIpcMlfbsForSoftwareControllerHelper whether the pair is allowed. The warning is visible
 * exactly when that check returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  internal class IsIpcConfigurationValidVisibility : ProductsConfiguratorTriggeredAction
  {
    public IsIpcConfigurationValidVisibility( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "Type";
        yield return "DeliveryType";
        yield return "AssociateWithIpc";
        yield return "ExistingIpc";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var validationWarning = SoftwareControllerConfiguratorStructureHelper.GetIsIpcConfigurationValidOption( model );
      validationWarning.Visible = !IsConfiguredIpcValid( model );
    }

    /// <summary>
    /// Each missing piece counts as valid: no IPC selected, no type or delivery type, an id not
    /// found in the solution graph, or a device without an ordered module all return true, so the
    /// warning only appears for a complete combination the helper rejects.
    /// </summary>
    private bool IsConfiguredIpcValid( IGraph model )
    {
      var solutionGraph = ProductsConfiguratorMetaInfos.SolutionGraph;
      var exsistingIpcOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption( model );
      if (!exsistingIpcOption.HasValue)
      {
        return true;
      }

      var typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption( model );
      if (!typeOption.HasValue)
      {
        return true;
      }

      var deliveryTypeOption = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption( model );
      if (!deliveryTypeOption.HasValue)
      {
        return true;
      }

      var ipc = solutionGraph.GetIdentifiable<Device>( exsistingIpcOption.Value );
      if (null == ipc)
      {
        return true;
      }

      var ipcModule = ipc.GetArticlesAllWithOrderOnly<Module>( solutionGraph, false ).FirstOrDefault();
      if (null == ipcModule)
      {
        return true;
      }

      // Always built with false for AssociateWithIpc, so the check uses the same number whatever
      // that flag says.
      var softwareControllerMlfb = SoftwareControllerConfigurationHelper.GetMlfb(
        typeOption.Value, deliveryTypeOption.Value, ProductsConfiguratorMetaInfos.ProductService, false );
      return InvalidIpcMlfbsForSoftwareControllerHelper.IsIpcMlfbValid(
        ipc.DeviceTypeId, ipcModule.Mlfb, softwareControllerMlfb );
    }
  }
}
