using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase.ViewModels
{
    /// <summary>
    /// Generic view model for the feeder calculation and its results
    /// </summary>
    public class FeederCalculationAndResultsViewModel<TResult> : FeederCalculationAndResultsViewModel
    {
        /// <summary>
        /// Delay before the busy indicator is cleared and Calculate is re-enabled, so a fast search
        /// does not make the indicator blink.
        /// </summary>
        protected const int m_RefreshDelayMs = 500;

        /// <summary>
        /// Protected so derived view models can change the selection without running the selection
        /// handler that the SelectedStarter setter invokes.
        /// </summary>
        protected TResult m_SelectedStarter;
        private bool m_ShowNoResultsMessage;
        private bool m_ShowNoResultsInfoMessage;
        private bool m_ResultDelayActive;
        private DelegateCommand<object> m_ShowResultDetailsCommand;
        private string m_FailureReason;
        private DelegateCommand m_CalculateCommand;
        private bool m_HasWarning;
        private readonly System.Action m_CalculateAction;
        private readonly Action<TResult> m_DifferenStarterSelectedHandler;
        private readonly IPluginPopupService m_PopupService;
        private readonly ITextProvider m_TextProvider;

        /// <summary>
        /// Gets or sets starter selected using the combobox
        /// </summary>
        public TResult SelectedStarter
        {
            get => m_SelectedStarter;
            set
            {
                // The handler runs and the active starter list is cleared only when the value
                // really changes, so assigning the same starter again does nothing.
                if (SetAndNotify(ref m_SelectedStarter, value))
                {
                    this.m_DifferenStarterSelectedHandler?.Invoke(value);
                    if (value != null)
                    {
                        // A concrete starter replaces the active feeder entry; a null selection
                        // keeps whatever UpdateActiveStarter put there.
                        this.ActiveStarterCollection.Clear();
                    }
                }
            }
        }

        public ObservableCollection<TResult> AvailableStarters { get; } = new ObservableCollection<TResult>();

        /// <summary>
        /// Gets or sets use IsCalculateEnabled flag to disable the Calculate button.
        /// </summary>
        public bool IsCalculateEnabled
        {
            get => m_IsCalculateEnabled;
            set => SetAndNotify(ref m_IsCalculateEnabled, value);
        }
        private bool m_IsCalculateEnabled = true;


        /// <summary>
        /// Gets or sets use ShowNoResultsMessage flag to show or hide the 'No results' label in UI.
        /// </summary>
        public bool ShowNoResultsMessage
        {
            get => m_ShowNoResultsMessage;
            set => SetAndNotify(ref m_ShowNoResultsMessage, value);
        }

        // i.e. problem with symmetry and the amount of simulated starters is not equal to the active ones.
        /// <summary>
        /// Gets or sets use ShowNoResultsInfoMessage flag to show or hide the the reason of 'No results' in UI.
        /// </summary>
        public bool ShowNoResultsInfoMessage
        {
            get => m_ShowNoResultsInfoMessage;
            set => SetAndNotify(ref m_ShowNoResultsInfoMessage, value);
        }


        /// <summary>
        /// Gets or sets usg FailureReason to show reason for NO starter found in UI.
        /// </summary>
        public string FailureReason
        {
            get => m_FailureReason;
            set => SetAndNotify(ref m_FailureReason, value);
        }

        /// <summary>
        /// Gets or sets flag to attach busy working indicator when searching for suitable starter
        /// </summary>
        public bool ResultDelayActive
        {
            get => m_ResultDelayActive;
            set => SetAndNotify(ref m_ResultDelayActive, value);
        }

        /// <summary>
        /// Gets or sets flag for warning message
        /// </summary>
        public bool HasWarning
        {
            get => m_HasWarning;
            set => SetAndNotify(ref m_HasWarning, value);
        }

        /// <summary>
        /// Flag to indicate that starters are available.
        /// </summary>
        public bool MultipleStartersAvailable => this.AvailableStarters.Any();

        /// <summary>
        /// Active starter of composite feeder based COM
        /// </summary>
        public ObservableCollection<ICpdFeeder> ActiveStarterCollection { get; } = new ObservableCollection<ICpdFeeder>();

        /// <summary>
        ///  Flag to indicate that an active starter is available.
        /// </summary>
        public bool ActiveStarterAvailable => this.ActiveStarterCollection.Any();

        /// <summary>
        /// View details for selected starter of resulting combo box
        /// </summary>
        public ICommand ShowResultDetailsCommand => this.m_ShowResultDetailsCommand ?? (this.m_ShowResultDetailsCommand = new DelegateCommand<object>(this.ShowResultDetails, CanExecuteShowResultDetailsCommand));

        /// <summary>
        /// Soft starter selection results are excluded because ShowResultDetails has no popup for
        /// them, and null means there is nothing to show.
        /// </summary>
        private static bool CanExecuteShowResultDetailsCommand(object arg)
        {
            return arg != null && !(arg is Product.SoftStarterSimulation.Common.SoftStarterDeviceSelectionResult);
        }

        /// <summary>
        /// Command to trigger device calculation
        /// </summary>
        public ICommand CalculateCommand => this.m_CalculateCommand ?? (this.m_CalculateCommand = new DelegateCommand(this.Calculate));

        private void Calculate()
        {
            // Calculate stays disabled and the busy indicator stays on until the delay ends, which
            // blocks a second run while one is still running.
            this.IsCalculateEnabled = false;
            this.ResultDelayActive = true;
            this.ShowNoResultsMessage = false;

            // Old results are cleared before the calculation action runs, so results it publishes
            // through ShowResults are not wiped afterwards.
            this.AvailableStarters.Clear();
            this.ActiveStarterCollection.Clear();

            m_CalculateAction?.Invoke();

            // Fire and forget; the task is discarded on purpose, and the flags are reset on the UI
            // context once the delay ends.
            _ = ShowResultListAfterDelayAsync();
        }

        public FeederCalculationAndResultsViewModel(
          System.Action calculateAction,
          Action<TResult> differenStarterSelectedHandler,
          IPluginPopupService popupService,
          ITextProvider textProvider)
        {
            this.m_CalculateAction = calculateAction;
            this.m_DifferenStarterSelectedHandler = differenStarterSelectedHandler;
            this.m_PopupService = popupService;
            this.m_TextProvider = textProvider;

            // Forward collection changes so bindings on the derived flags refresh whenever the
            // lists change.
            this.AvailableStarters.CollectionChanged += (sender, args) => OnPropertyChanged(nameof(MultipleStartersAvailable));
            this.ActiveStarterCollection.CollectionChanged += (sender, args) => OnPropertyChanged(nameof(ActiveStarterAvailable));

        }

        /// <summary>
        /// Update bindings of control panel configurator device selection with results, a potentially selected starter and no result message
        /// </summary>
        /// <remarks>iecResults could contain different Type of TResult (Iec.DalrilinDevice or Iec.SoftStarterDeviceSelectionResult or 
        /// Iec.ComCbRemoteDeviceSelectionResult)</remarks>
        public void ShowResults(
            IReadOnlyList<TResult> iecResults,
            TResult selectedResult,
            ICpdFeeder feeder,
            DeviceFilterLog filterLog)
        {
            // Starters are filled first because UpdateActiveStarter below depends on
            // AvailableStarters being current.
            this.ShowAvailableStarters(iecResults);
            // The additional reason is shown only when the list is empty and the log reports a
            // failure; in every other case any earlier info message is hidden.
            this.ShowNoResultsMessage = iecResults.IsEmpty();
            // Add additional info for "No starter found" message for default infeed current per VA
            if (iecResults.IsEmpty() && filterLog?.FailureReasons.HasFailureReason == true)
            {
                SetNoCalcResultAdditionalInfo(filterLog);
            }
            else
            {
                this.ShowNoResultsInfoMessage = false;
            }

            // The field is set directly so the selection handler is not called back while results
            // are being pushed in, and the active starter list is not cleared.
            this.m_SelectedStarter = selectedResult;
            this.OnPropertyChanged(nameof(SelectedStarter));

            // This must come after the selection is set, because a null selection with results
            // means the feeder itself is shown as the active starter.
            this.UpdateActiveStarter(selectedResult, feeder);
        }

        /// <summary>
        /// Set display of busy indicator with some delay to prevent fast blinking
        /// </summary>
        /// <returns></returns>
        public async Task ShowResultListAfterDelayAsync()
        {
            // ConfigureAwait(true) resumes on the UI thread, which the bound property setters
            // need.
            await Task.Delay(m_RefreshDelayMs).ConfigureAwait(true);

            // now we can show the result list, because Task.Delay is completed
            ResultDelayActive = false;
            IsCalculateEnabled = true;
        }


        /// <summary>
        /// Show the given results as available starters.
        /// </summary>
        private void ShowAvailableStarters(IReadOnlyList<TResult> results)
        {
            this.AvailableStarters.Clear();

            foreach (var result in results)
            {
                AvailableStarters.Add(result);
            }

            // Raised explicitly as well, because an empty list before and after fires no
            // CollectionChanged event.
            this.OnPropertyChanged(nameof(MultipleStartersAvailable));
        }

        /// <summary>
        /// Update the feeder used for current calc 
        /// </summary>
        /// <remarks>For COM remote with only one com capable control unit the selected starter is null
        /// but there is a feeder for calculation.
        /// In all other cases the selectedResult is not null
        /// </remarks>
        private void UpdateActiveStarter(TResult selectedResult, ICpdFeeder feeder)
        {
            this.ActiveStarterCollection.Clear();

            // The feeder is added only when results exist but none is selected, as with a single
            // COM-capable control unit; an empty result list leaves this collection empty.
            if (this.AvailableStarters.Any() && (selectedResult == null))
            {
                this.ActiveStarterCollection.Add(feeder);
            }

            this.OnPropertyChanged(nameof(ActiveStarterAvailable));
        }

        private void SetNoCalcResultAdditionalInfo(DeviceFilterLog log)
        {
            // Only the first failure reason is shown; any further reasons are ignored.
            var failReason = log?.FailureReasons.Reasons.FirstOrDefault();

            // NoReason and TooManyCausalParameter give no single reason worth showing, so the info
            // message is hidden for them.
            if (failReason is null || failReason.ReasonNoResult == ReasonNoResult.None ||
                failReason.ReasonNoResult == ReasonNoResult.InternalErr)
            {
                this.ShowNoResultsInfoMessage = false;
            }
            else
            {
                ShowNoResultsInfoMessage = true;
                FailureReason = failReason.ToTranslatedUIString(m_TextProvider);
            }
        }

        private void ShowResultDetails(object result)
        {
            // Only results that are a filter result, a selector result or a feeder open a popup;
            // any other type does nothing.
            switch (result)
            {
                case IDeviceFilterResult filterResult:
                    m_PopupService?.ShowArticleDetails(Mlfb.Format(filterResult.Mlfb), ArticleDetailsFooterButton.None);
                    break;
                case IDeviceSelectorResult selectorResult:
                    m_PopupService?.Show(new PopupDefinition() { Content = new Product.Objects.Feeder.FeederBase.ViewModels.MultipleArticlesResultDetailsViewModel(selectorResult), Buttons = PopupFooterButtons.None, HeaderButtons = PopupHeaderButtons.None, CloseCommand = DelegateCommand<object>.Empty });
                    break;
                case ICpdFeeder feeder: //for simulation results of hybrid starter and soft starter
                    m_PopupService?.Show(new PopupDefinition() { Content = new Product.Objects.Feeder.FeederBase.ViewModels.MultipleArticlesResultDetailsViewModel(feeder), Buttons = PopupFooterButtons.None, HeaderButtons = PopupHeaderButtons.None, CloseCommand = DelegateCommand<object>.Empty });
                    break;
            }
        }
    }
}
