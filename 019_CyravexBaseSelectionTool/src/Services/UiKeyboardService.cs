/*
 * Drives WPF keyboard focus: clearing it, focusing an element and resetting it to the main window.
 * ClearFocus raises LostFocus itself on a text box that had focus. ResetFocus without arguments
 * acts only on an STA thread with UI access while a TextBox is focused.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Base.SelectionTool.Services
{
    public class UiKeyboardService : IKeyboardService
    {
        public bool IsFocusedElementOfType<T>()
            where T : System.Windows.IInputElement => Keyboard.FocusedElement?.GetType() == typeof(T);

        public void ResetFocus(System.Windows.IInputElement inputElement)
        {
            this.ClearFocus();
            this.Focus(inputElement);
        }

        [SuppressMessage("AsyncUsage.CSharp.Security.DeadlockProblem", "SPS000002:Potential deadlock: Don't use Task.Result unless the type is known to be fully resolved", Justification = "Threads are already open or must be opened by the calling layer.")]
        public void ResetFocus()
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && this.IsFocusedElementOfType<System.Windows.Controls.TextBox>() && Application.Current.CheckAccess())
            {
                this.ResetFocus(Application.Current.MainWindow);
            }
        }

        public void Focus(System.Windows.IInputElement inputElement)
        {
            if (inputElement is null)
            {
                this.ClearFocus();
                return;
            }

            _ = Keyboard.Focus(inputElement);
        }

        public void ClearFocus()
        {
            var focusedElement = Keyboard.FocusedElement;

            Keyboard.ClearFocus();

            // The focused element is captured before clearing, because Keyboard.FocusedElement no
            // longer points to it afterwards. The explicit LostFocus event then reaches that text
            // box's handlers.
            if (focusedElement is System.Windows.Controls.TextBox)
            {
                focusedElement?.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.TextBox.LostFocusEvent));
            }
        }
    }
}
