/*
 * Builds the configurator for the "3WL10" Kmat from ExternalConfiguratorBase. It uses default
 * articles, default modifiers and a DefaultResultProcessor, and defines its own full set of text
 * ids. It has no HTML step of its own and reuses the same two HTML resources as
 * OpenPowerSwitches3WlConfigurator.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Resources;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific;

internal class OpenPowerSwitches3Wl10Configurator : ExternalConfiguratorBase
{
    /// <summary>
    /// Wraps the graph in a DefaultArticleProvider; the graph is not kept here.
    /// </summary>
    public OpenPowerSwitches3Wl10Configurator(
        Device forDevice,
        ISolutionGraph inSolutionGraph,
        ExternalConfiguratorConnectionInfo connectionInfo,
        IDefaultHtmlModifierFactory modifiers,
        DefaultResultProcessor resultProcessor) :
        base(forDevice, new DefaultArticleProvider(inSolutionGraph), connectionInfo, modifiers, resultProcessor)
    {
    }

    /// <summary>
    /// Gives every header, description, internet, error and connection text an id under the
    /// "OpenPowerSwitches3Wl10" prefix. No group texts are set.
    /// </summary>
    public override TextIds TextIds => new()
    {
        HeaderTextId = "OpenPowerSwitches3Wl10.Header",
        DescriptionTextId = "OpenPowerSwitches3Wl10.AboutConfig",
        OnlyWithInternetTextId = "OpenPowerSwitches3Wl10.OnlyWithInternet",
        DefaultArticleTextId = "OpenPowerSwitches3Wl10.Description",
        ErrorTextId = "OpenPowerSwitches3Wl10.Text.ErrorHappenedText",
        ErrorHeaderTextId = "OpenPowerSwitches3Wl10.Text.ErrorHappenedHeader",
        ConnectionFailedTextId = "OpenPowerSwitches3Wl10.Connection.FailedMessage",
        ConnectionFailedHeaderTextId = "OpenPowerSwitches3Wl10.Connection.FailedHeader"
    };

    /// <summary>
    /// The single variant; its Kmat "3WL10" and these text ids are what separate this configurator
    /// from the 3WLPLUS one.
    /// </summary>
    protected override IEnumerable<ConfiguratorVariant> Variants =>
        new ConfiguratorVariant { Kmat = "3WL10", TextId = "OpenPowerSwitches3Wl10.StartConfig" }.Yield();

    /// <summary>
    /// Uses the same resources as the 3WLPLUS configurator. The "First" one is shown until
    /// IsPreviouslyConfigured is true.
    /// </summary>
    protected override string BaseHtml =>
        !IsPreviouslyConfigured
            ? MallProductsResources.OpenPowerSwitches3WlFirst
            : MallProductsResources.OpenPowerSwitches3Wl;
}
