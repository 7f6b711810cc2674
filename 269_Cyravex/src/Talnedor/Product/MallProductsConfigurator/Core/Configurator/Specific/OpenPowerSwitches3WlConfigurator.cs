/*
 * Builds the configurator for the "3WLPLUS" Kmat with default articles, default modifiers and a
 * DefaultResultProcessor. It supplies the full set of "OpenPowerSwitches3Wl" text ids and picks
 * one of two HTML resources, and it changes no HTML itself.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific;

internal class OpenPowerSwitches3WlConfigurator : ExternalConfiguratorBase
{
    /// <summary>
    /// The graph is used only to build the DefaultArticleProvider passed to the base.
    /// </summary>
    public OpenPowerSwitches3WlConfigurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        IDefaultHtmlModifierFactory modifiers,
        DefaultResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers, resultProcessor)
    {
    }

    /// <summary>
    /// Ids for the header, the description, the internet-only notice, the default article, errors
    /// and failed connections. All share the "OpenPowerSwitches3Wl" prefix.
    /// </summary>
    public override TextIds TextIds => new()
    {
        HeaderTextId = "OpenPowerSwitches3Wl.Header",
        DescriptionTextId = "OpenPowerSwitches3Wl.AboutConfig",
        OnlyWithInternetTextId = "OpenPowerSwitches3Wl.OnlyWithInternet",
        DefaultArticleTextId = "OpenPowerSwitches3Wl.Description",
        ErrorTextId = "OpenPowerSwitches3Wl.Text.ErrorHappenedText",
        ErrorHeaderTextId = "OpenPowerSwitches3Wl.Text.ErrorHappenedHeader",
        ConnectionFailedTextId = "OpenPowerSwitches3Wl.Connection.FailedMessage",
        ConnectionFailedHeaderTextId = "OpenPowerSwitches3Wl.Connection.FailedHeader"
    };

    /// <summary>
    /// Only one variant is offered, so the Kmat "3WLPLUS" is the only product key this configurator
    /// exposes.
    /// </summary>
    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3WLPLUS", TextId = "OpenPowerSwitches3Wl.StartConfig" }.Yield();

    /// <summary>
    /// The "First" resource appears until IsPreviouslyConfigured is true; the same pair is used by
    /// the 3WL10 configurator.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.OpenPowerSwitches3WlFirst
            : MallProductsResources.OpenPowerSwitches3Wl;
}
