/*
 * Binds the start page view model to the "StartPage" composition and exposes the
 * IdentificationType option as a text option displayed as flags.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.ViewModels;

public class StartPageViewModel(IUserSelectionConfiguratorCore core) : IdentPageViewModel(core, core.GetPage("StartPage"),
     "IdentPlantConfigurator", "/Tst.Product;component/IdentConfigurator/Views/Icons/")
{
    #region Options

    /// <summary>
    /// The option name must match the "IdentificationType" option string that the factory adds to
    /// the start page.
    /// </summary>
    [UserSelectionTextOption("IdentificationType", OptionStringDisplayTypes.Flags, false)]
    public TextOptionViewModel IdentificationTypeOption { get; set; } = null!;

    #endregion

}
