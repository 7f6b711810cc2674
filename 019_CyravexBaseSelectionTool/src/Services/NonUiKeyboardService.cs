using System.Threading;

namespace Cyravex.Base.SelectionTool.Services
{
    /// <summary>
    /// Keyboard service for runs without a UI: every focus operation does nothing.
    /// </summary>
    public class NonUiKeyboardService : IKeyboardService
    {
        /// <summary>
        /// Always reports false, whatever T is, since there is no real focus to inspect.
        /// </summary>
        public bool IsFocusedElementOfType<T>()
            where T : System.Windows.IInputElement => false;

        public void ResetFocus(System.Windows.IInputElement inputElement)
        {
        }

        public void ResetFocus()
        {
        }

        public void Focus(System.Windows.IInputElement inputElement)
        {
        }

        public void ClearFocus()
        {
        }
    }
}
