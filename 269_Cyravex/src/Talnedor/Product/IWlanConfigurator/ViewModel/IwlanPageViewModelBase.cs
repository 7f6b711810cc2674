/*
 * Abstract base for the IWLAN pages that forwards its arguments to PageViewModel and fixes two
 * display flags: pages use the cloud style and are not disabled when they are invisible.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    public abstract class IwlanPageViewModelBase : PageViewModel
    {
        protected IwlanPageViewModelBase(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix, string configuratorIconPath)
            : base(core, compositionModel, textIdPrefix, configuratorIconPath)
        {
        }

        public override bool CloudStyle => true;

        public override bool DisableIfInvisible => false;
    }
}
