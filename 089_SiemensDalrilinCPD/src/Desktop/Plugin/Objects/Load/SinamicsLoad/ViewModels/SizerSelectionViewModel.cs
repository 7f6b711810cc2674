/*
 * Backs the selection panel for a single frequency converter and edits an IEC electrical-load
 * model in place. The constructor looks up the best-fitting SINAMICS table entry for the converter
 * and the infeed settings, which sets the derated-current hint, and then validates. Phase and
 * line-side current edits write straight into the model. Each edit saves the model as a new plugin
 * command and raises VfdChanged. The line-side current setter also stores 1.25 times the current
 * as the calculated rated current of the VFD.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public class SizerSelectionViewModel : ValidatableViewModelBase, IVfdSelectionViewModel
    {
        private DelegateCommand m_NavigateToFrequencyConverterCommand;

        private SinamicsTableEntry? m_SelectedSpecificEntry;
        private string? m_DeratedLineSideCurrentHint;
        private readonly INavigationService m_NavigationService;
        private readonly ITextProvider m_TextProvider;


        /// <summary>
        /// One collection instance is shared by every view model.
        /// </summary>
        public static IEnumerable<Phase> AvailablePhases { get; } =
            [Phase.Automatic, Phase.Single, Phase.Three];

        public CultureInfo CurrentCulture { get; }

        public ILineSideDevice? SelectedFrequencyConverter { get; }

        public Phase SelectedPhase
        {
            get => ElectricalLoad.Phase;
            set
            {
                ElectricalLoad.Phase = value;
                OnPropertyChanged();
                OnVfdChanged();
            }
        }

        /// <summary>
        /// A converter reporting exactly one phase gives Poles.One. With no converter, or any other
        /// count, the result is Poles.Three.
        /// </summary>
        public Poles SelectedPhaseConnection =>
            !IsSinglePhase
                ? Poles.Three
                : Poles.One;

        public bool IsSinglePhase => SelectedFrequencyConverter?.Phases == 1;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand NavigateToFrequencyConverterCommand => m_NavigateToFrequencyConverterCommand ??= new DelegateCommand(NavigateToFrequencyConverter);



        public ElectricalLoadIecModel ElectricalLoad { get; }

        public IParamterizedCpdPluginCommand SaveCommand { get; }


        /// <summary>
        /// The load's power, expressed in kilowatts.
        /// </summary>
        public double RatedPowerVFD => ElectricalLoad.Power.GetDouble(Unit.KiloWatt);

        /// <summary>
        /// Reads 0 when no converter is selected.
        /// </summary>
        public double RatedCurrentVFD => SelectedFrequencyConverter?.RatedCurrent ?? 0;

        public string? DeratedLineSideCurrentHint
        {
            get => m_DeratedLineSideCurrentHint;
            set => SetAndNotify(ref m_DeratedLineSideCurrentHint, value);
        }

        [CustomValidation(typeof(VfdSelectionViewModelsValidator), nameof(VfdSelectionViewModelsValidator.ValidateLineSideCurrent))]
        public double LineSideCurrentVFD
        {
            get => ElectricalLoad.Current.GetDouble(Unit.Ampere);
            set
            {
                ElectricalLoad.Current = value.As(Unit.Ampere);
                // The current is read back from the model after the write, then scaled by 1.25.
                // For example, 10 A stores 12.5.
                ElectricalLoad.SinamicsLoad.CalcRatedCurrentOfVfd = ElectricalLoad.Current.GetDouble(Unit.Ampere) * 1.25;

                OnPropertyChanged();
                OnVfdChanged();

                // The derived rated current is announced after the save and VfdChanged, so its
                // display refreshes last.
                OnPropertyChanged(nameof(CalculatedRatedCurrentVFD));
            }
        }

        /// <summary>
        /// Shows the stored value passed through RoundUp(2).
        /// </summary>
        public double CalculatedRatedCurrentVFD => ElectricalLoad.SinamicsLoad.CalcRatedCurrentOfVfd.RoundUp(2);

        public SinamicsTableEntry? SelectedSpecificEntry
        {
            get => m_SelectedSpecificEntry;
            set
            {
                // The hint is recomputed only when the entry actually changes. A null entry clears
                // it.
                if (SetAndNotify(ref m_SelectedSpecificEntry, value))
                {
                    DeratedLineSideCurrentHint = value?.GetDeratedHint(m_TextProvider);
                }
            }
        }

        public string ArticleInfo { get; }

        /// <summary>
        /// infeed and sinamicsWildcardSelectionHelper are checked, but the converter may be null.
        /// The entry is set through its property so the hint is filled. ValidateErrors runs last,
        /// because the line-side current rule reads that entry.
        /// </summary>
        public SizerSelectionViewModel(ILineSideDevice? selectedFrequencyConverter, ElectricalLoadIecModel electricalLoad, InfeedIecModel infeed, CultureInfo currentCulture,
            IParamterizedCpdPluginCommand saveCommand, INavigationService navigationService, SinamicsWildcardSelectionHelper sinamicsWildcardSelectionHelper, ITextProvider textProvider)
        {

            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => sinamicsWildcardSelectionHelper);

            SelectedFrequencyConverter = selectedFrequencyConverter;
            ElectricalLoad = electricalLoad;
            CurrentCulture = currentCulture;
            SaveCommand = saveCommand;
            m_NavigationService = navigationService;
            m_TextProvider = textProvider;

            ArticleInfo = selectedFrequencyConverter.FormatArticleInfo();


            SelectedSpecificEntry = sinamicsWildcardSelectionHelper.GetBestFittingTableEntry(selectedFrequencyConverter, infeed.InfeedSettings);

            ValidateErrors();
        }

        public event EventHandler? VfdChanged;

        protected virtual void OnVfdChanged()
        {
            // The model is saved before handlers run, so they see the stored state.
            Save();
            VfdChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Save()
        {
            // Each call creates a separate plugin command.
            SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad);
        }


        /// <summary>
        /// Navigates only if the converter implements INavigable. A SystemException is logged and
        /// not rethrown.
        /// </summary>
        private void NavigateToFrequencyConverter()
        {
            try
            {
                (SelectedFrequencyConverter as INavigable)?.NavigateTo(m_NavigationService);
            }
            catch (SystemException e)
            {
                CPDLogger.Error(e, "Could not navigate to frequency converter");
            }
        }

    }
}
