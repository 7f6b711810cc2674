/*
 * Backs the popup that reports the outcome of an article update. Initialize builds the Ok and
 * Cancel commands, hooks the controller strategy's ResultChanged and StateChanged events and
 * starts a ControllerStateMachine over the update service, and Deinitialize undoes these. State
 * changes from the strategy toggle UpdateArticleIsBusy, which gates the Ok command. Each new
 * result is copied, split into changed, removed and added order-number lists with visibility
 * flags, and then re-raised as this object's own ResultChanged, which closes the popup when the
 * result has no errors and no changed primary order numbers. Initialize must run before the
 * commands, GetPopupDefinition or Deinitialize are used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using SizerPluginPopUpService = Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class UpdateArticlePopUpViewModel : BindableBase, IViewModel
    {
        private bool _updateArticleIsBusy;
        private bool _errorMessageVisible;
        private bool _changedArticlesVisible;
        private bool _removedArticlesVisible;
        private bool _addedArticlesVisible;
        /// <summary>
        /// Old primary-product order numbers displaced by a changed primary order number; this
        /// class only appends to this list and its three siblings.
        /// </summary>
        private ObservableCollection<string> _changedRemovedArticles;
        private ObservableCollection<string> _changedAddedArticles;
        private ObservableCollection<string> _removedArticles;
        private ObservableCollection<string> _addedArticles;



        /// <summary>
        /// Raised after each controller result and when Ok is pressed; Initialize subscribes
        /// OnPossibleErrorOrNoChange to it, so raising it can close the popup.
        /// </summary>
        public event EventHandler ResultChanged;
        public event EventHandler StateChanged;
        /// <summary>
        /// Raised only by the Cancel command; this class does not close the popup itself on cancel.
        /// </summary>
        public event EventHandler CancelChange;
        public SearchServiceState State { get; set; }
        public UpdateArticlesResult Result { get; set; }

        /// <summary>
        /// Set to true once OnPossibleErrorOrNoChange has asked the popup service to close; nothing
        /// in this class resets it.
        /// </summary>
        public bool AttemptedToClose { get; set; }

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        private SizerPluginPopUpService.ISizerPluginPopUpService PopupService { get; }

        private IUpdateArticleControllerStrategy UpdateArticleControllerStrategy { get; }

        /// <summary>
        /// Created in Initialize, so it is null until then.
        /// </summary>
        private ControllerStateMachine<ISS_UpdateArticles, UpdateArticlesInput, UpdateArticlesResult>
            UpdateArticleControllerStateMachine { get; set; }

        private ISS_UpdateArticles UpdateArticlesService { get; }

        private ISizerLogger Logger { get; }

        /// <summary>
        /// While true, OnOkCanExecute reports that Ok cannot run.
        /// </summary>
        public bool UpdateArticleIsBusy
        {
            get => _updateArticleIsBusy;
            set => SetProperty(ref _updateArticleIsBusy, value);
        }

        public bool ErrorMessageVisible
        {
            get => _errorMessageVisible;
            set => SetProperty(ref _errorMessageVisible, value);
        }
        public bool ChangedArticlesVisible
        {
            get => _changedArticlesVisible;
            set => SetProperty(ref _changedArticlesVisible, value);
        }
        public bool RemovedArticlesVisible
        {
            get => _removedArticlesVisible;
            set => SetProperty(ref _removedArticlesVisible, value);
        }
        public bool AddedArticlesVisible
        {
            get => _addedArticlesVisible;
            set => SetProperty(ref _addedArticlesVisible, value);
        }

        public ObservableCollection<string> ChangedRemovedArticles
        {
            get => _changedRemovedArticles;
            set => SetProperty(ref _changedRemovedArticles, value);
        }
        /// <summary>
        /// Starts empty so Errors is not null before the first result; each result replaces the
        /// whole list.
        /// </summary>
        private List<string> _errors = new List<string>();
        public List<string> Errors
        {
            get { return _errors; }
            private set
            {
                SetProperty(ref _errors, value);
            }
        }
        public ObservableCollection<string> ChangedAddedArticles
        {
            get => _changedAddedArticles;
            set => SetProperty(ref _changedAddedArticles, value);
        }

        public ObservableCollection<string> RemovedArticles
        {
            get => _removedArticles;
            set => SetProperty(ref _removedArticles, value);
        }

        public ObservableCollection<string> AddedArticles
        {
            get => _addedArticles;
            set => SetProperty(ref _addedArticles, value);
        }


        /// <summary>
        /// Only stores the dependencies and creates the four empty lists; commands, event hooks and
        /// the state machine are set up later by Initialize.
        /// </summary>
        public UpdateArticlePopUpViewModel(ISS_UpdateArticles updateArticles,
            IUpdateArticleControllerStrategy updateArticleControllerStrategy,
            SizerPluginPopUpService.ISizerPluginPopUpService popupService, ISizerLogger logger)
        {
            ChangedRemovedArticles = new ObservableCollection<string>();
            ChangedAddedArticles = new ObservableCollection<string>();
            RemovedArticles = new ObservableCollection<string>();
            AddedArticles = new ObservableCollection<string>();
            UpdateArticlesService = updateArticles;
            UpdateArticleControllerStrategy = updateArticleControllerStrategy;
            PopupService = popupService;
            Logger = logger;
        }


        public void Initialize()
        {
            OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
            CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);

            // Subscribing to its own event lets both a controller result and the Ok button run the
            // same close check.
            ResultChanged += OnPossibleErrorOrNoChange;

            UpdateArticleControllerStrategy.ResultChanged += ControllerOnResultChanged;
            UpdateArticleControllerStrategy.StateChanged += ControllerOnStateChanged;

            // Built from the service and the strategy whose events were just hooked, and stored so
            // Deinitialize can shut it down.
            UpdateArticleControllerStateMachine = new ControllerStateMachine<ISS_UpdateArticles, UpdateArticlesInput,
                UpdateArticlesResult>(UpdateArticlesService, UpdateArticleControllerStrategy, Logger);

            UpdateArticleControllerStateMachine.Initialize();
        }

        /// <summary>
        /// Closes the popup when the result needs no user attention. A visible error keeps it open;
        /// otherwise it stays open only if Result has at least one updated article whose primary
        /// order number differs. Example: a null Result, or one whose updated articles all keep
        /// their primary order number, leads to Close and AttemptedToClose being set.
        /// </summary>
        private void OnPossibleErrorOrNoChange(object sender, EventArgs e)
        {
            // Every raise of ResultChanged in this class passes this instance as sender, so the
            // check passes for them.
            if (sender is UpdateArticlePopUpViewModel vm)
            {
                if (vm.ErrorMessageVisible)
                {
                    return;
                }

                var isReplacedWithoutError = vm.Result is not null
                                             && vm.Result.UpdatedArticles.Any()
                                             && vm.Result.UpdatedArticles.Any(x => x.IsPrimaryOrderNumberDifferent());

                if (!isReplacedWithoutError)
                {
                    // PopupService may be null; then only AttemptedToClose is set.
                    PopupService?.Close(this);
                    AttemptedToClose = true;
                }
            }
        }

        private bool OnCancelCanExecute()
        {
            return true;
        }

        private void OnCancelExecute()
        {
            CancelChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-evaluated when RaiseCanExecuteChanged is called, which this class does only after a
        /// new result, not after a state change.
        /// </summary>
        private bool OnOkCanExecute()
        {
            return !UpdateArticleIsBusy;
        }

        /// <summary>
        /// Pressing Ok re-runs the close check through ResultChanged and then notifies StateChanged
        /// subscribers; it does not call the controller.
        /// </summary>
        private void OnOkExecute()
        {
            ResultChanged?.Invoke(this, EventArgs.Empty);
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ControllerOnStateChanged(object sender, EventArgs e)
        {
            if (sender is IUpdateArticleControllerStrategy strategy)
            {
                State = strategy.State;

                // Failed and succeeded end the busy phase, running and pending start it; any other
                // state leaves UpdateArticleIsBusy as it was.
                switch (State)
                {
                    case SearchServiceState.ServiceFailed:
                    case SearchServiceState.ServiceSucceeded:
                        UpdateArticleIsBusy = false;
                        break;
                    case SearchServiceState.ServiceIsRunning:
                    case SearchServiceState.Pending:
                        UpdateArticleIsBusy = true;
                        break;
                }
            }
        }

        private void ControllerOnResultChanged(object sender, EventArgs e)
        {
            if (sender is IUpdateArticleControllerStrategy strategy)
            {
                // Stored first because UpdateArticleInformation and the ResultChanged handlers
                // both read Result.
                Result = strategy.Result;
                UpdateArticleInformation();

                // The lists and flags are filled before this fires so the close check sees the
                // current ErrorMessageVisible; the cast after it relies on Initialize having
                // created OkCommand as a DelegateCommand.
                ResultChanged?.Invoke(this, EventArgs.Empty);
                ((DelegateCommand)OkCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Derives the display lists and visibility flags from Result. A null Result leaves
        /// everything unchanged. Entries are appended to the existing collections, so items from
        /// earlier results remain.
        /// </summary>
        private void UpdateArticleInformation()
        {
            if (Result is null)
            {
                return;
            }

            // ErrorMessageVisible follows whether the result reported any error.
            Errors = Result.Errors.ToList();
            ErrorMessageVisible = Errors.Any();

            foreach (var updatedArticle in Result.UpdatedArticles)
            {
                if (updatedArticle.IsPrimaryOrderNumberDifferent())
                {
                    // Old primary-product numbers that are neither the article's new primary
                    // number, nor the new primary number from DeviceArticles(), nor among
                    // MergedNewPrimaryArticles count as removed by the change. Example: old
                    // primaries A and B with new primary B yield A, unless A is also among the new
                    // primary articles.
                    updatedArticle.MergedOldOrderNumbers
                        .Where(x => x.Type == ArticleType.PrimaryProduct)
                        .Where(x => updatedArticle.NewPrimaryOrderNumber.OrderNumberWithSeparators !=
                                    x.OrderNumberWithSeparators)
                        .Where(x =>
                            updatedArticle.DeviceArticles().NewPrimaryOrderNumber.OrderNumberWithSeparators !=
                            x.OrderNumberWithSeparators)
                        .Where(x => updatedArticle.MergedNewPrimaryArticles.Contains(x) is false)
                        .Select(x => x.OrderNumberWithSeparators)
                        .ForEach(x =>ChangedRemovedArticles.Add(x));

                    // Mirror of the step above: primary products from every group in
                    // MergedNewOrderNumbers that differ from both old primary numbers and are not
                    // among MergedOldPrimaryArticles count as added.
                    updatedArticle.MergedNewOrderNumbers.Values
                        .SelectMany(x => x.Where(x => x.Type == ArticleType.PrimaryProduct)
                            .Where(y => updatedArticle.OldPrimaryOrderNumber.OrderNumberWithSeparators != y.OrderNumberWithSeparators)
                            .Where(y =>
                                updatedArticle.DeviceArticles().OldPrimaryOrderNumber.OrderNumberWithSeparators !=
                                y.OrderNumberWithSeparators)
                            .Where(e => updatedArticle.MergedOldPrimaryArticles.Contains(e) is false)
                            .Select(y => y.OrderNumberWithSeparators))
                        .ForEach(x => ChangedAddedArticles.Add(x));
                }

                // Secondary order numbers are collected for every updated article, whether or not
                // its primary number changed; a null list is skipped.
                if (updatedArticle.GetRemovedSecondaryOrderNumbers() is { } removedArticles)
                {
                    foreach (var removedArticle in removedArticles)
                    {
                        RemovedArticles.Add(removedArticle.OrderNumberWithSeparators);
                    }
                }

                if (updatedArticle.GetAddedSecondaryOrderNumbers() is { } addedArticles)
                {
                    foreach (var addedArticle in addedArticles)
                    {
                        AddedArticles.Add(addedArticle.OrderNumberWithSeparators);
                    }
                }
            }

            // Computed after the loop from the full collections, so entries on either changed side
            // are enough to show the changed section.
            ChangedArticlesVisible = ChangedRemovedArticles.Any() || ChangedAddedArticles.Any();
            RemovedArticlesVisible = RemovedArticles.Any();
            AddedArticlesVisible = AddedArticles.Any();
        }

        /// <summary>
        /// Detaches the handlers attached by Initialize and shuts down the state machine; calling
        /// it before Initialize fails on the null state machine.
        /// </summary>
        public void Deinitialize()
        {
            ResultChanged -= OnPossibleErrorOrNoChange;

            UpdateArticleControllerStrategy.ResultChanged -= ControllerOnResultChanged;
            UpdateArticleControllerStrategy.StateChanged -= ControllerOnStateChanged;
            UpdateArticleControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Builds the popup description with this view model as content. repairConfig picks the
        /// title text id; withoutCancelButton false yields Ok and Cancel buttons with both
        /// commands, true yields only Ok and no CancelCommand. The commands come from Initialize,
        /// so it must run first.
        /// </summary>
        public SizerPluginPopUpService.SizerPopupDefinition
            GetPopupDefinition(bool withoutCancelButton, bool repairConfig)
        {
            var header = repairConfig
                ? "Sizer_ID_DialogHeader4RepairConfig"
                : "ID_DialogHeader4UpdateArticles";

            return withoutCancelButton == false
                ? new SizerPluginPopUpService.SizerPopupDefinition
                {
                    Content = this,
                    TitleTextId = header,
                    OkCommand = OkCommand,
                    CancelCommand = CancelCommand,
                    Buttons = SizerPluginPopUpService.SizerPopupFooterButtons.OkCancel,
                    Size = SizerPluginPopUpService.SizerPopUpSize.Default
                }
                : new SizerPluginPopUpService.SizerPopupDefinition
                {
                    Content = this,
                    TitleTextId = header,
                    OkCommand = OkCommand,
                    Buttons = SizerPluginPopUpService.SizerPopupFooterButtons.Ok,
                    Size = SizerPluginPopUpService.SizerPopUpSize.Default
                };
        }
    }
}
