/*
 * Turns the software controller selections into article tuples of number and quantity. Add-on
 * articles come first: the safe kinematics, OPC UA and ProDiag MLFB options are each yielded when
 * they hold a non-empty value. Triggered actions such as SafeKinematicsChanged write those values.
 * After the add-ons, the controller article itself is derived from the type and delivery type
 * through SoftwareControllerConfigurationHelper.GetMlfb, using the product service from the base
 * class.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Helper;
using System;
using System.Collections.Generic;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.ArticleActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Determines articles depending on the options set by the user.
    /// </summary>
    internal class SoftwareControllerArticles : SoftwareControllerConfiguratorArticleActions
    {
        public SoftwareControllerArticles(ProductsConfiguratorMetaInfos metaInfos) : base(metaInfos)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            UserSelectionConfiguratorOptionalString safeKinematicsMlfb = SoftwareControllerConfiguratorStructureHelper.GetSafeKinematicsMlfb(model);
            if (string.IsNullOrEmpty(safeKinematicsMlfb.Value) == false)
            {
                yield return new Tuple<string, int>(safeKinematicsMlfb.Value, 1);
            }

            UserSelectionConfiguratorOptionalString opcUaMlfb = SoftwareControllerConfiguratorStructureHelper.GetOpcUaMlfb(model);
            if (string.IsNullOrEmpty(opcUaMlfb.Value) == false)
            {
                yield return new Tuple<string, int>(opcUaMlfb.Value, 1);
            }

            UserSelectionConfiguratorOptionalString proDiagMlfb = SoftwareControllerConfiguratorStructureHelper.GetProDiagMlfb(model);
            UserSelectionConfiguratorOptionalInt proDiagCountOption = SoftwareControllerConfiguratorStructureHelper.GetProDiagCount(model);
            // ProDiag is the only add-on whose quantity is not fixed at 1; it takes the
            // ProDiagCount option value as it is.
            if (string.IsNullOrEmpty(proDiagMlfb.Value) == false)
            {
                yield return new Tuple<string, int>(proDiagMlfb.Value, proDiagCountOption.Value);
            }

            UserSelectionConfiguratorOptionalString typeOption = SoftwareControllerConfiguratorStructureHelper.GetTypeOption(model);
            UserSelectionConfiguratorOptionalString deliveryTypeOption = SoftwareControllerConfiguratorStructureHelper.GetDeliveryTypeOption(model);

            // Ends the sequence without a controller article when type or delivery type is unset
            // or the type value is null. Add-on tuples already yielded stay in the result.
            if (typeOption.HasValue == false || deliveryTypeOption.HasValue == false || typeOption.Value == null)
            {
                yield break;
            }

            UserSelectionConfiguratorOptionalString existingIpcMlfbOption = SoftwareControllerConfiguratorStructureHelper.GetExistingIpcOption(model);
            // The last argument is whether the ExistingIpc option has a value, not that option's
            // text.
            string mlfb = SoftwareControllerConfigurationHelper.GetMlfb(
                typeOption.Value,
                deliveryTypeOption.Value,
                ProductsConfiguratorMetaInfos.ProductService,
                existingIpcMlfbOption.HasValue);

            // A null, empty or whitespace result from GetMlfb yields no controller article.
            if (!string.IsNullOrWhiteSpace(mlfb))
            {
                yield return new Tuple<string, int>(mlfb, 1);
            }
        }
    }
}
