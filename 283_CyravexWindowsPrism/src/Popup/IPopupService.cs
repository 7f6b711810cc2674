// Shows and closes the program's popups; ShowModal returns when the popup has closed.
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Windows.Prism.Popup
{
    public interface IPopupService
    {
        IPopupManager Manager { get; }

        void Show<TView>(object viewModel, string regionName = null) where TView : PopupControl, new();

        PopupResult<object> ShowModal<TView>(object viewModel, string regionName = null) where TView : PopupControl, new();

        PopupResult<object> ShowModal(object viewModel, Type viewType);

        PopupResult<object> ShowMessage(string title, string message, PopupButtons buttons = PopupButtons.Ok, PopupIcon icon = PopupIcon.None);

        PopupResult<object> ShowMessage(string title, string message, PopupButtons buttons, PopupButton defaultButton);
    }
}
