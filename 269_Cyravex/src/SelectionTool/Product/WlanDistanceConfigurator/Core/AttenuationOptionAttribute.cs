/*
 * Supplies an option attribute whose CreateOption builds a TextOptionWithUnitControlViewModel
 * labelled with the decibel symbol. It passes on the option name, display type and nullable
 * default that the base attribute holds.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core
{
    /// <summary>
    ///     Creates text options within user selection combining display type
    ///     handling, labels and a decibel unit in the control.
    /// </summary>
    internal class AttenuationOptionAttribute : UserSelectionTextOptionAttribute
    {
        #region Constructors and Destructors
        /// <summary>
        /// Every instance passes false as the base constructor's third argument, so callers can set
        /// only the name and the display type.
        /// </summary>
        public AttenuationOptionAttribute(string optionName, OptionStringDisplayTypes displayType)
            :base(optionName, displayType, false)
        {
        }
        #endregion

        #region Public Methods and Operators

        public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
        {
            // Each call returns a new view model bound to the given core and parent composition.
            return new TextOptionWithUnitControlViewModel(core, parent, OptionName, Unit.Decibel.Symbol, base.DisplayType, base.NullableDefaultValue);
        }
        #endregion
    }
}
