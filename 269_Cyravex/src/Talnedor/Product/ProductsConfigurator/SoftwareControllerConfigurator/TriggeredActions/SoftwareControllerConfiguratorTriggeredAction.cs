/*
 * Base class for software controller triggered actions that shares a lookup of IPC articles
 * compatible with the selected controller. The lookup reads type, delivery type and the
 * AssociateWithIpc flag from the main page. It builds the controller MLFB with
 * SoftwareControllerConfigurationHelper.GetMlfb. It then passes that MLFB, with the product
 * service, to InvalidIpcMlfbsForSoftwareControllerHelper.GetCompatibleIpcs.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;
using Cyravex.Business.SelectionTool.Specific.IPC;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Base class for SoftwareControllerConfigurator trigger actions.
    /// </summary>
    internal abstract class SoftwareControllerConfiguratorTriggeredAction : ProductsConfiguratorTriggeredAction
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SoftwareControllerConfiguratorTriggeredAction"/> class.
        /// </summary>
        protected SoftwareControllerConfiguratorTriggeredAction(ProductsConfiguratorMetaInfos metaInfos) : base(metaInfos)
        {
        }

        protected IEnumerable<string> GetCompatibleIpcMlfbs(IGraph model)
        {
            UserSelectionConfiguratorOptionalString typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption(model);
            UserSelectionConfiguratorOptionalString deliveryTypeOption = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption(model);
            UserSelectionConfiguratorOptionalBool associateWithIpc = SoftwareControllerConfiguratorStructureHelper.GetAssociateWithIpc(model);

            // Without both type and delivery type no controller article can be built, so an empty
            // sequence is returned and the helpers are not called.
            if (typeOption.HasValue == false || deliveryTypeOption.HasValue == false)
            {
                return Array.Empty<string>();
            }

            // Here the IPC argument is the AssociateWithIpc value, whereas
            // SoftwareControllerArticles passes whether ExistingIpc has a value.
            return InvalidIpcMlfbsForSoftwareControllerHelper.GetCompatibleIpcs(
                SoftwareControllerConfigurationHelper.GetMlfb(
                    typeOption.Value!,
                    deliveryTypeOption.Value!,
                    ProductsConfiguratorMetaInfos.ProductService,
                    associateWithIpc.Value), 
                ProductsConfiguratorMetaInfos.ProductService);
        }
    }
}
