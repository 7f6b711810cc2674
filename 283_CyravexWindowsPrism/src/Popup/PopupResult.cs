// Result of a closed popup: the close state and what the popup handed back.
namespace Cyravex.Windows.Prism.Popup
{
    public class PopupResult
    {
        public PopupResult(PopupCloseStates resultState, object resultInfos)
        {
            ResultState = resultState;
            ResultInfos = resultInfos;
        }

        public PopupCloseStates ResultState { get; }

        public object ResultInfos { get; }
    }

    public class PopupResult<T> : PopupResult
    {
        public PopupResult(PopupCloseStates resultState, T resultInfos)
            : base(resultState, resultInfos)
        {
        }

        public new T ResultInfos => (T)base.ResultInfos;
    }
}
