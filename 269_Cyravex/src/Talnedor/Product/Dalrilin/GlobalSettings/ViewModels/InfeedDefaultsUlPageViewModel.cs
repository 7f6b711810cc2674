/*
 * Describes the UL infeed defaults page as four option properties, three text and one double, each
 * tagged with an attribute carrying its option name; PageViewModel supplies all behaviour.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.ViewModels
{
    internal class InfeedDefaultsUlPageViewModel : PageViewModel
    {
        /// <summary>
        /// Passes the same "GlobalSettings" string as MasterViewModel.ApplicationModuleName, plus
        /// the shared icon path, to the base.
        /// </summary>
        public InfeedDefaultsUlPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel, "GlobalSettings", @"/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/")
        {
        }

        [UserSelectionTextOption("SystemConfiguration")]
        public TextOptionViewModel SystemConfigurationOption { get; set; }

        [UserSelectionTextOption("NominalVoltage")]
        public TextOptionViewModel NominalVoltageOption { get; set; }

        [UserSelectionTextOption("Frequency")]
        public TextOptionViewModel FrequencyOption { get; set; }

        /// <summary>
        /// Here the attribute string is "MaximumShortCircuitRating", not the shorter form used on
        /// the other infeed page.
        /// </summary>
        [UserSelectionDoubleOption("MaximumShortCircuitRating")]
        public DoubleOptionViewModel MaximumShortCircuitRatingOption { get; set; }
    }
}
