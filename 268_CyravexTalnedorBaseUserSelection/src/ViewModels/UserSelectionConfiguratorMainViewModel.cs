/*
 * Abstract module view model for a configurator screen. It builds its pages once from a subclass,
 * relays events from the current configurator core, and keeps a stack of the popups opened on
 * request. Refresh builds and selects the pages on first use, refreshes each page and then rebinds
 * the core. Reset closes every popup, detaches and resets the core, and discards the pages so the
 * next Refresh rebuilds them. Popups are tracked twice in matching order: in the bindable
 * PopupAreaStack, and in a private stack that holds each popup's close callback.
 */
using Cyravex.Base.AppComponents;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.Popups;
using Cyravex.Talnedor.Base.UserSelection.Engine.Views.Popups;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public abstract class UserSelectionConfiguratorMainViewModel : ModuleViewModelBase
    {
        #region Fields

        /// <summary>
        /// Runs parallel to PopupAreaStack, with the same count and order, and pairs each open
        /// popup with the callback to run when it closes.
        /// </summary>
        private readonly Stack<Tuple<BasePopupViewModel, Action<BasePopupViewModel, PopupCloseStates>>> _popupTuples =
            new Stack<Tuple<BasePopupViewModel, Action<BasePopupViewModel, PopupCloseStates>>>();

        private readonly IPopupService _popupService;

        private IUserSelectionConfiguratorCore _core;
        private BaseEditAreaViewModel _editArea;
        private bool _hasNoCurrentIdentifiable;
        private bool _loaded;
        private ObservableCollection<PageViewModel> _pages;
        private PageViewModel _selectedPage;
        private bool _showDescription;
        private string _automationId;

        #endregion Fields

        #region Constructors

        protected UserSelectionConfiguratorMainViewModel(string moduleNameId, IUserSelectionService userSelectionService, IPopupService popupService, ITextProvider<string> textProvider = null, IStateMachineClientBusiness stateMachineClientBusiness = null)
            : base(moduleNameId, textProvider, stateMachineClientBusiness)
        {
            _popupService = popupService;
            UserSelectionService = userSelectionService;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Bound by the view; the last item is the topmost popup.
        /// </summary>
        public ObservableCollection<BasePopupViewModel> PopupAreaStack { get; } = new ObservableCollection<BasePopupViewModel>();

        public BaseEditAreaViewModel EditArea
        {
            get { return _editArea; }
            set
            {
                _editArea = value;
                OnPropertyChanged(nameof(EditArea));
            }
        }

        /// <summary>
        /// Id which is used for automated tests.
        /// </summary>
        public string AutomationId
        {
            get { return _automationId; }
            set
            {
                _automationId = value;
                OnPropertyChanged(nameof(AutomationId));
            }
        }

        public bool HasNoCurrentIdentifiable
        {
            get { return _hasNoCurrentIdentifiable; }
            set
            {
                // An unchanged value raises nothing; a change also notifies ShowContent, which
                // depends on this flag.
                if (value.Equals(_hasNoCurrentIdentifiable))
                {
                    return;
                }

                _hasNoCurrentIdentifiable = value;
                OnPropertyChanged(nameof(HasNoCurrentIdentifiable));
                OnPropertyChanged(nameof(ShowContent));
            }
        }

        public bool Loaded
        {
            get { return _loaded; }
            set
            {
                // A change also notifies IsLoading and ShowContent, which are both derived from
                // Loaded.
                if (value.Equals(_loaded))
                {
                    return;
                }

                _loaded = value;
                OnPropertyChanged(nameof(Loaded));
                OnPropertyChanged(nameof(IsLoading));
                OnPropertyChanged(nameof(ShowContent));
            }
        }

        /// <summary>
        /// Created on first read, so Pages is never null.
        /// </summary>
        public ObservableCollection<PageViewModel> Pages => _pages ?? (_pages = new ObservableCollection<PageViewModel>());

        public PageViewModel SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (Equals(value, _selectedPage))
                {
                    return;
                }

                _selectedPage = value;
                OnPropertyChanged(nameof(SelectedPage));
            }
        }

        public bool ShowContent => Loaded && !HasNoCurrentIdentifiable;

        public bool IsLoading => !Loaded;

        public bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                // Copies the flag onto every page currently in Pages.
                Pages.ForEach(page => { page.ShowDescription = _showDescription; });
                OnPropertyChanged(nameof(ShowDescription));
            }
        }

        public virtual bool ShowInfoIcon => true;

        protected IUserSelectionService UserSelectionService { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Closes the most recently opened popup
        /// </summary>
        private void ClosePopup()
        {
            // Closing with no open popup does nothing.
            if (PopupAreaStack.Count == 0)
            {
                return;
            }

            int index = PopupAreaStack.Count - 1;
            // Unsubscribed so that later PopupClosed events from this popup no longer reach
            // OnPopupClosed.
            PopupAreaStack[index].PopupClosed -= OnPopupClosed;
            // Both collections shrink together so they stay aligned.
            _popupTuples.Pop();
            PopupAreaStack.RemoveAt(index);
            OnPropertyChanged(nameof(PopupAreaStack));
        }

        private void OnCurrentIdentifiableRemoved()
        {
            HasNoCurrentIdentifiable = true;
        }

        private void OnCurrentIdentifiableUpdated()
        {
            HasNoCurrentIdentifiable = false;
        }

        private void OnEditAreaChanged(BaseEditAreaViewModel editAreaViewModel)
        {
            EditArea = editAreaViewModel;
        }

        private void OnOpenPopupRequested(BasePopupViewModel popup, Action<BasePopupViewModel, PopupCloseStates> onPopupClosed)
        {
            // Subscribed before the popup is shown; the tuple is pushed alongside it so the close
            // callback sits on top of the stack.
            popup.PopupClosed += OnPopupClosed;
            _popupTuples.Push(Tuple.Create(popup, onPopupClosed));

            PopupAreaStack.Add(popup);
        }

        private void OnPopupClosed(PopupCloseStates state, object arg2)
        {
            // Read before ClosePopup pops it. The topmost popup is taken as the one that closed,
            // whichever popup raised the event.
            var panelTuple = _popupTuples.Peek();
            ClosePopup();

            // The callback runs after the popup is off both stacks, so a popup it opens is pushed
            // on top correctly.
            panelTuple.Item2?.Invoke(panelTuple.Item1, state);
        }

        protected void OnTechnicalCompareRequested(IEnumerable<string> mlfbsToCompare, Action<string> mlfbSelectedAction)
        {
            var viewModel = new TechnicalCompareViewModel(UserSelectionService);
            // Loaded before it is shown, so the modal opens with its compare area already
            // requested and filled with the mlfbs.
            viewModel.Refresh(mlfbsToCompare);

            var result = _popupService?.ShowModal<TechnicalCompareView>(viewModel);
            // With no popup service or a cancelled popup, the action is not called. Otherwise the
            // result infos, converted with ToString, go to the action.
            if (result == null || result.ResultState == Cyravex.Windows.Prism.Popup.PopupCloseStates.Cancel)
            {
                return;
            }

            mlfbSelectedAction?.Invoke(result.ResultInfos.ToString());
        }

        public void Refresh(IUserSelectionConfiguratorCore core)
        {
            // Pages are built only once; First throws InvalidOperationException if no page is
            // selectable.
            if (Pages.Count == 0)
            {
                Pages.AddRange(GetPages(core));
                SelectedPage = Pages.First(p => p.Selectable);
            }

            foreach (var p in Pages)
            {
                p.Refresh();
            }

            // Rebinding comes last, so core events arrive only after every page is refreshed.
            // Passing the same core again resets it and subscribes it again.
            ResetCore(core);
        }

        public override void Reset()
        {
            base.Reset();

            // Closes every open popup, from the topmost down.
            while (PopupAreaStack.Count > 0)
            {
                ClosePopup();
            }

            // Detaches the handlers and resets the current core, leaving no core bound.
            ResetCore(null);
            foreach (var page in Pages)
            {
                page.Reset();
            }

            // Cleared so the next Refresh rebuilds the pages from GetPages.
            Pages.Clear();
            SelectedPage = null;
            Loaded = false;
            HasNoCurrentIdentifiable = false;
        }

        #endregion Methods

        /// <summary>
        /// Called only by Refresh, and only while Pages is empty.
        /// </summary>
        protected abstract IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core);

        protected Device GetSelectedDevice(IStateMachineClientBusiness stateMachineClientBusiness)
        {
            // Delegates to the given client, which must not be null.
            return stateMachineClientBusiness.GetSelectedDevice();
        }

        private void ResetCore(IUserSelectionConfiguratorCore core)
        {
            // The old handlers are removed first so a core is never subscribed twice, and the old
            // core is reset as it is released.
            if (_core != null)
            {
                _core.TechnicalCompareRequested -= OnTechnicalCompareRequested;
                _core.OpenPopupRequested -= OnOpenPopupRequested;
                _core.EditAreaChanged -= OnEditAreaChanged;
                _core.CurrentIdentifiableRemoved -= OnCurrentIdentifiableRemoved;
                _core.CurrentIdentifiableUpdated -= OnCurrentIdentifiableUpdated;
                _core.Reset();
            }

            _core = core;

            // Null leaves no core bound, as after Reset.
            if (_core == null)
            {
                return;
            }

            _core.TechnicalCompareRequested += OnTechnicalCompareRequested;
            _core.OpenPopupRequested += OnOpenPopupRequested;
            _core.EditAreaChanged += OnEditAreaChanged;
            _core.CurrentIdentifiableRemoved += OnCurrentIdentifiableRemoved;
            _core.CurrentIdentifiableUpdated += OnCurrentIdentifiableUpdated;
        }
    }
}
