// Missing from the first commit: the view model of the ET200SP base unit composition that AccessoryPageViewModel shows (its wiring
// options bound by attribute, as the page binds its own).
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    /// <summary>
    /// Offers five base unit options: four connection options shown as program-text combo boxes,
    /// and temperature compensation as a yes/no option. This split matches the inspectors, which
    /// look up the connection options as base unit strings and temperature compensation as a base
    /// unit bool.
    /// </summary>
    public class BaseUnitViewModel : CompositionViewModel
    {
        /// <summary>
        /// Holds no state of its own; the core and the composition model go straight to the base
        /// class.
        /// </summary>
        public BaseUnitViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
        {
        }

        /// <summary>
        /// Digital input wiring, one of the four connection options that differ only in their text
        /// id.
        /// </summary>
        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption", OptionStringDisplayTypes.ProgramTextComboBox)]
        public TextOptionViewModel DiConnectionOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption", OptionStringDisplayTypes.ProgramTextComboBox)]
        public TextOptionViewModel DqConnectionOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption", OptionStringDisplayTypes.ProgramTextComboBox)]
        public TextOptionViewModel AiConnectionOption { get; set; }

        [UserSelectionTextOption("AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption", OptionStringDisplayTypes.ProgramTextComboBox)]
        public TextOptionViewModel AqConnectionOption { get; set; }

        /// <summary>
        /// Unlike the connection options, this is a bool option rather than a text option.
        /// </summary>
        [UserSelectionBoolOption("AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation")]
        public YesNoOptionViewModel TemperatureCompensationOption { get; set; }
    }
}
