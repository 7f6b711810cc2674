/*
 * Builds the configurator for the "Dalrilin3SK" Kmat on top of ExternalConfiguratorBase. The base
 * receives a DefaultArticleProvider, the factory's default modifiers and an
 * ElbridgeResultProcessor. This class adds only texts, one variant, a choice between two HTML
 * resources and a language step after the base HTML pass.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.Dalrilin3Sk;

internal class Dalrilin3SkConfigurator : ExternalConfiguratorBase
{
    /// <summary>
    /// Kept alongside the default modifiers handed to the base, because only this factory supplies
    /// the three-letter language modifier.
    /// </summary>
    private readonly Dalrilin3SkModifierFactory _modifiers;

    public Dalrilin3SkConfigurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        Dalrilin3SkModifierFactory modifiers,
        ElbridgeResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers.DefaultModifiers,
            resultProcessor)
    {
        _modifiers = modifiers;
    }

    /// <summary>
    /// Only the header and default-article ids are set; all other TextIds members keep their
    /// defaults.
    /// </summary>
    public override TextIds TextIds => new() { HeaderTextId = "Dalrilin3SK.Header", DefaultArticleTextId = "Dalrilin3SK.Description" };

    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "Dalrilin3SK", TextId = "Dalrilin3SK.StartConfig" }.Yield();

    /// <summary>
    /// Shows the "First" resource until IsPreviouslyConfigured is true, and the regular one after
    /// that.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.Dalrilin3SKFirst
            : MallProductsResources.Dalrilin3SK;

    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
        htmlContent = base.ModifyHtmlContent(htmlContent, kmat);
        // Runs after the base pass, so it sees HTML that is already modified; a fresh modifier is
        // built on every call.
        htmlContent = _modifiers.LanguageThreeLetterModifier().Modify(htmlContent);
        return htmlContent;
    }
}
