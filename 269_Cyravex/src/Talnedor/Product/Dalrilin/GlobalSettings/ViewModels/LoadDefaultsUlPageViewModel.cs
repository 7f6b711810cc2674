/*
 * Describes the UL load defaults page as five option properties, three integer and two text, each
 * tagged with an attribute string; PageViewModel supplies the behaviour.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class LoadDefaultsUlPageViewModel : PageViewModel
    {
        /// <summary>
        /// Passes "GlobalSettings" and the shared icon path to the base.
        /// </summary>
        public LoadDefaultsUlPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "GlobalSettings", @"/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
        {
        }

        [UserSelectionIntegerOption("CableLength")]
        public NumberOptionViewModel CableLengthOption { get; set; }

        [UserSelectionTextOption("MinimumCrossSection")]
        public TextOptionViewModel MinimumCrossSectionOption { get; set; }

        [UserSelectionIntegerOption("TemperatureOutside")]
        public NumberOptionViewModel TemperatureOutsideOption { get; set; }

        /// <summary>
        /// Unlike the other load pages, loads in duct is an integer option here, exposed as
        /// NumberOptionViewModel rather than as a text option.
        /// </summary>
        [UserSelectionIntegerOption("NoOfLoadsInDuct")]
        public NumberOptionViewModel NoOfLoadsInDuctOption { get; set; }

        [UserSelectionTextOption("MaximumTerminalTemperature")]
        public TextOptionViewModel MaximumTerminalTemperatureOption { get; set; }
    }
}
