/*
 * Offers the drive choices for one load and keeps the load's connection in step with the user's
 * pick. It builds the option list, marks the currently connected converter as selected, and reacts
 * to each new selection. Reacting means running a plugin command that disconnects or connects the
 * load in a graph and saves it, then creating a child selection view model that matches the
 * converter's type. The child's error and change events are forwarded, so this page's error state
 * and bindings include it. ReadData runs once from the constructor and again on each Update call.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    /// <summary>
    /// The base receives the current culture and session storage from the services in the
    /// arguments; CurrentCulture is later passed on to every child view model.
    /// </summary>
    public class SinamicsSelectionViewModel : ConfigPageViewModel
    {
        private readonly IReadOnlyDevice m_LoadDevice;
        private readonly ICpdServiceContainer m_Services;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly ITextProvider m_TextProvider;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private readonly INavigationService m_NavigationSerivce;

        /// <summary>
        /// Written directly, bypassing the setter, while the initial selection is restored, so that
        /// restoring it does not run OnVfdSelected and its connect commands.
        /// </summary>
        private IVfdOption m_SelectedVfdOption;
        private DelegateCommand m_NavigateToFrequencyConverterCommand;
        /// <summary>
        /// Replaced only through the VfdSelectionViewModel property, so the event subscriptions
        /// follow the instance.
        /// </summary>
        private IVfdSelectionViewModel m_VfdSelectionViewModel;
        private readonly InfeedIecModel m_Infeed;

        /// <summary>
        /// Rebuilt as a new collection by every ReadData; the selection handlers pass it to
        /// ReplaceWhere with a fresh ManuallyDefinedVfdOption.
        /// </summary>
        public ObservableCollection<IVfdOption> AvailableVfdOptions { get; set; }

        [CustomValidation(typeof(SinamicsLoadIecViewModelValidator), nameof(SinamicsLoadIecViewModelValidator.ValidateSelectedFrequencyConverter))]
        public IVfdOption SelectedVfdOption
        {
            get => m_SelectedVfdOption;
            set
            {
                // OnVfdSelected runs only when SetAndNotify returns true, so assigning the option
                // that is already selected does not run the connect or disconnect commands again.
                if (SetAndNotify(ref m_SelectedVfdOption, value))
                {
                    OnVfdSelected();
                }
            }
        }

        public bool IsManuallyDefined => SelectedVfdOption is ManuallyDefinedVfdOption;

        /// <summary>
        /// Null when nothing is selected or when the selected option carries no converter.
        /// </summary>
        public ILineSideDevice SelectedFrequencyConverter => SelectedVfdOption?.FrequencyConverter;

        public bool IsFrequencyConverterSelected => SelectedFrequencyConverter != null;

        public bool ExpandSinamicsSelection
        {
            // Expansion state is kept in session storage, keyed per load device, and defaults to
            // expanded.
            get => GetBooleanSessionKey(Constants.ExpandSinamicsSelection, true, m_LoadDevice);
            set => SetBooleanSessionKey(Constants.ExpandSinamicsSelection, value, m_LoadDevice);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand NavigateToFrequencyConverterCommand =>
            m_NavigateToFrequencyConverterCommand ??= new DelegateCommand(NavigateToFrequencyConverter);

        public ElectricalLoadIecModel ElectricalLoad { get; }

        public IParamterizedCpdPluginCommand SaveCommand { get; }

        public IVfdSelectionViewModel VfdSelectionViewModel
        {
            get => m_VfdSelectionViewModel;
            set
            {
                // The old child is unsubscribed before the swap, so it no longer raises errors or
                // refreshes into this page.
                if (m_VfdSelectionViewModel != null)
                {
                    m_VfdSelectionViewModel.ErrorsChanged -= OnVfdSlectionViewModelErrorsChanged;
                    m_VfdSelectionViewModel.VfdChanged -= OnVfdSelectionViewModelVfdChanged;
                }

                SetAndNotify(ref m_VfdSelectionViewModel, value);

                // The new child is subscribed only when it is not null; disposing and clearing the
                // child leaves no handlers attached.
                if (value != null)
                {
                    m_VfdSelectionViewModel.ErrorsChanged += OnVfdSlectionViewModelErrorsChanged;
                    m_VfdSelectionViewModel.VfdChanged += OnVfdSelectionViewModelVfdChanged;
                }
            }
        }

        /// <summary>
        /// The page reports errors when either its own validation or the current child has errors.
        /// </summary>
        public override bool HasErrors => base.HasErrors || VfdSelectionViewModel?.HasErrors == true;

        /// <summary>
        /// Every dependency is copied from the arguments before ReadData runs, because ReadData
        /// uses the helper, the infeed, the text provider and the load device.
        /// </summary>
        public SinamicsSelectionViewModel(ElectricalLoadIecViewModelArgs args) : base(args?.Services?.Backend.CultureProvider.GetCurrentCulture(), args?.Services?.Backend.SessionStorage)
        {
            ElectricalLoad = args?.ElectricalLoad;
            SaveCommand = args?.SaveCommand;
            m_Infeed = args?.Infeed;
            m_LoadDevice = args?.LoadDevice;
            m_Services = args?.Services;
            m_SinamicsLoadHelper = args?.SinamicsLoadHelper;
            m_MainCircuitEnvironment = args?.MainCircuitEnvironmentIec;
            m_TextProvider = args?.CpdService.TextProvider;
            m_PluginCommandFactory = args?.PluginCommandFactory;
            m_NavigationSerivce = args?.Services.Platform.NavigationService;
            ReadData();
        }

        /// <summary>
        /// Rebuilds the option list and restores the selection from the connected converter,
        /// discarding the previous list instance.
        /// </summary>
        public void Update()
        {
            ReadData();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The child is disposed and then set to null through the property, which also detaches
            // its event handlers.
            if (disposing)
            {
                VfdSelectionViewModel?.Dispose();
                VfdSelectionViewModel = null;
            }
        }

        private void ReadData()
        {
            GetAllAvailableVfdOptions();
            // Runs after the options and the selection are set, so validation sees the restored
            // SelectedVfdOption.
            ValidateErrors();
        }

        /// <summary>
        /// Delegates to the helper with the infeed settings; the out flag is passed through from
        /// the helper.
        /// </summary>
        public bool IsValid(ILineSideDevice frequencyConverter, out bool notFoundInAssignmentTable)
        {
            return m_SinamicsLoadHelper.IsFrequencyConverterValid(frequencyConverter, m_Infeed.InfeedSettings, out notFoundInAssignmentTable);
        }

        private void GetAllAvailableVfdOptions()
        {
            var fittingFrequencyConverters = m_SinamicsLoadHelper.GetFittingFrequencyConverters(m_Infeed.InfeedSettings);
            var selectedFrequencyConverter = m_SinamicsLoadHelper.GetConnectedFrequencyConverter(m_LoadDevice);

            ManuallyDefinedVfdOption manuallyDefinedOption;

            // A manually defined converter that is already connected is reused as the manual
            // option, so its values stay in the list.
            if (selectedFrequencyConverter is ManuallyDefinedVfd connectedManuallyDefinedVfd)
            {
                var text = m_TextProvider.GetText("FrequencyConverterDefineManually");
                manuallyDefinedOption = new ManuallyDefinedVfdOption(connectedManuallyDefinedVfd, text);
            }
            else
            {
                // Any other connected converter is placed at the front of the fitting list, so it
                // can be listed and matched even when the infeed settings would not offer it.
                manuallyDefinedOption = CreateNewManuallyDefinedVfdOption();

                if (selectedFrequencyConverter != null)
                {
                    fittingFrequencyConverters = fittingFrequencyConverters.Prepend(selectedFrequencyConverter);
                }
            }

            // Each Prepend inserts before the ones already applied, so the final order is: select
            // prompt, new sizer axis, new SPC drive, the concrete converters (a prepended
            // connected one first), and the manual option last.
            AvailableVfdOptions = new ObservableCollection<IVfdOption>(
                fittingFrequencyConverters
                    .Select(frequencyConverter =>
                    {
                        var displayName = frequencyConverter.GetDisplayName(m_TextProvider);
                        return (IVfdOption)new ConcreteVfdOption(frequencyConverter, displayName);
                    })
                    .Prepend(new NewSpcVfdOption($"+ {m_TextProvider.GetText("Cpd_FrequencyConverterCreateNewSpcOption")}"))
                    .Prepend(new NewSizerAxisOption($"+ {m_TextProvider.GetText("FrequencyConverterCreateNewSizerOption")}"))
                    .Prepend(new SelectVfdRequestOption(m_TextProvider.GetText("SelectValueRequest")))
                    .Append(manuallyDefinedOption)
            );

            SetInitialSelectedFrequencyConverter(selectedFrequencyConverter);
        }

        private void SetInitialSelectedFrequencyConverter(ILineSideDevice selectedFrequencyConverter)
        {
            // With no connected converter, the prompt entry is selected and no child view model is
            // created.
            if (selectedFrequencyConverter == null)
            {
                m_SelectedVfdOption = AvailableVfdOptions.OfType<SelectVfdRequestOption>().FirstOrDefault();
                return;
            }
            
            // The child view model is chosen by converter type; any type not listed here is
            // handled as a sizer converter.
            if (selectedFrequencyConverter is ManuallyDefinedVfd connectedManuallyDefinedVfd)
            {
                VfdSelectionViewModel = GetManuallyDefinedVfdViewModel(connectedManuallyDefinedVfd);
            }
            else if (selectedFrequencyConverter is DtDrive selectedDtDrive)
            {
                VfdSelectionViewModel = GetDtDrivesViewModel(selectedDtDrive);
            }
            else if (selectedFrequencyConverter is EmptyDrive selectedEmptyDrive)
            {
                VfdSelectionViewModel = new EmptyDriveSelectionViewModel(selectedEmptyDrive, m_NavigationSerivce, CurrentCulture);
            }
            else
            {
                VfdSelectionViewModel = GetSizerVfdViewModel(selectedFrequencyConverter);
            }

            // The connected converter is matched to an option by accessor Id; options without a
            // converter are skipped.
            m_SelectedVfdOption = AvailableVfdOptions.Where(f => f.FrequencyConverter != null)
                .FirstOrDefault(f => f.FrequencyConverter.Accessor?.Id == selectedFrequencyConverter.Accessor.Id);

            // If no option matches, the selection falls back to the prompt entry, while the child
            // view model created above stays in place.
            if (m_SelectedVfdOption == null)
            {
                m_SelectedVfdOption = AvailableVfdOptions.OfType<SelectVfdRequestOption>().FirstOrDefault();
            }

            // Notified by hand because the backing field was written directly.
            OnPropertyChanged(nameof(SelectedVfdOption));
        }

        private void OnVfdSelected()
        {
            // The previous child is disposed before any branch runs; only OnExistingVfdSelected
            // creates a new one.
            VfdSelectionViewModel?.Dispose();
            VfdSelectionViewModel = null;

            if (SelectedVfdOption == null)
            {
                return;
            }

            // The prompt and create-new options are tested first; any other option reaches
            // OnExistingVfdSelected only if it carries a converter.
            if (SelectedVfdOption is SelectVfdRequestOption)
            {
                OnVfdRequestOptionSelected();
            }
            else if (SelectedVfdOption is NewSizerAxisOption)
            {
                OnNewSizerAxisOptionSelected();
            }
            else if (SelectedVfdOption is NewSpcVfdOption)
            {
                OnNewSpcVfdOptionSelection();
            }
            else if (SelectedFrequencyConverter != null)
            {
                OnExistingVfdSelected();
            }

            // Runs after whichever branch ran, including when no branch matched.
            this.Refresh();
        }

        private void OnVfdRequestOptionSelected()
        {
            // The graph work runs inside a callback given to the command factory under the key
            // "FrequencyConverterSelected".
            m_PluginCommandFactory.Execute(graph =>
            {
                // Choosing the prompt detaches the load from its converter, saves it, and replaces
                // the manual option with a fresh one, dropping any earlier manual values from the
                // list.
                m_SinamicsLoadHelper.DisconnectLoad(ElectricalLoad, graph);
                SaveCommand.Execute(graph, ElectricalLoad);

                AvailableVfdOptions.ReplaceWhere(option => option is ManuallyDefinedVfdOption, CreateNewManuallyDefinedVfdOption());
            }, "FrequencyConverterSelected");
        }

        private void OnNewSizerAxisOptionSelected()
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                // Nothing changes unless creation succeeds. The load is disconnected before
                // connecting, so it ends up attached to the new converter only. The page then
                // navigates to that converter.
                if (m_SinamicsLoadHelper.TryCreateNewSizerFrequencyConverter(graph, out var newFrequencyConverter))
                {
                    m_SinamicsLoadHelper.DisconnectLoad(ElectricalLoad, graph);
                    m_SinamicsLoadHelper.ConnectToLoad(ElectricalLoad, newFrequencyConverter, graph);
                    SaveCommand.Execute(graph, ElectricalLoad);

                    AvailableVfdOptions.ReplaceWhere(option => option is ManuallyDefinedVfdOption, CreateNewManuallyDefinedVfdOption());

                    m_NavigationSerivce.Navigate(newFrequencyConverter);
                }
            }, "FrequencyConverterSelected");
        }

        private void OnNewSpcVfdOptionSelection()
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                // Same sequence as the sizer case, but creating an SPC converter.
                if (m_SinamicsLoadHelper.TryCreateNewSpcFrequencyConverter(graph, out var newFrequencyConverter))
                {
                    m_SinamicsLoadHelper.DisconnectLoad(ElectricalLoad, graph);
                    m_SinamicsLoadHelper.ConnectToLoad(ElectricalLoad, newFrequencyConverter, graph);
                    SaveCommand.Execute(graph, ElectricalLoad);

                    AvailableVfdOptions.ReplaceWhere(option => option is ManuallyDefinedVfdOption, CreateNewManuallyDefinedVfdOption());

                    m_NavigationSerivce.Navigate(newFrequencyConverter);
                }
            }, "FrequencyConverterSelected");
        }

        private void OnExistingVfdSelected()
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                // Current and power are reset to zero before the converter is connected.
                ElectricalLoad.Current = 0.As(Unit.Ampere);
                ElectricalLoad.Power = 0.As(Unit.Watt);
                m_SinamicsLoadHelper.ConnectToLoad(ElectricalLoad, SelectedFrequencyConverter, graph);
                // A single-phase load is moved to the phase that GetLeastUsedPhase returns for
                // this infeed before saving.
                if (ElectricalLoad.IsSinglePhaseLoad())
                {
                    ElectricalLoad.Phase = m_Infeed.GetLeastUsedPhase(ElectricalLoad);

                }

                SaveCommand.Execute(graph, ElectricalLoad);

                // A manual converter keeps its option, because that option is the one being
                // edited. DtDrive and sizer choices reset the manual option. Any other converter
                // type gets no child view model.
                if (SelectedFrequencyConverter is ManuallyDefinedVfd selectedManuallyDefinedVfd)
                {
                    VfdSelectionViewModel = GetManuallyDefinedVfdViewModel(selectedManuallyDefinedVfd);
                }
                else if (SelectedFrequencyConverter is DtDrive selectedDtDrive)
                {
                    AvailableVfdOptions.ReplaceWhere(option => option is ManuallyDefinedVfdOption, CreateNewManuallyDefinedVfdOption());
                    VfdSelectionViewModel = GetDtDrivesViewModel(selectedDtDrive);
                }
                else if (SelectedFrequencyConverter != null && SelectedFrequencyConverter.IsFromSizer())
                {
                    AvailableVfdOptions.ReplaceWhere(option => option is ManuallyDefinedVfdOption, CreateNewManuallyDefinedVfdOption());
                    VfdSelectionViewModel = GetSizerVfdViewModel(SelectedFrequencyConverter);
                }
            }, "FrequencyConverterSelected");
        }

        private ManuallyDefinedVfdOption CreateNewManuallyDefinedVfdOption()
        {
            // The new manual converter is bound to this load, the infeed settings and the first
            // feeder of the load device's group (null if the group has none).
            var manuallyDefinedText = m_TextProvider.GetText("FrequencyConverterDefineManually");
            var feeder = m_MainCircuitEnvironment.GetFeeders(m_LoadDevice.GetGroup()).FirstOrDefault();

            return new ManuallyDefinedVfdOption(
                new ManuallyDefinedVfd(ElectricalLoad, m_Infeed.InfeedSettings, feeder),
                manuallyDefinedText
            );
        }

        /// <summary>
        /// Each factory creates its own wildcard selection helper from the backend culture
        /// provider.
        /// </summary>
        private SizerSelectionViewModel GetSizerVfdViewModel(ILineSideDevice selectedFrequencyConverter)
        {
            return new SizerSelectionViewModel(
                selectedFrequencyConverter,
                ElectricalLoad,
                m_Infeed,
                CurrentCulture,
                SaveCommand,
                m_Services.Platform.NavigationService,
                new SinamicsWildcardSelectionHelper(m_Services.Backend.CultureProvider),
                m_TextProvider
            );
        }

        /// <summary>
        /// Manual and DtDrive children also receive the dispatcher of the current WPF application.
        /// </summary>
        private ManuallyDefinedVfdSelectionViewModel GetManuallyDefinedVfdViewModel(ManuallyDefinedVfd manuallyDefinedVfD)
        {
            return new ManuallyDefinedVfdSelectionViewModel(
                manuallyDefinedVfD,
                m_SinamicsLoadHelper,
                m_PluginCommandFactory,
                m_Infeed,
                CurrentCulture,
                ElectricalLoad,
                m_Services.Platform.PopupService,
                SaveCommand,
                new SinamicsWildcardSelectionHelper(m_Services.Backend.CultureProvider),
                m_TextProvider,
                System.Windows.Application.Current.Dispatcher);
        }

        private DtDriveSelectionViewModel GetDtDrivesViewModel(DtDrive dtDrive)
        {
            return new DtDriveSelectionViewModel(
                dtDrive,
                m_SinamicsLoadHelper,
                m_PluginCommandFactory,
                m_Infeed,
                CurrentCulture,
                ElectricalLoad,
                m_Services.Platform.NavigationService,
                SaveCommand,
                new SinamicsWildcardSelectionHelper(m_Services.Backend.CultureProvider),
                m_TextProvider,
                System.Windows.Application.Current.Dispatcher
            );
        }

        private void NavigateToFrequencyConverter()
        {
            // Navigation happens only for a selected converter that is not manually defined.
            if (SelectedFrequencyConverter != null && SelectedFrequencyConverter is not ManuallyDefinedVfd)
            {
                m_Services.Platform.NavigationService.Navigate(SelectedFrequencyConverter);
            }
        }

        /// <summary>
        /// A converter change inside the child refreshes this page.
        /// </summary>
        private void OnVfdSelectionViewModelVfdChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void OnVfdSlectionViewModelErrorsChanged(object sender, System.ComponentModel.DataErrorsChangedEventArgs e)
        {
            // An empty property name signals a change in entity-level errors, so HasErrors, which
            // includes the child's errors, is re-read as a whole.
            OnErrorsChanged(string.Empty);
        }
    }
}
