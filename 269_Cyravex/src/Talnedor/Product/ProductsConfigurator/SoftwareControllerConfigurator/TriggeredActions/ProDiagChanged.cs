/*
 * Derives the ProDiag license count and article number from the ProDiag flag, the number of tags
 * and the delivery type. With the flag off or zero tags, both are cleared. Up to 1000 tags, the
 * count grows in steps of 250 and uses one article pair; beyond that, a single license of another
 * pair is used.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
  internal class ProDiagChanged : ProductsConfiguratorTriggeredAction
  {
    private const string Dvd = "SoftwareController.DeliveryType.DVD";

    public ProDiagChanged( ProductsConfiguratorMetaInfos metaInfos )
      : base( metaInfos )
    {
    }

    public override IEnumerable<string> Triggers
    {
      get
      {
        yield return "DeliveryType";
        yield return "ProDiag";
        yield return "NumberTags";
      }
    }

    public override void Execute( IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions )
    {
      var proDiagOption = SoftwareControllerConfiguratorStructureHelper.GetProDiagOption( model );
      var proDiagMlfb = SoftwareControllerConfiguratorStructureHelper.GetProDiagMlfb( model );
      var proDiagCount = SoftwareControllerConfiguratorStructureHelper.GetProDiagCount( model );
      var numberTags = SoftwareControllerConfiguratorStructureHelper.GetNumberTags( model );
      if (!proDiagOption.Value || numberTags.Value == 0)
      {
        proDiagCount.Value = 0;
        proDiagMlfb.Value = string.Empty;
        return;
      }

      var deliveryType = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption( model );
      // Example: 600 tags gives 600 / 250 = 2.4, rounded up to 3, and 250 gives exactly 1;
      // dividing by a decimal keeps the fraction that integer division would drop.
      if (numberTags.Value > 0 && numberTags.Value <= 1000)
      {
        proDiagCount.Value = (int)Math.Ceiling( numberTags.Value / 250m );
        proDiagMlfb.Value = deliveryType.Value.Equals( Dvd ) ? "6ES7823-0AA00-1AA0" : "6ES7823-0AE00-1AA0";
      }
      else
      {
        proDiagCount.Value = 1;
        proDiagMlfb.Value = deliveryType.Value.Equals( Dvd ) ? "6ES7823-0AA00-1DA0" : "6ES7823-0AE00-1DA0";
      }
    }
  }
}
