/*
 * Gives the telecontrol configurator its own list element view model type, which adds nothing
 * beyond ListElementViewModel.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;

public class TelecontrolListElementViewModelBase : ListElementViewModel
{
    #region Constructors

    /// <summary>
    /// Passes the core and list element model unchanged to the base constructor, with no extra
    /// setup.
    /// </summary>
    public TelecontrolListElementViewModelBase( IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel ) : base( core, listElementModel )
    {
    }

    #endregion Constructors
}
