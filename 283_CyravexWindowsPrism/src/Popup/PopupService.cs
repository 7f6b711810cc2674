// Shows popups in the presenter of their region (the shell's master presenter by default) and takes them
// away when they close. ShowModal keeps the dispatcher running until the popup has closed and returns its
// result; ShowMessage shows a message popup with the given buttons and returns the button pressed.
using System.Windows.Threading;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Windows.Prism.Popup
{
    public class PopupService : IPopupService
    {
        private readonly PopupManager _manager = new PopupManager();

        public PopupService()
        {
            // The cast assumes the request's view is a PopupControl, which Open ensures for every
            // request it adds; the flag marks the modal view as closing before the manager
            // finishes the close.
            _manager.ModalPopupClosing += request => ((PopupControl)request.View).IsModalClosing = true;
        }

        public IPopupManager Manager => _manager;

        public void Show<TView>(object viewModel, string regionName = null) where TView : PopupControl, new()
        {
            Open(new TView(), viewModel, false, regionName);
        }

        public PopupResult<object> ShowModal<TView>(object viewModel, string regionName = null) where TView : PopupControl, new()
        {
            return Wait(Open(new TView(), viewModel, true, regionName));
        }

        public PopupResult<object> ShowModal(object viewModel, Type viewType)
        {
            // viewType must have a parameterless constructor and derive from PopupControl, or
            // Activator or the cast throws; no region name is given, so the default presenter is
            // the fallback.
            return Wait(Open((PopupControl)Activator.CreateInstance(viewType), viewModel, true, null));
        }

        public PopupResult<object> ShowMessage(string title, string message, PopupButtons buttons = PopupButtons.Ok, PopupIcon icon = PopupIcon.None)
        {
            return ShowModal<MessagePopup>(new MessagePopupViewModel(title, message, buttons, icon));
        }

        public PopupResult<object> ShowMessage(string title, string message, PopupButtons buttons, PopupButton defaultButton)
        {
            return ShowModal<MessagePopup>(new MessagePopupViewModel(title, message, buttons, PopupIcon.None) { DefaultButton = defaultButton });
        }

        private PopupRequest Open(PopupControl view, object viewModel, bool modal, string regionName)
        {
            // The region's presenter is tried first, then the shell's current one; if neither
            // exists, this throws before any request is created or registered.
            var presenter = _manager.GetPresenter(regionName) ?? PopupsPresenter.Current
                ?? throw new InvalidOperationException("No popup presenter for region '" + regionName + "'.");
            var request = new PopupRequest(view, viewModel, modal);
            view.DataContext = viewModel;
            // A close from the view goes through request.Close with no result infos, so a popup
            // view model is closed, and notified, as well.
            view.CloseAction = state => request.Close(state, null);
            _manager.Add(request);
            // This handler is attached before presenter.Add, so a popup closed during Add is still
            // removed. Completed fires once, so the view is removed once.
            request.Completed += r => presenter.Remove(view);
            presenter.Add(view, modal);
            return request;
        }

        private static PopupResult<object> Wait(PopupRequest request)
        {
            // A request already closed, for example during Add, skips the frame, because nothing
            // would ever end it.
            if (!request.IsClosed)
            {
                var frame = new DispatcherFrame();
                // Setting Continue to false ends the nested message loop that PushFrame runs. The
                // UI keeps handling input meanwhile.
                request.Completed += r => frame.Continue = false;
                Dispatcher.PushFrame(frame);
            }
            // The task is complete by now, so Result returns without blocking.
            return request.Task.Result;
        }
    }
}
