/*
 * View model for the telecontrol configurator's "NetworkComponents" page, which it looks up in the
 * core at construction; its attribute binds the antenna cable list to the selection list
 * "NetworkComponentAntennaItems".
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    public class NetworkComponentsPageViewModel : PageViewModel
    {
        public NetworkComponentsPageViewModel(IUserSelectionConfiguratorCore core) : base(core, core.GetPage("NetworkComponents"), "TelecontrolConfigurator", null, null)
        {
        }

        [UserSelectionList("NetworkComponentAntennaItems")]
        public ObservableUserSelectionList AntennaCableOption{get ; set;}

        /// <summary>
        /// Returns false, so the page is not disabled while invisible.
        /// </summary>
        public override bool DisableIfInvisible => false;

        public override string Description => null;
    }
}
