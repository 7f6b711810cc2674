/*
 * Refreshes the list of existing IPCs offered to the user when the Type or DeliveryType option
 * changes. It builds the controller article number from the type, the delivery type and the
 * AssociateWithIpc flag. It then asks the configuration helper which IPCs in the solution graph
 * fit that number. The base class sets the result as the available values and tries to select a
 * value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  /// <summary>
  /// Recomputes the existing IPC choices whenever the controller type or delivery type changes,
  /// since the offered IPCs depend on the controller article number.
  /// </summary>
  internal class ExistingIpcChanged : ProductsConfiguratorTriggeredAction
  {
    public ExistingIpcChanged( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "Type";
        yield return "DeliveryType";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption( model );
      var deliveryTypeOption = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption( model );
      var associateWithIpcOption = SoftwareControllerConfiguratorStructureHelper.GetAssociateWithIpc( model );
      // Without both a type and a delivery type no article number can be built, so the offered IPC
      // list is left as it was.
      if (!typeOption.HasValue || !deliveryTypeOption.HasValue)
      {
        return;
      }

      var softwareControllerMlfb = SoftwareControllerConfigurationHelper.GetMlfb(
        typeOption.Value,
        deliveryTypeOption.Value,
        ProductsConfiguratorMetaInfos.ProductService,
        associateWithIpcOption.Value );
      var existingIpcOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption( model );
      var availableIpcValues = SoftwareControllerConfigurationHelper.GetExistingIpc(
        ProductsConfiguratorMetaInfos.ProductService, ProductsConfiguratorMetaInfos.SolutionGraph, existingIpcOption, softwareControllerMlfb );
      // InitializeMainPage makes the same call for this option, so both paths fill the existing
      // IPC list the same way.
      SetAvailableValuesAndTrySelectValue( existingIpcOption, availableIpcValues );
    }
  }
}
