/*
 * Declares keyboard focus control for WPF input elements: set focus, reset it with or without a
 * target, and clear it.
 */
using System.Windows;

namespace Cyravex.Base.SelectionTool.Services;

public interface IKeyboardService
{
    void ResetFocus(IInputElement inputElement);
    void ResetFocus();
    void Focus(IInputElement inputElement);
    void ClearFocus();
}
