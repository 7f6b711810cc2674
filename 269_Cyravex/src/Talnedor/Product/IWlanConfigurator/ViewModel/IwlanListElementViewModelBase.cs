/*
 * Adds no members to ListElementViewModel: the constructor only passes the configurator core and
 * list element model to the base, giving this namespace its own list element type.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel;

public class IwlanListElementViewModelBase : ListElementViewModel
{
    public IwlanListElementViewModelBase( IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel ) : base( core, listElementModel )
    {
    }
}
