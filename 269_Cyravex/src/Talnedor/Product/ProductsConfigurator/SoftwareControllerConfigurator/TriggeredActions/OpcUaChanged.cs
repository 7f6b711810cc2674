/*
 * Keeps the OPC UA article number in step with the OpcUa flag, the controller type and the
 * delivery type. When the flag is on, the type picks one of two article pairs and the delivery
 * type picks within the pair; when it is off, the number is emptied.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  internal class OpcUaChanged : ProductsConfiguratorTriggeredAction
  {
    public OpcUaChanged( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "OpcUa";
        yield return "Type";
        yield return "DeliveryType";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var opcUaOption = SoftwareControllerConfiguratorStructureHelper.GetOpcUaOption( model );
      var opcUaMlfb = SoftwareControllerConfiguratorStructureHelper.GetOpcUaMlfb( model );
      // Reads Value without a HasValue check; InitializeMainPage gives this flag false as its
      // default.
      if (opcUaOption.Value)
      {
        var deliveryType = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption( model );
        // Type values not listed here leave the article number as it was.
        switch (SoftwareControllerConfiguratorStructureHelper.GetTypeOption( model ).Value)
        {
          case "SoftwareController.S71507.Standard":
          case "SoftwareController.S71507.Failsafe":
            // Only the DVD delivery type gets the first number and every other delivery type gets
            // the second; for example, S71507.Standard with a non-DVD delivery yields the number
            // ending 0BE00-1CA0.
            opcUaMlfb.Value = deliveryType.Value.Equals( "SoftwareController.DeliveryType.DVD" )
              ? "6ES7823-0BA00-1CA0"
              : "6ES7823-0BE00-1CA0";
            break;
          case "SoftwareController.S71508.Standard":
          case "SoftwareController.S71508.Failsafe":
          case "SoftwareController.S71508T.Standard":
          case "SoftwareController.S71508T.Failsafe":
            opcUaMlfb.Value = deliveryType.Value.Equals( "SoftwareController.DeliveryType.DVD" )
              ? "6ES7823-0BA00-1DA0"
              : "6ES7823-0BE00-1DA0";
            break;
        }
      }
      else
      {
        opcUaMlfb.Value = string.Empty;
      }
    }
  }
}
