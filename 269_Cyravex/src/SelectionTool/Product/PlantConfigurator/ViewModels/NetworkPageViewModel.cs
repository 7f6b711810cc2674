/*
 * Backs the network page with three engine-bound options: a base IP address shown as an IP address
 * field, a base integer address with an up-down control, and a yes/no choice on creating a logical
 * network. Beyond these options, the page only overrides DisableIfInvisible, which returns false.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    /// <inheritdoc />
    public class NetworkPageViewModel : PageViewModel
    {
        /// <inheritdoc />
        public NetworkPageViewModel(IUserSelectionConfiguratorCore core,
                                    UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "PlantConfigurator", "/Tst.Product;component/PlantConfigurator/Views/Icons/")
        {
        }

        /// <summary>
        /// None of the option properties is set in this class; the attribute carries the option
        /// name and display type.
        /// </summary>
        [UserSelectionTextOption("BaseIpAddress", OptionStringDisplayTypes.IpAddress)]
        public TextOptionViewModel BaseIpAddressOption { get; set; }

        [UserSelectionIntegerOption("BaseProfibusAddress", NumberOptionDisplayTypes.UpDown)]
        public NumberOptionViewModel BaseProfibusAddressOption { get; set; }

        [UserSelectionBoolOption("CreateLogicalNetwork")]
        public YesNoOptionViewModel CreateLogicalNetworkOption { get; set; }

        /// <inheritdoc />
        public override bool DisableIfInvisible
        {
            get
            {
                return false;
            }
        }
    }
}
