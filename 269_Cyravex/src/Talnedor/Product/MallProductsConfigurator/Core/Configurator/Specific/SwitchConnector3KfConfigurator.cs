/*
 * Builds the configurator for the "3KF" Kmat with default articles, default modifiers and a
 * DefaultResultProcessor. It sets only the default-article text id and chooses between two HTML
 * resources by IsPreviouslyConfigured.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific;

internal class SwitchConnector3KfConfigurator : ExternalConfiguratorBase
{
    public SwitchConnector3KfConfigurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        IDefaultHtmlModifierFactory modifiers,
        DefaultResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers, resultProcessor)
    {
    }

    /// <summary>
    /// Only DefaultArticleTextId is set; other ids keep their TextIds defaults.
    /// </summary>
    public override TextIds TextIds => new() { DefaultArticleTextId = "3KFConfigurator.Description" };

    /// <summary>
    /// The variant's own text id is what the start option uses.
    /// </summary>
    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3KF", TextId = "SwitchConnector3KF.StartConfig" }.Yield();

    /// <summary>
    /// Shows the "First" resource until IsPreviouslyConfigured is true.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.SwitchConnector3KfFirst
            : MallProductsResources.SwitchConnector3Kf;
}
