/*
 * Describes an infeed defaults page for the user selection configurator as a set of properties:
 * four text options and two double options. Each property is tagged with an attribute whose string
 * names its option. The page holds no logic of its own, and all behaviour comes from
 * PageViewModel.
 */
using System.Windows;

using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class InfeedDefaultsPageViewModel : PageViewModel
    {
        /// <summary>
        /// Unlike the sibling pages, this one passes "InfeedSettings" rather than "GlobalSettings"
        /// to the base, along with the shared icon resource path.
        /// </summary>
        public InfeedDefaultsPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "InfeedSettings", @"/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
        {
        }

        [UserSelectionTextOption("Frequency")]
        public TextOptionViewModel FrequencyOption { get; set; }

        [UserSelectionDoubleOption("MaxShortCircuitRating")]
        public DoubleOptionViewModel MaxShortCircuitRatingOption { get; set; }

        [UserSelectionTextOption("NominalVoltage")]
        public TextOptionViewModel NominalVoltageOption { get; set; }

        [UserSelectionTextOption("Standard")]
        public TextOptionViewModel StandardOption { get; set; }

        [UserSelectionDoubleOption("RatedDiversityFactor")]
        public DoubleOptionViewModel RatedDiversityFactorOption { get; set; }

        [UserSelectionTextOption("SystemConfiguration")]
        public TextOptionViewModel SystemConfigurationOption { get; set; }
    }
}
