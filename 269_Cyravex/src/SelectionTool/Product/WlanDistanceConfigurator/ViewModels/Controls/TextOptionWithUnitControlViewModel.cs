/*
 * Text option view model that also carries a unit string for display beside the value. Everything
 * else comes from TextOptionViewModel, and the constructor passes its other arguments straight
 * through to it.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Controls
{
    public class TextOptionWithUnitControlViewModel : TextOptionViewModel
    {
        #region Member vars

        private string _unitString;

        #endregion

        #region cTor

        public TextOptionWithUnitControlViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName, string unitString, OptionStringDisplayTypes displayType, string nullableDefaultValue = "")
            : base(core, compositionModel, optionName, displayType, nullableDefaultValue)
        {
            UnitString = unitString;
        }

        #endregion

        #region Props

        public string UnitString
        {
            get { return _unitString; }
            // Raises the change notice on every set, even when the value is unchanged, unlike the
            // guarded setters in the detail view models.
            set
            {
                _unitString = value;
                RaisePropertyChanged(nameof(UnitString));
            }
        }

        #endregion
    }
}
