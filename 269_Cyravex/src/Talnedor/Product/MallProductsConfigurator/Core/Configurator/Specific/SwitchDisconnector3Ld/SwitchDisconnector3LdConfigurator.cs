/*
 * Builds the configurator for the "3LD" Kmat with default articles and a DefaultResultProcessor.
 * The KB scenario string given at construction is written into the HTML. It runs after the base
 * HTML modifications, through a modifier from SwitchDisconnector3LdModifierFactory.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.SwitchDisconnector3Ld;

internal class SwitchDisconnector3LdConfigurator : ExternalConfiguratorBase
{
    /// <summary>
    /// Fixed at construction; each ModifyHtmlContent call uses the same value.
    /// </summary>
    private readonly string _kbScenario;
    /// <summary>
    /// The base receives only this factory's DefaultModifiers; the factory itself is kept for the
    /// scenario modifier.
    /// </summary>
    private readonly SwitchDisconnector3LdModifierFactory _modifiers;

    public SwitchDisconnector3LdConfigurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        string kbScenario,
        SwitchDisconnector3LdModifierFactory modifiers,
        DefaultResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers.DefaultModifiers,
            resultProcessor)
    {
        this._kbScenario = kbScenario;
        _modifiers = modifiers;
    }

    /// <summary>
    /// Only the default-article id is set.
    /// </summary>
    public override TextIds TextIds => new() { DefaultArticleTextId = "3LDConfigurator.Description" };

    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3LD", TextId = "3LDConfigurator.StartConfig" }.Yield();

    /// <summary>
    /// Shows the underscore-prefixed "First" resource until IsPreviouslyConfigured is true.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources._3LDConfiguratorFirst
            : MallProductsResources._3LDConfigurator;

    protected override string ModifyHtmlContent(string htmlContent, string kmat)
    {
        htmlContent = base.ModifyHtmlContent(htmlContent, kmat);
        // Runs on the base-modified HTML, with a new KbScenarioModifier built for the stored
        // scenario on every call.
        htmlContent = _modifiers.KbScenarioModifier(_kbScenario).Modify(htmlContent);
        return htmlContent;
    }
}
