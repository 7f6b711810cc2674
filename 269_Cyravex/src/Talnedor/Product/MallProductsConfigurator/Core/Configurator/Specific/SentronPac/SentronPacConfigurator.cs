/*
 * Builds the configurator for the "PAC" Kmat with default articles and default modifiers. Unlike
 * its siblings, it accepts any IResultProcessor rather than a concrete processor type. It supplies
 * a full set of "7KMPAC" text ids and picks one of two HTML resources.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.SentronPac;

internal class SentronPacConfigurator : ExternalConfiguratorBase
{
    /// <summary>
    /// The result processor is typed as the interface, so whoever builds this object chooses how
    /// results are applied.
    /// </summary>
    public SentronPacConfigurator(
        Device device,
        ISolutionGraph solutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        IDefaultHtmlModifierFactory modifiers,
        IResultProcessor resultProcessor) :
        base(device, new DefaultArticleProvider(solutionGraph), connectionInfo, modifiers, resultProcessor)
    {
    }

    /// <summary>
    /// Every text id uses the "7KMPAC" prefix.
    /// </summary>
    public override TextIds TextIds => new()
    {
        HeaderTextId = "7KMPAC.Header",
        DescriptionTextId = "7KMPAC.AboutConfig",
        OnlyWithInternetTextId = "7KMPAC.OnlyWithInternet",
        DefaultArticleTextId = "7KMPAC.Description",
        ErrorTextId = "7KMPAC.Text.ErrorHappenedText",
        ErrorHeaderTextId = "7KMPAC.Text.ErrorHappenedHeader",
        ConnectionFailedTextId = "7KMPAC.Connection.FailedMessage",
        ConnectionFailedHeaderTextId = "7KMPAC.Connection.FailedHeader"
    };

    /// <summary>
    /// The variant's text id uses the prefix "7KMPACConfigurator" rather than the plain "7KMPAC"
    /// used by TextIds.
    /// </summary>
    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "PAC", TextId = "7KMPACConfigurator.StartConfig" }.Yield();

    /// <summary>
    /// The underscore-prefixed resources are shown first-time versus previously configured,
    /// following IsPreviouslyConfigured.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources._7KMPACHtmlFirst
            : MallProductsResources._7KMPACHtml;

    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
        htmlContent = base.ModifyHtmlContent(htmlContent, kmat);
        return htmlContent;
    }
}
