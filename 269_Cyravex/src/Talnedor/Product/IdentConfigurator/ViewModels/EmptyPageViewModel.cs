/*
 * Shows a page taken from the configurator core by its name as a plain page view model, with the
 * RfidConfigurator prefix and the ident icon folder.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels;

public class EmptyPageViewModel : PageViewModel
{
    public EmptyPageViewModel(IUserSelectionConfiguratorCore core, string pageName)
        : base(core, core.GetPage(pageName), "RfidConfigurator",
            "/Talnedor.Product;component/IdentConfigurator/Views/Icons/")
    {
    }
}
