/*
 * Builds the configurator for the "VacuumContactor_3TF6" Kmat with default articles, default
 * modifiers and a ListResultProcessor. It takes no connection info and uses
 * ExternalConfiguratorConnectionInfo.Empty. Its BaseHtml is an empty string, so only the base's
 * handling of empty HTML decides what content is produced.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific
{
    internal class VacuumContactor3Tf6Configurator : ExternalConfiguratorBase
    {
        /// <summary>
        /// Has no connection-info parameter, unlike the other ExternalConfiguratorBase subclasses
        /// here.
        /// </summary>
        public VacuumContactor3Tf6Configurator(
            Device forDevice,
            ISolutionGraph inSolutionGraph,
            IDefaultHtmlModifierFactory modifiers,
            ListResultProcessor resultProcessor) :
            base(
                forDevice,
                new DefaultArticleProvider(inSolutionGraph),
                ExternalConfiguratorConnectionInfo.Empty, 
                modifiers,
                resultProcessor)
        {
        }

        /// <summary>
        /// Only the header and default-article ids are set.
        /// </summary>
        public override TextIds TextIds => new()
        {
            HeaderTextId = "VacuumContactor_3TF6.Header",
            DefaultArticleTextId = "VacuumContactor_3TF6_Description"
        };

        protected override IEnumerable<ConfiguratorVariant> Variants =>
            new ConfiguratorVariant
            {
                Kmat = "VacuumContactor_3TF6",
                TextId = "VacuumContactor_3TF6.StartConfig"
            }.Yield();

        /// <summary>
        /// Returns the same empty string whether or not IsPreviouslyConfigured is true.
        /// </summary>
        protected override string BaseHtml => string.Empty;
    }
}
