/*
 * Builds the configurator for the "3RM1" Kmat with default articles and an
 * ElbridgeResultProcessor. Its HTML is changed in three passes. The base modifications run first,
 * then the route placeholder is filled according to a feature flag, and finally the three-letter
 * language is inserted.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.MotorStarter3Rm1;

internal class MotorStarter3Rm1Configurator : ExternalConfiguratorBase
{
    /// <summary>
    /// Supplies the route and language modifiers; the base only gets its DefaultModifiers.
    /// </summary>
    private readonly MotorStarter3Rm1ModifierFactory _modifiers;

    public MotorStarter3Rm1Configurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        MotorStarter3Rm1ModifierFactory modifiers,
        ElbridgeResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers.DefaultModifiers,
            resultProcessor)
    {
        _modifiers = modifiers;
    }

    /// <summary>
    /// Only the header id is set.
    /// </summary>
    public override TextIds TextIds => new() { HeaderTextId = "MotorStarter3RM1.Header" };

    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3RM1", TextId = "MotorStarter3RM1.StartConfig" }.Yield();

    /// <summary>
    /// Shows the "First" resource until IsPreviouslyConfigured is true.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.MotorStarter3RM1First
            : MallProductsResources.MotorStarter3RM1;

    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
        htmlContent = base.ModifyHtmlContent(htmlContent, kmat);
        // Replaces "{route}" in the already base-modified HTML. The flag is read on each call, so
        // a mode change takes effect on the next build.
        htmlContent = _modifiers.RouteModifier().Modify(htmlContent);
        // The last pass runs on the HTML with the route already filled in.
        htmlContent = _modifiers.LanguageThreeLetterModifier().Modify(htmlContent);
        return htmlContent;
    }
}
