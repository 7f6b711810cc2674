/*
 * Declares the power-supply page of the plant configurator on top of PageViewModel. Each public
 * property carries an attribute that names a user-selection option and how to show it: a yes/no
 * option, or text shown as a percentage, HTML or a disclaimer.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class PowerSupplyPageViewModel : PageViewModel
    {
        /// <summary>
        /// The module name and icon folder passed to the base are the same ones used by the other
        /// plant configurator pages.
        /// </summary>
        public PowerSupplyPageViewModel(IUserSelectionConfiguratorCore core, 
                               UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel, "PlantConfigurator", "/Tst.Product;component/PlantConfigurator/Views/Icons/")
        {
        }

        [UserSelectionBoolOption("AutoCreate")]
        public YesNoOptionViewModel AutoCreateOption { get; set; }

        [UserSelectionTextOption("ConcurrencyFactor", OptionStringDisplayTypes.Percentage)]
        public TextOptionViewModel ConcurrencyFactorOption { get; set; }

        public override string Description => "PlantConfigurator.PowerSupply.Description";

        [UserSelectionBoolOption("Redundancy")]
        public YesNoOptionViewModel RedundancyOption { get; set; }

        [UserSelectionTextOption("Information", OptionStringDisplayTypes.Html)]
        public TextOptionViewModel InformationOption { get; set; }

        /// <summary>
        /// The property name differs from the option name in its attribute, "NoIpcDisclaimer".
        /// </summary>
        [UserSelectionTextOption("NoIpcDisclaimer", OptionStringDisplayTypes.Disclaimer)]
        public TextOptionViewModel NoIpcSelectedDisclaimer { get; set; }

        [UserSelectionTextOption("InputVoltage", OptionStringDisplayTypes.Percentage)]
        public TextOptionViewModel InputVoltageOption { get; set; }

        [UserSelectionTextOption("ProductLine", OptionStringDisplayTypes.Percentage)]
        public TextOptionViewModel ProductLineOption { get; set; }
    }
}
