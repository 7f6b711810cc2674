// Base of the popup view models: the footer commands (ok, cancel, accept, yes, no, create, close) with
// overridable execute/can-execute, and ClosePopup, which raises Closed/PopupClosed with the close state and
// result for whoever opened the popup (the popup service takes the view away and completes the result).
namespace Cyravex.Windows.Prism.Popup
{
    public abstract class BasePopupViewModel : ViewModelBase
    {
        private bool _isClosed;
        private DelegateCommand<object> _closePopupCommand;

        protected BasePopupViewModel()
        {
            CloseCommand = new DelegateCommand<object>(o => OnCloseCommandExecute(), o => OnCloseCommandCanExecute());
            OkCommand = new DelegateCommand<object>(o => OnOkCommandExecute(), o => OnOkCommandCanExecute());
            CancelCommand = new DelegateCommand<object>(o => OnCancelCommandExecute(), o => OnCancelCommandCanExecute());
            AcceptCommand = new DelegateCommand<object>(o => OnAcceptCommandExecute(), o => OnAcceptCommandCanExecute());
            YesCommand = new DelegateCommand<object>(o => OnYesCommandExecute(), o => OnYesCommandCanExecute());
            NoCommand = new DelegateCommand<object>(o => OnNoCommandExecute(), o => OnNoCommandCanExecute());
            CreateCommand = new DelegateCommand<object>(o => OnCreateCommandExecute(), o => OnCreateCommandCanExecute());
        }

        /// <summary>A popup that shows the text of the given id as its name.</summary>
        protected BasePopupViewModel(string popupNameId)
            : this()
        {
            PopupNameId = popupNameId;
        }

        public string PopupNameId { get; }

        /// <summary>The state the popup closes with when ClosePopupCommand runs.</summary>
        public PopupCloseStates PopupCloseState { get; set; }

        /// <summary>Closes the popup with PopupCloseState.</summary>
        public DelegateCommand<object> ClosePopupCommand => _closePopupCommand ??= new DelegateCommand<object>(o => ClosePopup(PopupCloseState));

        public event PopupClosedEventHandler Closed;

        public event Action<PopupCloseStates, object> PopupClosed;

        public virtual string Identifier => GetType().FullName;

        internal bool IsClosed => _isClosed;

        public DelegateCommand<object> CloseCommand { get; }

        public DelegateCommand<object> OkCommand { get; }

        public DelegateCommand<object> CancelCommand { get; }

        public DelegateCommand<object> AcceptCommand { get; }

        public DelegateCommand<object> YesCommand { get; }

        public DelegateCommand<object> NoCommand { get; }

        public DelegateCommand<object> CreateCommand { get; }

        public void ClosePopup() => ClosePopup(PopupCloseStates.Close);

        public void ClosePopup(PopupCloseStates state, object resultInfos = null)
        {
            // A popup closes once; later calls (a second button, a late callback) are ignored.
            if (_isClosed)
            {
                return;
            }
            _isClosed = true;
            Closed?.Invoke(this, state, resultInfos);
            PopupClosed?.Invoke(state, resultInfos);
        }

        protected override void RefreshCommands()
        {
            base.RefreshCommands();
            foreach (var command in new[] { CloseCommand, OkCommand, CancelCommand, AcceptCommand, YesCommand, NoCommand, CreateCommand })
            {
                command?.RaiseCanExecuteChanged();
            }
        }

        protected virtual void OnCloseCommandExecute() => ClosePopup(PopupCloseStates.Close);

        protected virtual bool OnCloseCommandCanExecute() => true;

        protected virtual void OnOkCommandExecute() => ClosePopup(PopupCloseStates.Ok);

        protected virtual bool OnOkCommandCanExecute() => true;

        protected virtual void OnCancelCommandExecute() => ClosePopup(PopupCloseStates.Cancel);

        protected virtual bool OnCancelCommandCanExecute() => true;

        protected virtual void OnAcceptCommandExecute() => ClosePopup(PopupCloseStates.Accept);

        protected virtual bool OnAcceptCommandCanExecute() => true;

        protected virtual void OnYesCommandExecute() => ClosePopup(PopupCloseStates.Yes);

        protected virtual bool OnYesCommandCanExecute() => true;

        protected virtual void OnNoCommandExecute() => ClosePopup(PopupCloseStates.No);

        protected virtual bool OnNoCommandCanExecute() => true;

        protected virtual void OnCreateCommandExecute() => ClosePopup(PopupCloseStates.Ok);

        protected virtual bool OnCreateCommandCanExecute() => true;
    }
}
