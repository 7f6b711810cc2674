/*
 * Describes the IEC load defaults page as seven option properties: five text options and two
 * integer options exposed as NumberOptionViewModel. Each option is tagged by its attribute string,
 * not by its property name, and the two differ in one place. Behaviour comes from PageViewModel.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class LoadDefaultsIecPageViewModel : PageViewModel
    {
        /// <summary>
        /// Passes "GlobalSettings", matching MasterViewModel.ApplicationModuleName, and the shared
        /// icon path to the base.
        /// </summary>
        public LoadDefaultsIecPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "GlobalSettings", @"/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
        {
        }

        [UserSelectionTextOption("UtilizationCategory")]
        public TextOptionViewModel UtilizationCategoryOption { get; set; }

        [UserSelectionIntegerOption("CableLength")]
        public NumberOptionViewModel CableLengthOption { get; set; }

        [UserSelectionTextOption("MinimumCrossSection")]
        public TextOptionViewModel MinimumCrossSectionOption { get; set; }

        [UserSelectionIntegerOption("TemperatureOutside")]
        public NumberOptionViewModel TemperatureOutsideOption { get; set; }

        /// <summary>
        /// The property is NoOfLoadsInDuctOption, but its attribute string keeps the "Load" prefix.
        /// </summary>
        [UserSelectionTextOption("LoadNoOfLoadsInDuct")]
        public TextOptionViewModel NoOfLoadsInDuctOption { get; set; }

        [UserSelectionTextOption("InstallationMethod")]
        public TextOptionViewModel InstallationMethodOption { get; set; }

        [UserSelectionTextOption("CableType")]
        public TextOptionViewModel CableTypeOption { get; set; }
    }
}
