/*
 * Forwards Save As to the command context, passing the parameter as a string or null, with false
 * as the second argument.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class FileSaveAsCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return CommandContext.OnFileSaveAsCanExecute();
        }

        public override void Execute(object parameter)
        {
            CommandContext.OnFileSaveAsExecute(parameter != null ? parameter.ToString() : null, false);
        }
    }
}
