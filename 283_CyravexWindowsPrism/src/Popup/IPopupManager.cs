// Keeps the popup presenters (the shell's master presenter and the plug-in regions) and the open popups.
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Windows.Prism.Popup
{
    public interface IPopupManager
    {
        void Regist(IPopupPresenter presenter);

        void Unregist(IPopupPresenter presenter);

        bool HasActiveModalPopups();

        void RaiseModalPopupClosing();
    }

    public interface IPopupPresenter
    {
        bool IsMaster { get; }

        string Name { get; }

        void Add(PopupControl popup, bool modal);

        void Remove(PopupControl popup);
    }
}
