/*
 * Declares two text-option attributes for the configurator engine that differ only in the unit
 * their control shows. Each overrides CreateOption to build a TextOptionWithUnitControlViewModel
 * from the option name, display type and nullable default. Cable lengths are labelled with the
 * meter symbol and data rates with the megabit-per-second symbol.
 */
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core
{
    internal class CableLengthOptionAttribute : UserSelectionTextOptionAttribute
    {
        public CableLengthOptionAttribute(string optionName, OptionStringDisplayTypes displayType) : base(optionName, displayType, false)
        {
        }

        /// <summary>
        /// Each call builds a new view model for the given core and parent composition, labelled
        /// with the symbol of Unit.Meter.
        /// </summary>
        public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent) =>
            new TextOptionWithUnitControlViewModel(core, parent, OptionName, Unit.Meter.Symbol, DisplayType, NullableDefaultValue);
    }

    internal class DataRateOptionAttribute : UserSelectionTextOptionAttribute
    {
        public DataRateOptionAttribute(string optionName, OptionStringDisplayTypes displayType) : base(optionName, displayType, false)
        {
        }

        /// <summary>
        /// Built the same way as the cable-length option; only the unit symbol differs.
        /// </summary>
        public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent) =>
            new TextOptionWithUnitControlViewModel(core, parent, OptionName, Unit.MegaBitPerSecond.Symbol, DisplayType, NullableDefaultValue);
    }
}
