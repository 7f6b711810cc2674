/*
 * Configures 3WA air circuit breakers on top of ExternalConfiguratorBase, which receives an
 * article provider built from the solution graph, the connection info, the default modifiers and
 * the list result processor. The class supplies its text id, a single variant with KMAT "3WA", and
 * picks one of two HTML resources depending on whether the device was configured before.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific
{
    internal class AirCircuitBreakers3WaConfigurator : ExternalConfiguratorBase
    {
        public AirCircuitBreakers3WaConfigurator(
            Device forDevice,
            ISolutionGraph inSolutionGraph,
            ExternalConfiguratorConnectionInfo connectionInfo,
            IDefaultHtmlModifierFactory modifiers,
            ListResultProcessor resultProcessor) : base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers, resultProcessor)
        {
        }

        /// <summary>
        /// Builds a new TextIds object on every access.
        /// </summary>
        public override TextIds TextIds => new TextIds
        {
            DefaultArticleTextId = "AirCircuitBreakers3WA.Description"
        };

        /// <summary>
        /// Yield wraps the one variant in a sequence, so this configurator offers exactly one
        /// variant.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<ConfiguratorVariant> Variants => new ConfiguratorVariant
        {
            Kmat = "3WA",
            TextId = "AirCircuitBreakers3WA.StartConfig"
        }.Yield();

        /// <summary>
        /// IsPreviouslyConfigured comes from the base class; false selects the first-time resource
        /// and true selects the follow-up one.
        /// </summary>
        protected override string BaseHtml => IsPreviouslyConfigured ? MallProductsResources.AirCircuitBreaker3WA : MallProductsResources.AirCircuitBreaker3WAFirst;
    }
}
