/*
 * Wraps another ICommand as an ApplicationCommand: CanExecute and Execute both forward the same
 * parameter to the command given at construction, so any command can appear where an
 * ApplicationCommand is expected.
 */
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;

internal class ImportCommand : ApplicationCommand
{
    private readonly ICommand _command;

    public ImportCommand(ICommand command)
    {
        _command = command;
    }

    public override bool CanExecute(object parameter)
    {
        return _command.CanExecute(parameter);
    }

    public override void Execute(object parameter)
    {
        _command.Execute(parameter);
    }
}
