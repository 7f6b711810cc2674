/*
 * Forwards both the availability check and the close action to the shared command context; the
 * parameter is ignored.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class FileCloseCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return CommandContext.OnFileCloseCanExecute();
        }

        public override void Execute(object parameter)
        {
            CommandContext.OnFileCloseExecute();
        }
    }
}
