// One open popup: its view, view model and whether it is modal. Close sets the result state once, raises
// Completed and completes the task the opener may wait on; a popup view model closing itself closes it too.
namespace Cyravex.Windows.Prism.Popup
{
    internal sealed class PopupRequest
    {
        private readonly TaskCompletionSource<PopupResult<object>> _result = new TaskCompletionSource<PopupResult<object>>();

        public PopupRequest(object view, object viewModel, bool isModal)
        {
            View = view;
            ViewModel = viewModel;
            IsModal = isModal;
            if (viewModel is BasePopupViewModel popupViewModel)
            {
                popupViewModel.Closed += OnViewModelClosed;
            }
        }

        public event Action<PopupRequest> Completed;

        public object View { get; }

        public object ViewModel { get; }

        public bool IsModal { get; }

        public bool IsClosed => _result.Task.IsCompleted;

        public Task<PopupResult<object>> Task => _result.Task;

        public void Close(PopupCloseStates state, object resultInfos)
        {
            if (ViewModel is BasePopupViewModel popupViewModel && !popupViewModel.IsClosed)
            {
                // Through the view model, so that its Closed/PopupClosed listeners hear of it as well.
                popupViewModel.ClosePopup(state, resultInfos);
                return;
            }
            Complete(state, resultInfos);
        }

        private void OnViewModelClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
        {
            sender.Closed -= OnViewModelClosed;
            Complete(state, args);
        }

        private void Complete(PopupCloseStates state, object resultInfos)
        {
            if (!_result.TrySetResult(new PopupResult<object>(state, resultInfos)))
            {
                return;
            }
            Completed?.Invoke(this);
        }
    }
}
