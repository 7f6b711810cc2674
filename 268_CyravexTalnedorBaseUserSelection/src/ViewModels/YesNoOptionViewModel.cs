using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.ComponentModel;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    /// <summary>
    /// View model for a yes/no option bound to a pair of radio buttons.
    /// </summary>
    public class YesNoOptionViewModel : OptionalValueViewModelBase
    {
        private readonly string _optionName;
        protected UserSelectionConfiguratorOptionalBool OptionModel;

        public YesNoOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName)
            : base(core, compositionModel)
        {
            _optionName = optionName;
        }

        /// <summary>
        /// When the value is unset, both NoChecked and YesChecked are false. Setting NoChecked to
        /// true stores false in the model.
        /// </summary>
        public bool NoChecked
        {
            get { return OptionModel.ValueIsEqualTo(false); }
            set
            {
                // Skips the write when the model already holds the opposite value, which avoids
                // change events on radio unchecks.
                if (OptionModel.ValueIsEqualTo(!value))
                {
                    return;
                }

                OptionModel.Value = !value;
            }
        }

        /// <summary>
        /// Property to bind the technical model.
        /// </summary>
        public override UserSelectionConfiguratorOptionalValueBase Option => OptionModel;

        /// <summary>
        /// Indicates whether the corresponding option has to be shown in the UI.
        /// </summary>
        public bool ShowOption => OptionModel.Visible;

        /// <summary>
        /// Indicates whether the corresponding option has the value YES or not.
        /// </summary>
        public bool YesChecked
        {
            get { return OptionModel.ValueIsEqualTo(true); }
            set
            {
                // Unchecking Yes stores false rather than clearing the value.
                if (OptionModel.ValueIsEqualTo(value))
                {
                    return;
                }

                OptionModel.Value = value;
            }
        }

        #region Methods

        protected override void RaisePropertiesChanged()
        {
            OnPropertyChanged(nameof(YesChecked));
            OnPropertyChanged(nameof(NoChecked));
            OnPropertyChanged(nameof(ShowOption));
            OnPropertyChanged(nameof(Status));
            base.RaisePropertiesChanged();
        }

        /// <summary>
        /// Refreshes the property with the source property.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            OptionModel = RefreshOptionBool(OptionModel, _optionName, RefreshOption);
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Refreshes the property with the source property.
        /// </summary>
        private void RefreshOption(object sender, ObjectChangedEventArgs e)
        {
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Resets the property to the default value.
        /// </summary>
        public override void Reset()
        {
            // Unhooks from the model before the base reset runs.
            OptionModel = ResetOptionBool(OptionModel, RefreshOption);
            base.Reset();
        }

        #endregion Methods
    }
}
