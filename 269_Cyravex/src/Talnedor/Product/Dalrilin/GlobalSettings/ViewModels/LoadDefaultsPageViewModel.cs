/*
 * Describes another load defaults page as seven option properties, five text and two integer, each
 * tagged with an attribute string. Several strings differ from their property names, through a
 * Load or Iec prefix or another word entirely. Read the attribute, not the property name, to see
 * which option a property is tagged with. PageViewModel supplies the behaviour.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class LoadDefaultsPageViewModel : PageViewModel
    {
        public LoadDefaultsPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "GlobalSettings", @"/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
        {
        }

        [UserSelectionTextOption("LoadInstallationMethod")]
        public TextOptionViewModel CableInstallationMethodOption { get; set; }

        [UserSelectionIntegerOption("CableLength")]
        public NumberOptionViewModel CableLengthOption { get; set; }

        /// <summary>
        /// CableTypeOption is tagged with "LoadIsolation", not with a cable type string.
        /// </summary>
        [UserSelectionTextOption("LoadIsolation")]
        public TextOptionViewModel CableTypeOption { get; set; }

        [UserSelectionTextOption("LoadNoOfLoadsInDuct")]
        public TextOptionViewModel NoOfLoadsInDuctOption { get; set; }

        [UserSelectionTextOption("IecUtilizationCategory")]
        public TextOptionViewModel UtilizationCategoryOption { get; set; }

        [UserSelectionIntegerOption("AmbientAirTemperatureOutside")]
        public NumberOptionViewModel AmbientAirTemperatureOutsideOption { get; set; }

        [UserSelectionTextOption("MinimumCrossSection")]
        public TextOptionViewModel MinimumCrossSectionOption { get; set; }
    }
}
