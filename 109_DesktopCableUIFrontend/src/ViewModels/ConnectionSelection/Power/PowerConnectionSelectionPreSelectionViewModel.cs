using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power
{
    /// <summary>
    /// View model for the pre-selection user interface of power cables
    /// </summary>
    public class PowerConnectionSelectionPreSelectionViewModel : BindableBase, IDialogUpdateViewModel
    {
        #region Members

        /// <summary>
        /// Controller for the pre-selection viewmodel
        /// </summary>
        public IPowerConnectionSelectionPreSelectionController PowerConnectionSelectionPreSelectionController { get; }

        /// <summary>
        /// Member for the SelectedAmbientTemperatureIndex property
        /// </summary>
        private int _selectedAmbientTemperatureIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the viewmodel for the pre-selection user interface of power cables
        /// </summary>
        /// <param name="powerConnectionSelectionPreSelectionController">Controller for the pre-selection viewmodel</param>
        public PowerConnectionSelectionPreSelectionViewModel(IPowerConnectionSelectionPreSelectionController powerConnectionSelectionPreSelectionController)
        {
            // No null check here, unlike the sibling viewmodels; a null controller only fails on
            // first use.
            this.PowerConnectionSelectionPreSelectionController = powerConnectionSelectionPreSelectionController;
        }

        #endregion

        #region Ambient temperature

        /// <summary>
        /// Fills the list of available ambient temperatures
        /// </summary>
        /// <returns>Observable collection with values</returns>
        private ObservableCollection<KeyValuePair<int, string>> FillAmbientTemperatureList()
        {
            // Built anew from the controller on every read, so each access of AmbientTemperatures
            // queries it again.
            var ambientTemperatureList = new ObservableCollection<KeyValuePair<int, string>>();

            foreach (int temp in this.PowerConnectionSelectionPreSelectionController.GetAmbientTemperatureValueList())
            {
                // The key is the plain integer sent to the controller; the text appends the degree
                // Celsius unit for display only, e.g. 40 becomes "40 °C".
                ambientTemperatureList.Add(new KeyValuePair<int, string>(temp, temp.ToString() + " °C"));
            }

            return ambientTemperatureList;
        }

        #endregion

        #region Property getter and @setter

        #region Ambient temperature

        /// <summary>
        /// Gets the list of available ambient temperatures
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> AmbientTemperatures
        {
            get { return FillAmbientTemperatureList(); }
        }

        /// <summary>
        /// Gets or sets the index of the current ambient temperature
        /// </summary>
        public int SelectedAmbientTemperatureIndex
        {
            get { return this._selectedAmbientTemperatureIndex; }
            set
            {
                // Index is used directly on the list, so the caller must give a value within its
                // range; refresh-driven changes are not written back.
                if (SetProperty(ref this._selectedAmbientTemperatureIndex, value) && !RefreshContentIsRunning)
                {
                    this.PowerConnectionSelectionPreSelectionController.SetAmbientTemperature(this.AmbientTemperatures[value].Key);
                }
            }
        }

        /// <summary>
        /// Refreshes the ambient temperature value.
        /// </summary>
        private void RefreshAmbientTemperature()
        {
            for (int i = 0; i < this.AmbientTemperatures.Count; i++)
            {
                // Compares against the stored pre-selection value; if none matches, the index
                // stays as it was.
                if (this.AmbientTemperatures[i].Key == this.PowerConnectionSelectionPreSelectionController.GetPowerPreSelection().PowerCableAmbientTemperature)
                {
                    SelectedAmbientTemperatureIndex = i;
                    break;
                }
            }
        }

        #endregion

        #endregion

        #region IDialogUpdateViewModel

        /// <summary>
        /// Value is true, if the data should refreshed.
        /// For this an event cannot be used because you must known when the refresh is done.
        /// </summary>
        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// Resets the the view model.
        /// </summary>
        public void RefreshContent()
        {
            // The flag suppresses the setter's write-back while the index is aligned to the stored
            // temperature.
            RefreshContentIsRunning = true;
            RefreshAmbientTemperature();
            RefreshContentIsRunning = false;
        }

        #endregion

        #region Ctors

        /// <summary>
        /// for WPF designer only
        /// </summary>
        [System.Obsolete("use only for design mode", true)]
        public PowerConnectionSelectionPreSelectionViewModel()
        {
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(PowerConnectionSelectionPreSelectionViewModel));
        }

        #endregion

    }
}
