/*
 * Presents one optional string option, looked up by name on each refresh, as a list of choices
 * plus a selected index for a list control. Refresh binds the model and raises change
 * notifications for all three exposed properties. Later model changes raise them again through the
 * same path. Reset releases the model binding before the base reset runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class UnitNameListOptionViewModel : CompositionViewModel
    {
        #region constructors and destructors

        public UnitNameListOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName)
             : base(core, compositionModel)
        {
            _optionName = optionName;
        }

        #endregion

        #region properties & indexers

        public IEnumerable<string> AvailableValues
        {
            // The choices come from the option's "AvailableUnitToConnectToNames" entry, while
            // SelectedIndex works on the option's AvailableValues, so a position chosen in the
            // list is used as an index into AvailableValues.
            get { return (ScalarTypeList<string>)_optionModel["AvailableUnitToConnectToNames"]; }
        }

        public int SelectedIndex
        {
            get
            {
                if (_optionModel.HasValue)
                {
                    // Example: with available values ["A", "B"] and the value "B", this returns 1.
                    // Without a value it returns -1, which means nothing is selected.
                    return _optionModel.AvailableValues.IndexOf(_optionModel.Value);
                }
                return -1;
            }
            set
            {
                string newValue = _optionModel.AvailableValues[value];
                // Choosing the value that is already stored changes nothing and raises no event.
                if (_optionModel.Value == newValue) { return; }
                _optionModel.Value = newValue;
                RaisePropertyChanged("SelectedIndex");
            }
        }

        public bool ShowOption
        {
            get { return _optionModel.Visible; }
        }
        #endregion

        #region methods

        /// <see cref="ViewModelBase.Refresh()"/>
        public override void Refresh()
        {
            base.Refresh();
            // _optionModel is only assigned here, so the other properties can be read only after a
            // Refresh. RefreshOption is passed as the handler for changes to the option.
            _optionModel = RefreshOptionString(_optionModel, _optionName, RefreshOption);
            RefreshProperties();
        }

        private void RefreshOption(object sender, ObjectChangedEventArgs e)
        {
            RefreshProperties();
        }

        private void RefreshProperties()
        {
            RaisePropertyChanged("AvailableValues");
            RaisePropertyChanged("SelectedIndex");
            RaisePropertyChanged("ShowOption");
        }

        /// <see cref="ViewModelBase.Reset()"/>
        public override void Reset()
        {
            _optionModel = ResetOptionString(_optionModel, RefreshOption);
            base.Reset();
        }
        #endregion

        #region fields

        private readonly string _optionName;
        private UserSelectionConfiguratorOptionalString _optionModel;

        #endregion
    }
}
