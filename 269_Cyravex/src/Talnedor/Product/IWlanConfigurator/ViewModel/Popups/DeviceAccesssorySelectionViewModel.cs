/*
 * Popup view model for device accessories, offering a montage kit option, a first and a second SFP
 * port option, and the SFP port count shown as an info label. Each property carries an attribute
 * naming its model option and display type, and the popup shows its description.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using OptionStringDisplayTypes = Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.OptionStringDisplayTypes;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups
{
    public sealed class DeviceAccesssorySelectionViewModel : IwlanCompositionViewModel
    {
        public DeviceAccesssorySelectionViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel)
        {
            // Switches description display on for this popup; the base class leaves
            // ShowDescription false until it is set.
            ShowDescription = true;
        }

        [UserSelectionTextOption("MontageKit", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel MontageKitOption { get; set; }

        [UserSelectionTextOption("SfpPortFirst", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel SfpPortFirstOption { get; set; }

        [UserSelectionTextOption("SfpPortsCount", OptionStringDisplayTypes.InfoLabel)]
        public TextOptionViewModel SfpPortsCountOption { get; set; }

        [UserSelectionTextOption("SfpPortSecond", OptionStringDisplayTypes.Label)]
        public TextOptionViewModel SfpPortSecondOption { get; set; }
        
    }
}
