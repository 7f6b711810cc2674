/*
 * Hosts an accessory chooser as an IAccessorySelector. Each Refresh rebuilds the assistant view
 * model from the stored type string and persistence manager, using a lazily created factory, and
 * forwards the assistant's SelectionChanged. ApplySelectionCommandCanExecute reports whether the
 * current selection may be applied.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels
{
    public class MasterViewModel : ViewModelBase, IAccessorySelector
    {
        private AccessoryChooserMainViewModel _assistantViewModel;
        private UserSelectorAccessoryChooserFactory _factory;
        private readonly IDialogService _dialogService;

        public MasterViewModel(string userSelectorAccessoryChooser,
            UserSelectorAccessoryChooserPersistenceManager persistenceManager, IDialogService dialogService)
        {
            _dialogService = dialogService;
            UserSelectorAccessoryChooser = userSelectorAccessoryChooser;
            PersistenceManager = persistenceManager;
        }

        public AccessoryChooserMainViewModel AssistantViewModel
        {
            get => _assistantViewModel;
            set
            {
                // A new instance is refreshed here, which hooks it to its page; assigning the same
                // instance does nothing.
                if (Equals(value, _assistantViewModel))
                {
                    return;
                }

                _assistantViewModel = value;
                _assistantViewModel.Refresh();
                RaisePropertyChanged();
            }
        }

        public UserSelectorAccessoryChooserPersistenceManager PersistenceManager { get; }

        public string UserSelectorAccessoryChooser { get; }

        private void OnModelChanged()
        {
            SelectionChanged?.Invoke();
        }

        public bool IsUserSelectionSlector => true;

        /// <summary>
        /// Needs a prior Refresh, since AssistantViewModel is null until then. Both the first-page
        /// toggle and the page's validity must hold.
        /// </summary>
        public bool ApplySelectionCommandCanExecute()
        {
            if (!AssistantViewModel.IsFirstPageButtonChecked)
            {
                return false;
            }

            return AssistantViewModel.IsSelectionValid;
        }

        public override void Refresh()
        {
            // to reset view
            Reset();

            // The factory is built once and reused, but every Refresh still gets a fresh assistant
            // and core.
            if (_factory == null)
            {
                _factory = new UserSelectorAccessoryChooserFactory(_dialogService);
            }

            if (AssistantViewModel != null)
            {
                // Unhooks the outgoing assistant so it stops raising this SelectionChanged once
                // replaced.
                AssistantViewModel.SelectionChanged -= OnModelChanged;
            }

            AssistantViewModel =
                _factory.CreateAssistantViewModel(UserSelectorAccessoryChooser, PersistenceManager);

            AssistantViewModel.SelectionChanged += OnModelChanged;

            base.Refresh();
        }

        public event Action SelectionChanged;
    }
}
