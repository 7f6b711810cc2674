/*
 * Binds the lights-and-filters page of the code reader configurator to its options. The
 * constructor looks up the page by key from the core and passes it to the base page class,
 * together with a resource group and an icon folder. Each text option property carries an
 * attribute that gives its option key and how its text is shown.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class LightsAndFiltersPageViewModel : IdentPageViewModel
{
    public LightsAndFiltersPageViewModel(IUserSelectionConfiguratorCore core)
        : base(core, core.GetPage("LightsAndFiltersPage"), "CodeReaderConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
    {
    }

    [UserSelectionTextOption("ExternalLightsCables", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel ExternalLightsCablesOption { get; set; }
    [UserSelectionTextOption("ExternalLightsHolder", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel ExternalLightsHolderOption { get; set; }
    [UserSelectionTextOption("ExternalLights", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel ExternalLightsOption { get; set; }
    /// <summary>
    /// The combined flags show this option both in the ArticleMlfb style and as a conflict message.
    /// </summary>
    [UserSelectionTextOption("FilteLightsConflict", OptionStringDisplayTypes.ArticleMlfb | OptionStringDisplayTypes.ConflictMessage)]
    public TextOptionViewModel FilteExternalLightsConflictOption { get; set; }
    [UserSelectionTextOption("Filter", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel FiltersOption { get; set; }
    [UserSelectionTextOption("InternalLights", OptionStringDisplayTypes.ArticleMlfb)]
    public TextOptionViewModel InternalLightsOption { get; set; }
}
