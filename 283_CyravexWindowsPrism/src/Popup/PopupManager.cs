// Bookkeeping of the popup service: registered presenters and the open popups in opening order.
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Windows.Prism.Popup
{
    internal sealed class PopupManager : IPopupManager
    {
        private readonly List<IPopupPresenter> _presenters = new List<IPopupPresenter>();
        private readonly List<PopupRequest> _openPopups = new List<PopupRequest>();

        // Raised with the topmost modal popup when the application asks it to close.
        public event Action<PopupRequest> ModalPopupClosing;

        public IReadOnlyList<PopupRequest> OpenPopups => _openPopups;

        public void Regist(IPopupPresenter presenter)
        {
            if (presenter != null && !_presenters.Contains(presenter))
            {
                _presenters.Add(presenter);
            }
        }

        public void Unregist(IPopupPresenter presenter)
        {
            _presenters.Remove(presenter);
        }

        public IPopupPresenter GetPresenter(string regionName)
        {
            return string.IsNullOrEmpty(regionName)
                ? _presenters.LastOrDefault(p => p.IsMaster)
                : _presenters.LastOrDefault(p => p.Name == regionName);
        }

        public void Add(PopupRequest request)
        {
            _openPopups.Add(request);
            request.Completed += r => _openPopups.Remove(r);
        }

        public bool HasActiveModalPopups() => _openPopups.Any(r => r.IsModal);

        public void RaiseModalPopupClosing()
        {
            var top = _openPopups.LastOrDefault(r => r.IsModal);
            if (top != null)
            {
                ModalPopupClosing?.Invoke(top);
            }
        }
    }
}
