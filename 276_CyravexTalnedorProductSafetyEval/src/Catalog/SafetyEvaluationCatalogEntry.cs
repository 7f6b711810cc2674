/*
 * Adds a Safety Evaluation entry at position 200 in the plant configurations section of the plugin
 * catalog. The graphic and the thumbnail show the same embedded SVG icon in a scaling Viewbox. The
 * label comes from the localization service. Selecting the entry navigates to the first submodule
 * of the module passed to the constructor.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class SafetyEvaluationCatalogEntry : PluginCatalogEntry
{
    /// <summary>
    /// Fixed identifier returned by GetPluginName, separate from the localized display text.
    /// </summary>
    private const string PluginName = "SE: Safety Evaluation";

    private readonly ILocalization _localization;
    private readonly INavigationService _navigationService;
    private readonly GeneralPluginModule _targetModule;

    public SafetyEvaluationCatalogEntry(
        INavigationService navigationService,
        ILocalization localization,
        GeneralPluginModule targetModule)
        : base(CatalogEntry.PlantConfigurations, 200)
    {
        _navigationService = navigationService;
        _localization = localization;
        _targetModule = targetModule;
    }

    public override object Graphic
    {
        get
        {
            // Each read builds a new Viewbox and image. Sharing one instance between Graphic and
            // Thumbnail would fail, because a WPF element can have only one parent.
            var viewBox = new Viewbox();
            viewBox.Child = ImageLoader.EmbeddedSvg(
                "se_navigation_b24.svg",
                Cyravex.Base.Ui.Controls.IconSize.Large);
            return viewBox;
        }
    }

    public override object Thumbnail
    {
        get
        {
            var viewBox = new Viewbox();
            viewBox.Child = ImageLoader.EmbeddedSvg(
                "se_navigation_b24.svg",
                Cyravex.Base.Ui.Controls.IconSize.Large);
            return viewBox;
        }
    }

    public override string GetText(CultureInfo culture)
    {
        return _localization.GetText("SafetyEvaluation.NewDevice.Text");
    }

    public override void OnSelected(IReadOnlyGroup group)
    {
        // First() throws InvalidOperationException when the module has no submodules, so the
        // module given to the constructor must have at least one.
        _navigationService.Navigate(_targetModule.SubModules.First());
    }

    public override string GetPluginName()
    {
        return PluginName;
    }
}
