/*
 * Contract for a dialog view model that exposes confirm and cancel commands and the outcome
 * chosen.
 */
using System.Windows.Input;

namespace Desktop.Multiaxis.UI.Frontend.ViewModels;

internal interface IDialogWithResult
{
    ICommand OkCommand { get; }
    ICommand CancelCommand { get; }
    bool DialogResult { get; }
}
